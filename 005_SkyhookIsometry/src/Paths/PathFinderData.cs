/*
 * Holds per-tile search nodes and runs an A* search one step at a time. Each ProcessPoints call
 * expands the open node with the lowest F taken from PointDataSorter, and GetFinalPath walks
 * parent directions back from the target. Node states are compared against the shared
 * PointData.StateShift, so Clear raises that value instead of resetting every node. Only
 * Initialize copies blocked tiles into the nodes.
 */
using System;

namespace Skyhook.Isometry.Paths
{
    internal class PathFinderData
    {
        int TargetX;
        int TargetY;
        int StartX;
        int StartY;
        int Width;
        int Height;

        PointData[] NodesMap;
        IBlockingMap BlockingMap;

        PointDataSorter Sorter = new PointDataSorter();
        public int OpenedNodesCount;

        Int32 CalculateH(Int32 x, Int32 y)
        {
            // Manhattan distance times two, the cost of one axis step: target (5,5) seen from
            // (2,4) gives (3+1)*2 = 8.
            return (Math.Abs(TargetX - x) + Math.Abs(TargetY - y)) * 2;
        }

        Int32 CalculateG(Int32 parentg, Int32 fromparentdirection)
        {
            // Odd directions move along both tile axes and cost 3, while even ones cost 2: from G
            // 4, going S gives 7 and going SE gives 6.
            if (fromparentdirection % 2 == 1)
            {
                return parentg + 3;
            }

            return parentg + 2;
        }

        public bool ProcessPoints()
        {
            PointData pd = Sorter.GetMinPointData();
            if (pd == null)
            {
                return false;
            }

            int x = pd.X;
            int y = pd.Y;

            for (int d = MoveDirection.MinDirection; d <= MoveDirection.MaxDirection; d++)
            {
                int xs = x + MoveDirection.XShift[d];
                int ys = y + MoveDirection.YShift[d];
                // The target is taken before the bounds and state checks, because Find has already
                // rejected a blocked or off-map target.
                if (xs == TargetX && ys == TargetY)
                {
                    AddOpenedNode(ys * Width + xs, d, NodesMap[y * Width + x].G, CalculateH(xs, ys));
                    return true;
                }

                if (xs < 0 || xs >= Width || ys < 0 || ys >= Height)
                {
                    continue;
                }

                int pos = ys * Width + xs;
                // A neighbour already open in this search gets a new parent when the route through
                // the current node is cheaper.
                if (NodesMap[pos].State == PointDataStates.Open + PointData.StateShift)
                {
                    int G = NodesMap[y * Width + x].G;
                    if (CalculateG(G, d) < NodesMap[pos].G)
                    {
                        ChangeOpenedNode(pos, d, G, CalculateH(xs, ys));
                    }
                }

                // A state at or below StateShift means the node is untouched in this search;
                // permanently closed tiles hold Int32.MaxValue and never pass.
                if (NodesMap[pos].State <= PointData.StateShift)
                {
                    AddOpenedNode(pos, d, NodesMap[y * Width + x].G, CalculateH(xs, ys));
                }
            }

            RemoveOpenedNode(y * Width + x);
            return false;
        }

        private void AddOpenedNode(Int32 pos, Int32 direction, Int32 g, Int32 h)
        {
            NodesMap[pos].SetOpenedNode(direction, g, h);
            // AddPointData sets only NextSorter, so PreviousSorter must be reset here.
            NodesMap[pos].PreviousSorter = null;
            Sorter.AddPointData(NodesMap[pos]);
            OpenedNodesCount++;
        }

        private void ChangeOpenedNode(Int32 pos, Int32 direction, Int32 g, Int32 h)
        {
            RemoveOpenedNode(pos);
            AddOpenedNode(pos, direction, g, h);
        }

        private void RemoveOpenedNode(Int32 pos)
        {
            Sorter.RemovePointData(NodesMap[pos]);
            NodesMap[pos].SetClosedNode();
            OpenedNodesCount--;
        }

        public void AddStartNode(Int32 x, Int32 y)
        {
            if (x >= 0 && x < Width && y >= 0 && y < Height)
            {
                Int32 pos = y * Width + x;
                // A start that is off the map or permanently closed is not added, so the open
                // count stays zero and Find returns an empty path.
                if (NodesMap[y * Width + x].State <= PointData.StateShift)
                {
                    StartX = x;
                    StartY = y;
                    AddOpenedNode(pos, MoveDirection.Unknown, 0, CalculateH(x, y));
                }
            }
        }

        public void AddFinishNode(Int32 x, Int32 y)
        {
            TargetX = x;
            TargetY = y;
        }

        public void Initialize(IBlockingMap map)
        {
            Width = map.Width;
            Height = map.Height;
            BlockingMap = map;
            NodesMap = new PointData[map.Width * map.Height];

            for (int i = 0; i < NodesMap.Length; i++)
            {
                NodesMap[i] = new PointData(i % Width, i / Width, 0);
            }

            BlockedPoint point = map.FirstBlockedPoint;
            while (point != null)
            {
                NodesMap[Width * point.Y + point.X].SetPermanentlyClosedNode();
                point = point.Next;
            }

            Sorter.Clear();
        }

        public void Clear()
        {
            // Raising the shift by 3 moves every old None, Open and Closed value to or below the
            // new shift: with shift 0, Closed is 2, and after Clear the shift is 3.
            PointData.StateShift = PointData.StateShift + 3;

            Sorter.Clear();

            OpenedNodesCount = 0;
        }

        public void GetFinalPath(Path path)
        {
            int x = TargetX;
            int y = TargetY;

            int D1 = NodesMap[Width * y + x].ParentDirection;
            int D2 = D1;

            Waypoint waypoint = new Waypoint(x, y, D1);
            path.AddWaypointFirst(waypoint);
            // Each step back counts toward the newest waypoint, and a new waypoint starts where
            // the parent direction changes; the start's Unknown direction never starts one. A
            // route of SE, SE, S gives waypoint SE with 2 steps, then waypoint S with 1 step.
            while ((x != StartX) || (y != StartY))
            {
                waypoint.MakeStep();

                x -= MoveDirection.XShift[D1];
                y -= MoveDirection.YShift[D1];

                D1 = NodesMap[Width * y + x].ParentDirection;
                if (D1 != D2 && D1 != MoveDirection.Unknown)
                {
                    D2 = D1;

                    waypoint = new Waypoint(x, y, D1);
                    path.AddWaypointFirst(waypoint);
                }
            }
        }
    }
}

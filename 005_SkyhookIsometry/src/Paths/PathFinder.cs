/*
 * Runs a grid search between two tiles over an IBlockingMap, keeping node state in PathFinderData,
 * and Initialize must come before Find. Find returns an empty path when the start equals the
 * target, when the target is blocked or off the map, or when no route exists.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Skyhook.Isometry.Paths
{
    internal class PathFinder
    {
        private PathFinderData Data = new PathFinderData();
        private List<PathFinderRequest> Requests = new List<PathFinderRequest>();

        int TargetX;
        int TargetY;
        IBlockingMap Map;

        public void Initialize(IBlockingMap map)
        {
            Map = map;
            Data.Initialize(map);
        }

        public void AddRequest(IsoObjectStatic obj, Point target)
        {
            PathFinderRequest req = new PathFinderRequest();
            req.Object = obj;
            req.Target = target;
            Requests.Add(req);
        }

        public void ProcessRequests()
        { 
        }

        public Path Find(Point from, Point to)
        {
            TargetX = to.X;
            TargetY = to.Y;

            // Clear must come before AddStartNode so that nodes touched by the last search count
            // as unvisited again.
            Data.Clear();
            Data.AddStartNode(from.X, from.Y);
            Data.AddFinishNode(to.X, to.Y);

            Path path = new Path();
            path.Clear();

            if ((from == to) || (Map.IsBlocked(TargetX, TargetY) == true))
            {
                return path;
            }

            while (true)
            {
                // An empty open set means no route exists.
                if (Data.OpenedNodesCount == 0)
                {
                    return path;
                }

                if (Data.ProcessPoints())
                {
                    break;
                }
            }

            Data.GetFinalPath(path);

            return path;
        }
    }
}

/*
 * Search node for one tile: its position, F and G costs, parent direction, a state compared
 * against the static StateShift, and links for the sorter's bucket list and full list.
 */
using System;
namespace Skyhook.Isometry.Paths
{
    internal class PointData
    {
        /// <summary>
        /// All nodes share this value, so one raise by PathFinderData.Clear resets every node at
        /// once.
        /// </summary>
        public static int StateShift = 0;

        public PointData NextMinF;
        public PointData NextSorter;
        public PointData PreviousSorter;

        public int X;
        public int Y;
        public int F;
        public int G;

        public int ParentDirection;
        public int State;

        public PointData(int x, int y, int f)
        {
            X = x;
            Y = y;
            F = f;
        }

        public void SetPermanentlyClosedNode()
        {
            State = Int32.MaxValue;
        }

        public void SetClosedNode()
        {
            State = PointDataStates.Closed + StateShift;
        }

        public void Clear()
        {
            State = StateShift;
        }

        public void SetOpenedNode(Int32 fromparentdirection, Int32 parentg, Int32 h)
        {
            ParentDirection = fromparentdirection;
            // In C#, -1 % 2 is -1, so the start node with the Unknown direction falls through to
            // the G 0 branch.
            if (ParentDirection % 2 == 1)
            {
                G = parentg + 3;
            }
            else if (ParentDirection == MoveDirection.Unknown)
            {
                G = 0;
            }
            else
            {
                G = parentg + 2;
            }

            F = G + h;
            State = PointDataStates.Open + StateShift;
        }
    }
}

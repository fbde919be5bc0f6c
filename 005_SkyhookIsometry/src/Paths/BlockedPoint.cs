/*
 * Node in IsoWorld's doubly linked list of blocked tile coordinates.
 */
namespace Skyhook.Isometry.Paths
{
    internal class BlockedPoint
    {
        public int X;
        public int Y;

        public BlockedPoint Next;
        public BlockedPoint Previous;
    }
}

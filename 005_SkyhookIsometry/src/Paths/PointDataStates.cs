/*
 * Offsets added to PointData.StateShift to mark nodes as untouched, open or closed.
 */
namespace Skyhook.Isometry.Paths
{
    internal static class PointDataStates
    {
        public const int None = 0;
        public const int Open = 1;
        public const int Closed = 2;
    }
}

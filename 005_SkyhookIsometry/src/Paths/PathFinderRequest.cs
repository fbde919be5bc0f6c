/*
 * Pairs an object with a target tile, as queued by PathFinder.AddRequest.
 */
using System.Drawing;

namespace Skyhook.Isometry.Paths
{
    internal class PathFinderRequest
    {
        public IsoObjectStatic Object;
        public Point Target = Point.Empty;
    }
}

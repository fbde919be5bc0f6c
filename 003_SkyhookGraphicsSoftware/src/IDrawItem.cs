/*
 * Contract for cacheable items that draw onto a target Surface within given bounds.
 */
using Skyhook.Collections;

namespace Skyhook.Graphics.Software
{
    interface IDrawItem {
        UnorderedCache Cache { get; set; }
        void Draw(Surface target, int minx, int miny, int maxx, int maxy);
    }
}

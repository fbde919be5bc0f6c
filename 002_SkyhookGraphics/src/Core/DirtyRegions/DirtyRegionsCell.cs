/*
 * A fixed cell of the dirty grid, with a flag telling whether it has been marked for redraw since
 * the last Clear.
 */
using System.Drawing;

namespace Skyhook.Graphics.Core.DirtyRegions
{
    class DirtyRegionsCell
    {
        public Rectangle Bound { get; set; }
        public bool IsEmpty { get; private set; }

        public DirtyRegionsCell(Rectangle bound)
        {
            Bound = bound;
            Clear();
        }

        public void Clear()
        {
            IsEmpty = true;
        }

        public void MakeDirty()
        {
            IsEmpty = false;
        }
    }
}

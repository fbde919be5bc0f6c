/*
 * Collects the observers whose objects changed bounds and, once per call, turns their old and new
 * bounds into dirty marks on a DirtyRegionsGrid in viewport-local coordinates.
 */
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Graphics.Core.Objects;

namespace Skyhook.Graphics.Core.DirtyRegions
{
    class DirtyRegionsStorage
    {
        HashSet<DirtyRegionsObserver> DirtyObjects = new HashSet<DirtyRegionsObserver>();
        List<Rectangle> DirtyRegions = new List<Rectangle>();

        public DirtyRegionsStorage()
        {

        }

        public DirtyRegionsObserver AttachObject(BoundedObject obj)
        {
            return new DirtyRegionsObserver(obj, this);
        }

        public void AddDirty(DirtyRegionsObserver obj)
        {
            DirtyObjects.Add(obj);
        }

        /// <summary>
        /// Only bounds that meet the viewport are marked. Each observer is read once, which
        /// advances its old bound to the current one, and the set is then emptied.
        /// </summary>
        public void GetDirtyRegions(DisplayViewport viewport, DirtyRegionsGrid grid)
        {
            foreach (var obj in DirtyObjects)
                foreach (var reg in obj.GetDirtyRegions())
                    if (viewport.IntersectsWith(reg))
                        grid.AddRegion(new Rectangle(reg.X - viewport.Bound.X, reg.Y - viewport.Bound.Y, reg.Width, reg.Height));

            DirtyObjects.Clear();
        }
    }
}

using System;
using System.Drawing;
using Skyhook.Graphics.Core.Objects;

namespace Skyhook.Graphics.Core.DirtyRegions
{
    /// <summary>
    /// Watches one object's world bound and stores its old and new bounds for one frame.
    /// </summary>
    class DirtyRegionsObserver : IBoundChangeListener
    {
        DirtyRegionsStorage Storage;

        BoundedObject Object;

        Rectangle OldWorldBound = Rectangle.Empty;

        bool IsDirty = false;

        Rectangle[] DirtyRegions = new Rectangle[2];

        public DirtyRegionsObserver(BoundedObject obj, DirtyRegionsStorage storage)
        {
            Storage = storage;

            Object = obj;

            OldWorldBound = Object.WorldBound;
        }

        public void OnBoundChanged(BoundedObject obj)
        {
            // IsDirty limits the storage to one entry per frame, however many times the bound
            // changes.
            if (!IsDirty)
            {
                Storage.AddDirty(this);
                IsDirty = true;
            }
        }

        /// <summary>
        /// Returns a shared array that the next call overwrites: the bound at the previous call
        /// and the current one, which becomes the old bound for the next call.
        /// </summary>
        public Rectangle[] GetDirtyRegions()
        {
            DirtyRegions[0] = OldWorldBound;
            DirtyRegions[1] = Object.WorldBound;
            OldWorldBound = Object.WorldBound;

            IsDirty = false;

            return DirtyRegions;
        }

        public void Activate()
        {
            Object.OnWorldBoundChange.Subscribe(this);
        }

        public void Deactivate()
        {
            Object.OnWorldBoundChange.Unsubscribe(this);
        }

        public void Delete()
        {
            Deactivate();
            Storage = null;
        }
    }
}

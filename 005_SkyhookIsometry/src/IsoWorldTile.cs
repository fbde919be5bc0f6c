/*
 * One world tile: a set of the objects standing on it and a blocked flag.
 */
using System;
using System.Collections.Generic;

namespace Skyhook.Isometry
{
    // блок игрового мира
    internal class IsoWorldTile
    {
        private HashSet<IsoObjectStatic> Objects = new HashSet<IsoObjectStatic>();
        public bool IsBlocked { get; private set; }

        // создание тайла мира
        public IsoWorldTile()
        {
            IsBlocked = false;
        }

        public void AddObject(IsoObjectStatic obj)
        {
            // Because this is a set, adding an object twice leaves one entry.
            Objects.Add(obj);
        }

        public bool RemoveObject(IsoObjectStatic obj)
        {
            // Returns false when the object was not on this tile.
            return Objects.Remove(obj);
        }

        public void Block()
        {
            IsBlocked = true;
        }

        public void Unblock()
        {
            IsBlocked = false;
        }

        public Int32 Count { get { return Objects.Count; } }
    }
}

/*
 * One grid cell: its world edges and the linked list of objects overlapping it.
 */
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Graphics.Core.Objects;

namespace Skyhook.Graphics.Core.Cullers
{
    class CullerStorageGridCell<T> where T : BoundedObject
    {
        public int X, Y;
        public int Right, Bottom;

        public LinkedList<T> Objects = new LinkedList<T>();
    }
}

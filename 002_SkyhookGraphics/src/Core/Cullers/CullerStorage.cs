/*
 * Declares what a culling storage does: it adds and removes objects, re-places them when they
 * move, and selects those in a rectangle for a given frame.
 */
using System.Drawing;
using Skyhook.Collections;
using Skyhook.Graphics.Core.Objects;

namespace Skyhook.Graphics.Core.Cullers
{
    abstract class CullerStorage<T> where T : BoundedObject
    {
        public abstract void Add(T obj);
        public abstract void Remove(T obj);

        public abstract void OnObjectPut(T obj);

        public abstract void SelectObjectsInRectangle(Rectangle rect, ArrayStorage<T> visiblies, int frame);
    }
}

/*
 * Flat culling storage that keeps objects in a set and tests every one against the query
 * rectangle, so selection cost grows with the number of objects.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Skyhook.Collections;
using Skyhook.Graphics.Core.Objects;

namespace Skyhook.Graphics.Core.Cullers
{
    class CullerStorageSimple<T> : CullerStorage<T> where T : BoundedObject
    {
        public HashSet<T> Objects = new HashSet<T>();

        public override void Add(T obj)
        {
            Objects.Add(obj);
        }

        public override void Remove(T obj)
        {
            Objects.Remove(obj);
        }

        /// <summary>
        /// Nothing to update on a move, because selection reads WorldBound on each call.
        /// </summary>
        public override void OnObjectPut(T obj)
        {

        }

        /// <summary>
        /// The frame is not used, so two calls can each add the same object.
        /// </summary>
        public override void SelectObjectsInRectangle(Rectangle rect, ArrayStorage<T> visiblies, int frame)
        {
            foreach (var obj in Objects)
                if (!Rectangle.Intersect(rect, obj.WorldBound).IsEmpty)
                    visiblies.Add(obj);
        }
    }
}

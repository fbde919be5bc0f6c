/*
 * Fills each layer's visible-object array by querying that layer's culling storage with a
 * rectangle: the world or overlay viewport bound, or each background dirty region.
 */
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Maths;

namespace Skyhook.Graphics.Core.Drawers.Utils
{
    static class Cull
    {
        /// <summary>
        /// Dirty regions are viewport-local, so each is shifted by the viewport location. Grid
        /// storages add an object met in several regions once per frame.
        /// </summary>
        public static void CullBackground(FrameData data)
        {
            var offset = data.WorldViewport;

            foreach (var rect in data.BackgroundDirtyRegions)
            {
                var bound = rect;
                bound.Location = bound.Location.Add(offset.Location);

                CullObjects(data, data.BackgroundLayers, bound);
            }
        }

        public static void CullWorld(FrameData data)
        {
            CullObjects(data, data.WorldLayers, data.WorldViewport.Bound);
        }

        public static void CullOverlay(FrameData data)
        {
            CullObjects(data, data.OverlayLayers, data.OverlayViewport.Bound);
        }

        public static void CullObjects(FrameData data, List<int> layers, Rectangle rect)
        {
            foreach (var layer in layers)
            {
                data.CullStorages[layer].SelectObjectsInRectangle(rect, data.ArrayVisibleObjectsInLayers[layer], data.Frame);
            }
        }
    }
}

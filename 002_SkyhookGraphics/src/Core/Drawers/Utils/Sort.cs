/*
 * Sorts each layer's visible-object array in place with that layer's sorter, limited to the first
 * Count entries, for the background, world or overlay layers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Skyhook.Graphics.Core.Objects;

namespace Skyhook.Graphics.Core.Drawers.Utils
{
    static class Sort
    {
        public static void SortBackground(FrameData data)
        {
            SortLayers(data, data.BackgroundLayers);
        }

        public static void SortWorld(FrameData data)
        {
            SortLayers(data, data.WorldLayers);
        }

        public static void SortOverlay(FrameData data)
        {
            SortLayers(data, data.OverlayLayers);
        }

        /// <summary>
        /// FrameDrawer runs this after Update, whose UpdateSortingData calls refresh what the
        /// sorter reads.
        /// </summary>
        public static void SortLayers(FrameData data, List<int> layers)
        {
            foreach (int layer in layers)
            {
                var array = data.ArrayVisibleObjectsInLayers[layer];
                data.SortersInLayers[layer].Sort(array.Storage, 0, array.Count);
            }
        }
    }
}

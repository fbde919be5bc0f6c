/*
 * Prepares each visible object of a layer group for drawing against a viewport bound, and
 * refreshes sorting data when the layer's sorter asks for it. Background layers use the world
 * viewport, as world layers do.
 */
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Graphics.Core.Objects;

namespace Skyhook.Graphics.Core.Drawers.Utils
{
    static class Update
    {
        public static void UpdateBackground(FrameData data)
        {
            UpdateLayers(data, data.BackgroundLayers, data.WorldViewport);
        }

        public static void UpdateWorld(FrameData data)
        {
            UpdateLayers(data, data.WorldLayers, data.WorldViewport);
        }

        public static void UpdateOverlay(FrameData data)
        {
            UpdateLayers(data, data.OverlayLayers, data.OverlayViewport);
        }

        public static void UpdateLayers(FrameData data, List<int> layers, DisplayViewport viewport)
        {
            foreach (int layer in layers)
            {
                DisplaySorter sorter = data.SortersInLayers[layer];

                var array = data.ArrayVisibleObjectsInLayers[layer];
                var array_arr = array.Storage; var array_size = array.Count;

                // NeedDataUpdate is checked once per layer rather than per object. Both branches
                // call PrepareToDraw on every visible object; the first also refreshes sorting
                // data right after it.
                if (sorter.NeedDataUpdate)
                    for (int i = 0; i < array_size; i++)
                    {
                        array_arr[i].PrepareToDraw(viewport.Bound);
                        sorter.UpdateSortingData(array_arr[i]);
                    }
                else
                    for (int i = 0; i < array_size; i++)
                        array_arr[i].PrepareToDraw(viewport.Bound);
            }
        }
    }
}

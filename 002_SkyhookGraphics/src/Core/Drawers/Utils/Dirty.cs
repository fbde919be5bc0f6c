/*
 * Builds the list of background areas to redraw. It sets the dirty grid to the still-valid area,
 * adds the strips uncovered by viewport movement, then adds cells dirtied by moved background
 * objects.
 */
using System.Drawing;

namespace Skyhook.Graphics.Core.Drawers.Utils
{
    static class Dirty
    {
        public static void UpdateBackground(FrameData data)
        {
            UpdateDirtyGrid(data);
            GetDirtyFromViewports(data);
            GetDirtyFromBackground(data);
        }

        static void UpdateDirtyGrid(FrameData data)
        {
            if (data.IsMoving)
                data.DirtyGrid.SetBounds(data.MovingCleanRegion);
            else
                data.DirtyGrid.ResetBounds();
        }

        static void GetDirtyFromViewports(FrameData data)
        {
            foreach (var dirtyViewport in data.MovingDirtyRegions)
                data.BackgroundDirtyRegions.Add(dirtyViewport);
        }

        static void GetDirtyFromBackground(FrameData data)
        {
            // A full redraw skips per-object marks; Viewports sets this flag together with a dirty
            // rectangle covering the whole viewport.
            if (data.FullRedraw) return;
            foreach (var layer in data.BackgroundLayers)
                data.DirtyStorageInLayers[layer].GetDirtyRegions(data.WorldViewport, data.DirtyGrid);

            data.DirtyGrid.GetRegions(data.BackgroundDirtyRegions);
        }
    }
}

/*
 * Device-side drawing steps for a frame. Layer arrays are drawn into the background buffer (given
 * the dirty regions) or onto the screen, and background areas are moved, cleared and copied. Each
 * Draw method brackets its layers with BeginDraw and EndDraw.
 */
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Maths;
using Skyhook.Graphics.Core.Objects;
using Skyhook.Graphics.Drivers;
using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Core.Drawers.Utils
{
    static class Draw
    {
        public static void DrawBackground(FrameData data)
        {
            var device = data.Device;

            var context = device.BeginDraw(data.Background, data.BackgroundDirtyRegions);

            DrawLayers(data, context, data.BackgroundLayers);
            
            device.EndDraw(context);
        }

        public static void DrawWorld(FrameData data)
        {
            var device = data.Device;
            var context = device.BeginDraw(data.Screen);

            DrawLayers(data, context, data.WorldLayers);
            device.EndDraw(context);
        }

        public static void DrawOverlay(FrameData data)
        {
            var device = data.Device;
            var context = device.BeginDraw(data.Screen);

            DrawLayers(data, context, data.OverlayLayers);
                
            device.EndDraw(context);
        }

        /// <summary>
        /// Draws the first Count entries of each layer's visible array in their current order,
        /// which Sort has set.
        /// </summary>
        public static void DrawLayers(FrameData data, IDeviceContext context, List<int> layers)
        {
            foreach (int layer in layers)
            {
                var array = data.ArrayVisibleObjectsInLayers[layer];
                var array_arr = array.Storage; var array_size = array.Count;

                for (int i = 0; i < array_size; i++)
                    array_arr[i].Draw(context);
            }
        }

        /// <summary>
        /// MovingShift is the negated viewport shift, so source is the clean region moved by the
        /// viewport shift. With a viewport shift of (10,0), the clean region starts at x 0 and
        /// source starts at x 10.
        /// </summary>
        public static void MovePreviousFrameBackground(FrameData data)
        {
            if (data.IsMoving)
            {
                var source = data.MovingCleanRegion;
                source.Location = source.Location.Add(data.MovingShift.Multiply(-1));

                data.Background.Move(data.MovingCleanRegion.Location, source);
            }
        }

        /// <summary>
        /// Fills each background dirty region with BackColor.
        /// </summary>
        public static void ClearBackgroundDirtyRegions(FrameData data)
        {
            foreach (var drawRegion in data.BackgroundDirtyRegions)
                data.Background.Clear(data.BackColor, drawRegion);
        }

        /// <summary>
        /// While moving, this passes the clean region and its own location; otherwise it passes the
        /// overlay viewport bound with the origin.
        /// </summary>
        public static void CopyBackgroundCleanRegions(FrameData data)
        {
            if (data.IsMoving)
                data.Background.Copy(data.MovingCleanRegion.Location, data.MovingCleanRegion, data.Screen);
            else
                data.Background.Copy(Point.Empty, data.OverlayViewport.Bound, data.Screen);
        }

        public static void CopyBackgroundDirtyRegions(FrameData data)
        {
            var regions = data.BackgroundDirtyRegions;
            var background = data.Background;

            foreach (var drawRegion in regions)
                background.Copy(drawRegion.Location, drawRegion, data.Screen);
        }
    }
}

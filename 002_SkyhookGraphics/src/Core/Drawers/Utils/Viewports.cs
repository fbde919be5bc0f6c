/*
 * Advances both viewports to the current frame. When the world viewport has shifted, it works out
 * which part of last frame's image is reused and which strips must be redrawn.
 */
using System;
using System.Drawing;
using Skyhook.Maths;

namespace Skyhook.Graphics.Core.Drawers.Utils
{
    static class Viewports
    {
        public static void Update(FrameData data)
        {
            UpdateViewports(data);
            UpdateMovingRegions(data);
        }

        static void UpdateViewports(FrameData data)
        {
            data.WorldViewport.Update(data.Frame);
            data.OverlayViewport.Update(data.Frame);
        }

        static void UpdateMovingRegions(FrameData data)
        {
            var viewport = data.WorldViewport;

            if (viewport.Shift != Point.Empty)
            {
                var shift = viewport.Shift;

                // w and h are the overlap that stays visible; a shift at least as large as the
                // viewport leaves none and forces a full redraw.
                int w = viewport.Bound.Width - Math.Abs(shift.X), h = viewport.Bound.Height - Math.Abs(shift.Y);

                if (w > 0 && h > 0)
                    CalculateRegions(data, shift, w, h);
                else
                    MakeViewportDirty(data);
            }
        }

        /// <summary>
        /// Example: an 800x600 viewport shifted by (10,0) gives sx 0, a clean region (0,0,790,600)
        /// and a dirty strip (790,0,10,600). With no vertical shift, sy is 0 and the added strip
        /// (0,600,800,0) is empty.
        /// </summary>
        static void CalculateRegions(FrameData data, Point shift, int w, int h)
        {
            int sx = shift.X > 0 ? 0 : -shift.X, sy = shift.Y > 0 ? 0 : -shift.Y;

            Rectangle move = new Rectangle(sx, sy, w, h);

            data.IsMoving = true;
            data.MovingShift = shift.Multiply(-1);
            data.MovingCleanRegion = move;

            var dirtyArea = data.MovingDirtyRegions;

            int fullw = data.WorldViewport.Bound.Width,
                fullh = data.WorldViewport.Bound.Height;

            if (sx == 0)
                dirtyArea.Add(new Rectangle(w, sy, fullw - w, h));

            if (sx > 0)
                dirtyArea.Add(new Rectangle(0, sy, sx, h));


            if (sy == 0)
                dirtyArea.Add(new Rectangle(0, h, fullw, fullh - h));

            if (sy > 0)
                dirtyArea.Add(new Rectangle(0, 0, fullw, fullh - h));
        }

        static void MakeViewportDirty(FrameData data)
        {
            data.FullRedraw = true;
            data.MovingDirtyRegions.Add(new Rectangle(Point.Empty, data.WorldViewport.Bound.Size));
        }
    }
}

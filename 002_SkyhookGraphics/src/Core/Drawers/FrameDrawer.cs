/*
 * Runs one frame through a fixed sequence: clear the frame data, update the viewports, move last
 * frame's background, update controllers and start the background drawer. Then it culls, updates
 * and sorts world and overlay, waits for the background drawer and draws.
 */
using System.Drawing;
using Skyhook.Graphics.Core.Drawers.Utils;
using Skyhook.Graphics.Core.DirtyRegions;
using Skyhook.Graphics.Core.Objects;
using Skyhook.Graphics.Drivers;

namespace Skyhook.Graphics.Core.Drawers
{
    class FrameDrawer
    {
        FrameData Data;

        BackgroundDrawer Back;

        /// <summary>
        /// The background drawer is started here; Stop ends it.
        /// </summary>
        public FrameDrawer(FrameData data)
        {
            Data = data;
            
            Back = new BackgroundDrawer(Data);
            Back.Start();
        }

        public void DrawFrame(bool synced)
        {
            Data.Clear();

            Viewports.Update(Data);

            Draw.MovePreviousFrameBackground(Data);

            Controllers.CullAndUpdate(Data, synced);

            Back.DrawFrame();

            Cull.CullWorld(Data);
            Cull.CullOverlay(Data);

            Update.UpdateWorld(Data);
            Update.UpdateOverlay(Data);

            Sort.SortWorld(Data);
            Sort.SortOverlay(Data);

            // Nothing is drawn to the screen until Back.Wait returns.
            Back.Wait();

            Draw.DrawWorld(Data);
            Draw.DrawOverlay(Data);
        }

        public void Stop()
        {
            Back.Stop();
        }
    }
}

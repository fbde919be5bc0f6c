/*
 * Selects controllers from the world and overlay controller storages into one shared array, then
 * updates them for the current frame.
 */
using System.Drawing;
using Skyhook.Collections;
using Skyhook.Graphics.Core.Objects.Controllers;

namespace Skyhook.Graphics.Core.Drawers.Utils
{
    static class Controllers
    {
        public static void CullAndUpdate(FrameData data, bool synced)
        {
            int frame = data.Frame;

            var array = data.ArrayVisibleAnimations;
            data.CullWorldControllersStorage.SelectObjectsInRectangle(data.WorldViewport.Bound, array, data.Frame);
            data.CullOverlayControllersStorage.SelectObjectsInRectangle(data.OverlayViewport.Bound, array, data.Frame);

            var array_arr = array.Storage; var array_size = array.Count;

            // When synced, every selected controller updates; otherwise only those whose Synced is
            // false do.
            if (synced)
                for (int i = 0; i < array_size; i++)
                    array_arr[i].Update(frame);
            else
                for (int i = 0; i < array_size; i++)
                {
                    var anim = array_arr[i];
                    if (!anim.Synced)
                        anim.Update(frame);
                }
        }
    }
}

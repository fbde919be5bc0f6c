/*
 * Sets the width of the bar controller with this UID, then deletes the command from its cache.
 */
using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandBarWidth : DisplayCommandObject
  {
    public int Width;

    public DisplayCommandBarWidth() : base() { }

    public override void Execute()
    {
      Data.BarControllers[UID].Width = Width;
      Cache.Delete(this);
    }
  }
}

/*
 * Sets the color of the line controller with this UID, reading LineControllers directly rather
 * than through Type, then deletes the command.
 */
using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandLineColor : DisplayCommandObject
  {
    public int Color;

    public DisplayCommandLineColor() : base() { }

    public override void Execute()
    {
      Data.LineControllers[UID].Color = Color;
      Cache.Delete(this);
    }
  }
}

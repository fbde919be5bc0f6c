/*
 * Hides the controller chosen by Type, taking it out of the culler, then deletes the command from
 * its cache.
 */
using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandHide : DisplayCommandObject
  {
    public DisplayCommandHide() : base() { }

    public override void Execute()
    {
      Controller.Hide();
      Cache.Delete(this);
    }
  }
}

/*
 * Shows the controller chosen by Type: its object's bounds are recomputed, it joins the culler and
 * its area is reported as dirty.
 */
using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandShow : DisplayCommandObject
  {
    public DisplayCommandShow() : base() { }

    public override void Execute()
    {
      Controller.Show();
      Cache.Delete(this);
    }
  }
}

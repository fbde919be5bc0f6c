/*
 * Sets the frame of the sprite or animation controller picked by Type, which recomputes its
 * bounds, then deletes itself.
 */
using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandFrame : DisplayCommandSprite
  {
    public int Frame;

    public DisplayCommandFrame() : base() { }

    public override void Execute()
    {
      Controller.Frame = Frame;
      Cache.Delete(this);
    }
  }
}

/*
 * Sets the frame block of the sprite or animation controller picked by Type, which also resets its
 * frame to 0, then deletes itself from its cache.
 */
using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandBlock : DisplayCommandSprite
  {
    public int Block;

    public DisplayCommandBlock() : base() { }

    public override void Execute()
    {
      Controller.FramesBlock = Block;
      Cache.Delete(this);
    }
  }
}

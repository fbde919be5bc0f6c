/*
 * Creates a sprite animation through DisplayFactory.CreateSpriteAnimatedOnce from a sprite list,
 * frame block and animation info, then deletes itself from its cache. Unlike the other creation
 * commands it calls a fixed factory method rather than a delegate, and it passes no UID.
 */
using System.Drawing;

using Skyhook.Graphics.Core.Drawers;
using Skyhook.Graphics.Resources;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandCreateAnimationOnce : DisplayCommandCreate
  {
    public SpriteList SpriteList;

    public int FrameBlock;

    public FrameAnimationInfo Info;

    public DisplayCommandCreateAnimationOnce() : base() { }

    public override void Execute()
    {
      DisplayFactory.CreateSpriteAnimatedOnce(
        Data, Synced, SpriteList, Position, Layer,
        FrameBlock, Info);

      Cache.Delete(this);
    }
  }
}

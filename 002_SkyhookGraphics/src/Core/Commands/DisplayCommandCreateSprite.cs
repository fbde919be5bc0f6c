/*
 * Creates a sprite by calling the Constructor delegate with the frame data, UID, sprite list,
 * position, layer, frame block and frame, then deletes itself from its cache.
 */
using System.Drawing;

using Skyhook.Graphics.Core.Drawers;
using Skyhook.Graphics.Resources;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandCreateSprite : DisplayCommandCreate
  {
    public delegate void CreationFunction(FrameData data, int uid, bool synced, SpriteList spritelist,
        Point position, int layer, int block, int frame);

    /// <summary>
    /// Must be set before Execute, which invokes it directly; its last two arguments are FrameBlock
    /// and then Frame.
    /// </summary>
    public CreationFunction Constructor;

    public SpriteList SpriteList;
    public int FrameBlock;
    public int Frame;

    public DisplayCommandCreateSprite() : base() { }

    public override void Execute()
    {
      Constructor(Data, UID, Synced, SpriteList,
        Position, Layer, FrameBlock, Frame);

      Cache.Delete(this);
    }
  }
}

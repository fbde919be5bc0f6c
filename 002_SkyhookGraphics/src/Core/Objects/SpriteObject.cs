/*
 * Sprite drawn from one frame of one block of a SpriteList. The local bound is that frame's bound
 * within the current block, so changing Block or Frame recomputes both bounds. Draw passes the
 * viewport-relative position, block and frame to the sprite list.
 */
using System.Drawing;

using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources;

using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Core.Objects
{
  class SpriteObject : DisplayObject
  {
    private SpriteList SpriteList;
    private int _Frame = 0;
    private int _Block = 0;

    public SpriteObject() : base() { }

    /// <summary>
    /// Must be called before any bound, count or Draw use, since all of them read SpriteList.
    /// </summary>
    public void LoadContent(SpriteList spritelist)
    {
      SpriteList = spritelist;
    }

    public Rectangle GetFrameBound(int frame)
    {
      return SpriteList.GetFrameBound(_Block, frame);
    }

    public Rectangle GetBlockBound(int block)
    {
      return SpriteList.GetBlockBound(block);
    }

    protected override Rectangle CalculateLocalBound()
    {
      return GetFrameBound(_Frame);
    }

    internal override void Draw(IDeviceContext context)
    {
      SpriteList.Draw(context, DrawPosition, _Block, _Frame);
    }

    public int Block
    {
      get
      {
        return _Block;
      }

      set
      {
        _Block = value;
        // Goes through the Frame property, so switching blocks also recomputes the bounds.
        Frame = 0;
      }
    }

    public int Frame
    {
      get
      {
        return _Frame;
      }

      set
      {
        _Frame = value;

        UpdateAllBounds();
      }
    }

    public int FramesCount
    {
      get
      {
        // Counts the frames of the current block only.
        return SpriteList.GetFramesCount(_Block);
      }
    }

    public int BlocksCount
    {
      get
      {
        return SpriteList.BlocksCount;
      }
    }
  }
}

/*
 * Sprite controller: passes block and frame changes to its sprite object and refreshes its own
 * cached bounds after each; deletion releases the object, and the controller too when Internal.
 */
using System.Drawing;

namespace Skyhook.Graphics.Core.Objects.Controllers
{
  class ControllerSprite : Controller<SpriteObject>
  {
    public ControllerSprite() : base() { }

    protected override void DeleteObject()
    {
      DisplayFactory.Objects.Delete(Object);
      if (Internal)
      {
        DisplayFactory.Controllers.Delete(this);
      }

      base.DeleteObject();
    }

    public virtual int FramesBlock
    {
      get
      {
        return Object.Block;
      }

      set
      {
        Object.Block = value;
        // Goes through this class's Frame setter, so the controller's cached bounds follow the new
        // block; SpriteObject.Block by itself refreshes only the object's bounds.
        Frame = 0;
      }
    }

    public virtual int Frame
    {
      get
      {
        return Object.Frame;
      }

      set
      {
        Object.Frame = value;

        // Runs after the object has taken the frame, so the controller copies the object's new
        // bounds.
        UpdateAllBounds();
      }
    }

    public int FramesCount
    {
      get
      {
        return Object.FramesCount;
      }
    }

    public int BlocksCount
    {
      get
      {
        return Object.BlocksCount;
      }
    }
  }
}

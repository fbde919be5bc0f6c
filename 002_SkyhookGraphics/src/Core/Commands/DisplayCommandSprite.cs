/*
 * Base for commands that need frame access: Type picks the sprite or the animation controller
 * table.
 */
using Skyhook.Graphics.Core.Objects.Controllers;

namespace Skyhook.Graphics.Core.Commands
{
  abstract class DisplayCommandSprite : DisplayCommandWithUID
  {
    public int Type;

    public DisplayCommandSprite() : base() { }

    /// <summary>
    /// Both tables fit ControllerSprite because ControllerAnimation derives from it; any other Type
    /// gives null.
    /// </summary>
    protected ControllerSprite Controller
    {
      get
      {
        switch (Type)
        {
          case DisplayCommandTypes.Sprite:
            return Data.SpriteControllers[UID];
          case DisplayCommandTypes.Animation:
            return Data.AnimationControllers[UID];
        }

        return null;
      }
    }
  }
}

using Skyhook.Graphics.Core.Objects.Controllers;

namespace Skyhook.Graphics.Core.Commands
{
  /// <summary>
  /// Type chooses the controller table: 1 sprite, 2 animation, 3 text, 4 bar, 5 line; any other
  /// value gives null.
  /// </summary>
  abstract class DisplayCommandObject : DisplayCommandWithUID
  {
    public int Type;

    public DisplayCommandObject() : base() { }

    protected ControllerBase Controller
    {
      get
      {
        switch (Type)
        {
          case 1:
            return Data.SpriteControllers[UID];
          case 2:
            return Data.AnimationControllers[UID];
          case 3:
            return Data.TextControllers[UID];
          case 4:
            return Data.BarControllers[UID];
          case 5:
            return Data.LineControllers[UID];
        }

        return null;
      }
    }
  }
}

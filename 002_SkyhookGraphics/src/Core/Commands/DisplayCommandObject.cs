/*
 * Base for commands that work on any controller kind: Type selects which FrameData table the UID
 * is looked up in.
 */
using Skyhook.Graphics.Core.Objects.Controllers;

namespace Skyhook.Graphics.Core.Commands
{
  abstract class DisplayCommandObject : DisplayCommandWithUID
  {
    public int Type;

    public DisplayCommandObject() : base() { }

    /// <summary>
    /// Looked up on every access rather than stored, so a command reaches whatever controller the
    /// table holds for UID at the time it runs. Any Type outside the five cases gives null.
    /// </summary>
    protected ControllerBase Controller
    {
      get
      {
        switch (Type)
        {
          case DisplayCommandTypes.Sprite:
            return Data.SpriteControllers[UID];
          case DisplayCommandTypes.Animation:
            return Data.AnimationControllers[UID];
          case DisplayCommandTypes.Text:
            return Data.TextControllers[UID];
          case DisplayCommandTypes.Bar:
            return Data.BarControllers[UID];
          case DisplayCommandTypes.Line:
            return Data.LineControllers[UID];
        }

        return null;
      }
    }
  }
}

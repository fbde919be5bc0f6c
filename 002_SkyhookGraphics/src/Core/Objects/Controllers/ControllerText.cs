/*
 * Text controller: passes new content to its text object, which recomputes its own bounds;
 * deletion releases the object, and the controller too when Internal.
 */
using Skyhook.Texts;

namespace Skyhook.Graphics.Core.Objects.Controllers
{
  class ControllerText : Controller<TextObject>
  {
    public ControllerText() : base() { }

    protected override void DeleteObject()
    {
      DisplayFactory.Objects.Delete(Object);
      if (Internal)
      {
        DisplayFactory.Controllers.Delete(this);
      }

      base.DeleteObject();
    }

    public DynamicString Content
    {
      set
      {
        Object.Content = value;
      }
    }
  }
}

/*
 * Line controller: sets the line's end point through PutEnd and passes Color through; deletion
 * releases the object, and the controller too when Internal.
 */
using System.Drawing;

namespace Skyhook.Graphics.Core.Objects.Controllers
{
  class ControllerLine : Controller<LineObject>
  {
    public ControllerLine() : base() { }

    protected override void DeleteObject()
    {
      DisplayFactory.Objects.Delete(Object);
      if (Internal)
      {
        DisplayFactory.Controllers.Delete(this);
      }

      // Last, because it clears Object, which the release above still needs.
      base.DeleteObject();
    }

    /// <summary>
    /// Write-only; the end point cannot be read back through this controller.
    /// </summary>
    public Point EndPosition
    {
      set
      {
        Object.PutEnd(value);
      }
    }

    public int Color
    {
      get
      {
        return Object.Color;
      }

      set
      {
        Object.Color = value;
      }
    }
  }
}

/*
 * Bar controller: passes Width to its bar object and, on delete, releases the object to
 * DisplayFactory.Objects, and itself to DisplayFactory.Controllers only when Internal.
 */
namespace Skyhook.Graphics.Core.Objects.Controllers
{
  class ControllerBar : Controller<BarObject>
  {
    public ControllerBar() : base() { }

    protected override void DeleteObject()
    {
      DisplayFactory.Objects.Delete(Object);
      if (Internal)
      {
        DisplayFactory.Controllers.Delete(this);
      }

      // Last, because it clears Object, which the call above still needs.
      base.DeleteObject();
    }

    public int Width
    {
      get
      {
        return Object.Width;
      }

      set
      {
        Object.Width = value;
      }
    }
  }
}

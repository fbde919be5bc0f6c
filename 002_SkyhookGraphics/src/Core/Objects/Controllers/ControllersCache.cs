/*
 * Registers the five controller types with MultyCache; ControllerAnimation gets 500 and the other
 * four get 100.
 */
using Skyhook.Collections;

namespace Skyhook.Graphics.Core.Objects.Controllers
{
  class ControllersCache : MultyCache
  {
    public ControllersCache() : base()
    {
    }

    protected override void RegisterTypes()
    {
      RegisterType<ControllerSprite>(100);
      RegisterType<ControllerAnimation>(500);
      RegisterType<ControllerText>(100);
      RegisterType<ControllerBar>(100);
      RegisterType<ControllerLine>(100);
    }
  }
}

/*
 * Registers all 21 concrete display command types with the concurrent cache that each command
 * deletes itself from after Execute. Every call gives its type its own number, and the abstract
 * bases are not registered.
 */
using Skyhook.Collections;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandsCache : ConcurrentMultyCache
  {
    public DisplayCommandsCache() : base()
    {
    }

    protected override void RegisterTypes()
    {
      RegisterType<DisplayCommandCreateSprite>(10000);

      RegisterType<DisplayCommandCreateAnimationOnce>(1000);

      RegisterType<DisplayCommandCreateText>(20);

      RegisterType<DisplayCommandCreateBar>(20);

      RegisterType<DisplayCommandCreateLine>(20);

      RegisterType<DisplayCommandCreateBrightnessFilter>(20);

      RegisterType<DisplayCommandDelete>(1000);

      RegisterType<DisplayCommandShow>(10000);

      RegisterType<DisplayCommandHide>(5000);

      // The largest number, 50000, goes to put, frame, block and both animation-start commands;
      // the smallest, 20, goes to text, bar, line and filter creation and to bar width.
      RegisterType<DisplayCommandPut>(50000);

      RegisterType<DisplayCommandDepth>(5000);

      RegisterType<DisplayCommandFrame>(50000);

      RegisterType<DisplayCommandBlock>(50000);

      RegisterType<DisplayCommandContent>(100);

      RegisterType<DisplayCommandBarWidth>(20);

      RegisterType<DisplayCommandLineColor>(1000);

      RegisterType<DisplayCommandLineEndPosition>(1000);

      RegisterType<DisplayCommandStartFrameAnimationSync>(50000);

      RegisterType<DisplayCommandStartFrameAnimation>(50000);

      RegisterType<DisplayCommandStopAnimations>(10000);

      RegisterType<DisplayCommandUpdate>(100);
    }
  }
}

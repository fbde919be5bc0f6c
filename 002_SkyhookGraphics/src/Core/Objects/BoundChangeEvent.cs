/*
 * Event whose Call hands the raising bounded object to a subscriber's OnBoundChanged.
 */
namespace Skyhook.Graphics.Core.Objects
{
  internal class BoundChangeEvent
    : Event<IBoundChangeListener, BoundedObject>
  {
    public BoundChangeEvent() { }

    protected override void Call(BoundedObject caller, IBoundChangeListener subsriber)
    {
      subsriber.OnBoundChanged(caller);
    }
  }
}

/*
 * Sets the depth of the controller chosen by Type, the first key when display objects are
 * compared, then deletes itself.
 */
using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandDepth : DisplayCommandObject
  {
    public float Depth;

    public DisplayCommandDepth() : base() { }

    public override void Execute()
    {
      Controller.SetDepth(Depth);
      Cache.Delete(this);
    }
  }
}

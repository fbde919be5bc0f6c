/*
 * Stops every animator on the animation controller with this UID after first advancing them to
 * Data.FrameAligned, then deletes the command.
 */
using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandStopAnimations : DisplayCommandWithUID
  {
    public DisplayCommandStopAnimations() : base() { }

    public override void Execute()
    {
      Data.AnimationControllers[UID].StopAnimations(Data.FrameAligned);
      Cache.Delete(this);
    }
  }
}

/*
 * Starts a frame animation on the animation controller with this UID, its length given in ticks,
 * then deletes itself from its cache.
 */
using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandStartFrameAnimationSync : DisplayCommandWithUID
  {
    public FrameAnimationInfo Info;

    public DisplayCommandStartFrameAnimationSync() : base() { }

    public override void Execute()
    {
      var animationcontroller = Data.AnimationControllers[UID];

      // Ticks scaled to santiframes: Duration 10 and FramesPerTick 3 give 10 * 3 * 100 = 3000. A
      // Duration of 0 gives 0, and the animator then refuses to start.
      int durationsantiframes = Info.Duration * Data.FramesPerTick * 100;
      animationcontroller.StartFrameAnimation(Data.FrameAligned, Info.FrameFrom, Info.Frames, durationsantiframes, Info.Loop);

      Cache.Delete(this);
    }
  }
}

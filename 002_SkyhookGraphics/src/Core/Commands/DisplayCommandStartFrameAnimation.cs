/*
 * Starts a frame animation on the animation controller with this UID at Data.FrameAligned, with a
 * duration derived from the animation's FPS, then deletes itself.
 */
using System.Drawing;

using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandStartFrameAnimation : DisplayCommandWithUID
  {
    public FrameAnimationInfo Info;

    public DisplayCommandStartFrameAnimation() : base() { }

    public override void Execute()
    {
      var animationcontroller = Data.AnimationControllers[UID];

      // Per-frame length times frame count, in integer arithmetic: FramesPerSecond 60, FPS 12 and
      // 8 frames give 6000 / 12 * 8 = 4000. FPS 0 throws on the division.
      int durationsantiframes = Data.FramesPerSecond * 100 / Info.FPS * Info.Frames;
      animationcontroller.StartFrameAnimation(Data.FrameAligned, Info.FrameFrom, Info.Frames, durationsantiframes, Info.Loop);

      Cache.Delete(this);
    }
  }
}

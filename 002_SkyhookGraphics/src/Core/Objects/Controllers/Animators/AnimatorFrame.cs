/*
 * Frame animator: each step count is mapped to a frame counted from FrameFrom and wrapped by the
 * block's frame count.
 */
namespace Skyhook.Graphics.Core.Objects.Controllers.Animators
{
  class AnimatorFrame : Animator
  {
    private int FrameFrom;
    private int Frames;
    private int BlockFrames;

    public AnimatorFrame() : base() { }

    public void Initialize(int framefrom, int frames)
    {
      FrameFrom = framefrom;
      Frames = frames;

      // Read once here, so Initialize must come after Attach and after any block change.
      BlockFrames = Object.FramesCount;
    }

    protected override void DoSteps(int stepsdone)
    {
      // With FrameFrom 2, Frames 4 and 5 frames in the block, step 1 shows frame 2 and step 4
      // shows (3 + 2) % 5 = 0.
      int frame = ((stepsdone - 1) % Frames + FrameFrom) % BlockFrames;
      Object.Frame = frame;
    }
  }
}

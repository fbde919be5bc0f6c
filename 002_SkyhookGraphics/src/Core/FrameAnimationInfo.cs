/*
 * Frame animation parameters: the sync start reads Duration, the other start reads FPS.
 */
namespace Skyhook.Graphics.Core
{
  struct FrameAnimationInfo
  {
    public int FrameFrom;
    public int Frames;

    public int Duration;

    public int FPS;

    public bool Loop;
  }
}

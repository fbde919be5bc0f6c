namespace Skyhook.Graphics
{
  /// <summary>
  /// Interface for animation objects.
  /// </summary>
  public interface IAnimation : ISprite
  {

    /// <summary>
    /// Start playing animation by calculating current frame by engine ticks.
    /// </summary>
    /// <param name="framefrom">First animation frame to play in animations block.</param>
    /// <param name="frames">Frames count to play.</param>
    /// <param name="durationticks">Duration in engine ticks.</param>
    /// <param name="loop">Is animation looping.</param>
    void StartFrameAnimationSync(int framefrom, int frames, int durationticks, bool loop);

    /// <summary>
    /// Start playing blocks frame of animation by calculating current frame by engine ticks.
    /// </summary>
    /// <param name="durationticks">Duration in engine ticks.</param>
    /// <param name="loop">Is animation looping.</param>
    void StartFrameAnimationSync(int durationticks, bool loop);

    /// <summary>
    /// Start playing bounded animation.
    /// </summary>
    /// <param name="framefrom">First animation frame to play in animations block.</param>
    /// <param name="frames">Frames count to play.</param>
    /// <param name="fps">Playing frame rate.</param>
    /// <param name="loop">Is animation looping.</param>
    void StartFrameAnimation(int framefrom, int frames, int fps, bool loop);

    /// <summary>
    /// Start playing block of animation.
    /// </summary>
    /// <param name="fps">Playing frame rate.</param>
    /// <param name="loop">Is animation looping.</param>
    void StartFrameAnimation(int fps, bool loop);

    /// <summary>
    /// Stops all animating.
    /// </summary>
    void StopAnimations();
  }
}

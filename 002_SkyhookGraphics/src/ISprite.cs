namespace Skyhook.Graphics
{
  /// <summary>
  /// Interface for sprite objects.
  /// </summary>
  public interface ISprite : IObject
  {

    /// <summary>
    /// Index of block in of frames in sprite list; e.g. blocks of animations in character sprite list.
    /// </summary>
    int FrameBlock { get; set; }

    /// <summary>
    /// Amount of blocks of frames in sprite list.
    /// </summary>
    int FrameBlocksCount { get; }

    /// <summary>
    /// Index of frame in block of frames; frame of animation in block of animations.
    /// </summary>
    int Frame { get; set; }

    /// <summary>
    /// Amount of frames in current block.
    /// </summary>
    int FramesCount { get; }
  }
}

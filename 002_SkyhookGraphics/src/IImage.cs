namespace Skyhook.Graphics
{
  /// <summary>
  /// Interface for image objects: an image drawn as a single sprite.
  /// </summary>
  public interface IImage : IObject
  {
  }
}

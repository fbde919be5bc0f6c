using Skyhook.Texts;

namespace Skyhook.Graphics
{
  /// <summary>
  /// Interface for text objects.
  /// </summary>
  public interface IText : IObject
  {

    /// <summary>
    /// Text displayed by this object.
    /// </summary>
    DynamicString Content { set; }
  }
}

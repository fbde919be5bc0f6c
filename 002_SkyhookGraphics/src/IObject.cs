using System.Drawing;

namespace Skyhook.Graphics
{
  /// <summary>
  /// Interface for all graphical objects: animations, sprites and texts.
  /// </summary>
  public interface IObject
  {
    int Layer { get; }

    Point Position { get; }

    float Depth { get; set; }

    /// <summary>
    /// Moves the object.
    /// </summary>
    void Put(Point position);

    void Show();

    void Hide();

    void Delete();
  }
}

/*
 * Public bar interface: a settable width, a read-only height and the common object operations.
 */
namespace Skyhook.Graphics
{
  public interface IBar : IObject
  {
    int Width { get; set; }

    int Height { get; }
  }
}

/*
 * Public line interface adding a settable end point and an integer color.
 */
using System.Drawing;

namespace Skyhook.Graphics
{
  public interface ILine : IObject
  {
    Point EndPosition { get; set; }

    int Color { get; set; }
  }
}

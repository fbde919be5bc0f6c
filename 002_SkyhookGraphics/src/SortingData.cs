using System.Drawing;

namespace Skyhook.Graphics
{
  /// <summary>
  /// Should map every point of screen to number.
  /// For objects sorting by depth and Y coordinate.
  /// </summary>
  /// <param name="position">Point of screen.</param>
  /// <returns>Sorting value.</returns>
  public delegate float SortingDataFunction(Point position);
}

/*
 * Creates a line by calling the Constructor delegate with the frame data, UID, color and both end
 * points, then deletes itself from its cache.
 */
using System.Drawing;

using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandCreateLine : DisplayCommandCreate
  {
    /// <summary>
    /// Unlike the other creation delegates, layer comes last here, after the end position.
    /// </summary>
    public delegate void CreationFunction(FrameData data, int uid, bool synced, int color,
      Point position, Point endposition, int layer);

    /// <summary>
    /// Must be set before Execute, which invokes it directly.
    /// </summary>
    public CreationFunction Constructor;

    public int Color;
    public Point EndPosition = Point.Empty;

    public DisplayCommandCreateLine() : base() { }

    public override void Execute()
    {
      Constructor(Data, UID, Synced, Color,
        Position, EndPosition, Layer);

      Cache.Delete(this);
    }
  }
}

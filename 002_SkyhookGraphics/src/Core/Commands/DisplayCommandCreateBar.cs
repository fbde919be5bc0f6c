/*
 * Creates a bar by calling the Constructor delegate with the frame data, UID and the command's
 * fields, then deletes itself from its cache.
 */
using System.Drawing;

using Skyhook.Graphics.Core.Drawers;
using Skyhook.Graphics.Resources;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandCreateBar : DisplayCommandCreate
  {
    public delegate void CreationFunction(FrameData data, int uid, bool synced, Bar bar,
      Point position, int layer, int width);

    /// <summary>
    /// Must be set before Execute, which invokes it directly.
    /// </summary>
    public CreationFunction Constructor;

    public Bar Bar;
    public int Width;

    public DisplayCommandCreateBar() : base() { }

    public override void Execute()
    {
      Constructor(Data, UID, Synced, Bar,
        Position, Layer, Width);

      Cache.Delete(this);
    }
  }
}

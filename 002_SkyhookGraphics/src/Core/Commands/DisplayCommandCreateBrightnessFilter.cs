/*
 * Creates a brightness filter by calling the Constructor delegate with the frame data, UID,
 * filter, position, layer and four byte values, then deletes itself from its cache.
 */
using System.Drawing;

using Skyhook.Graphics.Core.Drawers;
using Skyhook.Graphics.Resources;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandCreateBrightnessFilter : DisplayCommandCreate
  {
    public delegate void CreationFunction(FrameData data, int uid, bool synced, BrightnessFilter filter,
      Point position, int layer, byte v1, byte v2, byte v3, byte v4);

    /// <summary>
    /// Must be set before Execute, which invokes it directly.
    /// </summary>
    public CreationFunction Constructor;

    public BrightnessFilter Filter;
    /// <summary>
    /// V1 to V4 go to Constructor unchanged and in this order.
    /// </summary>
    public byte V1;
    public byte V2;
    public byte V3;
    public byte V4;

    public DisplayCommandCreateBrightnessFilter() : base() { }

    public override void Execute()
    {
      Constructor(Data, UID, Synced, Filter,
        Position, Layer, V1, V2, V3, V4);

      Cache.Delete(this);
    }
  }
}

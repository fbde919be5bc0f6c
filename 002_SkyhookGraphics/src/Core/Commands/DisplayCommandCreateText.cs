/*
 * Creates a text object by calling the Constructor delegate with the frame data, UID, font,
 * position, layer and content, then deletes itself from its cache.
 */
using System.Drawing;

using Skyhook.Graphics.Core.Drawers;
using Skyhook.Graphics.Resources;
using Skyhook.Texts;

using Font = Skyhook.Graphics.Resources.Font;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandCreateText : DisplayCommandCreate
  {
    public delegate void CreationFunction(FrameData data, int uid, bool synced, Font font,
      Point position, int layer, DynamicString content);

    /// <summary>
    /// Must be set before Execute, which invokes it directly.
    /// </summary>
    public CreationFunction Constructor;

    public Font Font;
    /// <summary>
    /// Starts as its own DynamicString instance; that same instance is what Execute passes to
    /// Constructor.
    /// </summary>
    public DynamicString Content = new DynamicString();

    public DisplayCommandCreateText() : base() { }

    public override void Execute()
    {
      Constructor(Data, UID, Synced, Font,
        Position, Layer, Content);

      Cache.Delete(this);
    }
  }
}

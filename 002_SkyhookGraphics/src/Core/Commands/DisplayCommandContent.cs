/*
 * Hands Content to the text controller with this UID, whose text object takes it through Replace
 * and recomputes its bounds; then the command deletes itself from its cache.
 */
using Skyhook.Graphics.Core.Drawers;
using Skyhook.Texts;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandContent : DisplayCommandWithUID
  {
    public DynamicString Content = new DynamicString();

    public DisplayCommandContent() : base() { }

    public override void Execute()
    {
      Data.TextControllers[UID].Content = Content;
      Cache.Delete(this);
    }
  }
}

/*
 * Holds one asset's text; it counts as null without text.
 */
using Skyhook.Resources;

namespace Skyhook.Tests
{
    public class TextData : ResourceData
    {
        public string Text;

        public override bool IsNull() { return Text == null; }
    }
}

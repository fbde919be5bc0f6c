/*
 * Resource that copies text from loaded data; null whenever that text is null.
 */
using Skyhook.Resources;

namespace Skyhook.Tests
{
    public class TextResource : Resource<TextData>
    {
        public string Text { get; private set; }

        protected override void Initialize(TextData data) { Text = data.Text; }

        public override bool IsNull() { return Text == null; }
    }
}

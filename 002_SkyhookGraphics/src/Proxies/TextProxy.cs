/*
 * Handle for a text object that records its font, position and layer, and forwards content changes
 * to the display operator.
 */
using System.Drawing;
using Skyhook.Graphics.Core;
using Skyhook.Graphics.Core.Commands;
using Skyhook.Graphics.Resources;
using Skyhook.Texts;
using Font = Skyhook.Graphics.Resources.Font;

namespace Skyhook.Graphics.Proxies
{
    internal class TextProxy : ObjectProxy, IText
    {
        private Font Font;

        public TextProxy()
        {
            Type = DisplayCommandTypes.Text;
        }

        public void Initialize(int uid, DisplayOperator op, Font font, Point position, int layer)
        {
            Initialize(uid, op);
            Font = font;
            Position = position;
            Layer = layer;
        }

        /// <summary>
        /// Write-only and not stored locally; every assignment sends a command, even if the value
        /// is unchanged.
        /// </summary>
        public DynamicString Content
        {
            set
            {
                Operator.TextContent(UID, value);
            }
        }
    }
}

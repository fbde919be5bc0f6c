using System.Drawing;
using Skyhook.GUIs;

namespace Skyhook.Tests
{
    /// <summary>
    /// A game's element that counts the right clicks and rollovers routed to it.
    /// </summary>
    public class ClickElement : GUIElement
    {
        public int Clicks, RollOvers, RollOuts;

        public ClickElement(GUI gui, GUIElement parent) : base(gui, parent)
        {
        }

        public override void OnMouseRClick(Point position)
        {
            Clicks++;
        }

        public override void OnMouseRollOver() { RollOvers++; }

        public override void OnMouseRollOut() { RollOuts++; }
    }
}

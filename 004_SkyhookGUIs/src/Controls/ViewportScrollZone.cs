/*
 * Marks a region where the pointer entering starts display scrolling at a fixed speed, or stops it
 * when the speed is zero. It also switches the cursor to the given state.
 */
using System.Drawing;

namespace Skyhook.GUIs.Controls
{
    public class ViewportScrollZone : GUIElement
    {
        private Point Speed = Point.Empty;
        private int Cursor = -1;

        public ViewportScrollZone(Point speed, int cursor, GUI gui, GUIElement parent) : base(gui, parent)
        {
            Speed = speed;
            this.Cursor = cursor;
        }

        public override void OnMouseRollOver()
        {
            if (Speed != Point.Empty)
                GUI.Display.StartScroll(Speed);
            else
                GUI.Display.StopScroll();

            GUI.Cursor.ChangeState(Cursor);
        }
    }
}

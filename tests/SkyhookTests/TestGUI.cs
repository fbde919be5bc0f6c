using System.Drawing;
using Skyhook.Application;
using Skyhook.GUIs;
using Skyhook.GUIs.Controls;

namespace Skyhook.Tests
{
    /// <summary>
    /// A game's GUI on a 160x120 screen: a red cursor over the middle, a green one and
    /// scrolling on the right edge, a clickable corner and a label in a panel.
    /// </summary>
    public class TestGUI : GUI
    {
        public const int Arrow = 0, Scroll = 1;

        public ClickElement Corner;
        public GUIElement Panel;
        public Label Title;

        public TestGUI(Game game, int layer) : base(game, game.Display, layer)
        {
        }

        protected override void RegisterCursorStates()
        {
            Cursor.RegisterState(Arrow, "redsquare");
            Cursor.RegisterState(Scroll, "greensquare");
        }

        protected override void SetDefaultCursorState()
        {
            Cursor.ChangeState(Arrow);
        }

        protected override void CreateElements(GUIElement root)
        {
            new ViewportScrollZone(Point.Empty, Arrow, this, root) { Position = new Point(8, 8), Size = new Size(144, 104) };
            new ViewportScrollZone(new Point(1, 0), Scroll, this, root) { Position = new Point(152, 0), Size = new Size(8, 120) };
            Corner = new ClickElement(this, root) { Size = new Size(8, 8) };
            Panel = new GUIElement(this, root);
            Title = new Label("small", this, Panel, "A") { Position = new Point(10, 10) };
        }

        public void RightClick(Point position)
        {
            MouseRClick(position);
        }
    }
}

/*
 * Wraps a text object, made from a named font resource, as a GUI element. Position, depth and
 * visibility changes from the element tree go to that text object. The text is shown once built,
 * at Point.Empty, until Position is set.
 */
using Skyhook.Graphics;
using Skyhook.Graphics.Resources;
using System.Drawing;
using Skyhook.Texts;

namespace Skyhook.GUIs.Controls
{
    public class Label : GUIElement
    {
        private IText TextObject;

        public Label(string fontname, GUI gui, GUIElement parent, string content) : base(gui, parent)
        {
            var font = GUI.Game.Resources.Factory.LoadResource<Skyhook.Graphics.Resources.Font>(fontname);
            TextObject = GUI.Display.Factory.CreateText(font, Point.Empty, GUI.Layer, content);
            TextObject.Show();
        }

        /// <summary>
        /// Write-only: content can be replaced but not read back through the label.
        /// </summary>
        public DynamicString Content
        {
            set { TextObject.Content = value; }
        }

        protected override void Put(Point position)
        {
            TextObject.Put(position);
        }

        protected override void SetDepth(float depth)
        {
            TextObject.Depth = depth;
        }

        public override void Show()
        {
            TextObject.Show();
        }

        public override void Hide()
        {
            TextObject.Hide();
        }
    }
}

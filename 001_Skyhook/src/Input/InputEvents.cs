using System.Windows.Forms;

namespace Skyhook.Input
{
    /// <summary>
    /// Reads the mouse on each Update and raises events for what changed since the last one.
    /// </summary>
    public static class InputEvents
    {
        public static event Events.PointEvent OnMouseMove;

        public static event Events.PointEvent OnMouseRClick;

        public static MouseState MouseState { get; private set; } = new MouseState();

        /// <summary>
        /// Game window whose client coordinates positions are given in; set by the game.
        /// </summary>
        public static Control Window { get; set; }

        public static void Update()
        {
            var position = Control.MousePosition;
            if (Window != null)
                position = Window.PointToClient(position);
            bool rightbutton = (Control.MouseButtons & MouseButtons.Right) != 0;

            if (position != MouseState.Position)
            {
                MouseState.Position = position;
                Events.RaisePointEvent(OnMouseMove, position);
            }

            // A click is raised once, when the right button goes down.
            if (rightbutton && !MouseState.RightButton)
                Events.RaisePointEvent(OnMouseRClick, position);
            MouseState.RightButton = rightbutton;
        }
    }
}

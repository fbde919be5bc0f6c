using System.Drawing;

namespace Skyhook.Input
{
    /// <summary>
    /// Mouse as last read by InputEvents.Update; Position is in the game window's client
    /// coordinates.
    /// </summary>
    public class MouseState
    {
        public Point Position { get; internal set; }

        public bool RightButton { get; internal set; }
    }
}

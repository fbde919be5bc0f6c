/*
 * Drives a whole game with a GUI on the software platform. It moves the real pointer and polls the
 * frames the renderer writes to disk. It checks drawing under the pointer, edge scrolling,
 * right-click routing, a panel carrying its label, and rollover events. It ends by letting the
 * first tick close the window.
 */
using System.Drawing;
using System.IO;
using System.Threading;
using Skyhook.Application;
using Skyhook.Graphics;
using Skyhook.GUIs;
using Xunit;
using static Skyhook.Tests.DisplayHarness;
using Sprite = Skyhook.Tests.GraphicsFiles.Sprite;

namespace Skyhook.Tests
{
    public class GUITests
    {
        [Fact]
        public void GUIRoutesPointerToElementsCursorAndScrolling()
        {
            string settings = GameTests.Settings();
            string folder = Path.GetDirectoryName(settings), data = Path.Combine(folder, "Data"), screen = Path.Combine(folder, "screen.ppm");
            // The assets go into the folder that the settings file names as DataFolder.
            GraphicsFiles.SpriteList(data, "redsquare", new[] { new Sprite(4, 4, Red) });
            GraphicsFiles.SpriteList(data, "greensquare", new[] { new Sprite(4, 4, Green) });
            GraphicsFiles.Font(data, "small", ('A', 5, new Sprite(4, 6, White)));
            var game = new Game(settings, new DisplayDescription { WorldLayers = 1, OverlayLayers = 1, WorldSize = new Size(1000, 500) });
            var gui = new TestGUI(game, 1);
            gui.Initialize();
            game.Display.OnFrameStart += gui.Draw;
            game.Display.StartDraw();

            // Moves the real system cursor. The frame must show the red square under the pointer
            // and the white glyph at (10,10).
            System.Windows.Forms.Cursor.Position = game.Window.PointToScreen(new Point(30, 30));
            Assert.NotNull(WaitFrame(screen, f => f[30, 30] == Red && f[33, 33] == Red && f[10, 10] == White));

            // Over the right edge the display scrolls and the cursor turns to its scroll state.
            System.Windows.Forms.Cursor.Position = game.Window.PointToScreen(new Point(155, 60));
            Assert.NotNull(WaitFrame(screen, f => f[155, 60] == Green && f[30, 30] == Black));
            // The viewport is polled rather than read once, because it moves over several frames.
            Assert.NotNull(WaitFrame(screen, f => game.Display.ViewportLocation.X > 3));

            System.Windows.Forms.Cursor.Position = game.Window.PointToScreen(new Point(30, 30));
            Assert.NotNull(WaitFrame(screen, f => f[30, 30] == Red));
            // Once the pointer is back away from the edge, scrolling stops: the viewport stays put
            // for 200 ms.
            int x = game.Display.ViewportLocation.X;
            Thread.Sleep(200);
            Assert.Equal(x, game.Display.ViewportLocation.X);

            // Only the click at (2,2) lands on the corner element.
            gui.RightClick(new Point(2, 2));
            gui.RightClick(new Point(100, 100));
            Assert.Equal(1, gui.Corner.Clicks);

            // Moving the panel carries its label along; its depth too.
            gui.Panel.Position = new Point(40, 50);
            gui.Panel.Depth = 5;
            Assert.Equal(new Point(50, 60), gui.Title.Position);
            Assert.Equal(5, gui.Title.Depth);
            Assert.NotNull(WaitFrame(screen, f => f[50, 60] == White && f[10, 10] == Black));

            // A child left along with its parent rolls out, and over again on coming straight back.
            var root = new GUIElement(gui, null);
            // The child sits at (10,10) inside a 50 by 50 parent. (15,15) is over the child, and
            // (70,70) is outside both.
            var child = new ClickElement(gui, new GUIElement(gui, root) { Size = new Size(50, 50) }) { Position = new Point(10, 10), Size = new Size(10, 10) };
            foreach (var position in new[] { new Point(15, 15), new Point(70, 70), new Point(15, 15) })
                root.OnMouseMove(position);
            Assert.Equal(new[] { 2, 1 }, new[] { child.RollOvers, child.RollOuts });

            // The first tick closes the window, so Run returns and the test ends.
            game.Logic = new TickLogic(tick => game.Window.Close());
            game.Run();
        }
    }
}

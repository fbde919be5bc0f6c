/*
 * Tests that a Game built from a settings file sizes its window and device from that file, runs
 * loop ticks into its logic until the window closes, rejects an unknown platform, and raises mouse
 * moves from the real pointer. Settings gives each test its own temp folder and points the
 * renderer at a screen file there through an environment variable.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Skyhook.Application;
using Skyhook.Graphics;
using Skyhook.Input;
using Xunit;

namespace Skyhook.Tests
{
    public class GameTests
    {
        /// <summary>
        /// A settings file and an empty Data folder in a new temp folder; frames go to screen.ppm
        /// there.
        /// </summary>
        public static string Settings(string platform = "software")
        {
            string folder = TestFolder.Create();
            Directory.CreateDirectory(Path.Combine(folder, "Data"));
            // Set before the Game is created, so the renderer writes its frames into this test's
            // folder.
            Environment.SetEnvironmentVariable("SKYHOOK_SCREEN", Path.Combine(folder, "screen.ppm"));
            string file = Path.Combine(folder, "game.ini");
            File.WriteAllText(file, "[Display]\nWidth=160\nHeight=120\nFullScreen=false\n[Core]\nName=Test\nUpdatesPerSecond=30\n"
                + "Platform=" + platform + "\nDataFolder=" + Path.Combine(folder, "Data") + "\n");
            return file;
        }

        [Fact]
        public void GameRunsTicksIntoLogicUntilItsWindowCloses()
        {
            string settings = Settings();
            var game = new Game(settings, new DisplayDescription());
            Assert.Equal("Test", game.Window.Text);
            Assert.Equal(new Size(160, 120), game.Window.ClientSize);
            Assert.Equal(new Size(160, 120), game.Device.Viewport);

            // A loop pass that is behind runs several ticks, and it finishes after a close; no
            // pass may begin after it.
            bool closed = false;
            int passesafterclose = 0;
            // Counts every pass begun after the close, which happens during tick 10.
            game.Loop.OnBeginTick += () => passesafterclose += closed ? 1 : 0;
            game.Logic = new TickLogic(tick =>
            {
                if (tick == 10)
                {
                    closed = true;
                    game.Window.Close();
                }
            });
            game.Run();

            var ticks = ((TickLogic)game.Logic).Ticks;
            // Ticks run without gaps from -1, and the run reaches tick 10, where the close came.
            Assert.Equal(Enumerable.Range(-1, ticks.Count), ticks);
            Assert.Contains(10, ticks);
            Assert.Equal(0, passesafterclose);
            Assert.True(game.Window.IsDisposed);
            // At least one frame was presented to the file.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(settings), "screen.ppm")));
        }

        [Fact]
        public void UnknownPlatformFailsNamingIt()
        {
            // "vector" is no known platform, so construction throws.
            var error = Assert.Throws<Exception>(() => new Game(Settings("vector"), new DisplayDescription()));
            Assert.Contains("vector", error.Message);
        }

        [Fact]
        public void PointerMovingOverTheWindowRaisesMouseMove()
        {
            var game = new Game(Settings(), new DisplayDescription());
            var moves = new System.Collections.Generic.List<Point>();
            // Kept in a variable so the same delegate can be removed from the static event in
            // finally, and later tests do not receive these moves.
            Events.PointEvent record = moves.Add;
            InputEvents.OnMouseMove += record;
            game.Logic = new TickLogic(tick =>
            {
                if (tick == 1)
                {
                    System.Windows.Forms.Cursor.Position = game.Window.PointToScreen(new Point(12, 20));
                    // Polls input at once, so the move is raised within this tick, before the
                    // window closes.
                    InputEvents.Update();
                    game.Window.Close();
                }
            });
            try
            {
                game.Run();
            }
            finally
            {
                InputEvents.OnMouseMove -= record;
            }

            // Both the last move and the stored state hold the window-relative point.
            Assert.Equal(new Point(12, 20), moves[moves.Count - 1]);
            Assert.Equal(new Point(12, 20), InputEvents.MouseState.Position);
        }
    }
}

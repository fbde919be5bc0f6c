/*
 * Tests the graphics layer end to end, from resources loaded out of files written into a temporary
 * folder to what finally shows in drawn frames. Each test builds a DisplayHarness from a
 * folder-writing callback and, for most tests, a three-layer description. It then loads resources
 * by name and creates objects through the display's factory. Checks poll with WaitFrame until a
 * drawn frame's pixels meet a predicate, so visible changes are checked asynchronously. StartDraw
 * must run before frames arrive; objects may be created before or after it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using Skyhook.Graphics;
using Skyhook.Graphics.Resources;
using Skyhook.Texts;
using Xunit;
using static Skyhook.Tests.DisplayHarness;
using Sprite = Skyhook.Tests.GraphicsFiles.Sprite;
using Font = Skyhook.Graphics.Resources.Font;
using Image = Skyhook.Graphics.Resources.Image;

namespace Skyhook.Tests
{
    public class GraphicsTests
    {
        /// <summary>
        /// Writes the files most tests share: "tiles", whose block 0 holds a red frame then a green
        /// one and whose block 1 holds a single blue frame, all 8 by 8, plus an all-white
        /// "picture".
        /// </summary>
        static void Tiles(string folder)
        {
            GraphicsFiles.SpriteList(folder, "tiles", new[] { new Sprite(8, 8, Red), new Sprite(8, 8, Green) }, new[] { new Sprite(8, 8, Blue) });
            GraphicsFiles.Png(folder, "picture", 8, Enumerable.Repeat(White, 8).ToArray());
        }

        /// <summary>
        /// Fonts and text objects take a DynamicString rather than a string, so the text is built
        /// empty and then filled through Replace.
        /// </summary>
        static DynamicString Text(string content)
        {
            var text = new DynamicString();
            text.Replace(content);
            return text;
        }

        [Fact]
        public void GraphicsResourcesLoadFromTheirFiles()
        {
            using (var h = new DisplayHarness(folder =>
            {
                // Block 0 holds an 8 by 8 frame at the origin and a 10 by 6 frame offset by (2,
                // 3); block 1 holds one 4 by 4 frame offset by (-2, -1).
                GraphicsFiles.SpriteList(folder, "units", new[] { new Sprite(8, 8, Red), new Sprite(10, 6, Green, 2, 3) }, new[] { new Sprite(4, 4, Blue, -2, -1) });
                // 'A' advances 5 with a 4 by 6 glyph, and 'B' advances 6 with a 5 by 7 glyph
                // raised one row. In "AB?A" the glyphs start at x 0, 5 and 11, so the bound spans
                // x 0 to 15 and y -1 to 6.
                GraphicsFiles.Font(folder, "small", ('A', 5, new Sprite(4, 6, White)), ('B', 6, new Sprite(5, 7, White, 0, -1)));
                GraphicsFiles.Png(folder, "picture", 3, Red, Green);
                GraphicsFiles.Png(folder, "health", 4, Red, Green, Blue);
                GraphicsFiles.Mask(folder, "shade", 16, 8);
            }))
            {
                var units = h.Load<SpriteList>("Units");
                Assert.Equal(2, units.BlocksCount);
                // A block index past the last block gives a count of 0; no exception is expected.
                Assert.Equal(new[] { 2, 1, 0 }, new[] { units.GetFramesCount(0), units.GetFramesCount(1), units.GetFramesCount(2) });
                Assert.Equal(new Rectangle(2, 3, 10, 6), units.GetFrameBound(0, 1));
                // The block bound is the union of its frame bounds: (0,0,8,8) and (2,3,10,6) reach
                // x 12 and y 9.
                Assert.Equal(new Rectangle(0, 0, 12, 9), units.GetBlockBound(0));
                Assert.Equal(new Rectangle(-2, -1, 4, 4), units.GetBlockBound(1));
                // Lookup ignores case, and a second load returns the cached instance rather than a
                // new one.
                Assert.Same(units, h.Load<SpriteList>("units"));

                // Glyphs follow one another by their advances; a char with no glyph adds nothing.
                Assert.Equal(new Rectangle(0, -1, 15, 7), h.Load<Font>("small").GetBound(Text("AB?A")));

                Assert.Equal(new Rectangle(0, 0, 3, 2), h.Load<Image>("picture").Bound);
                var bar = h.Load<Bar>("health");
                Assert.Equal(3, bar.Height);
                // The width comes from the argument and the height from the bar itself, giving 7
                // by 3.
                Assert.Equal(new Rectangle(0, 0, 7, 3), bar.GetBound(7));
                Assert.Equal(new Rectangle(0, 0, 16, 8), h.Load<BrightnessFilter>("shade").Bound);

                // A missing file surfaces as a plain Exception whose message names the requested
                // resource, for each resource type tried.
                var error = Assert.Throws<Exception>(() => h.Load<SpriteList>("nothing"));
                Assert.Contains("nothing", error.Message);
                Assert.Contains("nothing", Assert.Throws<Exception>(() => h.Load<Image>("nothing")).Message);
            }
        }

        [Fact]
        public void SpritesAndImagesShowMoveChangeHideAndDelete()
        {
            using (var h = new DisplayHarness(Tiles, ThreeLayers()))
            {
                var factory = h.Display.Factory;
                var picture = h.Load<Image>("picture");
                h.Display.StartDraw();
                // The sprite is placed at (4, 4) on layer 1 and shows block 0, frame 0, which is
                // red.
                var sprite = factory.CreateSprite(h.Load<SpriteList>("tiles"), new Point(4, 4), 1, 0, 0);
                IImage image = factory.CreateImage(picture, new Point(40, 4), 1);
                sprite.Show();
                image.Show();
                // The 8-pixel sprite covers x and y 4 to 11, so (11, 11) is red and (12, 12) is
                // already background.
                Assert.NotNull(h.WaitFrame(f => f[4, 4] == Red && f[11, 11] == Red && f[12, 12] == Black && f[40, 4] == White));

                sprite.Put(new Point(20, 20));
                // Moving must also clear the old area, so the old corner (4, 4) has to turn black.
                Assert.NotNull(h.WaitFrame(f => f[20, 20] == Red && f[4, 4] == Black));
                sprite.Frame = 1;
                Assert.NotNull(h.WaitFrame(f => f[20, 20] == Green));
                sprite.FrameBlock = 1;
                Assert.NotNull(h.WaitFrame(f => f[20, 20] == Blue));
                // Both counts describe the current state: there are two blocks in all, and block 1
                // has only one frame.
                Assert.Equal(2, sprite.FrameBlocksCount);
                Assert.Equal(1, sprite.FramesCount);
                // A block change restarts at frame 0, so frame 1 of the old block is sent again.
                sprite.FrameBlock = 0;
                sprite.Frame = 1;
                Assert.NotNull(h.WaitFrame(f => f[20, 20] == Green));

                sprite.Hide();
                // Hiding the sprite must not disturb the image drawn beside it.
                Assert.NotNull(h.WaitFrame(f => f[20, 20] == Black && f[40, 4] == White));
                image.Delete();
                Assert.NotNull(h.WaitFrame(f => f[40, 4] == Black));

                // Static objects appear without a Show call, and no handle is kept for them.
                factory.CreateSpriteStatic(h.Load<SpriteList>("tiles"), new Point(4, 40), 1, 0, 1);
                factory.CreateImageStatic(picture, new Point(40, 40), 2);
                Assert.NotNull(h.WaitFrame(f => f[4, 40] == Green && f[40, 40] == White));
            }
        }

        [Fact]
        public void BackgroundLayerShowsHidesAndDeletesWhileDrawing()
        {
            using (var h = new DisplayHarness(Tiles, ThreeLayers()))
            {
                h.Display.StartDraw();
                // The first frame is awaited before anything is created, so showing, hiding and
                // deleting all happen while drawing already runs.
                Assert.NotNull(h.WaitFrame(f => true));
                var sprite = h.Display.Factory.CreateSprite(h.Load<SpriteList>("tiles"), new Point(4, 4), 0, 0, 0);
                // Layer 0 is used here for both the sprite and the image.
                IImage image = h.Display.Factory.CreateImage(h.Load<Image>("picture"), new Point(40, 4), 0);
                sprite.Show();
                image.Show();
                Assert.NotNull(h.WaitFrame(f => f[4, 4] == Red && f[40, 4] == White));
                sprite.Hide();
                image.Delete();
                Assert.NotNull(h.WaitFrame(f => f[4, 4] == Black && f[40, 4] == Black));
            }
        }

        [Fact]
        public void DeeperSpriteIsDrawnOverTheOther()
        {
            using (var h = new DisplayHarness(Tiles, ThreeLayers()))
            {
                var tiles = h.Load<SpriteList>("tiles");
                h.Display.StartDraw();
                // Red covers 10 to 17 and green covers 14 to 21, so the two overlap from 14 to 17.
                var red = h.Display.Factory.CreateSprite(tiles, new Point(10, 10), 1, 0, 0);
                var green = h.Display.Factory.CreateSprite(tiles, new Point(14, 14), 1, 0, 1);
                red.Show();
                green.Show();
                // With the higher depth, red wins the overlap at (15, 15), while (20, 20) lies
                // outside the overlap and stays green.
                red.Depth = 2;
                Assert.NotNull(h.WaitFrame(f => f[15, 15] == Red && f[20, 20] == Green));
                // Raising green above red's depth of 2 flips the overlap to green; (10, 10) is
                // outside it and stays red.
                green.Depth = 3;
                Assert.NotNull(h.WaitFrame(f => f[15, 15] == Green && f[10, 10] == Red));
            }
        }

        [Fact]
        public void ScreenSplitIntoBandsIsDrawnWhole()
        {
            // 53 rows go to three drawing workers as bands of 17, 18 and 18 rows.
            using (var h = new DisplayHarness(Tiles, ThreeLayers(), 64, 53))
            {
                // The sprite is shown before drawing starts. It covers rows 30 to 37, which cross
                // the border between the bands covering rows 17 to 34 and 35 to 52.
                h.Display.Factory.CreateSprite(h.Load<SpriteList>("tiles"), new Point(4, 30), 1, 0, 0).Show();
                h.Display.StartDraw();
                // Rows 33 and 34 come from one band and row 35 from the next, so a seam or a
                // dropped band would break the check.
                Assert.NotNull(h.WaitFrame(f => f[4, 33] == Red && f[4, 34] == Red && f[4, 35] == Red));
            }
        }

        [Fact]
        public void AnimationsPlayStopAndPlayOnce()
        {
            using (var h = new DisplayHarness(Tiles, ThreeLayers()))
            {
                var tiles = h.Load<SpriteList>("tiles");
                h.Display.StartDraw();
                var animation = h.Display.Factory.CreateAnimation(tiles, new Point(10, 10), 1, 0, 0);
                animation.Show();
                // Looping at a rate of 10; seeing green, then red, then green again shows that the
                // animation wraps back to frame 0.
                animation.StartFrameAnimation(10, true);
                Assert.NotNull(h.WaitFrame(f => f[10, 10] == Green));
                Assert.NotNull(h.WaitFrame(f => f[10, 10] == Red));
                Assert.NotNull(h.WaitFrame(f => f[10, 10] == Green));

                animation.StopAnimations();
                // The pause lets frames already in flight settle before the sample is taken, so
                // later changes can only come from a still-running animation.
                Thread.Sleep(100);
                uint stopped = h.WaitFrame(f => true)[10, 10];
                Thread.Sleep(300);
                Assert.Equal(stopped, h.WaitFrame(f => true)[10, 10]);

                // Played once through its block at 5 fps, then removed.
                h.Display.Factory.CreateAnimationOnce(tiles, new Point(30, 30), 1, 0, 5);
                // At 5 fps each frame lasts about 200 ms, so red, then green, then background are
                // expected in turn.
                Assert.NotNull(h.WaitFrame(f => f[30, 30] == Red));
                Assert.NotNull(h.WaitFrame(f => f[30, 30] == Green));
                Assert.NotNull(h.WaitFrame(f => f[30, 30] == Black));
                Thread.Sleep(300);
                // The extra wait shows that the one-shot animation stays removed and does not
                // start over.
                Assert.Equal(Black, h.WaitFrame(f => true)[30, 30]);
            }
        }

        [Fact]
        public void SyncedAnimationFollowsLoopTicks()
        {
            using (var h = new DisplayHarness(Tiles, ThreeLayers()))
            {
                var tiles = h.Load<SpriteList>("tiles");
                var loop = new GameLoop(30);
                h.Display.StartDraw(loop);
                // OnUpdate is raised on the loop's thread. The animation is created there through
                // FactorySync so that its frames follow loop ticks instead of wall time.
                loop.OnUpdate += tick =>
                {
                    if (tick == 1)
                    {
                        var animation = h.Display.FactorySync.CreateAnimation(tiles, new Point(10, 10), 1, 0, 0);
                        animation.Show();
                        // Both frames over 15 ticks (half a second), not looping.
                        animation.StartFrameAnimationSync(15, false);
                    }
                    // Stopping at tick 60 lets the loop thread end, so Join below returns.
                    if (tick == 60)
                        loop.Stop();
                };
                // loop.Start is run on its own thread so that the test thread stays free to poll
                // frames.
                var thread = new Thread(loop.Start);
                thread.Start();

                Assert.NotNull(h.WaitFrame(f => f[10, 10] == Red));
                Assert.NotNull(h.WaitFrame(f => f[10, 10] == Green));
                thread.Join();
                // Once the loop has ended, the non-looping animation must still show its last
                // frame, green.
                Assert.Equal(Green, h.WaitFrame(f => true)[10, 10]);
            }
        }

        [Fact]
        public void TextsBarsLinesAndFilters()
        {
            using (var h = new DisplayHarness(folder =>
            {
                GraphicsFiles.Font(folder, "small", ('A', 5, new Sprite(4, 6, White)));
                GraphicsFiles.Png(folder, "health", 4, Red, Green, Blue);
                GraphicsFiles.Png(folder, "picture", 16, Enumerable.Repeat(0xFF404040, 12).ToArray());
                GraphicsFiles.Mask(folder, "shade", 16, 8);
            }, ThreeLayers()))
            {
                var factory = h.Display.Factory;
                h.Display.StartDraw();
                var text = factory.CreateText(h.Load<Font>("small"), new Point(2, 2), 2, "A");
                text.Show();
                var bar = factory.CreateBar(h.Load<Bar>("health"), new Point(2, 20), 2, 5);
                bar.Show();
                // The colour constants are unsigned values with the top byte set, which is larger
                // than int.MaxValue; the cast is therefore unchecked and keeps the same bits.
                var line = factory.CreateLine(unchecked((int)Green), new Point(2, 40), new Point(20, 40), 2);
                line.Show();
                factory.CreateLineStatic(unchecked((int)Red), new Point(30, 2), new Point(30, 12), 2);
                factory.CreateImageStatic(h.Load<Image>("picture"), new Point(40, 40), 1);
                // The filter covers the 16 by 8 area from (40, 40), over the grey picture on the
                // layer below.
                factory.CreateBrightnessFilterStatic(h.Load<BrightnessFilter>("shade"), new Point(40, 40), 2, 255, 255, 255, 255);
                // The 'A' glyph covers x 2 to 5, so x 8 is blank. The 5-wide bar covers x 2 to 6,
                // red in its first row and blue in its third, so x 7 is past its end. Inside the
                // filter, rows 40 to 47 turn from 0x404040 to 0x808080, while row 50 is below the
                // filter and keeps the picture's grey.
                Assert.NotNull(h.WaitFrame(f => f[2, 2] == White && f[8, 2] == Black
                    && f[2, 20] == Red && f[6, 22] == Blue && f[7, 20] == Black
                    && f[10, 40] == Green && f[30, 12] == Red
                    && f[45, 44] == 0xFF808080 && f[45, 50] == 0xFF404040));

                text.Content = Text("AA");
                bar.Width = 10;
                line.Color = unchecked((int)Blue);
                // The second 'A' starts at x 7 after an advance of 5, which covers x 8. Widening
                // the bar to 10 reaches x 11, and (11, 21) lies in its green second row.
                Assert.NotNull(h.WaitFrame(f => f[8, 2] == White && f[11, 21] == Green && f[10, 40] == Blue));
                line.EndPosition = new Point(2, 60);
                // The new end turns the line vertical, so its old pixel at (10, 40) must be
                // cleared.
                Assert.NotNull(h.WaitFrame(f => f[2, 50] == Blue && f[10, 40] == Black));
            }
        }

        [Fact]
        public void ScrollingMovesViewportAndPictureWithoutGhosts()
        {
            var description = ThreeLayers();
            // An 8-pixel grid of dirty cells is set so that moves and scrolling land on cell
            // borders as well as inside cells.
            description.DirtyGridSize = 8;
            using (var h = new DisplayHarness(Tiles, description))
            {
                var tiles = h.Load<SpriteList>("tiles");
                // The sprite sits on layer 0, the background layer; the green sprite below is on
                // layer 1.
                var background = h.Display.Factory.CreateSprite(tiles, new Point(8, 32), 0, 0, 0);
                background.Show();
                h.Display.Factory.CreateSprite(tiles, new Point(30, 10), 1, 0, 1).Show();
                h.Display.StartDraw();
                Assert.NotNull(h.WaitFrame(f => f[8, 32] == Red && f[30, 10] == Green));

                // A background sprite moved twice leaves nothing at either place it left.
                background.Put(new Point(24, 32));
                Assert.NotNull(h.WaitFrame(f => f[24, 32] == Red && f[8, 32] == Black));
                background.Put(new Point(40, 32));
                // The second move must clear only the area just left, while the area cleared by
                // the first move stays clean.
                Assert.NotNull(h.WaitFrame(f => f[40, 32] == Red && f[24, 32] == Black && f[8, 32] == Black));

                h.Display.StartScroll(new Point(1, 0));
                var timer = System.Diagnostics.Stopwatch.StartNew();
                // Waits until the viewport has moved at least 6 pixels, giving up after 5 s so
                // that a stalled scroll fails the range check below.
                while (h.Display.ViewportLocation.X < 6 && timer.ElapsedMilliseconds < 5000)
                    Thread.Sleep(5);
                h.Display.StopScroll();
                // The pause lets the stop take effect before the final offset is read.
                Thread.Sleep(100);
                int x = h.Display.ViewportLocation.X;
                Assert.InRange(x, 6, 40);
                Assert.Equal(0, h.Display.ViewportLocation.Y);
                // Everything shifts left by x: the red sprite at 40 covers screen x 40 - x to 47 -
                // x, and the green sprite at 30 ends before 38 - x.
                Assert.NotNull(h.WaitFrame(f => f[40 - x, 32] == Red && f[47 - x, 32] == Red && f[48 - x, 32] == Black
                    && f[30 - x, 10] == Green && f[38 - x, 10] == Black));
                Thread.Sleep(200);
                // An unchanged offset after a further wait shows that scrolling really stopped.
                Assert.Equal(x, h.Display.ViewportLocation.X);
            }
        }

        [Fact]
        public void DisplayControlReachesWorkerAndDevice()
        {
            using (var h = new DisplayHarness(Tiles, ThreeLayers()))
            {
                int frames = 0;
                // The handler runs on the drawing side, so the counter is raised with Interlocked.
                h.Display.OnFrameStart += frame => Interlocked.Increment(ref frames);
                Thread.Sleep(200);
                // With no StartDraw yet, no screen is created even after a wait.
                Assert.False(h.ScreenExists);
                h.Display.StartDraw();
                Assert.NotNull(h.WaitFrame(f => true));
                Assert.True(frames > 0);

                h.Display.PauseDraw();
                // While drawing is paused, the deleted screen must not come back until ResumeDraw
                // is called.
                h.DeleteScreen();
                Thread.Sleep(200);
                Assert.False(h.ScreenExists);
                h.Display.ResumeDraw();
                Assert.NotNull(h.WaitFrame(f => true));

                // Deactivate is given time to take effect before the screen is removed, which must
                // then stay absent until Restore.
                h.Display.Deactivate();
                Thread.Sleep(100);
                h.DeleteScreen();
                Thread.Sleep(200);
                Assert.False(h.ScreenExists);
                h.Display.Restore();
                Assert.NotNull(h.WaitFrame(f => true));

                h.Display.Delete();
                int stopped = frames;
                Thread.Sleep(200);
                // After Delete, no more frames start, so the counter stays where it was.
                Assert.Equal(stopped, frames);
            }
        }
    }
}

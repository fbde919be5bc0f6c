/*
 * Unit tests for the graphics core that need no running game. They cover the grid culler, the
 * dirty-region grid, viewport shift tracking, the frame and position animators, and the order in
 * which display objects sort. Most tests build small line objects whose bounds are easy to work
 * out, and check results against cell arithmetic. Only the viewport test needs a device, which it
 * takes from DisplayHarness on a 64 by 64 screen.
 */
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Collections;
using Skyhook.Graphics;
using Skyhook.Graphics.Core;
using Skyhook.Graphics.Core.Cullers;
using Skyhook.Graphics.Core.DirtyRegions;
using Skyhook.Graphics.Core.Drawers;
using Skyhook.Graphics.Core.Drawers.Utils;
using Skyhook.Graphics.Core.Objects;
using Skyhook.Graphics.Core.Objects.Controllers.Animators;
using Xunit;

namespace Skyhook.Tests
{
    public class GraphicsRulesTests
    {
        /// <summary>
        /// Width and height count pixels inclusively: Line(-60, 5, 10, 10) runs from (-60,5) to
        /// (-51,14).
        /// </summary>
        static LineObject Line(int x, int y, int width, int height)
        {
            var line = new LineObject();
            line.Put(new Point(x, y));
            line.PutEnd(new Point(x + width - 1, y + height - 1));
            line.Initialize();
            return line;
        }

        /// <summary>
        /// Collects the objects selected for the given frame number. Only the first Count slots of
        /// the storage hold results.
        /// </summary>
        static List<DisplayObject> Select(CullerStorage<DisplayObject> culler, Rectangle rect, int frame)
        {
            var visible = new ArrayStorage<DisplayObject>(1, 1);
            culler.SelectObjectsInRectangle(rect, visible, frame);
            return new List<DisplayObject>(visible.Storage).GetRange(0, visible.Count);
        }

        [Fact]
        public void GridCullerSelectsByCellsOncePerFrame()
        {
            // Bounds run from x -64 to 63 and y 0 to 95, in 32 by 32 cells: four columns and three
            // rows.
            var culler = new CullerStorageGrid<DisplayObject>(new Rectangle(-64, 0, 128, 96), new Size(32, 32));
            var left = Line(-60, 5, 10, 10);
            // Covers x -8 to 7 and y 28 to 43, so it touches columns 1 and 2 of rows 0 and 1.
            var spanning = Line(-8, 28, 16, 16);
            // Covers x 40 to 49 and y 70 to 79: column 3 of row 2, outside the first query.
            var far = Line(40, 70, 10, 10);
            culler.Add(left);
            culler.Add(spanning);
            culler.Add(far);

            // The object over four cells comes once; the query is by whole cells.
            var selected = Select(culler, new Rectangle(-64, 0, 64, 40), 1);
            Assert.Equal(2, selected.Count);
            Assert.Contains(left, selected);
            Assert.Contains(spanning, selected);
            // A second query in frame 1 returns nothing, because each object is handed out once
            // per frame number.
            Assert.Empty(Select(culler, new Rectangle(-64, 0, 64, 40), 1));

            // Moving an object relinks it to the cells of its new bound.
            left.Put(new Point(50, 80));
            Assert.Equal(new[] { spanning }, Select(culler, new Rectangle(-64, 0, 64, 40), 2));
            // Column 3 of row 2 now holds both the moved line and far.
            Assert.Equal(2, Select(culler, new Rectangle(32, 64, 32, 32), 2).Count);

            culler.Remove(spanning);
            // Left has moved away and spanning is gone, so those cells are empty even in a new
            // frame.
            Assert.Empty(Select(culler, new Rectangle(-64, 0, 64, 40), 3));
            // The 8 by 8 query still takes the whole cell, so far is found even though it lies
            // outside the rectangle.
            Assert.Equal(new[] { far }, Select(culler, new Rectangle(32, 64, 8, 8), 4).FindAll(o => o == far));

            // A view past both edges of the last row takes just that row's cells.
            Assert.Equal(2, Select(culler, new Rectangle(-100, 70, 300, 40), 5).Count);
            // A line's new end relinks it to the cells it now reaches.
            far.PutEnd(new Point(-60, 5));
            // Far's bound now reaches column 0 of row 0, where no other object remains.
            Assert.Equal(new[] { far }, Select(culler, new Rectangle(-64, 0, 8, 8), 6));
            // Removing an object that was never stored leaves the others in place.
            culler.Remove(Line(0, 0, 2, 2));
            // Column 3 of row 2 still yields both lines.
            Assert.Equal(2, Select(culler, new Rectangle(32, 64, 32, 32), 7).Count);
        }

        [Fact]
        public void DirtyGridMergesRegionsIntoCells()
        {
            // Cells of 10 over a 40 by 30 bound: four columns by three rows.
            var grid = new DirtyRegionsGrid(10, new Rectangle(0, 0, 40, 30));
            var regions = new List<Rectangle>();

            grid.AddRegion(new Rectangle(2, 2, 5, 5));
            // Covers 5 to 14 on both axes, so four cells. The cell it shares with the first region
            // is listed once.
            grid.AddRegion(new Rectangle(5, 5, 10, 10));
            // Reaches past the bound, so it is kept to the last cell, (30,20).
            grid.AddRegion(new Rectangle(35, 25, 10, 10));
            grid.GetRegions(regions);
            // Cells come out row by row.
            Assert.Equal(new[] { new Rectangle(0, 0, 10, 10), new Rectangle(10, 0, 10, 10), new Rectangle(0, 10, 10, 10), new Rectangle(10, 10, 10, 10), new Rectangle(30, 20, 10, 10) }, regions);

            // Within bounds, cells start at the bounds' corner and are cut to its size.
            grid.Clear();
            regions.Clear();
            // Cells now start at 5: 5 to 14, then 15 to 19, the last cut to 5 pixels.
            grid.SetBounds(new Rectangle(5, 5, 15, 15));
            grid.AddRegion(new Rectangle(17, 17, 2, 2));
            grid.GetRegions(regions);
            Assert.Equal(new[] { new Rectangle(15, 15, 5, 5) }, regions);

            grid.Clear();
            regions.Clear();
            grid.GetRegions(regions);
            Assert.Empty(regions);
        }

        [Fact]
        public void ViewportShiftKeepsTheOverlapAndDirtiesTheRest()
        {
            using (var h = new DisplayHarness(null))
            {
                // One world layer over a 512 by 256 world, shown on the 64 by 64 screen.
                var data = new FrameData(h.Device, new DisplayDescription { WorldLayers = 1, WorldSize = new Size(512, 256) });

                Viewports.Update(data);
                // The first update has no earlier frame to reuse, so the whole screen is dirty.
                Assert.True(data.FullRedraw);
                Assert.Equal(new[] { new Rectangle(0, 0, 64, 64) }, data.MovingDirtyRegions);

                data.Clear();
                // Moving by (5,3) shifts the old pixels by (-5,-3). A 59 by 61 block stays valid,
                // leaving a 5-wide strip on the right and 3 rows at the bottom to redraw.
                data.WorldViewport.Put(new Point(5, 3));
                Viewports.Update(data);
                Assert.True(data.IsMoving);
                Assert.Equal(new Point(-5, -3), data.MovingShift);
                Assert.Equal(new Rectangle(0, 0, 59, 61), data.MovingCleanRegion);
                Assert.Equal(new[] { new Rectangle(59, 0, 5, 61), new Rectangle(0, 61, 64, 3) }, data.MovingDirtyRegions);

                data.Clear();
                // Moving back reverses this: the kept block sits at (5,3), and the left strip and
                // the top rows are dirty.
                data.WorldViewport.Put(new Point(0, 0));
                Viewports.Update(data);
                Assert.Equal(new Rectangle(5, 3, 59, 61), data.MovingCleanRegion);
                Assert.Equal(new[] { new Rectangle(0, 3, 5, 61), new Rectangle(0, 0, 64, 3) }, data.MovingDirtyRegions);

                data.Clear();
                // Without movement there is no shift and no moving region.
                Viewports.Update(data);
                Assert.False(data.IsMoving);
                Assert.Empty(data.MovingDirtyRegions);

                // A shift of a full screen width leaves nothing to keep, so it falls back to a
                // full redraw.
                data.WorldViewport.Put(new Point(64, 0));
                Viewports.Update(data);
                Assert.True(data.FullRedraw);
            }
        }

        /// <summary>
        /// Five frames in block 0. Put and Position let AnimatorPut move it.
        /// </summary>
        class Animated : IAnimatorObject
        {
            public Point Position { get; set; }
            public void Put(Point position) { Position = position; }
            public int FramesBlock { get { return 0; } }
            public int Frame { get; set; }
            public int FramesCount { get { return 5; } }
        }

        [Fact]
        public void AnimatorStepsThroughFramesAndLoops()
        {
            var target = new Animated();
            var frames = new AnimatorFrame();
            frames.Attach(target);
            frames.Initialize(3, 4);

            // Four steps over 400: frames 3, 4, then wrapped in the block of five to 0 and 1, which
            // is shown until the whole duration is over.
            Assert.True(frames.Start(0, 400, 4, false));
            Assert.Equal(3, target.Frame);
            // Four steps over 400 gives 100 per step, so 150 falls in step 1 and 299 in step 2.
            Assert.True(frames.Animate(150));
            Assert.Equal(4, target.Frame);
            Assert.True(frames.Animate(299));
            Assert.Equal(0, target.Frame);
            Assert.True(frames.Animate(300));
            Assert.Equal(1, target.Frame);
            Assert.True(frames.IsAnimating);
            // Past the end the animator stops and keeps the last frame.
            Assert.False(frames.Animate(1000));
            Assert.False(frames.IsAnimating);
            Assert.Equal(1, target.Frame);

            // When looping, time 400 starts again at frame 3, and 550 falls in the second step.
            Assert.True(frames.Start(0, 400, 4, true));
            // A time before the start still reports the animator as running.
            Assert.True(frames.Animate(-10));
            Assert.True(frames.Animate(399));
            Assert.Equal(1, target.Frame);
            Assert.True(frames.IsAnimating);
            Assert.True(frames.Animate(400));
            Assert.Equal(3, target.Frame);
            Assert.True(frames.Animate(550));
            Assert.Equal(4, target.Frame);

            // A zero duration cannot start.
            Assert.False(frames.Start(0, 0, 4, false));

            var put = new AnimatorPut();
            put.Attach(target);
            target.Position = new Point(10, 10);
            put.Initialize(new Point(2, -1));
            put.Start(0, 300, 3, false);
            put.Animate(250);
            // At 250 the target has moved three times (2,-1) from (10,10).
            Assert.Equal(new Point(16, 7), target.Position);
        }

        [Fact]
        public void DisplayObjectsOrderByDepthThenY()
        {
            var low = Line(0, 50, 2, 2);
            var high = Line(0, 10, 2, 2);
            high.Depth = 1;
            var top = Line(0, 5, 2, 2);
            var same = Line(9, 5, 2, 2);

            // Depth decides first: the line with greater depth sorts after, even though its y is
            // smaller.
            Assert.True(low.CompareTo(high) < 0);
            // At the same depth, the smaller y comes first.
            Assert.True(top.CompareTo(low) < 0);
            // Equal depth and y still give a nonzero result, with opposite signs either way round.
            Assert.Equal(-same.CompareTo(top), top.CompareTo(same));
            Assert.NotEqual(0, top.CompareTo(same));
            // Any object sorts after null.
            Assert.Equal(1, top.CompareTo(null));

            var objects = new DisplayObject[] { high, low, top, null };
            // Sorts only indexes 0 to 2, so the null in the last slot is never compared.
            new DisplaySorter(null).Sort(objects, 0, 3);
            Assert.Equal(new DisplayObject[] { top, low, high, null }, objects);
        }
    }
}

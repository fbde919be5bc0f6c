/*
 * Tests the isometric scene: creating, moving, updating and removing objects, converting
 * coordinates, and finding paths. CreateScene registers both object types with callbacks that give
 * each new object its own RecordingContainer, kept in Containers. The tests then read each
 * object's view events from there. The expected values show that a tile of 10 world units has its
 * centre at offset 5, and that screen points for world positions scale by 32/10 on the difference
 * and 16/10 on the sum of the coordinates.
 */
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Isometry;
using Skyhook.Isometry.Paths;
using Xunit;

namespace Skyhook.Tests
{
    public class IsometryTests
    {
        /// <summary>
        /// Filled by the creation callbacks, one entry per object created through the factory, so a
        /// test can reach an object's view afterwards.
        /// </summary>
        readonly Dictionary<IsoObjectStatic, RecordingContainer> Containers = new Dictionary<IsoObjectStatic, RecordingContainer>();

        IsoScene CreateScene(int width, int height)
        {
            var scene = new IsoScene();
            // Tiles are 64 by 32 on screen and 10 world units across, which is the scale every
            // expected value below follows.
            scene.CreateWorld(width, height, new IsoMetrics(64, 32, 10));
            scene.Factory.RegisterObjectType<Walker>(asset => new Walker(), obj => Containers[obj] = new RecordingContainer());
            scene.Factory.RegisterObjectType<IsoObjectStatic>(asset => new IsoObjectStatic(), obj => Containers[obj] = new RecordingContainer());
            return scene;
        }

        [Fact]
        public void SceneCreatesMovesUpdatesAndRemovesObjects()
        {
            var scene = CreateScene(10, 8);
            var rock = scene.CreateStaticObjectTile<IsoObjectStatic>(new Point(2, 3), "rock");
            var walker = scene.CreateObjectPosition<Walker>(new Point(5, 5), "walker");
            var other = scene.CreateObjectTile<Walker>(new Point(2, 3), "walker");
            var view = Containers[walker].View;

            // Tile (2, 3) is placed at its centre, 20 + 5 and 30 + 5.
            Assert.Equal(new Point(25, 35), rock.Position);
            Assert.Equal(new Point(2, 3), rock.Tile);
            // The first view event carries the screen point of world (25, 35): the difference of
            // -10 gives -32, and the sum of 60 gives 96.
            Assert.Equal(new[] { "initial {X=-32,Y=96}" }, Containers[rock].View.Events);
            // Position (5, 5) has a difference of 0 and a sum of 10, which gives screen (0, 16).
            Assert.Equal(new[] { "initial {X=0,Y=16}" }, view.Events);
            // The static rock counts as an object alongside the two walkers.
            Assert.Equal(3, scene.ObjectsCount);

            scene.Update(1);
            Assert.Equal(1, walker.Updates);
            Assert.Equal(1, scene.Tick);

            walker.PutTile(new Point(4, 4));
            Assert.Equal(new Point(45, 45), walker.Position);
            // Tile (4, 4) becomes position (45, 45), whose sum of 90 gives a screen y of 144.
            Assert.Equal("put {X=0,Y=144}", view.Events[1]);
            // Beyond the far edge the object lands on the last tile.
            walker.PutPosition(new Point(1000, 500));
            Assert.Equal(new Point(9, 7), walker.Tile);
            // The scene is 10 by 8 tiles, so the position is clamped to the last world point, (99,
            // 79), not to that tile's centre.
            Assert.Equal(new Point(99, 79), walker.Position);
            Assert.Equal(3, scene.ObjectsCount);

            other.Remove();
            // Removal is reported to the view only once, right after its initial event.
            Assert.Equal(new[] { "initial {X=-32,Y=96}", "remove" }, Containers[other].View.Events);
            Assert.Equal(2, scene.ObjectsCount);
            walker.RemoveOnUpdate = true;
            // The walker removes itself during tick 2, so tick 3 no longer updates it and its
            // count stays at 2.
            scene.Update(2);
            scene.Update(3);
            Assert.Equal(2, walker.Updates);
            // The other walker was removed before tick 2 and kept only its update from tick 1.
            Assert.Equal(1, other.Updates);
            Assert.Equal("remove", view.Events[view.Events.Count - 1]);
            Assert.Equal(1, scene.ObjectsCount);

            // A walker may create another one in its update.
            var parent = scene.CreateObjectTile<Walker>(new Point(1, 1), "walker");
            parent.CreateOnUpdate = true;
            scene.Update(4);
            // The walker created during the update is counted at once, so creating objects while
            // the scene iterates is expected to work.
            Assert.Equal(3, scene.ObjectsCount);
        }

        [Fact]
        public void MetricsConvertBetweenWorldScreenAndTiles()
        {
            var metrics = new IsoMetrics(64, 32, 10);

            // (20, 10) has a difference of 10 and a sum of 30, which map to 32 and 48.
            Assert.Equal(new Point(32, 48), metrics.ConvertWorldToScreen(new Point(20, 10)));
            Assert.Equal(new Point(20, 10), metrics.ConvertScreenToWorld(new Point(32, 48)));
            Assert.Equal(new Point(25, 35), metrics.ConvertTileToPosition(new Point(2, 3)));
            // Position to tile divides by 10 and drops the remainder, so (29, 30) falls in tile
            // (2, 3).
            Assert.Equal(new Point(2, 3), metrics.ConvertPositionToTile(new Point(29, 30)));
            Assert.Equal(new Point(-32, 96), metrics.ConvertWorldTileToScreen(new Point(2, 3)));
            Assert.Equal(new Point(2, 3), metrics.ConvertScreenToWorldTile(new Point(-32, 96)));
            // Points that are not tile centres must also survive the round trip unchanged.
            foreach (var point in new[] { new Point(0, 0), new Point(40, 20), new Point(7, 93), new Point(100, 60) })
                Assert.Equal(point, metrics.ConvertScreenToWorld(metrics.ConvertWorldToScreen(point)));
        }

        /// <summary>
        /// Replays a path from a start tile, one step per count in each waypoint, and checks that
        /// every tile passed is inside the scene and not blocked. Returns the tile where the walk
        /// ends.
        /// </summary>
        static Point Walk(Point from, Path path, IsoScene scene, List<Point> blocked)
        {
            for (var waypoint = path.FirstWaypoint; waypoint != null; waypoint = waypoint.Next)
                for (int i = 0; i < waypoint.Steps; i++)
                {
                    // Direction indexes into the shift tables give the x and y change for one
                    // step.
                    from.Offset(MoveDirection.XShift[waypoint.Direction], MoveDirection.YShift[waypoint.Direction]);
                    Assert.InRange(from.X, 0, scene.Width - 1);
                    Assert.InRange(from.Y, 0, scene.Height - 1);
                    Assert.DoesNotContain(from, blocked);
                }
            return from;
        }

        [Fact]
        public void PathsLeadAroundWallsToTheTarget()
        {
            var scene = CreateScene(10, 10);
            var walker = scene.CreateObjectTile<Walker>(new Point(1, 5), "walker");
            // A wall at x = 5 with one gap at the bottom, and a closed ring around (8, 2).
            var blocked = new List<Point>();
            // Rows 0 to 8 of column 5 are blocked, leaving (5, 9) as the only way across.
            for (int y = 0; y < 9; y++)
                blocked.Add(new Point(5, y));
            // The eight tiles around (8, 2) are blocked, so that tile is open but cannot be
            // reached.
            for (int x = 7; x <= 9; x++)
                for (int y = 1; y <= 3; y++)
                    if (x != 8 || y != 2)
                        blocked.Add(new Point(x, y));
            blocked.ForEach(scene.BlockTile);
            // Path data is built from the tiles blocked so far, so InitPaths runs after the
            // blocking.
            scene.InitPaths();

            var path = scene.FindPath(walker, new Point(8, 5));
            Assert.NotNull(path.FirstWaypoint);
            Assert.Equal(new Point(8, 5), Walk(walker.Tile, path, scene, blocked));

            // No waypoints are expected for the start tile itself, for a blocked tile, or for the
            // closed-in tile.
            Assert.Null(scene.FindPath(walker, new Point(1, 5)).FirstWaypoint);
            Assert.Null(scene.FindPath(walker, new Point(5, 3)).FirstWaypoint);
            Assert.Null(scene.FindPath(walker, new Point(8, 2)).FirstWaypoint);

            // Blocking the gap is not seen until the paths are initialized again.
            scene.BlockTile(new Point(5, 9));
            // The old path data still shows the gap as open.
            Assert.NotNull(scene.FindPath(walker, new Point(8, 5)).FirstWaypoint);
            scene.InitPaths();
            Assert.Null(scene.FindPath(walker, new Point(8, 5)).FirstWaypoint);
        }
    }
}

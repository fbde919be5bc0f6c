/*
 * Builds a 16 by 16 isometric scene on a game set up from example.ini: a ground image per tile, a
 * blocked wall of rocks and one walker, each scene object drawn through a sprite view. SceneLogic
 * passes each loop tick to the scene, ExampleGUI draws at each frame start, and Run blocks until
 * the window closes. Scene screen points are shifted down by Top before they reach the display.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Application;
using Skyhook.Graphics;
using Skyhook.GUIs;
using Skyhook.GUIs.Controls;
using Skyhook.Isometry;
using Skyhook.Isometry.Paths;

using Image = Skyhook.Graphics.Resources.Image;
using SpriteList = Skyhook.Graphics.Resources.SpriteList;

namespace Skyhook.Example
{
    /// <summary>
    /// A short game: a walker crosses an isometric field around a wall of rocks along the paths
    /// the scene finds, the screen edges scroll the view, and a label sits on top.
    /// </summary>
    static class Program
    {
        const int GroundLayer = 0, WorldLayer = 1, GUILayer = 2;
        const int MapSize = 16;

        /// <summary>
        /// The display world, like the scene's screen, has x = 0 at the map's top corner; the map
        /// is put this far down so the sprites of its top row fit.
        /// </summary>
        const int Top = 32;

        static void Main()
        {
            // The world is 16 × 64 = 1024 wide and 16 × 32 + 2 × 32 = 576 high, leaving Top spare
            // above and below the map.
            var game = new Game("example.ini", new DisplayDescription
            {
                BackgroundLayers = 1, WorldLayers = 1, OverlayLayers = 1, WorldSize = new Size(MapSize * 64, MapSize * 32 + 2 * Top)
            });

            var scene = new IsoScene();
            scene.CreateWorld(MapSize, MapSize, new IsoMetrics(64, 32, 10));
            var sprites = game.Resources.Factory.LoadResource<SpriteList>("sprites");
            // Each registration pairs a factory for the object with one for its view container;
            // walkers show block 0 of the sprite list and rocks block 1.
            scene.Factory.RegisterObjectType<Walker>(asset => new Walker(), obj => new ViewContainer(new SpriteView(game.Display, sprites, 0)));
            scene.Factory.RegisterObjectType<IsoObjectStatic>(asset => new IsoObjectStatic(), obj => new ViewContainer(new SpriteView(game.Display, sprites, 1)));

            var ground = game.Resources.Factory.LoadResource<Image>("ground");
            for (int x = 0; x < MapSize; x++)
                for (int y = 0; y < MapSize; y++)
                {
                    Point center = ToDisplay(scene.Metrics.ConvertWorldTileToScreen(new Point(x, y)));
                    // The ground image goes 32 left and 16 up from the tile centre, half of the 64
                    // by 32 tile size given to IsoMetrics.
                    game.Display.Factory.CreateImageStatic(ground, new Point(center.X - 32, center.Y - 16), GroundLayer);
                }
            // The wall covers row 6 from x = 8 to 15; the walker's targets (13, 9) and (13, 3) lie
            // on opposite sides, so each path has to go round it through columns 0 to 7.
            for (int x = 8; x < MapSize; x++)
            {
                scene.BlockTile(new Point(x, 6));
                scene.CreateStaticObjectTile<IsoObjectStatic>(new Point(x, 6), "rock");
            }
            scene.InitPaths();
            // The walker starts on (13, 3), the second target, so its first trip heads for (13,
            // 9).
            scene.CreateObjectTile<Walker>(new Point(13, 3), "walker");

            var gui = new ExampleGUI(game);
            gui.Initialize();
            game.Display.OnFrameStart += gui.Draw;
            game.Logic = new SceneLogic(scene);
            game.Run();
        }

        static Point ToDisplay(Point screen)
        {
            return new Point(screen.X, screen.Y + Top);
        }

        /// <summary>
        /// Walks one world point a tick to the centre of each tile of its path; at the end it finds
        /// the way back to the other target.
        /// </summary>
        class Walker : IsoObject
        {
            static readonly Point[] Targets = { new Point(13, 9), new Point(13, 3) };

            int Target = -1;
            Queue<Point> Steps = new Queue<Point>();
            Point Goal;

            public override void Initialize()
            {
                // Making Goal the start position sends the first Update straight into FindSteps.
                Goal = Position;
            }

            public override void Update()
            {
                if (Position == Goal)
                {
                    if (Steps.Count == 0)
                        FindSteps();
                    // With no path the walker stays still; the next Update calls FindSteps again,
                    // which by then has moved on to the other target.
                    if (Steps.Count == 0)
                        return;
                    Goal = Scene.Metrics.ConvertTileToPosition(Steps.Dequeue());
                }
                // Math.Sign moves at most one point per axis each tick, diagonally while both
                // differ: from (0, 0) toward (3, 1) it goes (1, 1), (2, 1), (3, 1).
                PutPosition(new Point(Position.X + Math.Sign(Goal.X - Position.X), Position.Y + Math.Sign(Goal.Y - Position.Y)));
            }

            void FindSteps()
            {
                Target = (Target + 1) % Targets.Length;
                // Point is a struct, so Offset changes only this copy and each Enqueue stores the
                // tile as it is at that step; the start tile is not queued.
                Point tile = Tile;
                for (var waypoint = Scene.FindPath(this, Targets[Target]).FirstWaypoint; waypoint != null; waypoint = waypoint.Next)
                    for (int i = 0; i < waypoint.Steps; i++)
                    {
                        tile.Offset(MoveDirection.XShift[waypoint.Direction], MoveDirection.YShift[waypoint.Direction]);
                        Steps.Enqueue(tile);
                    }
            }
        }

        /// <summary>
        /// Shows one block of a sprite list at the object; a block with more frames steps through
        /// them as the object moves.
        /// </summary>
        class SpriteView : IsoView
        {
            ISprite Sprite;

            public SpriteView(Display display, SpriteList sprites, int block)
            {
                // Made at Point.Empty on the world layer; it is placed and shown only when the
                // object is first put.
                Sprite = display.FactorySync.CreateSprite(sprites, Point.Empty, WorldLayer, block, 0);
            }

            public override void OnInitialPut()
            {
                Sprite.Put(ToDisplay(Position));
                Sprite.Show();
            }

            public override void OnPut()
            {
                Point position = ToDisplay(Position);
                Sprite.Put(position);
                // Example: display position (100, 60) gives (160 / 8) % 4 = 0 with four frames;
                // the frame advances each time X + Y crosses a multiple of 8.
                Sprite.Frame = (position.X + position.Y) / 8 % Sprite.FramesCount;
            }

            public override void OnRemove()
            {
                Sprite.Delete();
            }
        }

        class ViewContainer : IsoViewContainer
        {
            public ViewContainer(IsoView view)
            {
                Views.Add(view);
            }

            protected override void ConnectToObject(IsoObjectStatic obj)
            {
            }
        }

        class SceneLogic : Logic
        {
            IsoScene Scene;

            public SceneLogic(IsoScene scene)
            {
                Scene = scene;
            }

            public override void Update(int tick)
            {
                Scene.Update(tick);
            }
        }

        /// <summary>
        /// A title, and scroll zones along the screen edges around a still centre; each zone sets
        /// its own cursor.
        /// </summary>
        class ExampleGUI : GUI
        {
            /// <summary>
            /// Edge is the width in pixels of each scroll strip; Speed is the offset each strip
            /// passes to its zone.
            /// </summary>
            const int Arrow = 0, Scroll = 1, Edge = 8, Speed = 4;

            public ExampleGUI(Game game) : base(game, game.Display, GUILayer)
            {
            }

            protected override void RegisterCursorStates()
            {
                Cursor.RegisterState(Arrow, "arrow");
                Cursor.RegisterState(Scroll, "scroll");
            }

            protected override void SetDefaultCursorState()
            {
                Cursor.ChangeState(Arrow);
            }

            protected override void CreateElements(GUIElement root)
            {
                Size screen = Game.Params.WindowSize;
                // For an 800 × 600 window the centre is (8, 8, 784, 584) with no scrolling; the
                // left and right strips take the full height and so own the corners, while the top
                // and bottom strips span only between them.
                Zone(root, Point.Empty, Arrow, new Rectangle(Edge, Edge, screen.Width - 2 * Edge, screen.Height - 2 * Edge));
                Zone(root, new Point(-Speed, 0), Scroll, new Rectangle(0, 0, Edge, screen.Height));
                Zone(root, new Point(Speed, 0), Scroll, new Rectangle(screen.Width - Edge, 0, Edge, screen.Height));
                Zone(root, new Point(0, -Speed), Scroll, new Rectangle(Edge, 0, screen.Width - 2 * Edge, Edge));
                Zone(root, new Point(0, Speed), Scroll, new Rectangle(Edge, screen.Height - Edge, screen.Width - 2 * Edge, Edge));
                new Label("small", this, root, "SKYHOOK EXAMPLE") { Position = new Point(16, 16) };
            }

            void Zone(GUIElement root, Point speed, int cursor, Rectangle bound)
            {
                new ViewportScrollZone(speed, cursor, this, root) { Position = bound.Location, Size = bound.Size };
            }
        }
    }
}

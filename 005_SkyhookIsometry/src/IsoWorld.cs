/*
 * Tile grid of the game world. It tracks which objects sit on each tile and keeps a running object
 * count. It records blocked tiles both in the tiles and in a doubly linked list that the path
 * finder reads when it is initialized. Objects join through AddObject after their first position
 * is set, and they move between tiles through UpdateObjectTile when their tile changes.
 */
using System;
using System.Drawing;

using Skyhook.Isometry.Paths;
using Skyhook.Isometry.Helpers;

namespace Skyhook.Isometry
{
    internal class IsoWorld: IBlockingMap
    {
        // тайлы мира
        private IsoWorldTile[][] Tiles;

        // минимальные и максимальные абсолютные координаты мира
        public readonly Int32 MinimumX;
        public readonly Int32 MaximumX;
        public readonly Int32 MinimumY;
        public readonly Int32 MaximumY;

        // размер мира (в тайлах)
        public Int32 Width { get; private set; }
        public Int32 Height { get; private set; }

        public Int32 Count { get; private set; }

        // метрика
        public IsoMetrics Metrics { get; private set; }

        public BlockedPoint FirstBlockedPoint { get; private set; }

        // создание игрового мира
        public IsoWorld(int width, int height, IsoMetrics metrics)
        {
            Metrics = metrics;
            if (width <= 0 || height <= 0)
            {
                throw new Exception("Incorrect world size (" + width.ToString() + " x " + height.ToString() + ")");
            }

            Width = width;
            Height = height;
            MinimumX = 0;
            // These are exclusive bounds: 10 tiles of 16 points give MaximumX 160, so the last
            // valid point is 159.
            MaximumX = Width * Metrics.TilePoints;
            MinimumY = 0;
            MaximumY = Height * Metrics.TilePoints;

            // создание тайлов мира
            MapCreator<IsoWorldTile> creator = new MapCreator<IsoWorldTile>(Width, Height);
            Tiles = creator.Create();
        }

        // обновить расположение объекта
        public void UpdateObjectTile(IsoObjectStatic obj, Point tile)
        {
            // obj.Tile still returns the old tile here because IsoObjectPosition raises the tile
            // change before it stores the new tile; Count is left alone because the object only
            // moves.
            Point oldtile = obj.Tile;
            Tiles[oldtile.X][oldtile.Y].RemoveObject(obj);
            Tiles[tile.X][tile.Y].AddObject(obj);
        }

        // добавить объект в мир
        public void AddObject(IsoObjectStatic obj)
        {
            // obj.Tile is valid because the object's first position is put before the object is
            // added.
            int x = obj.Tile.X;
            int y = obj.Tile.Y;

            // Subtracting the tile's count before the change and adding it back after keeps Count
            // right even when the object is already on the tile: a tile of 2 stays 2, so Count
            // changes by zero.
            Count -= Tiles[x][y].Count;
            Tiles[x][y].AddObject(obj);
            Count += Tiles[x][y].Count;
        }

        // удалить объект из мира
        public void RemoveObject(IsoObjectStatic obj)
        {
            int x = obj.Tile.X;
            int y = obj.Tile.Y;

            Count -= Tiles[x][y].Count;
            Tiles[x][y].RemoveObject(obj);
            Count += Tiles[x][y].Count;
        }

        // заблокировать тайл
        public void Block(int x, int y)
        {
            IsoWorldTile tile = Tiles[x][y];
            // Only a change of state touches the list, so each blocked tile appears in it once.
            if (tile.IsBlocked == false)
            {
                tile.Block();
                BlockedPoint bp = new BlockedPoint();
                bp.X = x;
                bp.Y = y;
                bp.Next = FirstBlockedPoint;
                bp.Previous = null;
                if (FirstBlockedPoint != null)
                {
                    FirstBlockedPoint.Previous = bp;
                }

                FirstBlockedPoint = bp;
            }
        }

        // разблокировать тайл
        public void Unblock(int x, int y)
        {
            IsoWorldTile tile = Tiles[x][y];
            if (tile.IsBlocked == true)
            {
                tile.Unblock();
                BlockedPoint bp = FirstBlockedPoint;
                while (bp != null)
                {
                    if (bp.X == x && bp.Y == y)
                    {
                        if (bp.Next != null)
                        {
                            bp.Next.Previous = bp.Previous;
                        }

                        // A node with no previous node is the head, so the head moves to its
                        // successor.
                        if (bp.Previous == null)
                        {
                            FirstBlockedPoint = bp.Next;
                            break;
                        }

                        bp.Previous.Next = bp.Next;
                        break;
                    }

                    bp = bp.Next;
                }
            }
        }

        public bool IsBlocked(int x, int y)
        {
            // Tiles outside the grid count as blocked, which lets the path finder reject an
            // off-map target.
            if (x >= Width || y >= Height || x < 0 || y < 0)
            {
                return true;
            }

            return Tiles[x][y].IsBlocked;
        }
    }
}

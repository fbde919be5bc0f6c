using System.Drawing;
using Skyhook.Maths;

namespace Skyhook.Isometry
{
    /// <summary>
    /// Holds an object's world point and tile, clamped to the world and kept consistent with each
    /// other.
    /// </summary>
    internal class IsoObjectPosition
    {
        private IsoWorld World;
        private Point _Position = Point.Empty;
        private Point _Tile = Point.Empty;

        public Events.PointEvent OnTileChange;

        public IsoObjectPosition(IsoWorld world)
        {
            World = world;
        }

        // установить полную точку позиции
        public void PutPosition(Point position)
        {
            _Position = TrimPosition(position);
            // Assigning through Tile raises OnTileChange only when the tile actually changes.
            Tile = World.Metrics.ConvertPositionToTile(_Position);
        }

        // установить тайловую точку позиции
        public void PutTile(Point tile)
        {
            Tile = TrimTile(tile);
            _Position = World.Metrics.ConvertTileToPosition(_Tile);
        }

        // обрезать позицию объекта по краям мира
        private Point TrimPosition(Point position)
        {
            // Clamps to the last point inside the world, Width*TilePoints - 1, on the last tile.
            position.X = Trims.Trim(position.X, World.MinimumX, World.MaximumX - 1);
            position.Y = Trims.Trim(position.Y, World.MinimumY, World.MaximumY - 1);
            return position;
        }

        // обрезать тайл объекта по краям мира
        private Point TrimTile(Point tile)
        {
            // Clamps tiles into 0..Width-1 and 0..Height-1.
            tile.X = Trims.Trim(tile.X, 0, World.Width - 1);
            tile.Y = Trims.Trim(tile.Y, 0, World.Height - 1);
            return tile;
        }

        // возвратить позицию объекта
        public Point Position { get { return _Position; } }

        // возвратить тайл объекта
        public Point Tile 
        {
            get { return _Tile; }
            private set
            {
                if (_Tile != value)
                {
                    // The event fires before _Tile is updated, so the handler still reads the old
                    // tile through obj.Tile and can move the object off it.
                    Events.RaisePointEvent(OnTileChange, value);
                    _Tile = value;
                }
            }
        }
    }
}

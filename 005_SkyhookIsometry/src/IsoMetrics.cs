using System;
using System.Drawing;

namespace Skyhook.Isometry
{
    /// <summary>
    /// Converts between world points, tiles and screen pixels; a tile spans TilePoints world points
    /// on each axis.
    /// </summary>
    public class IsoMetrics
    {
        // width and height of isometric tile in world (tile diagonals)
        public int WorldTileWidth { get; private set; }
        public int WorldTileHeight { get; private set; }

        // number of points in isometric tile
        public int TilePoints { get; private set; }

        // create isometric map metrics with tile diagonals and number of points in tile
        public IsoMetrics(int tilewidth, int tileheight, int tilepoints)
        {
            WorldTileWidth = tilewidth;
            WorldTileHeight = tileheight;
            TilePoints = tilepoints;
        }

        // convert position in world to position on screen
        public Point ConvertWorldToScreen(Point position)
        {
            // Example: TilePoints 10, tile 64x32, world (20,10) gives screen ((10/10)*64/2,
            // (30/10)*32/2) = (32, 48).
            return new Point(
                (int)((float)(position.X - position.Y) / TilePoints * WorldTileWidth / 2),
                (int)((float)(position.X + position.Y) / TilePoints * WorldTileHeight / 2));
        }

        // convert tile in world to position on screen
        public Point ConvertWorldTileToScreen(Point position)
        {
            Point newpoint = ConvertTileToPosition(position);
            newpoint = ConvertWorldToScreen(newpoint);
            return newpoint;
        }

        // convert position on screen to position in world
        public Point ConvertScreenToWorld(Point position)
        {
            // Inverse of ConvertWorldToScreen, rounded to the nearest point; screen (32,48) with
            // the metrics above gives back (20,10).
            return new Point(
                (int)(Math.Round(TilePoints * ((float)position.X / WorldTileWidth + (float)position.Y / WorldTileHeight))),
                (int)(Math.Round(TilePoints * ((float)position.Y / WorldTileHeight - (float)position.X / WorldTileWidth))));
        }

        // convert position on screen to tile in world
        public Point ConvertScreenToWorldTile(Point position)
        {
            Point newpoint = ConvertScreenToWorld(position);
            newpoint = ConvertPositionToTile(newpoint);
            return newpoint;
        }

        // convert tile in world to position in world
        public Point ConvertTileToPosition(Point tile)
        {
            // Returns the tile centre: tile (2,3) with TilePoints 10 gives (25,35).
            return new Point(tile.X * TilePoints + TilePoints / 2, tile.Y * TilePoints + TilePoints / 2);
        }

        // convert position in world to tile in world
        public Point ConvertPositionToTile(Point position)
        {
            // Integer division truncates toward zero, so negative positions map to tile 0 rather
            // than -1.
            return new Point(position.X / TilePoints, position.Y / TilePoints);
        }
    }
}

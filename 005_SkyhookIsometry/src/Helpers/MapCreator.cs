/*
 * Builds a Width by Height jagged grid indexed as [x][y] and fills every cell with a fresh T, so
 * callers never meet null cells; the constructor rejects sizes of zero or less.
 */
using System;

namespace Skyhook.Isometry.Helpers
{
    internal class MapCreator<T> where T: new()
    {
        private Int32 Width;
        private Int32 Height;

        public MapCreator(Int32 width, Int32 height)
        {
            if (width <= 0 || height <= 0)
            {
                throw new Exception("Incorrect map size (" + width.ToString() + " x " + height.ToString() + ")");
            }

            Width = width;
            Height = height;
        }

        public T[][] Create()
        {
            // The outer index is the column, so each inner array holds one column of Height cells.
            T[][] created = new T[Width][];
            for (Int32 i = 0; i < Width; i++)
            {
                created[i] = new T[Height];
            }

            for (Int32 j = 0; j < Height; j++)
            {
                for (Int32 i = 0; i < Width; i++)
                {
                    created[i][j] = new T();
                }
            }

            return created;
        }
    }
}

/*
 * Coarse dirty-rectangle tracker over the viewport. Areas passed to AddRegion mark fixed square
 * cells, and GetRegions turns each marked cell back into a rectangle clipped to the current
 * bounds. Cell positions are taken relative to Bounds, which SetBounds narrows to a sub-area and
 * ResetBounds restores to the whole viewport. Clear resets the marks between uses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Skyhook.Collections;

namespace Skyhook.Graphics.Core.DirtyRegions
{
    class DirtyRegionsGrid
    {
        DirtyRegionsCell[] Cells;
        /// <summary>
        /// Each marked cell appears here once, because AddRegion only appends a cell when it flips
        /// from empty to dirty.
        /// </summary>
        ArrayStorage<DirtyRegionsCell> DirtyCells = new ArrayStorage<DirtyRegionsCell>(1024, 1024);

        int GridSize;
        int Width, Height;
        /// <summary>
        /// Columns and rows of the current Bounds. They cap AddRegion, while Width stays the row
        /// stride of Cells.
        /// </summary>
        int CurrentWidth, CurrentHeight;

        Rectangle Viewport = Rectangle.Empty;
        Rectangle Bounds = Rectangle.Empty;

        public DirtyRegionsGrid(int gridsize, Rectangle viewport)
        {
            Viewport = viewport;
            GridSize = gridsize;
            Width = (int)Math.Ceiling((double)Viewport.Width / gridsize);
            Height = (int)Math.Ceiling((double)Viewport.Height / gridsize);

            Cells = new DirtyRegionsCell[Width * Height];

            for (int j = 0; j < Height; j++)
                for (int i = 0; i < Width; i++)
                {
                    int x = i * GridSize, y = j * GridSize;

                    Cells[j * Width + i] = new DirtyRegionsCell(new Rectangle(x, y, gridsize, gridsize));
                }

            ResetBounds();
        }

        public void SetBounds(Rectangle bounds)
        {
            Bounds = bounds;
            CurrentWidth = (int)Math.Ceiling((double)Bounds.Width / GridSize);
            CurrentHeight = (int)Math.Ceiling((double)Bounds.Height / GridSize);
        }

        public void ResetBounds()
        {
            Bounds = Viewport;
            CurrentWidth = (int)Math.Ceiling((double)Bounds.Width / GridSize);
            CurrentHeight = (int)Math.Ceiling((double)Bounds.Height / GridSize);
        }

        /// <summary>
        /// The region is first made relative to Bounds. With GridSize 32 and Bounds.X 0, X=40 and
        /// Right=100 give column 1 and width 100/32-1+1=3, which is columns 1 to 3. Right is not
        /// reduced by one, so a region ending exactly on a cell edge also marks the next cell.
        /// </summary>
        public void AddRegion(Rectangle region)
        {
            var x = (region.X - Bounds.X) / GridSize;
            var y = (region.Y - Bounds.Y) / GridSize;
            var width = (region.Right - Bounds.X) / GridSize - x + 1;
            var height = (region.Bottom - Bounds.Y) / GridSize - y + 1;

            if (x < 0) x = 0;
            if (y < 0) y = 0;

            for (int j = y; j < y + height && j < CurrentHeight; j++)
                for (int i = x; i < x + width && i < CurrentWidth; i++)
                {
                    var cell = Cells[j * Width + i];

                    if (cell.IsEmpty)
                    {
                        cell.MakeDirty();
                        DirtyCells.Add(cell);
                    }
                }
        }

        /// <summary>
        /// Appends one rectangle per marked cell, in marking order. Each is clipped to the size of
        /// Bounds, so the last column or row may come out narrower, then shifted by Bounds'
        /// location. With a Bounds width of 100 and GridSize 32, column 3 yields width 4.
        /// </summary>
        public void GetRegions(List<Rectangle> regions)
        {
            var bounds = new Rectangle(Point.Empty, Bounds.Size);
            var array = DirtyCells.Storage; var array_size = DirtyCells.Count;

            for (int i = 0; i < array_size; i++)
            {
                var rect = Rectangle.Intersect(array[i].Bound, bounds);
                regions.Add(new Rectangle(rect.X + Bounds.X, rect.Y + Bounds.Y, rect.Width, rect.Height));
            }
        }

        /// <summary>
        /// Resets the list and the flags together: a flag left set without its list entry would
        /// keep that cell from being reported again.
        /// </summary>
        public void Clear()
        {
            DirtyCells.Clear();
            for (int i = 0; i < Cells.Length; i++)
                Cells[i].Clear();
        }
    }
}

/*
 * Spatial index that splits a fixed world rectangle into a row-major grid of equal cells, each
 * holding a linked list of the objects that overlap it. Every stored object carries a
 * CullerStorageGridData that records its cell range and holds one list node per covered cell.
 * Nodes past the first go back to a shared pool when the object leaves its cells. The Current*
 * fields are shared scratch state: each caller fills them through CalculateCellCorners and reads
 * them right after. Bound-change notifications re-place moved objects through UpdateCells.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Skyhook.Collections;
using Skyhook.Graphics.Core.Objects;

namespace Skyhook.Graphics.Core.Cullers
{
    class CullerStorageGrid<T> : CullerStorage<T>, IBoundChangeListener where T : BoundedObject
    {
        /// <summary>
        /// Row-major: the index is row * CellsCountX + column.
        /// </summary>
        CullerStorageGridCell<T>[] Cells = new CullerStorageGridCell<T>[0];
        List<CullerStorageGridCell<T>> VisibleCells = new List<CullerStorageGridCell<T>>();

        /// <summary>
        /// Pool of spare nodes, filled by ClearCells and drawn on by AddToCurrentCells.
        /// </summary>
        UnorderedCache<LinkedListNode<T>> NodesCache = new UnorderedCache<LinkedListNode<T>>(1 << 14);

        int X, Y;

        int CellWidth, CellHeight;
        int CellsCountX, CellsCountY;

        /// <summary>
        /// Last range computed by CalculateCellCorners: the starting cell, then the width in
        /// columns and the height in rows.
        /// </summary>
        int CurrentX, CurrentY;
        int CurrentWidth, CurrentHeight;

        public CullerStorageGrid(Rectangle worldbound, Size cellsize)
        {
            this.X = worldbound.X;
            this.Y = worldbound.Y;

            // Rounds up so a partial last column still gets a cell: a width of 1000 with 64-pixel
            // cells gives 16 columns, and the last one ends 1024 past X.
            this.CellsCountX = (int)Math.Ceiling((double)worldbound.Width / cellsize.Width);
            this.CellsCountY = (int)Math.Ceiling((double)worldbound.Height / cellsize.Height);

            this.CellWidth = cellsize.Width;
            this.CellHeight = cellsize.Height;

            this.Cells = new CullerStorageGridCell<T>[CellsCountX * CellsCountY];

            for (int k = 0; k < Cells.Length; k++)
            {
                // With 16 columns, k = 17 is row 1, column 1.
                int y = (k / CellsCountX) * CellHeight + Y,
                    x = (k % CellsCountX) * CellWidth + X;

                var cell = new CullerStorageGridCell<T>();
                cell.X = x;
                cell.Y = y;
                cell.Right = x + CellWidth;
                cell.Bottom = y + CellHeight;

                Cells[k] = cell;
            }
        }

        /// <summary>
        /// Empties every cell and resets each stored object's data so it looks fresh. Nodes are
        /// dropped rather than pooled, and subscriptions stay in place.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < Cells.Length; i++)
            {
                var cell = Cells[i];
                var storage = cell.Objects;

                for (var node = storage.First; node != null; node = node.Next)
                {
                    var obj = node.Value;
                    var obj_data = obj.StorageData as CullerStorageGridData<T>;

                    obj_data.LastFrameDrawn = -1;
                    obj_data.CellsConnected.Clear();
                    obj_data.CellsCount = 0;
                }

                storage.Clear();
            }
        }
        
        public override void Add(T obj)
        {
            var bound = obj.WorldBound;

            // A zero-size object gets no data, no cells and no subscription.
            if (bound.Width == 0 || bound.Height == 0)
                return;

            // Data left over from an earlier Add is reused.
            if (obj.StorageData == null)
                obj.StorageData = new CullerStorageGridData<T>();

            CalculateCellCorners(obj.WorldBound);
            AddToCurrentCells(obj);

            // From now on a world-bound change reaches OnBoundChanged and re-places the object.
            obj.OnWorldBoundChange.Subscribe(this);
        }

        public override void Remove(T obj)
        {
            ClearCells(obj);
            obj.OnWorldBoundChange.Unsubscribe(this);
        }

        public void OnBoundChanged(BoundedObject obj)
        {
            // The cast holds because Add subscribes only objects of type T.
            OnObjectPut((T)obj);
        }

        public override void OnObjectPut(T obj)
        {
            UpdateCells(obj);
        }

        void UpdateCells(T obj)
        {
            var bound = obj.WorldBound;

            if (bound.Width == 0 || bound.Height == 0)
                return;

            var data = obj.StorageData as CullerStorageGridData<T>;
            CalculateCellCorners(bound);

            // Objects are relinked only when the covered cell range differs, so a move inside the
            // same cells costs a single comparison.
            if (CellsChanged(data))
            {
                ClearCells(obj);
                AddToCurrentCells(obj);
            }
        }

        bool CellsChanged(CullerStorageGridData<T> data)
        {
            return this.CurrentX != data.X || this.CurrentY != data.Y ||
                   this.CurrentWidth != data.Width || this.CurrentHeight != data.Height;
        }

        /// <summary>
        /// Unlinks the object from all its cells. Nodes 1 and up return to the pool and leave
        /// CellsConnected. Node 0 stays in the list for the next AddToCurrentCells, so the list
        /// ends with at most one entry and CellsCount is 0.
        /// </summary>
        void ClearCells(T obj)
        {
            var data = obj.StorageData as CullerStorageGridData<T>;
            // An object that was never stored here (zero size when added) has no cells to clear.
            if (data == null)
                return;

            var list = data.CellsConnected;
            
            int cells_count = data.CellsCount;

            for (int i = 1; i < cells_count; i++)
            {
                var node = list[i];
                // A LinkedList rejects a node that still belongs to another list, so each node is
                // removed before it can be reused.
                node.List.Remove(node);
                NodesCache.Return(node);
            }

            if (cells_count > 0)
            {
                var node = list[0];
                node.List.Remove(node);
            }

            data.CellsCount = 0;
            if (list.Count > 1)
                list.RemoveRange(1, list.Count - 1);
        }

        /// <summary>
        /// Takes every object in the cells the rectangle covers, so results are at cell granularity
        /// and may include objects outside rect. LastFrameDrawn adds each object once per frame
        /// value, even when it spans several cells or the method runs several times with the same
        /// frame.
        /// </summary>
        public override void SelectObjectsInRectangle(Rectangle rect, ArrayStorage<T> visiblies, int frame)
        {
            CalculateCellCorners(rect);
            GetAllCells();

            foreach (var cell in VisibleCells)
            {
                var storage = cell.Objects;

                if (storage.Count == 0)
                    continue;

                var node = storage.First;
                while (node != null)
                {
                    var obj = node.Value;
                    var data = obj.StorageData as CullerStorageGridData<T>;

                    if (data.LastFrameDrawn == frame)
                    {
                        node = node.Next;
                        continue;
                    }

                    visiblies.Add(obj);
                    data.LastFrameDrawn = frame;
                    node = node.Next;
                }
            }
        }
        
        /// <summary>
        /// Links the object into every cell of the Current* range and records that range in its
        /// data. Nodes come first from unused entries of CellsConnected (the one ClearCells keeps),
        /// then from the pool, then from new allocations.
        /// </summary>
        void AddToCurrentCells(T obj)
        {
            var data = obj.StorageData as CullerStorageGridData<T>;

            data.X = CurrentX;
            data.Y = CurrentY;
            data.Width = CurrentWidth;
            data.Height = CurrentHeight;

            // Row by row: with 16 columns and a start at column 2, row 1, the walk begins at index
            // 18, and the next row begins at 34.
            int rowstart = CurrentY * CellsCountX + CurrentX;
            int currentindex = rowstart;

            int j, i;
            List<LinkedListNode<T>> conns;
            int count;
            LinkedListNode<T> node = null;

            for (j = 0; j < CurrentHeight; j++)
            {
                for (i = 0; i < CurrentWidth; i++)
                {
                    conns = data.CellsConnected;
                    count = data.CellsCount;

                    if (count < conns.Count)
                        node = conns[count];
                    else
                    {
                        if (!NodesCache.TryGet(ref node))
                            node = new LinkedListNode<T>(obj);
                        else
                            node.Value = obj;

                        data.CellsConnected.Add(node);
                    }

                    data.CellsCount++;

                    Cells[currentindex].Objects.AddFirst(node);

                    currentindex++;
                }

                rowstart += CellsCountX;
                currentindex = rowstart;
            }
        }

        /// <summary>
        /// Fills VisibleCells with the Current* range using the same walk as AddToCurrentCells; a
        /// range of zero or negative size yields no cells.
        /// </summary>
        void GetAllCells()
        {
            VisibleCells.Clear();

            int rowstart = CurrentY * CellsCountX + CurrentX;
            int currentindex = rowstart;

            for (int j = 0; j < CurrentHeight; j++)
            {
                for (int i = 0; i < CurrentWidth; i++)
                {
                    VisibleCells.Add(Cells[currentindex]);
                    currentindex++;
                }

                rowstart += CellsCountX;
                currentindex = rowstart;
            }
        }

        /// <summary>
        /// Turns a world rectangle into the covering cell range, clipped to the grid. Right and
        /// Bottom are exclusive, hence the -1: with X=0 and 64-pixel cells, X=100 and Right=200
        /// give CurrentX=1 and CurrentWidth=199/64+1-1=3, which is cells 1 to 3. A rectangle fully
        /// outside the grid leaves a size of zero or less.
        /// </summary>
        void CalculateCellCorners(Rectangle bound)
        {
            this.CurrentX = (bound.X - X) / CellWidth;
            this.CurrentY = (bound.Y - Y) / CellHeight;
            this.CurrentWidth = (bound.Right - X - 1) / CellWidth + 1 - CurrentX;
            this.CurrentHeight = (bound.Bottom - Y - 1) / CellHeight + 1 - CurrentY;

            int x2 = CurrentX + CurrentWidth;
            int y2 = CurrentY + CurrentHeight;

            // Cutting the start shrinks the size by as much, so the range still ends at x2 and y2.
            if (CurrentX < 0)
            {
                CurrentWidth += CurrentX;
                CurrentX = 0;
            }

            if (CurrentY < 0)
            {
                CurrentHeight += CurrentY;
                CurrentY = 0;
            }

            // x2 was taken before the start was clipped, so it is the true end column.
            if (x2 > CellsCountX)
                CurrentWidth -= x2 - CellsCountX;

            if (y2 > CellsCountY)
                CurrentHeight -= y2 - CellsCountY;
        }
    }
}

/*
 * Per-object grid bookkeeping: the occupied cell range, one list node per cell, and the frame it
 * was last selected in.
 */
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Graphics.Core.Objects;

namespace Skyhook.Graphics.Core.Cullers
{
    class CullerStorageGridData<T> : CullerStorageData where T : BoundedObject
    {
        public int CellsCount;

        public List<LinkedListNode<T>> CellsConnected = new List<LinkedListNode<T>>(4);
        public int LastFrameDrawn = -1;

        public int X, Y;
        public int Width, Height;
    }
}

using System.Collections.Generic;

namespace Skyhook.Collections
{
    /// <summary>
    /// Pool of returned items taken back in no particular order; it keeps at most its capacity.
    /// </summary>
    public class UnorderedCache<T>
    {
        private Stack<T> Items = new Stack<T>();
        private int Capacity;

        public UnorderedCache(int capacity)
        {
            Capacity = capacity;
        }

        public bool TryGet(ref T item)
        {
            if (Items.Count == 0)
                return false;
            item = Items.Pop();
            return true;
        }

        public void Return(T item)
        {
            if (Items.Count < Capacity)
                Items.Push(item);
        }
    }
}

namespace Skyhook.Collections
{
    /// <summary>
    /// Fixed-size FIFO ring: Add puts the newest value, Take removes the oldest. Adding to a full
    /// buffer overwrites the oldest value.
    /// </summary>
    public class RingBuffer<T>
    {
        private T[] Items;
        private int First;
        private int Count;

        public RingBuffer(int capacity)
        {
            Items = new T[capacity];
        }

        public void Add(T item)
        {
            Items[(First + Count) % Items.Length] = item;
            if (Count < Items.Length)
                Count++;
            else
                First = (First + 1) % Items.Length;
        }

        public T Take()
        {
            T item = Items[First];
            First = (First + 1) % Items.Length;
            Count--;
            return item;
        }

        public T Last()
        {
            if (Count == 0)
                return default(T);
            return Items[(First + Count - 1) % Items.Length];
        }
    }
}

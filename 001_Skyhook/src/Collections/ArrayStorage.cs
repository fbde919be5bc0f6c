using System;

namespace Skyhook.Collections
{
    /// <summary>
    /// Growable array whose Storage is read directly; only the first Count entries are in use.
    /// </summary>
    public class ArrayStorage<T>
    {
        public T[] Storage;
        public int Count;

        private int Step;

        public ArrayStorage(int capacity, int step)
        {
            Storage = new T[capacity];
            Step = step;
        }

        public void Add(T item)
        {
            if (Count == Storage.Length)
                Array.Resize(ref Storage, Storage.Length + Step);
            Storage[Count++] = item;
        }

        public void Clear()
        {
            Count = 0;
        }
    }
}

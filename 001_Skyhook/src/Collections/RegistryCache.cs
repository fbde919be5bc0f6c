using System;

namespace Skyhook.Collections
{
    /// <summary>
    /// Table of entries indexed by uid; GetOrCreate keeps one entry per uid and reuses it.
    /// </summary>
    public class RegistryCache<T> where T : class, new()
    {
        private T[] Entries;
        private int Step;

        public RegistryCache(int capacity, int step)
        {
            Entries = new T[capacity];
            Step = step;
        }

        public T GetOrCreate(int uid)
        {
            if (uid >= Entries.Length)
                Array.Resize(ref Entries, Math.Max(uid + 1, Entries.Length + Step));
            if (Entries[uid] == null)
                Entries[uid] = new T();
            return Entries[uid];
        }

        public T this[int uid]
        {
            get { return Entries[uid]; }
        }
    }
}

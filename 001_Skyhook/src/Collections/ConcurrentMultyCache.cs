using System;
using System.Collections.Generic;

namespace Skyhook.Collections
{
    /// <summary>
    /// Pools shared between threads: New may run on one thread and Delete on another. Deleted
    /// items are held back and become available to New only after Flip.
    /// </summary>
    public abstract class ConcurrentMultyCache
    {
        private class Pool
        {
            public int Capacity;
            public Stack<object> Free = new Stack<object>();
            public List<object> Deleted = new List<object>();
        }

        private Dictionary<Type, Pool> Pools = new Dictionary<Type, Pool>();

        protected ConcurrentMultyCache()
        {
            RegisterTypes();
        }

        protected abstract void RegisterTypes();

        protected void RegisterType<T>(int capacity)
        {
            Pools.Add(typeof(T), new Pool { Capacity = capacity });
        }

        public T New<T>() where T : IConcurrentMultyCacheItem, new()
        {
            Pool pool;
            T item = default(T);
            bool found = false;
            if (Pools.TryGetValue(typeof(T), out pool))
                lock (pool)
                    if (pool.Free.Count > 0)
                    {
                        item = (T)pool.Free.Pop();
                        found = true;
                    }
            if (!found)
                item = new T();
            item.Cache = this;
            return item;
        }

        public void Delete<T>(T obj)
        {
            Pool pool;
            if (obj != null && Pools.TryGetValue(obj.GetType(), out pool))
                lock (pool)
                    if (pool.Free.Count + pool.Deleted.Count < pool.Capacity)
                        pool.Deleted.Add(obj);
        }

        /// <summary>
        /// Makes the items deleted so far available to New.
        /// </summary>
        public void Flip()
        {
            foreach (Pool pool in Pools.Values)
                lock (pool)
                {
                    foreach (object obj in pool.Deleted)
                        pool.Free.Push(obj);
                    pool.Deleted.Clear();
                }
        }
    }
}

using System;
using System.Collections.Generic;

namespace Skyhook.Collections
{
    /// <summary>
    /// Pools of reusable objects, one pool per registered type, each keeping at most its capacity.
    /// </summary>
    public abstract class MultyCache
    {
        private Dictionary<Type, Stack<object>> Pools = new Dictionary<Type, Stack<object>>();
        private Dictionary<Type, int> Capacities = new Dictionary<Type, int>();

        protected MultyCache()
        {
            RegisterTypes();
        }

        protected abstract void RegisterTypes();

        protected void RegisterType<T>(int capacity)
        {
            Pools.Add(typeof(T), new Stack<object>());
            Capacities.Add(typeof(T), capacity);
        }

        public T New<T>() where T : new()
        {
            Stack<object> pool;
            if (Pools.TryGetValue(typeof(T), out pool) && pool.Count > 0)
                return (T)pool.Pop();
            return new T();
        }

        /// <summary>
        /// The object goes back to the pool of its own runtime type; null is ignored.
        /// </summary>
        public void Delete<T>(T obj)
        {
            Stack<object> pool;
            if (obj != null && Pools.TryGetValue(obj.GetType(), out pool) && pool.Count < Capacities[obj.GetType()])
                pool.Push(obj);
        }
    }
}

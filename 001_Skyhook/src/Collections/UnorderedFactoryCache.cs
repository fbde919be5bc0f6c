namespace Skyhook.Collections
{
    /// <summary>
    /// Typed pool that makes a new item when none has been returned.
    /// </summary>
    public class UnorderedFactoryCache<T> : UnorderedCache<T> where T : new()
    {
        public UnorderedFactoryCache(int capacity) : base(capacity)
        {
        }

        public T GetOrCreate()
        {
            T item = default(T);
            return TryGet(ref item) ? item : new T();
        }
    }
}

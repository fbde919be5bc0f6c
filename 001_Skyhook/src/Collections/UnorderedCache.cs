namespace Skyhook.Collections
{
    /// <summary>
    /// Untyped pool: GetOrCreate reuses a returned item or makes a new one of the asked type.
    /// </summary>
    public class UnorderedCache : UnorderedCache<object>
    {
        public UnorderedCache(int capacity) : base(capacity)
        {
        }

        public T GetOrCreate<T>() where T : new()
        {
            object item = null;
            return TryGet(ref item) ? (T)item : new T();
        }
    }
}

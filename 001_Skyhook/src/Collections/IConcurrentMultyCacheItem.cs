namespace Skyhook.Collections
{
    /// <summary>
    /// An item that knows the cache it came from, so it can return itself there.
    /// </summary>
    public interface IConcurrentMultyCacheItem
    {
        ConcurrentMultyCache Cache { get; set; }
    }
}

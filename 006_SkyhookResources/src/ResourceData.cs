/*
 * Base types for raw resource data and for loaders that produce it by asset name; a loader reports
 * missing data by returning null or an object whose IsNull is true.
 */
namespace Skyhook.Resources
{
    #region Resources Data Classes

    public abstract class ResourceData
    {
        public ResourceData() : base() { }
        public abstract bool IsNull();
    }

    public abstract class ResourceDataLoader<T> where T : class
    {
        protected ResourcesSystem Resources { get; private set; }
        public ResourceDataLoader(ResourcesSystem resources) : base() { Resources = resources; }
        public abstract T Load(string assetname);
    }

    #endregion

}

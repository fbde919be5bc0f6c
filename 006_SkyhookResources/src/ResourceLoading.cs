/*
 * Turns raw data into typed resources and tries several loaders in turn for one resource type.
 * Each ResourceLoader asks its data loader for the asset and, on success, creates the resource and
 * calls Setup with the asset name as UID. ResourceLoadersCollection returns the first non-null
 * result in registration order, or the null sentinel when every loader fails.
 */
using System.Collections.Generic;

namespace Skyhook.Resources
{
    #region Resource Loaders

    abstract class ResourceLoaderBase
    {
        protected ResourceLoaderBase() {  }
        public abstract ResourceBase Load(string assetname);
    }

    class ResourceLoader<T, V> : ResourceLoaderBase where T : Resource<V>, new() where V : ResourceData
    {
        protected ResourceDataLoader<V> DataLoader { get; private set; }
        public ResourceLoader(ResourceDataLoader<V> dataloader) : base() { DataLoader = dataloader; }
        public override ResourceBase Load(string assetname)
        {
            V data = DataLoader.Load(assetname);
            // Missing data gives the null sentinel, so the next loader is tried.
            if (data == null || data.IsNull())
                return ResourceBase.Null;

            // Uses the new() constraint, then hands over the asset name as UID together with the
            // data.
            T resource = new T();
            resource.Setup(assetname, data);

            return resource;
        }
    }
    
    #endregion

    #region Resource Loading

    class ResourceLoadersCollection
    {
        List<ResourceLoaderBase> Loaders = new List<ResourceLoaderBase>();

        public ResourceLoadersCollection() { }

        public void AddLoader(ResourceLoaderBase loader)
        {
            Loaders.Add(loader);
        }

        public ResourceBase LoadResource(string assetname) 
        {
            foreach (var loader in Loaders)
            {
                ResourceBase resource = loader.Load(assetname);
                // Order matters: an earlier loader that finds the asset hides later ones for the
                // same name.
                if (!resource.IsNull())
                {
                    return resource;
                }
            }

            // Also reached when no loaders were added.
            return ResourceBase.Null;
        }

    }

    #endregion

}

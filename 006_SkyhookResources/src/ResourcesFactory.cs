/*
 * Creates and caches resources by type and asset name. Names are lowercased, then looked up in
 * storage; on a miss, the loaders registered for exactly typeof(T) are tried in registration
 * order. RegisterResourceDataLoader must have run for a type before it can be loaded, and several
 * data loaders may be registered for one type.
 */
using System;

using System.Collections.Generic;
using System.Linq;

namespace Skyhook.Resources
{
    #region Resource Factory

    public class ResourcesFactory : IDisposable
    {
        private Datas.DataConfiguration Configs;
        private Dictionary<Type, ResourceLoadersCollection> ResourceLoaders = new Dictionary<Type, ResourceLoadersCollection>();
        private ResourcesStorage Storage = new ResourcesStorage();

        #region Factory Setup

        public ResourcesFactory()
        {     
            Configs = Datas.DataConfiguration.Instance;
        }
        
        #endregion
        
        #region Factory Methods - Resorces Load
        
        public T LoadResource<T>(string assetname) where T : ResourceBase
        {
            // Lowercasing makes "Hero.png" and "hero.png" the same cache key and asset name.
            assetname = assetname.ToLower();

            if (Storage.Contains<T>(assetname))
                return Storage.Get<T>(assetname);

            // Lookup is by the exact requested type, so loaders registered for a subclass are not
            // found when asking for its base type.
            if (!ResourceLoaders.ContainsKey(typeof(T)))
                throw new Exception("Unknown resource type " + typeof(T).Name);

            var genresource = ResourceLoaders[typeof(T)].LoadResource(assetname);
            if (genresource.IsNull())
                throw new Exception("Unknown resource " + typeof(T).Name + " with asset = " + assetname);

            // The collection for typeof(T) only holds loaders that construct T, so this cast
            // matches.
            T resource = (T)genresource;
            Storage.Add(resource);

            return resource;
        }

        /// <summary>
        /// Unlike LoadResource it returns false instead of throwing, and a freshly loaded result is
        /// returned without being added to Storage, so each call for an uncached name runs the
        /// loaders again.
        /// </summary>
        public bool TryLoadResource<T>(string assetname, out T result) where T : ResourceBase
        {
            result = null;

            assetname = assetname.ToLower();

            if (Storage.Contains<T>(assetname))
            {
                result = Storage.Get<T>(assetname);
                return true;
            }

            if (!ResourceLoaders.ContainsKey(typeof(T)))
                return false;

            var genresource = ResourceLoaders[typeof(T)].LoadResource(assetname);
            if (genresource.IsNull())
                return false;

            result = (T)genresource;
            return true;
        }

        public void RegisterResourceDataLoader<T, V>(ResourceDataLoader<V> dataloader) where T : Resource<V>, new() where V : ResourceData
        {
            ResourceLoader<T, V> loader = new ResourceLoader<T, V>(dataloader);
            
            // Creates the per-type collection on first registration; later registrations append to
            // it.
            if (!ResourceLoaders.ContainsKey(typeof(T)))
            {
                ResourceLoaders.Add(typeof(T), new ResourceLoadersCollection());
            }

            ResourceLoaders[typeof(T)].AddLoader(loader);
        }

        #endregion

        #region Factory Methods - IDisposable Implementation
        public void Dispose()
        {
            // Disposes every cached resource through the storage.
            Storage.Dispose();
        }
        #endregion
    }

    #endregion

}

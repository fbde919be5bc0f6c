/*
 * Caches loaded resources in two levels, first by the short name of the generic type argument,
 * then by UID. Disposing the storage walks every collection and disposes each resource in it.
 * Because keys use Type.Name, two types with the same name in different namespaces share one
 * collection.
 */
using System;

using System.Collections.Generic;
using System.Linq;

namespace Skyhook.Resources
{
    #region Resorces Collections

    class ResourcesCollection : IDisposable
    {
        private Dictionary<string, ResourceBase> Resources = new Dictionary<string, ResourceBase>();

        public ResourcesCollection() { }

        public void Add(ResourceBase resource)
        {
            // Dictionary.Add throws ArgumentException if a resource with the same UID is already
            // stored.
            Resources.Add(resource.UID, resource);
        }

        public void Remove(ResourceBase resource)
        {
            // Removes by UID, so whatever is stored under that UID goes, whether or not it is the
            // same object.
            Resources.Remove(resource.UID);
        }

        public bool Contains(string uid)
        {
            return Resources.ContainsKey(uid);
        }

        public ResourceBase this[string uid]
        {
            // Throws KeyNotFoundException for an unknown UID, so callers check Contains first.
            get { return Resources[uid]; }
        }

        public void Dispose()
        {
            foreach (var resource in Resources.Values)
                resource.Dispose();
        }
    }

    class ResourcesStorage : IDisposable
    {
        /// <summary>
        /// Keyed by typeof(T).Name from the generic argument rather than the runtime type, so
        /// Add&lt;Base&gt;(derived) files the object under Base's name.
        /// </summary>
        private SortedDictionary<string, ResourcesCollection> Collections = new SortedDictionary<string, ResourcesCollection>();

        public ResourcesStorage() { }

        public bool Contains<T>(string uid) where T : ResourceBase
        {
            var typename = typeof(T).Name;

            if (!Collections.ContainsKey(typename))
                return false;

            return Collections[typename].Contains(uid);
        }

        public void Add<T>(T resource) where T : ResourceBase
        {
            var typename = typeof(T).Name;

            if (!Collections.ContainsKey(typename))
            {
                Collections.Add(typename, new ResourcesCollection());
            }

            Collections[typename].Add(resource);
        }

        public void Remove<T>(T resource) where T : ResourceBase
        {
            var typename = typeof(T).Name;

            if (Collections.ContainsKey(typename))
            {
                Collections[typename].Remove(resource);
            }
        }

        public T Get<T>(string uid) where T : ResourceBase
        {
            var typename = typeof(T).Name;

            // Throws when the type name or UID is absent, and the cast fails if the stored object
            // is not a T.
            return (T)Collections[typename][uid];
        }

        public void Dispose()
        {
            foreach (var collection in Collections.Values)
                collection.Dispose();
        }
    }

    #endregion

}

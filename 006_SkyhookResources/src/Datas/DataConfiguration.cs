/*
 * Keeps one collection per registered Data subtype and fills them from XML through a single
 * process-wide instance. RegisterType must run for a type before any load or lookup for it,
 * because every access indexes the Collections dictionary by type and throws KeyNotFoundException
 * for an unknown one. Folder loading first reads the XML documents into a shared cache, then runs
 * a preload pass over every collection and only then a full load pass.
 */
using System;

using System.Collections.Generic;
using System.Xml;

using Skyhook.Xml;
using Skyhook.Resources.Datas.Collections;
using Skyhook.Resources.Datas.Serializations;

namespace Skyhook.Resources.Datas
{
    public class DataConfiguration
    {
        public static readonly DataConfiguration Instance = new DataConfiguration();

        private XmlDocumentsCache XmlCache;

        /// <summary>
        /// Keyed by the concrete Data subtype; registering the same type twice throws
        /// ArgumentException from Dictionary.Add.
        /// </summary>
        private Dictionary<Type, IDataCollection<Data>> Collections = new Dictionary<Type, IDataCollection<Data>>();

        private DataConfiguration()
        {
            XmlCache = new XmlDocumentsCache();
        }

        public void RegisterType<T>(string dataname) where T : Data, new()
        {
            RegisterType<T>(new DataSerialize<T>(dataname));
        }

        private void RegisterType<T>(DataSerialize<T> serialize) where T : Data, new()
        {
            Collections.Add(typeof(T), new DataCollection<T>(serialize));
        }

        public void LoadFromPath(string path)
        {
            // Normalises to exactly one trailing backslash: both "data" and "data\\" become
            // "data\\" before the cache reads the folder.
            path = path.TrimEnd('\\');
            path += "\\";
            XmlCache.LoadFromPath(path);

            // Every collection finishes preloading before any collection starts loading.
            foreach (var datacoll in Collections.Values)
            {
                datacoll.PreloadFromCache(XmlCache);
            }

            foreach (var datacoll in Collections.Values)
            {
                datacoll.LoadFromCache(XmlCache);
            }
        }

        public void LoadFromDocument<T>(string filename) where T : Data, new()
        {
            XmlDocument xmldoc = new XmlDocument();
            // Single-file loading skips the shared cache and touches only the collection for T.
            xmldoc.Load(filename);

            var type = typeof(T);

            Collections[type].PreloadFromDocument(xmldoc);
            Collections[type].LoadFromDocument(xmldoc);
        }

        public T GetData<T>(string type) where T : Data, new()
        {
            // Casts back to the concrete DataCollection<T> to use its string indexer; throws if T
            // was never registered.
            return ((DataCollection<T>)Collections[typeof(T)])[type];
        }

        public object GetData(Type datatype, string type) 
        {
            return Collections[datatype].GetData(type);
        }

        public DataCollection<T> GetDataCollection<T>() where T : Data, new()
        {
            return (DataCollection<T>)Collections[typeof(T)];
        }

        public IDataCollection<Data> this[Type index]
        {
            get { return Collections[index]; }
        }
    }
    
}

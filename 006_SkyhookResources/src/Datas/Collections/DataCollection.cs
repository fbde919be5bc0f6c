/*
 * Holds one kind of loaded data keyed by its type string and fills it through a two-pass factory.
 * PreloadFromCache or PreloadFromDocument replaces the whole dictionary with new instances built
 * from the XML. The matching Load call then fills those same instances in place, so a Load must
 * follow a Preload over the same XML; a node whose type was not created first makes the factory's
 * indexer throw. GetData and the indexer return null for an unknown type.
 */
using Skyhook.Resources.Datas.Factories;
using Skyhook.Resources.Datas.Serializations;
using Skyhook.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Skyhook.Resources.Datas.Collections
{
    public interface IDataCollection<out T> where T : Data, new()
    {
        T GetData(string type);

        void SetData(string type, Data newdata);

        T[] Values { get; }

        void PreloadFromCache(XmlDocumentsCache cache);

        void LoadFromCache(XmlDocumentsCache cache);

        void PreloadFromDocument(XmlDocument xmldoc);

        void LoadFromDocument(XmlDocument xmldoc);
    }

    public class DataCollection<T> : IDataCollection<T> where T : Data, new()
    {
        private DataFactory<T> Factory;
        
        private Dictionary<string, T> Data = new Dictionary<string, T>();


        public DataCollection(DataSerialize<T> serialize)
        {
            Factory = new DataFactory<T>(serialize);
        }

        public T GetData(string type)
        {
            T data = null;

            Data.TryGetValue(type, out data);

            return data;
        }

        /// <summary>
        /// Adds or replaces the entry; a newdata that is not a T is stored as null because of the
        /// as cast.
        /// </summary>
        public void SetData(string type, Data newdata)
        {
            T data = null;

            if (Data.TryGetValue(type, out data))
            {
                Data[type] = newdata as T;
                return;
            }

            Data.Add(type, newdata as T);
        }

        public T this[string type]
        {
            get
            {
                T data = null;

                Data.TryGetValue(type, out data);

                return data;
            }

            set
            {
                T data = null;

                if (Data.TryGetValue(type, out data))
                {
                    Data[type] = value;
                    return;
                }

                Data.Add(type, value);
            }
        }

        /// <summary>
        /// Builds a new array on each call, so changing the array does not change the collection.
        /// </summary>
        public T[] Values
        {
            get { return Data.Values.ToArray(); }
        }


        /// <summary>
        /// Discards every entry set before, including ones added through SetData or the indexer.
        /// </summary>
        public void PreloadFromCache(XmlDocumentsCache cache)
        {
            Data = Factory.CreateFromCache(cache);
        }

        public void LoadFromCache(XmlDocumentsCache cache)
        {
            Factory.LoadFromCache(cache, Data);
        }


        public void PreloadFromDocument(XmlDocument xmldoc)
        {
            Data = Factory.CreateFromDocument(xmldoc);
        }

        public void LoadFromDocument(XmlDocument xmldoc)
        {
            Factory.LoadFromDocument(xmldoc, Data);
        }
    }
}

/*
 * Builds and fills the Data objects of one type from XML in two passes that share one dictionary
 * keyed by type string. The create pass asks the serializer for each data node, makes an instance
 * and stores it under its Type. It logs instead of throwing when a key repeats or is null, so the
 * first node for a type wins. The load pass looks each node up again by its type, fills that
 * instance and marks it IsLoaded, so the same first-wins rule holds and later nodes of a repeated
 * type are skipped.
 */
using Skyhook.Resources.Datas.Serializations;
using Skyhook.Xml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Skyhook.Resources.Datas.Factories
{
    class DataFactory<T> where T : Data, new()
    {
        const string TypeAttributeName = "type";

        private DataSerialize<T> Serialize;

        public DataFactory(DataSerialize<T> serialize)
        {
            Serialize = serialize;
        }

        public virtual Dictionary<string, T> CreateFromCache(XmlDocumentsCache xmldoccache)
        {
            Dictionary<string, T> data = new Dictionary<string, T>();

            // Documents are read in the cache's enumeration order, so which file wins a repeated
            // type depends on that order.
            foreach (XmlDocumentWithFileName doc in xmldoccache)
            {
                foreach (XmlNode datanode in Serialize.SelectAllDataXmlNodes(doc.Document))
                {
                    T d = Serialize.CreateDataFromXmlNode(datanode);

                    // Dictionary.Add throws ArgumentException on a repeated Type and
                    // ArgumentNullException on a null one; both are logged with the file name and
                    // the node is dropped.
                    try
                    {
                        data.Add(d.Type, d);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Error in " + GetType().Name + " while CreateFromPath - " + e.Message + " data.Type = " + d.Type + " data.FileName = " + Path.GetFileName(doc.FileName));
                    }
                }
            }

            return data;
        }

        public virtual void LoadFromCache(XmlDocumentsCache xmldoccache, Dictionary<string, T> datadictionary)
        {
            foreach (XmlDocumentWithFileName doc in xmldoccache)
            {
                foreach (XmlNode datanode in Serialize.SelectAllDataXmlNodes(doc.Document))
                {
                    string type = Serialize.SelectDataTypeFromXmlNode(datanode);

                    // A node without a type was logged and dropped by the create pass.
                    if (type != null && !datadictionary[type].IsLoaded)
                    {
                        Serialize.LoadDataFromXmlNode(datanode, datadictionary[type]);

                        datadictionary[type].IsLoaded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same as CreateFromCache for a single document, without a file name in the log.
        /// </summary>
        public virtual Dictionary<string, T> CreateFromDocument(XmlDocument xmldoc)
        {
            Dictionary<string, T> data = new Dictionary<string, T>();

            foreach (XmlNode datanode in Serialize.SelectAllDataXmlNodes(xmldoc))
            {
                T d = Serialize.CreateDataFromXmlNode(datanode);

                try
                {
                    data.Add(d.Type, d);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error in " + GetType().Name + " while CreateFromDocument - " + e.Message + " data.Type = " + d.Type);
                }
            }

            return data;
        }

        public virtual void LoadFromDocument(XmlDocument xmldoc, Dictionary<string, T> datadictionary)
        {
            foreach (XmlNode datanode in Serialize.SelectAllDataXmlNodes(xmldoc))
            {
                string type = Serialize.SelectDataTypeFromXmlNode(datanode);

                if(type != null && !datadictionary[type].IsLoaded)
                {
                    Serialize.LoadDataFromXmlNode(datanode, datadictionary[type]);

                    datadictionary[type].IsLoaded = true;
                }
            }
        }
    }
}

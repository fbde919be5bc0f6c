/*
 * Maps Data objects of type T to and from nodes under a /data root in an XML document. Nodes are
 * found with XPath: either all elements named by dataname directly under /data, or the one whose
 * type attribute matches an entry's Type. CreateDataFromXmlNode only builds the object and sets
 * its Type; LoadDataFromXmlNode fills the remaining members through XmlSerialize.
 */
using System;

using System.Linq;
using System.Xml;
using Skyhook.Xml;

namespace Skyhook.Resources.Datas.Serializations
{
    public class DataSerialize<T> where T : Data, new()
    {
        const string TypeAttributeName = "type";

        protected string DataXPath = "";
        protected string DataRootXPath = "";

        public DataSerialize(string dataname)
        {
            // For example, dataname "unit" gives "/data/unit", matching unit elements that are
            // children of the data root.
            DataXPath = "/data/" + dataname;
            DataRootXPath = "/data";
        }

        public virtual XmlNode CreateXmlNodeFromData(T data, XmlDocument xmldoc)
        {
            return XmlSerialize.Serialize(data, xmldoc, null);
        }

        public virtual T CreateDataFromXmlNode(XmlNode datanode)
        {
            T data = new T();
            data.Type = SelectDataTypeFromXmlNode(datanode);
            return data;
        }

        public virtual void LoadDataFromXmlNode(XmlNode datanode, T data)
        {
            XmlSerialize.Deserialize(datanode, data);
        }

        public virtual XmlNode SelectDataXmlNode(T data, XmlDocument xmldoc)
        {
            // For example, Type "tank" selects "/data/unit[@type='tank']"; ToXPathLiteral quotes
            // the value so quote characters inside Type keep the expression valid.
            return xmldoc.SelectSingleNode(DataXPath + "[@" + TypeAttributeName + "=" + ToXPathLiteral(data.Type) + "]");
        }

        public virtual XmlNodeList SelectAllDataXmlNodes(XmlDocument xmldoc)
        {
            return xmldoc.SelectNodes(DataXPath);
        }

        public virtual XmlNode SelectDataRootXmlNode(XmlDocument xmldoc)
        {
            return xmldoc.SelectSingleNode(DataRootXPath);
        }

        public virtual string SelectDataTypeFromXmlNode(XmlNode datanode)
        {
            // Passes null as the fallback, so a node without a type attribute gives a null Type.
            return XmlHelpers.GetAttributeValue(datanode, TypeAttributeName, (string)null);
        }

        /// <summary>
        /// XPath 1.0 has no escape for quotes, so a value with one kind of quote is wrapped in the
        /// other, and a value with both is split into pieces joined by concat; null becomes the
        /// empty literal.
        /// </summary>
        static string ToXPathLiteral(string value)
        {
            if (value == null)
                return "''";
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            // For example, a'b"c becomes concat('a',"'",'b"c').
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

    }

}

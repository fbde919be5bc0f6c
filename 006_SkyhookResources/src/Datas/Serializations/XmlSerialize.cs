/*
 * Converts objects to and from XML by reflection, steered by marker attributes on their fields
 * and, for the type attribute only, on their properties. Serialize creates an element named by
 * GetNodeName or by the caller, writes each marked field as an attribute, inner text, CDATA or
 * child element, and recurses for child objects. Deserialize walks the same markers to fill an
 * already constructed object from an element. References to other Data are written as their Type
 * string and read back through DataConfiguration.Instance.GetData, so the referenced data must
 * already be registered there. Lists are appended to, never created or cleared.
 */
using Skyhook.Xml;
using Skyhook.Xml.Serialize.Attributes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Skyhook.Resources.Datas.Serializations
{
    public static class XmlSerialize
    {
        /// <summary>
        /// parentnodename, when given, names the element and wins over any name markers; the
        /// recursive child calls pass the marker's Name here.
        /// </summary>
        public static XmlNode Serialize(object data, XmlDocument xmldoc, string parentnodename = null)
        {
            XmlNode node = null;
            string nodename = null;
            if (parentnodename != null)
            {
                nodename = parentnodename;
            }
            else
            {
                nodename = GetNodeName(data.GetType(), data);
            }
            if (nodename == null)
            {
                return null;
            }

            // GetFields does not return private fields declared on a base class, so markers on
            // them are ignored; protected, internal and public inherited fields are seen.
            FieldInfo[] fieldinfos = data.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            PropertyInfo[] propertyinfo = data.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

            node = xmldoc.CreateNode(XmlNodeType.Element, nodename, "");

            // Types marked XmlNodeDataTypeName already carry their Type as the element name
            // through GetNodeName, so their XmlTypeAttribute members are not also written as
            // attributes. Properties are consulted only here; every other marker is read from
            // fields alone.
            if (Attribute.GetCustomAttribute(data.GetType(), typeof(XmlNodeDataTypeName)) == null)
            {
                foreach (FieldInfo fieldinfo in fieldinfos)
                {
                    Attribute attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlTypeAttribute));
                    if (attribute != null)
                    {
                        AddAttributeAndSetValue(node, ((XmlTypeAttribute)attribute).Name, fieldinfo.GetValue(data));
                    }
                }
                foreach (PropertyInfo propertyinterface in propertyinfo)
                {
                    Attribute attribute = Attribute.GetCustomAttribute(propertyinterface, typeof(XmlTypeAttribute));
                    if (attribute != null)
                    {
                        AddAttributeAndSetValue(node, ((XmlTypeAttribute)attribute).Name, propertyinterface.GetValue(data, null));
                    }
                }
            }

            // Each field is checked against every marker in turn, so a field with several markers
            // is written several ways, in the order of the checks below.
            foreach (FieldInfo fieldinfo in fieldinfos)
            {
                Attribute attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlAttributeName));
                if (attribute != null)
                {
                    AddAttributeAndSetValue(node, ((XmlAttributeName)attribute).Name, fieldinfo.GetValue(data));
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlInnerText));
                if (attribute != null)
                {
                    // Setting InnerText replaces any children already appended to the element,
                    // such as CDATA or child nodes from earlier fields, and a null field value
                    // throws on ToString.
                    node.InnerText = fieldinfo.GetValue(data).ToString();
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlInnerCDATAText));
                if (attribute != null)
                {
                    // The CDATA section is appended, not set, so it sits alongside child elements
                    // written by other fields; Deserialize reads it back as the element's first
                    // child, so it must be appended before any other child.
                    XmlCDataSection cdataSection = xmldoc.CreateCDataSection(fieldinfo.GetValue(data).ToString());
                    node.AppendChild(cdataSection);
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlListToStringAttributeName));
                if (attribute != null)
                {
                    // Items are written by ToString and joined with commas, e.g. a list holding 3
                    // and 5 becomes "3,5"; an empty list writes no attribute. Deserialize splits
                    // on commas and drops empty parts, so items holding a comma do not read back
                    // intact.
                    IList list = (IList)fieldinfo.GetValue(data);
                    List<string> strlist = new List<string>();
                    foreach (object item in list)
                    {
                        strlist.Add(item.ToString());
                    }
                    if (strlist.Count > 0)
                    {
                        AddAttributeAndSetValue(node, ((XmlListToStringAttributeName)attribute).Name, string.Join(",", strlist.ToArray()));
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlListToStringDataTypeAttributeName));
                if (attribute != null)
                {
                    // Each item must be a Data and only its Type is written, e.g. items of type
                    // "sword" and "axe" give "sword,axe"; Deserialize looks each name up again.
                    IList list = (IList)fieldinfo.GetValue(data);
                    List<string> strlist = new List<string>();
                    foreach (object item in list)
                    {
                        strlist.Add(((Data)item).Type);
                    }
                    if (strlist.Count > 0)
                    {
                        AddAttributeAndSetValue(node, ((XmlListToStringDataTypeAttributeName)attribute).Name, string.Join(",", strlist.ToArray()));
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlNodeWithAttributeNames));
                if (attribute != null)
                {
                    // A child element is written only for a non-default value: int not 0, string
                    // not null, bool true. Other field types write nothing. For example int 4 with
                    // names "cost" and "value" gives a cost element with value="4"; a 0 writes no
                    // element, and Deserialize then leaves the field as constructed.
                    if (fieldinfo.FieldType == typeof(int) && (int)fieldinfo.GetValue(data) != 0)
                    {
                        XmlNode valueNode = xmldoc.CreateNode(XmlNodeType.Element, ((XmlNodeWithAttributeNames)attribute).NodeName, "");
                        node.AppendChild(valueNode);
                        AddAttributeAndSetValue(valueNode, ((XmlNodeWithAttributeNames)attribute).AttributeName, fieldinfo.GetValue(data));
                    }
                    if (fieldinfo.FieldType == typeof(string) && (string)fieldinfo.GetValue(data) != null)
                    {
                        XmlNode valueNode = xmldoc.CreateNode(XmlNodeType.Element, ((XmlNodeWithAttributeNames)attribute).NodeName, "");
                        node.AppendChild(valueNode);
                        AddAttributeAndSetValue(valueNode, ((XmlNodeWithAttributeNames)attribute).AttributeName, fieldinfo.GetValue(data));
                    }
                    if (fieldinfo.FieldType == typeof(bool) && (bool)fieldinfo.GetValue(data) == true)
                    {
                        XmlNode valueNode = xmldoc.CreateNode(XmlNodeType.Element, ((XmlNodeWithAttributeNames)attribute).NodeName, "");
                        node.AppendChild(valueNode);
                        AddAttributeAndSetValue(valueNode, ((XmlNodeWithAttributeNames)attribute).AttributeName, fieldinfo.GetValue(data));
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlAttributeDataTypeName));
                // A null reference writes no attribute; otherwise the referenced Data is written
                // by its Type only.
                if (attribute != null && fieldinfo.GetValue(data) != null)
                {
                    AddAttributeAndSetValue(node, ((XmlAttributeDataTypeName)attribute).Name, ((Data)fieldinfo.GetValue(data)).Type);
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlInnerTextDataType));
                if (attribute != null && fieldinfo.GetValue(data) != null)
                {
                    // As with XmlInnerText, this replaces the element's existing content.
                    node.InnerText = ((Data)fieldinfo.GetValue(data)).Type;
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlSerializeChildNodes));
                if (attribute != null)
                {
                    // Each item is serialized recursively under the marker's Name; with no Name,
                    // the item's own type decides the element name through GetNodeName. A null
                    // list throws.
                    foreach (object item in (IList)fieldinfo.GetValue(data))
                    {
                        node.AppendChild(Serialize(item, xmldoc, ((XmlSerializeChildNodes)attribute).Name));
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlSerializeSingleChildNode));
                if (attribute != null)
                {
                    // A null value writes nothing, so Deserialize finds no child and leaves the
                    // field as constructed.
                    object item = fieldinfo.GetValue(data);
                    if (item != null)
                    {
                        node.AppendChild(Serialize(item, xmldoc, ((XmlSerializeSingleChildNode)attribute).Name));
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlNodesList));
                if (attribute != null)
                {
                    // Written as Deserialize reads them: Point entries under a wrapper element named
                    // by the marker, e.g. <points><point x="3" y="1"/></points>.
                    string name = ((XmlNodesList)attribute).Name;
                    XmlNode listnode = name == null ? node : node.AppendChild(xmldoc.CreateNode(XmlNodeType.Element, name, ""));
                    foreach (object item in (IList)fieldinfo.GetValue(data))
                    {
                        // Only Point items are written and items of other types are skipped; with
                        // no Name the point elements go straight under the data element.
                        if (item is Point p)
                        {
                            XmlNode pointnode = listnode.AppendChild(xmldoc.CreateNode(XmlNodeType.Element, GetNodeName(typeof(Point), null), ""));
                            AddAttributeAndSetValue(pointnode, "x", p.X);
                            AddAttributeAndSetValue(pointnode, "y", p.Y);
                        }
                    }
                }
            }
            return node;
        }

        /// <summary>
        /// Picks the extension overload by the value's runtime type; anything not int, string or
        /// bool goes through IConvertible, so a value that does not implement it throws
        /// InvalidCastException. A null value writes no attribute.
        /// </summary>
        static private void AddAttributeAndSetValue(XmlNode node, string name, object value)
        {
            if (value == null)
            {
                return;
            }
            if (value.GetType() == typeof(int))
            {
                node.AddAttributeAndSetValue(name, (int)value, false);
            }
            else if (value.GetType() == typeof(string))
            {
                node.AddAttributeAndSetValue(name, (string)value, false);
            }
            else if (value.GetType() == typeof(bool))
            {
                node.AddAttributeAndSetValue(name, (bool)value, false);
            }
            else
            {
                node.AddAttributeAndSetValue(name, (IConvertible)value, false);
            }

        }

        /// <summary>
        /// Fills data in place: the caller constructs it, and every list field with a list marker
        /// must already hold a list instance, since items are added to it. Fields are processed in
        /// reflection order, and a field with several markers is set by each, the last one winning.
        /// </summary>
        public static void Deserialize(XmlNode datanode, object data)
        {
            FieldInfo[] fieldinfos = data.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            foreach (FieldInfo fieldinfo in fieldinfos)
            {
                Attribute attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlAttributeName));
                if (attribute != null)
                {
                    if (fieldinfo.FieldType == typeof(int))
                    {
                        // A missing attribute sets the default 0, null or false, overwriting
                        // whatever the field held; fields of other types are left alone.
                        fieldinfo.SetValue(data, datanode.GetAttributeValue<int>(((XmlAttributeName)attribute).Name, 0));
                    }
                    if (fieldinfo.FieldType == typeof(string))
                    {
                        fieldinfo.SetValue(data, datanode.GetAttributeValue<string>(((XmlAttributeName)attribute).Name, null));
                    }
                    if (fieldinfo.FieldType == typeof(bool))
                    {
                        fieldinfo.SetValue(data, datanode.GetAttributeValue<bool>(((XmlAttributeName)attribute).Name, false));
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlNodeName));
                if (attribute != null)
                {
                    // The field receives the element's own name, the counterpart of a field-level
                    // XmlNodeName in GetNodeName; the field must be a string for SetValue to
                    // succeed.
                    fieldinfo.SetValue(data, datanode.Name);
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlInnerText));
                if (attribute != null)
                {
                    if (fieldinfo.FieldType == typeof(int))
                    {
                        // InnerText joins the text of all descendants; int.Parse and bool.Parse
                        // throw FormatException on empty or malformed text, e.g. "" or "yes".
                        fieldinfo.SetValue(data, int.Parse(datanode.InnerText));
                    }
                    if (fieldinfo.FieldType == typeof(string))
                    {
                        fieldinfo.SetValue(data, datanode.InnerText);
                    }
                    if (fieldinfo.FieldType == typeof(bool))
                    {
                        fieldinfo.SetValue(data, bool.Parse(datanode.InnerText));
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlInnerCDATAText));
                if (attribute != null)
                {
                    if (fieldinfo.FieldType == typeof(int))
                    {
                        // Reads the first child's Value, which is the CDATA text Serialize
                        // appended; an element with no children throws NullReferenceException. The
                        // bool case reads InnerText instead, which also includes the CDATA text.
                        fieldinfo.SetValue(data, int.Parse(datanode.FirstChild.Value));
                    }
                    if (fieldinfo.FieldType == typeof(string))
                    {
                        fieldinfo.SetValue(data, datanode.FirstChild.Value);
                    }
                    if (fieldinfo.FieldType == typeof(bool))
                    {
                        fieldinfo.SetValue(data, bool.Parse(datanode.InnerText));
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlListToStringAttributeName));
                if (attribute != null)
                {
                    string attributestring = datanode.GetAttributeValue<string>(((XmlListToStringAttributeName)attribute).Name, null);

                    if (attributestring != null)
                    {
                        // Empty parts are dropped, e.g. "3,,5" into a List<int> adds 3 and 5. The
                        // element type comes from the field's first generic argument, so the field
                        // must be a generic list; element types other than int, string and bool
                        // add nothing, and parse errors throw.
                        string[] list = attributestring.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string str in list)
                        {
                            if (fieldinfo.FieldType.GetGenericArguments()[0] == typeof(int))
                            {
                                ((IList)fieldinfo.GetValue(data)).Add(int.Parse(str));
                            }
                            if (fieldinfo.FieldType.GetGenericArguments()[0] == typeof(string))
                            {
                                ((IList)fieldinfo.GetValue(data)).Add(str);
                            }
                            if (fieldinfo.FieldType.GetGenericArguments()[0] == typeof(bool))
                            {
                                ((IList)fieldinfo.GetValue(data)).Add(bool.Parse(str));
                            }
                        }
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlListToStringDataTypeAttributeName));
                if (attribute != null)
                {
                    // Each comma-separated name is resolved through
                    // DataConfiguration.Instance.GetData against the list's element type and added
                    // as returned.
                    string attributestring = datanode.GetAttributeValue<string>(((XmlListToStringDataTypeAttributeName)attribute).Name, null);

                    if (attributestring != null)
                    {
                        string[] list = attributestring.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string str in list)
                        {
                            ((IList)fieldinfo.GetValue(data)).Add(DataConfiguration.Instance.GetData(fieldinfo.FieldType.GetGenericArguments()[0], str));
                        }
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlNodeWithAttributeNames));
                if (attribute != null)
                {
                    // Looks for a direct child named NodeName; if it is absent the field keeps its
                    // current value, unlike the XmlAttributeName case, which resets it. A present
                    // child missing the attribute gives the default 0, null or false.
                    XmlNode childnode = datanode.SelectSingleNode("./" + ((XmlNodeWithAttributeNames)attribute).NodeName);

                    if (childnode != null)
                    {
                        if (fieldinfo.FieldType == typeof(int))
                        {
                            fieldinfo.SetValue(data, childnode.GetAttributeValue<int>(((XmlNodeWithAttributeNames)attribute).AttributeName, 0));
                        }
                        if (fieldinfo.FieldType == typeof(string))
                        {
                            fieldinfo.SetValue(data, childnode.GetAttributeValue<string>(((XmlNodeWithAttributeNames)attribute).AttributeName, null));
                        }
                        if (fieldinfo.FieldType == typeof(bool))
                        {
                            fieldinfo.SetValue(data, childnode.GetAttributeValue<bool>(((XmlNodeWithAttributeNames)attribute).AttributeName, false));
                        }
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlAttributeDataTypeName));
                if (attribute != null)
                {
                    string attributestring = datanode.GetAttributeValue<string>(((XmlAttributeDataTypeName)attribute).Name, null);
                    if (attributestring != null)
                    {
                        // A name that does not resolve is logged and the field is still set, to
                        // null.
                        object o = DataConfiguration.Instance.GetData(fieldinfo.FieldType, attributestring);
                        if (o == null)
                        {
                            Console.WriteLine("Error while deserializing " + data.GetType().ToString() + " : " + fieldinfo.Name + " with type " + attributestring + " not found");
                        }
                        fieldinfo.SetValue(data, o);
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlInnerTextDataType));
                if (attribute != null)
                {
                    // Same lookup as above, but the whole inner text is the name, e.g. an element
                    // whose text is "sword" resolves "sword".
                    string attributestring = datanode.InnerText;
                    if (attributestring != null)
                    {
                        object o = DataConfiguration.Instance.GetData(fieldinfo.FieldType, attributestring);
                        if (o == null)
                        {
                            Console.WriteLine("Error while deserializing " + data.GetType().ToString() + " : " + fieldinfo.Name + " with type " + attributestring + " not found");
                        }
                        fieldinfo.SetValue(data, o);
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlNodeDataTypeName));
                if (attribute != null)
                {
                    // The element's name is the Type to look up, the reverse of GetNodeName using
                    // a Data's Type as the element name when serializing.
                    string attributestring = datanode.Name;
                    object o = DataConfiguration.Instance.GetData(fieldinfo.FieldType, attributestring);
                    if (o == null)
                    {
                        Console.WriteLine("Error while deserializing " + data.GetType().ToString() + " : " + fieldinfo.Name + " with type " + attributestring + " not found");
                    }
                    fieldinfo.SetValue(data, o);
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlSerializeChildNodes));
                if (attribute != null)
                {
                    // Matching children are found by the marker's Name or else by the element
                    // type's node name. They are read in document order and appended to the
                    // existing list, so deserializing twice into the same object doubles the
                    // items.
                    Type elementtype = fieldinfo.FieldType.GetGenericArguments()[0];
                    XmlNodeList nodes = null;
                    string nodestring = null;
                    string name = ((XmlSerializeChildNodes)attribute).Name;
                    if (name != null)
                    {
                        nodestring = name;
                    }
                    else
                    {
                        nodestring = GetNodeName(elementtype, null);
                    }
                    if (nodestring == null)
                    {
                        nodes = datanode.SelectNodes("./*");
                    }
                    else
                    {
                        nodes = datanode.SelectNodes("./" + nodestring);
                    }
                    foreach (XmlNode node in nodes)
                    {
                        object value = null;
                        if (((XmlSerializeChildNodes)attribute).Factory != null)
                        {
                            // With a factory, the child's "type" attribute picks the concrete
                            // instance, and a child without that attribute throws
                            // NullReferenceException. Without a factory, the element type needs a
                            // public parameterless constructor, or GetConstructor returns null and
                            // Invoke throws.
                            value = (((XmlSerializeChildNodes)attribute).Factory).Create(node.Attributes["type"].Value);
                        }
                        else
                        {
                            value = elementtype.GetConstructor(Type.EmptyTypes).Invoke(null);
                        }
                        Deserialize(node, value);
                        ((IList)fieldinfo.GetValue(data)).Add(value);
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlSerializeSingleChildNode));
                if (attribute != null)
                {
                    // Only the first matching child is used, and when none exists the field is
                    // left unchanged. Instance creation follows the same factory or constructor
                    // rule as the list case.
                    Type elementtype = fieldinfo.FieldType;
                    XmlNode node = null;
                    string nodestring = null;
                    string name = ((XmlSerializeSingleChildNode)attribute).Name;
                    if (name != null)
                    {
                        nodestring = name;
                    }
                    else
                    {
                        nodestring = GetNodeName(elementtype, null);
                    }
                    if (nodestring == null)
                    {
                        node = datanode.SelectSingleNode("./*");
                    }
                    else
                    {
                        node = datanode.SelectSingleNode("./" + nodestring);

                    }
                    if (node != null)
                    {
                        object value = null;
                        if (((XmlSerializeSingleChildNode)attribute).Factory != null)
                        {
                            value = (((XmlSerializeSingleChildNode)attribute).Factory).Create(node.Attributes["type"].Value);
                        }
                        else
                        {
                            value = elementtype.GetConstructor(Type.EmptyTypes).Invoke(null);
                        }
                        Deserialize(node, value);
                        fieldinfo.SetValue(data, value);
                    }
                }

                attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlNodesList));
                if (attribute != null)
                {
                    Type elementtype = fieldinfo.FieldType.GetGenericArguments()[0];
                    XmlNodeList nodes = null;
                    string nodestring = null;
                    string name = ((XmlNodesList)attribute).Name;
                    // The marker's Name is used only inside the XPath here. With Name "points",
                    // element type Point gives "./points/point". With Name null the concatenation
                    // yields ".//point", which matches point elements at any depth below,
                    // including those Serialize writes directly under the element.
                    nodestring = GetNodeName(elementtype, null);
                    if (nodestring == null)
                    {
                        nodes = datanode.SelectNodes("./*");
                    }
                    else
                    {
                        nodes = datanode.SelectNodes("./" + name + "/" + nodestring);

                    }
                    foreach (XmlNode node in nodes)
                    {
                        // Only Point elements are read; x and y default to 0 when absent, and
                        // other element types add nothing.
                        if (elementtype == typeof(Point))
                        {
                            Point p = Point.Empty;
                            p.X = node.GetAttributeValue<int>("x", 0);
                            p.Y = node.GetAttributeValue<int>("y", 0);
                            ((IList)fieldinfo.GetValue(data)).Add(p);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The name the markers give, else the lowercased CLR type name. For example, type ItemData
        /// without markers gives "itemdata".
        /// </summary>
        static private string GetNodeName(Type type, object data)
        {
            // Later steps override earlier ones: the type-level XmlNodeName, then, only when data
            // is given, the type-level XmlNodeDataTypeName using data.Type, then each field marked
            // XmlNodeName or XmlNodeDataTypeName in field order. Deserialize passes null data, so
            // only the type-level XmlNodeName or the lowercased type name applies there. For
            // example, a type marked XmlNodeDataTypeName whose Type is "sword" is written as a
            // sword element.
            string nodename = null;
            Attribute attribute = Attribute.GetCustomAttribute(type, typeof(XmlNodeName));
            if (attribute != null)
            {
                nodename = ((XmlNodeName)attribute).Name;
            }
            if (data != null)
            {
                attribute = Attribute.GetCustomAttribute(type, typeof(XmlNodeDataTypeName));
                if (attribute != null)
                {
                    nodename = ((Data)data).Type;
                }

                FieldInfo[] fieldinfos = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                foreach (FieldInfo fieldinfo in fieldinfos)
                {
                    attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlNodeName));
                    if (attribute != null)
                    {
                        // A null field value throws here. A null Type below clears any name found
                        // so far and leads to the fallback unless a later field sets one.
                        nodename = fieldinfo.GetValue(data).ToString();
                    }

                    attribute = Attribute.GetCustomAttribute(fieldinfo, typeof(XmlNodeDataTypeName));
                    if (attribute != null)
                    {
                        nodename = ((Data)fieldinfo.GetValue(data)).Type;
                    }
                }
            }
            return nodename ?? type.Name.ToLower();
        }

    }
}

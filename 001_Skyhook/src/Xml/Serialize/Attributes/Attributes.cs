using System.Reflection;

namespace Skyhook.Xml.Serialize.Attributes
{
    /// <summary>
    /// These attributes only carry names and flags, fixed at construction. The serializer that
    /// reads them decides what they mean.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
    /// <summary>
    /// Имя строкового аттрибута в узле
    /// </summary>
    public class XmlAttributeName : System.Attribute
    {
        /// <summary>
        /// Set only by the constructor, so the name cannot change after the attribute is applied.
        /// </summary>
        private string _Name;
        public XmlAttributeName(string name) { _Name = name; }
        public string Name { get { return _Name; } }
    }
    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
    /// <summary>
    /// Имя аттрибута, который содержит тип данных ноды
    /// </summary>
    public class XmlAttributeDataTypeName : System.Attribute
    {
        private string _Name;
        public XmlAttributeDataTypeName(string name) { _Name = name; }
        public string Name { get { return _Name; } }
    }
    /// <summary>
    /// Field-only, unlike most attributes here, so it cannot mark a property.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    /// <summary>
    /// Идентифицирует поле класса, как строковое значение будет записано в Xml как Cdata
    /// </summary>
    public class XmlInnerCDATAText : System.Attribute
    {
    }
    /// <summary>
    /// Field-only as well. Applying it to a property is a compile error.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    /// <summary>
    /// Идентифицирует поле класса, как строковое значение будет записано в Xml как InnerText
    /// </summary>
    public class XmlInnerText : System.Attribute
    {
    }
    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
    /// <summary>
    /// Указывает, что свойство класса, которое содержит тип данных является единственным в классе, будет записано в виде InnerText ноды
    /// </summary>
    public class XmlInnerTextDataType : System.Attribute
    {
    }
    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
    /// <summary>
    /// Имя строкового аттрибута, который содержит список в строковом представлении
    /// </summary>
    public class XmlListToStringAttributeName : System.Attribute
    {
        private string _Name;
        public XmlListToStringAttributeName(string name) { _Name = name; }
        public string Name { get { return _Name; } }
    }
    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
    /// <summary>
    /// Имя строкового аттрибута, который содержит тип данных списка в строковом представлении
    /// </summary>
    public class XmlListToStringDataTypeAttributeName : System.Attribute
    {
        private string _Name;
        public XmlListToStringDataTypeAttributeName(string name) { _Name = name; }
        public string Name { get { return _Name; } }
    }
    /// <summary>
    /// Allowed on classes and fields but not on properties.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Field)]
    /// <summary>
    /// Указывает, в качестве типа данных ноды, будет использоваться имя ноды, указанной в классе или полем
    /// </summary>
    public class XmlNodeDataTypeName : System.Attribute
    {
    }
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Field)]
    /// <summary>
    /// Указывает, что класс является списком, имя ноды не игнорируется
    /// </summary>
    public class XmlNodesList : System.Attribute
    {
        private string _Name;
        /// <summary>
        /// The parameterless form leaves Name null, so readers must treat null as "no name given".
        /// </summary>
        public XmlNodesList() { }

        public XmlNodesList(string name) { _Name = name; }
        public string Name { get { return _Name; } }
    }
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Field)]
    /// <summary>
    /// Указывает что класс представляет ноду Xml и ее имя
    /// </summary>
    public class XmlNodeName : System.Attribute
    {
        private string _Name;
        /// <summary>
        /// Name stays null here, so a reader must choose the node name some other way.
        /// </summary>
        public XmlNodeName() { }

        public XmlNodeName(string name) { _Name = name; }
        public string Name { get { return _Name; } }
    }
    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
    /// <summary>
    /// Задает имя и аттрибут ноды для указанного свойства или поля
    /// </summary>
    public class XmlNodeWithAttributeNames : System.Attribute
    {
        private string _AttributeName;
        private string _NodeName;
        /// <summary>
        /// Node name comes first and attribute name second, although the fields are assigned in the
        /// opposite order.
        /// </summary>
        public XmlNodeWithAttributeNames(string nodename, string attributename) { _AttributeName = attributename; _NodeName = nodename; }
        public string AttributeName { get { return _AttributeName; } }
        public string NodeName { get { return _NodeName; } }
    }
    [System.AttributeUsage(System.AttributeTargets.Field)]
    /// <summary>
    /// Идентифицирует наличие дочерних узлов у поля класса
    /// </summary>
    public class XmlSerializeChildNodes : System.Attribute
    {
        private string _Name; private IFactory _Factory;
        /// <summary>
        /// Leaves both Name and Factory null.
        /// </summary>
        public XmlSerializeChildNodes() { }
        public XmlSerializeChildNodes(string name) { _Name = name; }
        /// <summary>
        /// The factory type must have a public static field named Instance holding an IFactory.
        /// Otherwise GetField returns null and this constructor throws when reflection reads the
        /// attribute.
        /// </summary>
        public XmlSerializeChildNodes(System.Type factory)
        {
            System.Reflection.FieldInfo info = factory.GetField("Instance", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            // With this constructor Name stays null. With the string constructor Factory stays
            // null, so only one of the two is ever set.
            _Factory = (IFactory)info.GetValue(null);
        }
        public string Name { get { return _Name; } }
        public IFactory Factory { get { return _Factory; } }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    /// <summary>
    /// Идентифицирует наличие одного определенного дочернего узла у поля класса
    /// </summary>

    public class XmlSerializeSingleChildNode : System.Attribute
    {
        private string _Name; private IFactory _Factory;
        public XmlSerializeSingleChildNode() { }
        public XmlSerializeSingleChildNode(string name) { _Name = name; }
        /// <summary>
        /// Same Instance field rule as XmlSerializeChildNodes. Name stays null when a factory is
        /// given.
        /// </summary>
        public XmlSerializeSingleChildNode(System.Type factory)
        {
            System.Reflection.FieldInfo info = factory.GetField("Instance", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            _Factory = (IFactory)info.GetValue(null);
        }

        public string Name { get { return _Name; } }
        public IFactory Factory { get { return _Factory; } }
    }


    /// <summary>
    /// Shares its name with System.Xml.Serialization.XmlTypeAttribute, so a file importing both
    /// namespaces needs a qualified name.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
    /// <summary>
    /// Указывает аттрибут, который определяет тип класса или в полях класса
    /// </summary>
    public class XmlTypeAttribute : System.Attribute
    {
        private string _Name;

        public XmlTypeAttribute(string name) { _Name = name; }

        public string Name { get { return _Name; } }
    }
}

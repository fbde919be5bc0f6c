using System;
using System.Xml;

namespace Skyhook.Xml
{
    /// <summary>
    /// Вспомогательные функции для работы с Xml
    /// </summary>
    public static class XmlHelpers
    {
        /// <summary>
        /// Добавить атрибут узлу и установить его значение
        /// </summary>
        public static void AddAttributeAndSetValue<T>(this XmlNode node, string attrname, T attr, bool alwaysadd = false) where T : IConvertible
        {
            bool isnull = false;

            // Null counts as empty for reference types. The type's default, such as 0 or false,
            // counts as empty for value types.
            if (!typeof(T).IsValueType)
            {
                if (attr == null)
                    isnull = true;
            }
            else
                isnull = attr.Equals(default(T));

            // With alwaysadd the attribute is written even when empty. Otherwise empty values are
            // left out, so readers must supply the same default.
            if (alwaysadd)
            {
                node.Attributes.Append(node.OwnerDocument.CreateAttribute(attrname));
                // Values are lower-cased. true is written as "true", which Convert.ChangeType
                // reads back, while string values lose their case. A null value is written empty.
                node.Attributes[attrname].Value = attr == null ? "" : attr.ToString().ToLower();
            }

            if (!alwaysadd && !isnull)
            {
                node.Attributes.Append(node.OwnerDocument.CreateAttribute(attrname));
                node.Attributes[attrname].Value = attr.ToString().ToLower();
            }
        }

        public static T GetAttributeValue<T>(this XmlNode node, string attrname, T defaultvalue = default(T)) where T : IConvertible
        {
            T result = defaultvalue;

            if (node.Attributes[attrname] != null)
            {
                try
                {
                    // A missing attribute or a failed conversion yields defaultvalue.
                    // Convert.ChangeType parses with the current culture.
                    result = (T)Convert.ChangeType(node.Attributes[attrname].Value, typeof(T));
                }
                catch
                {
                }
            }
            return result;
        }
    }
}

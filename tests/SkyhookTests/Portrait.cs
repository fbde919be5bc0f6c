/*
 * A test type with one string field serialized as the "file" attribute.
 */
using Skyhook.Xml.Serialize.Attributes;

namespace Skyhook.Tests
{
    public class Portrait
    {
        [XmlAttributeName("file")] public string File;
    }
}

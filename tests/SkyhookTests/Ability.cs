/*
 * Holds a name and a level that XML reading fills from attributes.
 */
using Skyhook.Xml.Serialize.Attributes;

namespace Skyhook.Tests
{
    public class Ability
    {
        [XmlAttributeName("name")] public string Name;
        [XmlAttributeName("level")] public int Level;
    }
}

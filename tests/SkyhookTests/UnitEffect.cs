using Skyhook.Xml.Serialize.Attributes;

namespace Skyhook.Tests
{
    /// <summary>
    /// Effects are read through EffectFactory by their type, under the node name "effect".
    /// </summary>
    [XmlNodeName("effect")]
    public class UnitEffect
    {
        [XmlTypeAttribute("type")] public string Kind;
        [XmlAttributeName("power")] public int Power;
    }
}

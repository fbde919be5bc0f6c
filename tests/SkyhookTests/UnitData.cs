/*
 * Unit description for the XML serializer tests; each field carries a different serializer
 * attribute, covering plain attributes, a child node's value attribute, string lists, data-type
 * references, child-node lists and a single child node.
 */
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Resources.Datas;
using Skyhook.Xml.Serialize.Attributes;

namespace Skyhook.Tests
{
    public class UnitData : Data
    {
        [XmlAttributeName("hp")] public int HitPoints;
        [XmlNodeWithAttributeNames("speed", "value")] public int Speed;
        /// <summary>
        /// List fields start as empty lists rather than null.
        /// </summary>
        [XmlListToStringAttributeName("tags")] public List<string> Tags = new List<string>();
        [XmlAttributeDataTypeName("weapon")] public WeaponData Weapon;
        [XmlListToStringDataTypeAttributeName("spares")] public List<WeaponData> Spares = new List<WeaponData>();
        [XmlSerializeChildNodes("ability")] public List<Ability> Abilities = new List<Ability>();
        /// <summary>
        /// Entries are created by EffectFactory according to each effect's type attribute, not by a
        /// fixed node name.
        /// </summary>
        [XmlSerializeChildNodes(typeof(EffectFactory))] public List<UnitEffect> Effects = new List<UnitEffect>();
        [XmlSerializeSingleChildNode("portrait")] public Portrait Portrait;
        [XmlNodesList("path")] public List<Point> Path = new List<Point>();
    }
}

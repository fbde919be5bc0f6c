/*
 * Weapon data whose damage, name and ranged flag map to same-named XML attributes.
 */
using Skyhook.Resources.Datas;
using Skyhook.Xml.Serialize.Attributes;

namespace Skyhook.Tests
{
    public class WeaponData : Data
    {
        [XmlAttributeName("damage")] public int Damage;
        [XmlAttributeName("name")] public string Name;
        [XmlAttributeName("ranged")] public bool Ranged;
    }
}

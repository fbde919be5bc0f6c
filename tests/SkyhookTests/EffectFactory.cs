/*
 * Creates effect objects from a type string through IFactory.
 */
using Skyhook.Xml.Serialize;

namespace Skyhook.Tests
{
    public class EffectFactory : IFactory
    {
        public static readonly EffectFactory Instance = new EffectFactory();

        public object Create(string type)
        {
            // Any type other than burn, null included, yields a Freeze.
            return type == "burn" ? (object)new Burn() : new Freeze();
        }
    }
}

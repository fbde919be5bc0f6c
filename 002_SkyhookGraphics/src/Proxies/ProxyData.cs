/*
 * Holds one uid generator per kind of proxy object; FactoryProxy also locks on each generator to
 * serialize creation and deletion of that kind.
 */
using Skyhook.Collections;

namespace Skyhook.Graphics.Proxies
{
    class ProxyData
    {
        public RegistryIdGenerator SpriteGenerator = new RegistryIdGenerator();
        public RegistryIdGenerator AnimationGenerator = new RegistryIdGenerator();
        public RegistryIdGenerator TextGenerator = new RegistryIdGenerator();
        public RegistryIdGenerator BarGenerator = new RegistryIdGenerator();
        public RegistryIdGenerator LineGenerator = new RegistryIdGenerator();
    }
}

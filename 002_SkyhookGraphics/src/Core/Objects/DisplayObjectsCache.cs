/*
 * Registers the display object types with the pooling cache base, giving a per-type count for
 * sprites, text, lines and bars.
 */
using System.Drawing;
using Skyhook.Collections;

namespace Skyhook.Graphics.Core.Objects
{
    class DisplayObjectsCache : MultyCache
    {
        public DisplayObjectsCache()
        {
            
        }

        protected override void RegisterTypes()
        {
            base.RegisterType<SpriteObject>(25000);
            base.RegisterType<TextObject>(100);
            base.RegisterType<LineObject>(100);
            base.RegisterType<BarObject>(10);
        }
    }
}

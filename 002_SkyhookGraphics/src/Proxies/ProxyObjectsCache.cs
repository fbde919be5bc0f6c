/*
 * Registers each proxy type with the base cache, each with its own number: 25000 for ImageProxy,
 * 100 for sprites and animations, and 10 for text, bars and lines.
 */
using Skyhook.Collections;
using Skyhook.Graphics.Core.Commands;

namespace Skyhook.Graphics.Proxies {
	/// <summary>
	/// Cache for complex proxy objects.
	/// </summary>
	class ProxyObjectsCache : MultyCache {

		public ProxyObjectsCache() : base() {
		}

		protected override void RegisterTypes() {
			RegisterType<ImageProxy>(25000);
			RegisterType<SpriteProxy>(100);
			RegisterType<AnimationProxy>(100);
			RegisterType<TextProxy>(10);
			RegisterType<BarProxy>(10);
			RegisterType<LineProxy>(10);
		}

	}
}

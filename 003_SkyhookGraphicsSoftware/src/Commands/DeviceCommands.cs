/*
 * Defines the pool that hands out the five surface command types, and the command a sprite-drawer
 * worker runs for one clip band. That command draws every item of a shared list onto one surface,
 * limited to its own clip rectangle.
 */
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Collections;
using Skyhook.Messages;

namespace Skyhook.Graphics.Software.Commands
{
	class SurfaceCommandsCache : ConcurrentMultyCache
	{
		public SurfaceCommandsCache()
		{
		}

		/// <summary>
		/// Each type is registered here so that Commands.New&lt;T&gt;() in DeviceOperator can
		/// supply instances of it.
		/// </summary>
		protected override void RegisterTypes()
		{
			RegisterType<SurfaceClearAllCommand>(10);
			RegisterType<SurfaceClearCommand>(10);
			RegisterType<SurfaceCopyCommand>(10);
			RegisterType<SurfaceMoveCommand>(5);
			RegisterType<SurfaceDrawCommand>(10);
		}
	}

	class SpriteDrawCommand : Command
	{
		public List<IDrawItem> Items;
		public Surface Surface;
		public Rectangle ClipRect = Rectangle.Empty;

		/// <summary>
		/// The clip box is passed as its two corners. For example, ClipRect (10,20,100,50) gives
		/// minx 10, miny 20, maxx 110 and maxy 70. Items are drawn in list order.
		/// </summary>
		public override void Execute()
		{
			var minx = ClipRect.X;
			var miny = ClipRect.Y;
			var maxx = minx + ClipRect.Width;
			var maxy = miny + ClipRect.Height;

			foreach (var item in Items)
			{
				item.Draw(Surface, minx, miny, maxx, maxy);
			}
		}
	}
}

/*
 * Collects one draw pass as a list of pooled items that is later drawn by the device's draw
 * command. Each Draw method takes an item from the matching shared pool, fills it from the
 * resource's native handle and the position, and records that pool on the item so Device.EndFrame
 * can return it. Contexts are reused through Clear, which empties only the item list.
 */
using System.Drawing;
using System.Collections.Generic;
using Skyhook.Collections;
using Skyhook.Graphics.Drivers;
using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Software
{
	class DeviceContext : IDeviceContext
	{
		public Surface Target;
		/// <summary>
		/// Held by reference as given to BeginDraw, and copied into the command by
		/// DeviceOperator.Draw.
		/// </summary>
		public List<Rectangle> ClipRects;
		public Device Device;
		public UnorderedCache SpriteItems;
		public UnorderedCache LineItems;
		public UnorderedCache BrightnessFilterItems;
		/// <summary>
		/// The order of this list is the drawing order, since every band draws the items in
		/// sequence.
		/// </summary>
		public List<IDrawItem> Items = new List<IDrawItem>();
		public SpriteDrawer Drawer;

		public DeviceContext()
		{
			Items = new List<IDrawItem>();
		}

		public void Clear()
		{
			Items.Clear();
		}

		/// <summary>
		/// Only the native handle is stored, so the sprite must stay alive until the frame ends.
		/// </summary>
		public void DrawSprite(IDeviceSprite sprite, Point position)
		{
			var spr = (Sprite)sprite;
			var item = SpriteItems.GetOrCreate<SpriteItem>();
			item.Sprite = spr.Handle;
			item.X = position.X;
			item.Y = position.Y;
			item.Cache = SpriteItems;
			Items.Add(item);
		}

		public void DrawLine(int color, Point position, Point endposition)
		{
			var item = LineItems.GetOrCreate<LineItem>();
			item.Color = color;
			item.X = position.X;
			item.Y = position.Y;
			item.EndX = endposition.X;
			item.EndY = endposition.Y;
			item.Cache = LineItems;
			Items.Add(item);
		}

		public void DrawBrightnessFilter(IDeviceBrightnessFilter filter, Point position, byte v1, byte v2, byte v3, byte v4)
		{
			var flt = (BrightnessFilter)filter;
			var item = BrightnessFilterItems.GetOrCreate<BrightnessFilterItem>();
			item.Filter = flt.Handle;
			item.X = position.X;
			item.Y = position.Y;
			item.V1 = v1;
			item.V2 = v2;
			item.V3 = v3;
			item.V4 = v4;
			item.Cache = BrightnessFilterItems;
			Items.Add(item);
		}
	}
}

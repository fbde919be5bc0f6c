/*
 * Draw items that replay one recorded call each into the native driver. Every item receives the
 * band's clip box (minx to maxx, miny to maxy) together with the target surface. The Cache
 * property names the pool that Device.EndFrame returns the item to.
 */
using System.Runtime.CompilerServices;
using Skyhook.Collections;

namespace Skyhook.Graphics.Software
{
	class SpriteItem : IDrawItem
	{
		public UnorderedCache Cache { get; set; }
		public nint Sprite;
		public int X;
		public int Y;

		public void Draw(Surface target, int minx, int miny, int maxx, int maxy)
		{
			// Each band calls this once, so an item drawn across three bands makes three clipped
			// driver calls.
			Driver.SpriteDraw(Sprite, target.Handle, minx, miny, maxx, maxy, X, Y);
		}	
	}

	class LineItem : IDrawItem
	{
		public UnorderedCache Cache { get; set; }
		public int Color;
		public int X;
		public int Y;
		public int EndX;
		public int EndY;

		public void Draw(Surface target, int minx, int miny, int maxx, int maxy)
		{
			Driver.LineDraw(Color, target.Handle, minx, miny, maxx, maxy, X, Y, EndX, EndY);
		}	
	}

	class BrightnessFilterItem : IDrawItem
	{
		public UnorderedCache Cache { get; set; }
		public nint Filter;
		public int X;
		public int Y;
		public byte V1;
		public byte V2;
		public byte V3;
		public byte V4;

		public void Draw(Surface target, int minx, int miny, int maxx, int maxy)
		{
			Driver.BrightnessFilterDraw(Filter, target.Handle, minx, miny, maxx, maxy, X, Y, V1, V2, V3, V4);
		}	
	}
}

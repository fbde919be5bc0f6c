/*
 * Wraps native sprite and brightness-filter handles together with a bounds rectangle. The bounds
 * are built from the data's shift as the location and its size as the extent. The handle stays
 * zero until Initialize is called.
 */
using System;
using System.Drawing;
using Skyhook.Resources;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources;
using Skyhook.Graphics.Resources.Datas;

namespace Skyhook.Graphics.Software
{
	class Sprite : IDeviceSprite
	{
		public Rectangle Bound { get; private set; }
		public nint Handle { get; private set; }

		public Sprite()
		{
			Handle = IntPtr.Zero;
		}

		public void Initialize(SpriteData data, nint handle)
		{
			// For example, Shift (-4,-8) and Size 16x16 give bounds from (-4,-8) to (12,8).
			Bound = new Rectangle(data.Shift, data.Size);
			Handle = handle;
		}
	}

	class BrightnessFilter : IDeviceBrightnessFilter
	{
		public Rectangle Bound { get; private set; }
		public nint Handle { get; private set; }

		public BrightnessFilter()
		{
			Handle = IntPtr.Zero;
		}

		public void Initialize(MaskData data, nint handle)
		{
			Bound = new Rectangle(data.Shift, data.Size);
			Handle = handle;
		}
	}
}

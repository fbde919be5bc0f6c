/*
 * A native surface that forwards clear, copy and move requests to the device's operator thread
 * instead of running them at once. The effects therefore happen asynchronously, in the order the
 * worker processes its queue. Size is always the viewport size given by Device.CreateSurface.
 */
using System.Drawing;
using Skyhook.Graphics.Drivers;

namespace Skyhook.Graphics.Software
{
	class Surface : IDeviceSurface
	{
		Device Device;
		public Size Size { get; private set; }
		public nint Handle { get; private set; }

		public Surface(Device device)
		{
			Device = device;
		}

		public void Initialize(Size size, nint handle)
		{
			Size = size;
			Handle = handle;
		}

		public void Clear(uint color)
		{
			Device.Operator.Clear(this, color);
		}

		public void Clear(uint color, Rectangle rect)
		{
			Device.Operator.Clear(this, color, rect);
		}

		public void Copy(Point position, Rectangle srcrect, IDeviceSurface destination)
		{
			// The destination must be a software Surface, because the cast throws on any other
			// IDeviceSurface.
			Device.Operator.Copy(this, position, srcrect, (Surface)destination);
		}

		public void Move(Point position, Rectangle srcrect)
		{
			Device.Operator.Move(this, position, srcrect);
		}
	}
}

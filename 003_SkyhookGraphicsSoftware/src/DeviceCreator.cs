/*
 * Builds a software device and fully initializes it before returning it to the caller.
 */
using System;
using System.Drawing;

namespace Skyhook.Graphics.Software
{
	public class DeviceCreator : Drivers.IDeviceCreator
	{
		public Drivers.IDevice CreateDevice(string drivername, nint handle, Size viewport, bool fullscreen)
		{
			var device = new Device();
			device.Initialize(drivername, handle, viewport, fullscreen);

			return device;
		}
	}
}

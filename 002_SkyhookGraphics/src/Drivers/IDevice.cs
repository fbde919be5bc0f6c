/*
 * Abstraction over a graphics driver: a creator builds an IDevice from a driver name, native
 * handle, viewport size and fullscreen flag, and the device creates and deletes sprites and
 * brightness filters from resource data, plus surfaces. Drawing is bracketed by BeginFrame and
 * EndFrame, and BeginDraw on a target surface, optionally clipped to rectangles, yields a context
 * for lines, sprites and filters that EndDraw takes back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Graphics.Resources;
using Skyhook.Resources;
using Skyhook.Graphics.Resources.Datas;

namespace Skyhook.Graphics.Drivers
{
	public interface IDeviceSurface
	{
		Size Size { get; }

		void Clear(uint color);
		void Clear(uint color, Rectangle rect);
		/// <summary>
		/// Copy writes the source rectangle into another surface at position, while Move shifts it
		/// within this same surface.
		/// </summary>
		void Copy(Point position, Rectangle srcrect, IDeviceSurface destination);
		void Move(Point position, Rectangle srcrect);
	}

	public interface IDeviceSprite
	{
		Rectangle Bound { get; }
	}

	public interface IDeviceBrightnessFilter
	{
		Rectangle Bound { get; }
	}

	public interface IDeviceContext
	{
		void DrawLine(int color, Point position, Point endposition);
		void DrawSprite(IDeviceSprite sprite, Point position);
		void DrawBrightnessFilter(IDeviceBrightnessFilter filter, Point position, byte v1, byte v2, byte v3, byte v4);
	}

	public interface IDevice
	{
		void Initialize(string drivername, IntPtr handle, Size viewport, bool fullscreen);
		void Release();
		void Deactivate();
		void Restore();

		void BeginFrame();
		void EndFrame();

		IDeviceContext BeginDraw(IDeviceSurface target);
		IDeviceContext BeginDraw(IDeviceSurface target, List<Rectangle> cliprects);
		void EndDraw(IDeviceContext context);

		void RegisterResources(ResourcesSystem resources);

		IDeviceSprite CreateSprite(SpriteData data);
		void DeleteSprite(IDeviceSprite sprite);

		IDeviceBrightnessFilter CreateBrightnessFilter(MaskData data);
		void DeleteBrightnessFilter(IDeviceBrightnessFilter filter);

		IDeviceSurface CreateSurface();
		void DeleteSurface(IDeviceSurface surface);

		Size Viewport { get; }
		IDeviceSurface Screen { get; }
	}

	public interface IDeviceCreator
	{
		IDevice CreateDevice(string drivername, IntPtr handle, Size viewport, bool fullscreen);
	}
}

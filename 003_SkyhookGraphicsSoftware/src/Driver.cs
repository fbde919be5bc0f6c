/*
 * Loads a native driver DLL by name and exposes its exported functions as static delegates. Load
 * resolves every entry point once, and Device and the draw items then call them through these
 * properties. Delete frees the DLL. The structs and delegate signatures define how data is
 * marshalled to the native side, so they must match the DLL's exports exactly.
 */
using System;

namespace Skyhook.Graphics.Software
{
	static class Driver
	{
		/// <summary>
		/// The driver name fills the placeholder. For example, "X" gives
		/// "Skyhook.Graphics.Software.Drivers.X.dll".
		/// </summary>
		const string NameFormat = "Skyhook.Graphics.Software.Drivers.{0}.dll";
		static Dll Dll;

		/// <summary>
		/// Each delegate is null until Load runs, and calling one earlier throws a
		/// NullReferenceException.
		/// </summary>
		public static DeviceCreateFunction DeviceCreate { get; private set; }
		public static ObjectFunction DeviceDelete { get; private set; }
		public static ObjectFunction DeviceDeactivate { get; private set; }
		public static ObjectFunction DeviceRestore { get; private set; }
		public static ObjectFunction DeviceBeginFrame { get; private set; }
		public static DeviceEndFrameFunction DeviceEndFrame { get; private set; }

		public static SpriteCreateFunction SpriteCreate { get; private set; }
		public static ObjectFunction SpriteDelete { get; private set; }
		public static SpriteDrawFunction SpriteDraw { get; private set; }		

		public static BrightnessFilterCreateFunction BrightnessFilterCreate { get; private set; }
		public static ObjectFunction BrightnessFilterDelete { get; private set; }
		public static BrightnessFilterDrawFunction BrightnessFilterDraw { get; private set; }

		public static SurfaceCreateFunction SurfaceCreate { get; private set; }
		public static ObjectFunction SurfaceDelete { get; private set; }
		public static SurfaceClearAllFunction SurfaceClearAll { get; private set; }
		public static SurfaceClearFunction SurfaceClear { get; private set; }
		public static SurfaceCopyAllFunction SurfaceCopyAll { get; private set; }
		public static SurfaceCopyFunction SurfaceCopy { get; private set; }
		public static SurfaceMoveFunction SurfaceMove { get; private set; }

		public static LineDrawFunction LineDraw { get; private set; }


		static Driver()
		{

		}

		public static void Load(string drivername)
		{
			// Calling Load again replaces Dll, so the earlier instance is no longer referenced
			// here.
			Dll = new Dll(string.Format(NameFormat, drivername));

			// Each entry is looked up by its exact exported symbol name. A name or signature that
			// does not match the DLL will fail to resolve or corrupt the call.
			DeviceCreate = Dll.LoadFunction<DeviceCreateFunction>("_DeviceCreate@16");
			DeviceDelete = Dll.LoadFunction<ObjectFunction>("_DeviceDelete@4");
			DeviceDeactivate = Dll.LoadFunction<ObjectFunction>("_DeviceDeactivate@4");
			DeviceRestore = Dll.LoadFunction<ObjectFunction>("_DeviceRestore@4");
			DeviceBeginFrame = Dll.LoadFunction<ObjectFunction>("_DeviceBeginFrame@4");
			DeviceEndFrame = Dll.LoadFunction<DeviceEndFrameFunction>("_DeviceEndFrame@8");

			SpriteCreate = Dll.LoadFunction<SpriteCreateFunction>("_SpriteCreate@4");
			SpriteDelete = Dll.LoadFunction<ObjectFunction>("_SpriteDelete@4");
			SpriteDraw = Dll.LoadFunction<SpriteDrawFunction>("_SpriteDraw@32");

			BrightnessFilterCreate = Dll.LoadFunction<BrightnessFilterCreateFunction>("_BrightnessFilterCreate@4");
			BrightnessFilterDelete = Dll.LoadFunction<ObjectFunction>("_BrightnessFilterDelete@4");
			BrightnessFilterDraw = Dll.LoadFunction<BrightnessFilterDrawFunction>("_BrightnessFilterDraw@48");

			SurfaceCreate = Dll.LoadFunction<SurfaceCreateFunction>("_SurfaceCreate@8");
			SurfaceDelete = Dll.LoadFunction<ObjectFunction>("_SurfaceDelete@4");
			SurfaceClearAll = Dll.LoadFunction<SurfaceClearAllFunction>("_SurfaceClearAll@8");
			SurfaceClear = Dll.LoadFunction<SurfaceClearFunction>("_SurfaceClear@24");
			SurfaceCopyAll = Dll.LoadFunction<SurfaceCopyAllFunction>("_SurfaceCopyAll@8");
			SurfaceCopy = Dll.LoadFunction<SurfaceCopyFunction>("_SurfaceCopy@32");
			SurfaceMove = Dll.LoadFunction<SurfaceMoveFunction>("_SurfaceMove@28");

			LineDraw = Dll.LoadFunction<LineDrawFunction>("_LineDraw@40");
		}

		/// <summary>
		/// The delegates keep pointing into the freed library, so they must not be called after
		/// this.
		/// </summary>
		public static void Delete()
		{
			Dll.Free();
		}

		/// <summary>
		/// The field order and types give the marshalled layout the native SpriteCreate reads. Data
		/// points to the pixel buffer that Device.CreateSprite allocated.
		/// </summary>
		public struct SpriteData
		{
			public uint Encoding;
			public uint Width;
			public uint Height;
			public int ShiftX;
			public int ShiftY;
			public nint Data;
		}

		/// <summary>
		/// Same layout as SpriteData but without Encoding, for BrightnessFilterCreate.
		/// </summary>
		public struct BrightnessFilterData
		{
			public uint Width;
			public uint Height;
			public int ShiftX;
			public int ShiftY;
			public nint Data;
		}

		/// <summary>
		/// The window handle and viewport size create the native device. By default, bool marshals
		/// as a four-byte Win32 BOOL.
		/// </summary>
		public delegate nint DeviceCreateFunction(nint hwnd, int width, int height, bool fullscreen);
		public delegate void ObjectFunction(nint obj);
		public delegate void DeviceEndFrameFunction(nint device, nint surface);

		public delegate nint SpriteCreateFunction(ref SpriteData data);
		/// <summary>
		/// The four min and max values form the clip box, and x and y are the drawing position
		/// within the surface.
		/// </summary>
		public delegate void SpriteDrawFunction(nint sprite, nint surface, int minx, int miny, int maxx, int maxy, int x, int y);

		public delegate nint BrightnessFilterCreateFunction(ref BrightnessFilterData data);
		public delegate void BrightnessFilterDrawFunction(nint filter, nint surface, int minx, int miny, int maxx, int maxy, int x, int y, byte v1, byte v2, byte v3, byte v4);

		public delegate nint SurfaceCreateFunction(int width, int height);
		public delegate void SurfaceClearAllFunction(nint surface, uint color);
		public delegate void SurfaceClearFunction(nint surface, uint color, int x, int y, int width, int height);
		public delegate void SurfaceCopyAllFunction(nint source, nint destination);
		public delegate void SurfaceCopyFunction(nint source, nint destination, int srcx, int srcy, int destx, int desty, int width, int height);
		public delegate void SurfaceMoveFunction(nint source, int srcx, int srcy, int destx, int desty, int width, int height);

		/// <summary>
		/// Color comes first here, followed by the target, the clip box, and the two end points.
		/// </summary>
		public delegate void LineDrawFunction(int color, nint target, int minx, int miny, int maxx, int maxy, int x, int y, int endx, int endy);
	}
}

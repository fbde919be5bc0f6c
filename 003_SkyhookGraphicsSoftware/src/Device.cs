/*
 * Implements the software graphics device on top of a native driver DLL. Initialize loads the
 * driver, creates the native device and screen, and starts two pipelines: a DeviceOperator thread
 * that runs surface commands, and a SpriteDrawer with three workers that draws banded clip areas.
 * During a frame, BeginDraw leases a DeviceContext that gathers pooled draw items, and EndDraw
 * queues them as a draw command. EndFrame waits for the operator, returns every item and context
 * to its pool, and then presents the screen. The resource factories create native sprites, filters
 * and surfaces that share this device's viewport size.
 */
using System;

using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Skyhook.Collections;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources;
using Skyhook.Graphics.Resources.Datas;
using Skyhook.Graphics.Resources.Loaders;
using Skyhook.Graphics.Software.Commands;
using Skyhook.Resources;
using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Software
{
	class Device : IDevice
	{
		nint Handle = IntPtr.Zero;
		/// <summary>
		/// Leased by BeginDraw and returned in EndFrame. CurrentContexts tracks the contexts leased
		/// during the current frame.
		/// </summary>
		UnorderedFactoryCache<DeviceContext> Contexts = new UnorderedFactoryCache<DeviceContext>(10);
		List<DeviceContext> CurrentContexts = new List<DeviceContext>();

		/// <summary>
		/// Shared item pools that every context draws from. Each item records its pool so that
		/// EndFrame can return it.
		/// </summary>
		public UnorderedCache SpriteItems = new UnorderedCache(20000);
		public UnorderedCache LineItems = new UnorderedCache(20000);
		public UnorderedCache BrightnessFilterItems = new UnorderedCache(1000);
		/// <summary>
		/// Holds one rectangle covering the whole viewport, filled by Initialize. It is used when
		/// BeginDraw is called without clip rectangles.
		/// </summary>
		List<Rectangle> DefaultClipRects = new List<Rectangle>();

		SurfaceCommandsCache CommandsCache = new SurfaceCommandsCache();
		SpriteDrawer SpriteDrawer;

		public Size Viewport { get; private set; }
		public IDeviceSurface Screen { get; private set; }
		public DeviceOperator Operator { get; private set; }

		public Device()
		{

		}

		public void Initialize(string drivername, nint handle, Size viewport, bool fullscreen)
		{
			// Driver.Load must run first, because every Driver delegate is null until it does.
			Driver.Load(drivername);
			Handle = Driver.DeviceCreate(handle, viewport.Width, viewport.Height, fullscreen);
			Viewport = viewport;
			DefaultClipRects.Add(new Rectangle(0, 0, Viewport.Width, Viewport.Height));

			// CreateSurface sizes surfaces from Viewport, so Viewport has to be set before the
			// screen is created.
			Screen = CreateSurface();

			SpriteDrawer = new SpriteDrawer(3);
			SpriteDrawer.Start();
			// The operator is handed the drawer that its draw commands split work across, so the
			// drawer is created first.
			Operator = new DeviceOperator(CommandsCache, SpriteDrawer);
			Operator.Start();
		}

		public void Release()
		{
			// The worker threads are stopped before the native device is deleted and the DLL is
			// freed, since queued commands call into that DLL.
			SpriteDrawer.Stop();
			Operator.Stop();
			Driver.DeviceDelete(Handle);
			Driver.Delete();
		}

		public void Deactivate()
		{
			Driver.DeviceDeactivate(Handle);
		}

		public void Restore()
		{
			Driver.DeviceRestore(Handle);
		}

		public void BeginFrame()
		{
			Profiler.StartMeasure("displaydrawtime");
			Driver.DeviceBeginFrame(Handle);
		}

		public void EndFrame()
		{
			// Queued draw commands hold each context's Items list by reference. The operator must
			// therefore finish before the items are returned to their pools and the lists are
			// cleared.
			Operator.Wait();
			CommandsCache.Flip();
			for (int j = 0; j < CurrentContexts.Count; j++)
			{
				var context = CurrentContexts[j];
				var items = context.Items;
				for (int i = 0; i < items.Count; i++)
				{
					var item = items[i];
					item.Cache.Return(item);
				}
				context.Clear();
				Contexts.Return(context);
			}
			CurrentContexts.Clear();
			Profiler.EndMeasure("displaydrawtime");

			Profiler.StartMeasure("displaypresenttime");
			// The screen surface is always the frame that gets presented.
			Driver.DeviceEndFrame(Handle, ((Surface)Screen).Handle);
			Profiler.EndMeasure("displaypresenttime");
		}

		public IDeviceContext BeginDraw(IDeviceSurface target)
		{
			return BeginDraw(target, DefaultClipRects);
		}

		/// <summary>
		/// The clip list is held by reference until EndDraw, which copies it into the draw command.
		/// </summary>
		public IDeviceContext BeginDraw(IDeviceSurface target, List<Rectangle> cliprects)
		{
			var result = Contexts.GetOrCreate();
			result.Target = (Surface)target;
			result.ClipRects = cliprects;
			result.Device = this;
			result.SpriteItems = SpriteItems;
			result.LineItems = LineItems;
			result.BrightnessFilterItems = BrightnessFilterItems;
			result.Drawer = SpriteDrawer;
			CurrentContexts.Add(result);
			return result;
		}

		public void EndDraw(IDeviceContext context)
		{
			Operator.Draw((DeviceContext)context);
		}

		public IDeviceSprite CreateSprite(SpriteData data)
		{
			Driver.SpriteData spriteData = new Driver.SpriteData();
			spriteData.Encoding = data.Encoding;
			spriteData.ShiftX = data.Shift.X;
			spriteData.ShiftY = data.Shift.Y;
			spriteData.Width = (uint)data.Size.Width;
			spriteData.Height = (uint)data.Size.Height;
			// The buffer is sized at four bytes per element, so 100 elements take 400 bytes. The
			// pointer is handed to the driver inside the SpriteData struct.
			spriteData.Data = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(uint)) * (data.Data.Length));
			Marshal.Copy(data.Data, 0, spriteData.Data, data.Data.Length);
			var handle = Driver.SpriteCreate(ref spriteData);
			var result = new Sprite();
			result.Initialize(data, handle);

			return result;
		}

		public void DeleteSprite(IDeviceSprite sprite)
		{
			Driver.SpriteDelete(((Sprite)sprite).Handle);
		}

		public IDeviceBrightnessFilter CreateBrightnessFilter(MaskData data)
		{
			Driver.BrightnessFilterData dataData = new Driver.BrightnessFilterData();
			dataData.ShiftX = data.Shift.X;
			dataData.ShiftY = data.Shift.Y;
			dataData.Width = (uint)data.Size.Width;
			dataData.Height = (uint)data.Size.Height;
			// Built the same way as CreateSprite, except that there is no encoding field.
			dataData.Data = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(uint)) * (data.Data.Length));
			Marshal.Copy(data.Data, 0, dataData.Data, data.Data.Length);
			var handle = Driver.BrightnessFilterCreate(ref dataData);
			var result = new BrightnessFilter();
			result.Initialize(data, handle);

			return result;
		}

		public void DeleteBrightnessFilter(IDeviceBrightnessFilter filter)
		{
			Driver.BrightnessFilterDelete(((BrightnessFilter)filter).Handle);
		}

		public IDeviceSurface CreateSurface()
		{
			// Every surface is created at the full viewport size, whatever it is used for.
			var handle = Driver.SurfaceCreate(Viewport.Width, Viewport.Height);
			var result = new Surface(this);
			result.Initialize(Viewport, handle);
			return result;
		}

		public void DeleteSurface(IDeviceSurface surface)
		{
			Driver.SurfaceDelete(((Surface)surface).Handle);
		}

		public void RegisterResources(Skyhook.Resources.ResourcesSystem resources)
		{
			ResourcesFactory factory = resources.Factory;
			// Binds each resource type to the loader that builds it from its data type. Image
			// reuses SpriteListData.
			factory.RegisterResourceDataLoader<SpriteList, SpriteListData>(new SpriteListDataLoader(resources, this));
			factory.RegisterResourceDataLoader<Skyhook.Graphics.Resources.Font, FontData>(new FontDataLoader(resources, this));
			factory.RegisterResourceDataLoader<Skyhook.Graphics.Resources.Image, SpriteListData>(new ImageDataLoader(resources, this));
			factory.RegisterResourceDataLoader<Bar, BarData>(new BarDataLoader(resources, this));
			factory.RegisterResourceDataLoader<Skyhook.Graphics.Resources.BrightnessFilter, MaskData>(new MaskDataLoader(resources, this));
		}
	}
}

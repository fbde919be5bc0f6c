/*
 * Holds the frame state shared by the display worker, the drawers and the display commands: the
 * device and its surfaces, timing derived from FPS and UPS, world and overlay viewports,
 * dirty-region tracking, culling storages, per-layer visible-object arrays and sorters, and
 * controller registries by kind. The constructor lays out all layers as one index range, with
 * background layers first, then world, then overlay. Each per-layer list is filled in that same
 * order, so one layer index addresses ArrayVisibleObjectsInLayers, SortersInLayers, CullStorages
 * and DirtyStorageInLayers alike.
 */
using System.Drawing;
using System.Collections.Generic;

using Skyhook.Collections;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Core.Objects;
using Skyhook.Graphics.Core.Objects.Controllers;
using Skyhook.Graphics.Core.Cullers;
using Skyhook.Graphics.Core.DirtyRegions;

namespace Skyhook.Graphics.Core.Drawers
{
	internal class FrameData
	{
		public IDevice Device;

		public int Frame;
		public int FrameAligned = 0;
		public int Tick;
		public int FramesPerTick;
		public int FramesPerSecond;
		public float MillisecondsPerTick;
		public float MillisecondsPerFrame;
		public uint BackColor;
		
		public bool FullRedraw;
		public bool IsMoving;
		
		public DisplayViewport WorldViewport;
		public DisplayViewport OverlayViewport;
		
		public IDeviceSurface Background;
		public IDeviceSurface Screen;
		
		public DirtyRegionsGrid DirtyGrid;

		public CullerStorage<ControllerAnimation> CullWorldControllersStorage;
		public CullerStorage<ControllerAnimation> CullOverlayControllersStorage;

		public int LastUpdatedTick = -1;

		public Point MovingShift = Point.Empty;
		public Rectangle MovingCleanRegion = Rectangle.Empty;
		public List<Rectangle> MovingDirtyRegions = new List<Rectangle>();
		
		public List<CullerStorage<DisplayObject>> CullStorages = new List<CullerStorage<DisplayObject>>();
		public ArrayStorage<DisplayObject>[] ArrayVisibleObjectsInLayers;
		
		public List<int> BackgroundLayers = new List<int>();
		public List<int> WorldLayers = new List<int>();
		public List<int> OverlayLayers = new List<int>();
		public List<Rectangle> BackgroundDirtyRegions = new List<Rectangle>();
		
		public List<DisplaySorter> SortersInLayers = new List<DisplaySorter>();
		public List<DirtyRegionsStorage> DirtyStorageInLayers = new List<DirtyRegionsStorage>();
		
		public RegistryCache<ControllerSprite> SpriteControllers = new RegistryCache<ControllerSprite>(10000, 10000);
		public RegistryCache<ControllerAnimation> AnimationControllers = new RegistryCache<ControllerAnimation>(10000, 10000);
		public RegistryCache<ControllerText> TextControllers = new RegistryCache<ControllerText>(20, 20);
		public RegistryCache<ControllerBar> BarControllers = new RegistryCache<ControllerBar>(10, 10);
		public RegistryCache<ControllerLine> LineControllers = new RegistryCache<ControllerLine>(1000, 500);
		
		public ArrayStorage<ControllerAnimation> ArrayVisibleAnimations = new ArrayStorage<ControllerAnimation>(10000, 10000);
		
		public FrameData(IDevice device, DisplayDescription framedesc)
		{
			Device = device;
			
			// An empty WorldSize falls back to the device viewport, which makes the world exactly
			// one screen.
			if (framedesc.WorldSize == Size.Empty)
			{
				framedesc.WorldSize = device.Viewport;
			}
			
			BackColor = framedesc.BackColor;
			
			// This uses integer division. At 60 FPS and 20 UPS it gives 3 frames per tick; at 50
			// FPS and 20 UPS it gives 2 with the remainder dropped, while MillisecondsPerTick is
			// still 50. A UPS of zero throws here.
			FramesPerTick = framedesc.FPS / framedesc.UPS;
			FramesPerSecond = framedesc.FPS;
			MillisecondsPerFrame = (1000f / framedesc.FPS);
			MillisecondsPerTick = (1000f / framedesc.UPS);
			
			// The dirty grid covers screen coordinates from (0,0) at the device viewport size, not
			// world coordinates.
			DirtyGrid = new DirtyRegionsGrid(framedesc.DirtyGridSize, new Rectangle(Point.Empty, device.Viewport));
			WorldViewport = new DisplayViewport(device.Viewport, framedesc.WorldSize);
			// The overlay viewport uses the screen size as its world size.
			OverlayViewport = new DisplayViewport(device.Viewport, device.Viewport);
			
			Background = device.CreateSurface();
			Screen = device.Screen;
			
			int n = framedesc.BackgroundLayers + framedesc.WorldLayers + framedesc.OverlayLayers;
			ArrayVisibleObjectsInLayers = new ArrayStorage<DisplayObject>[n];

			// Background and world layers each get their own grid culler over the world bound;
			// each overlay layer gets a simple storage. The lambda runs once per layer, so no
			// storage is shared.
			CreateLayers(0, framedesc.BackgroundLayers, BackgroundLayers, framedesc.Sorters, 
				() => { return new CullerStorageGrid<DisplayObject>(WorldViewport.WorldBound, framedesc.WorldCullerCellSize); });
			
			CreateLayers(framedesc.BackgroundLayers, framedesc.WorldLayers, WorldLayers, framedesc.Sorters, 
				() => { return new CullerStorageGrid<DisplayObject>(WorldViewport.WorldBound, framedesc.WorldCullerCellSize); });

			CreateLayers(framedesc.BackgroundLayers + framedesc.WorldLayers, framedesc.OverlayLayers, OverlayLayers, framedesc.Sorters, 
				() => { return new CullerStorageSimple<DisplayObject>(); });

			// Animation controllers are culled separately: on a grid for the world and in simple
			// storage for the overlay.
			CullWorldControllersStorage = new CullerStorageGrid<ControllerAnimation>(WorldViewport.WorldBound, framedesc.AnimationsCullerCellSize);
			CullOverlayControllersStorage = new CullerStorageSimple<ControllerAnimation>();
		}
		
		private void CreateLayers(int from, int count, List<int> layers, Dictionary<int,SortingDataFunction> sorters, CullerStorageConstructor cullconstructor)
		{				
			// A single sorter with NeedDataUpdate false is shared by every layer in this call that
			// has no sorting function.
			DisplaySorter emptysorter = new DisplaySorter(null);
			
			for (int i = from; i < from + count; ++i)
			{
				ArrayVisibleObjectsInLayers[i] = new ArrayStorage<DisplayObject>(1000, 1000);
				
				SortingDataFunction func;
				// Sorter keys are absolute layer indices across all three groups. With 2
				// background layers, for example, key 2 is the first world layer.
				if (sorters.TryGetValue(i, out func))
				{
					SortersInLayers.Add(new DisplaySorter(func));
				}
				else
				{
					SortersInLayers.Add(emptysorter);
				}
				
				CullStorages.Add(cullconstructor());
				DirtyStorageInLayers.Add(new DirtyRegionsStorage());
				layers.Add(i);
			}
		}
		
		/// <summary>
		/// Resets the per-frame flags, moving and dirty regions, and the visible-object arrays.
		/// Layers, culling storages and controller registries are kept across frames.
		/// </summary>
		public void Clear()
		{
			IsMoving = false;
			FullRedraw = false;
			MovingShift = Point.Empty;
			MovingCleanRegion = Rectangle.Empty;
			MovingDirtyRegions.Clear();
			DirtyGrid.Clear();
			BackgroundDirtyRegions.Clear();
			
			foreach (ArrayStorage<DisplayObject> l in ArrayVisibleObjectsInLayers)
			{
				l.Clear();
			}
			
			ArrayVisibleAnimations.Clear();
		}
		
		/// <summary>
		/// Lets CreateLayers build a fresh culling storage for each layer.
		/// </summary>
		private delegate CullerStorage<DisplayObject> CullerStorageConstructor();
	}
}

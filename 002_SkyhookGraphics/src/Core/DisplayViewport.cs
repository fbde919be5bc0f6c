/*
 * Tracks a screen-sized rectangle over a world whose X range is centred on zero and whose Y range
 * starts at zero. Put jumps the viewport to a point and stops scrolling. StartScroll arms a
 * scroll, which Update turns into positions measured from the frame where the scroll began,
 * clamped to the world. Update should run once per frame; it also sets Shift to the movement since
 * the previous Update.
 */
using System.Drawing;

using Skyhook.Maths;

namespace Skyhook.Graphics.Core
{
	internal class DisplayViewport
	{
		private Rectangle Viewport;
		
		public bool IsScrolling { get; private set; }
		public Point Shift { get; private set; }
		public Size WorldSize { get; private set; }
		
		private Point ScrollSpeed = Point.Empty;
		private int StartAbsoluteFrame = -1;
		private Point StartViewportLocation = Point.Empty;
		private Point LastViewportLocation = Point.Empty;
		
		public DisplayViewport(Size size, Size worldsize)
		{
			Viewport = new Rectangle(Point.Empty, size);
			// This starting point lies outside any clamped position, so the first Update reports a
			// large Shift. For a viewport of 800x600 and a world of 1600x1200, the start is
			// (-2400,-1800) and the first Shift from (0,0) is (2400,1800).
			LastViewportLocation = new Point(-worldsize.Width-size.Width, -worldsize.Height-size.Height);
			WorldSize = worldsize;
			IsScrolling = false;
		}
		
		public void Put(Point position)
		{
			Viewport.Location = position;
			StopScroll();
		}
		
		public void StartScroll(Point speed)
		{
			ScrollSpeed = speed;
			StartAbsoluteFrame = -1;
			IsScrolling = true;
		}
			
		public void StopScroll()
		{
			ScrollSpeed = Point.Empty;
			IsScrolling = false;
		}
		
		public void Update(int frame)
		{
			if (IsScrolling)
			{
				// A value of -1 marks a scroll that has just started. The first Update records the
				// current frame and position as the origin.
				if (StartAbsoluteFrame == -1)
				{
					StartAbsoluteFrame = frame;
					StartViewportLocation = Viewport.Location;
				}

				// The shift is recomputed from the origin on every frame rather than added up,
				// using ScrollSpeed scaled by elapsed frames divided by 100.
				Point absoluteshift = (ScrollSpeed.Multiply((frame - StartAbsoluteFrame)/100f));
				Viewport.Location = StartViewportLocation.Add(absoluteshift);
				// Clamps Y to the range 0 to WorldSize.Height minus the viewport height, and X to
				// the range -W/2 to W/2 minus the viewport width. Clamping does not clear
				// IsScrolling.
				if (Viewport.Y < 0) Viewport.Y = 0;
				if (Viewport.Bottom >= WorldSize.Height) Viewport.Y = WorldSize.Height - Viewport.Height;
				if (Viewport.X < -WorldSize.Width / 2) Viewport.X = -WorldSize.Width / 2;
				if (Viewport.Right >= WorldSize.Width / 2) Viewport.X = WorldSize.Width / 2 - Viewport.Width;
			}

			Shift = Viewport.Location.Substract(LastViewportLocation);
			LastViewportLocation = Viewport.Location;
		}
	
		public bool IntersectsWith(Rectangle rectangle)
		{
			return Viewport.IntersectsWith(rectangle);
		}
		
		public float Left {get{return Viewport.Left;}}
		public float Top {get{return Viewport.Top;}}
		public float Width {get{return Viewport.Width;}}
		public float Height {get{return Viewport.Height;}}
		public Point Location { get { return Viewport.Location; } }
		
		public Rectangle Bound { get { return Viewport; } }
		/// <summary>
		/// The world is centred horizontally on X=0, with its top edge at Y=0.
		/// </summary>
		public Rectangle WorldBound { get { return new Rectangle(-WorldSize.Width/2, 0, WorldSize.Width, WorldSize.Height); } }
	}
}

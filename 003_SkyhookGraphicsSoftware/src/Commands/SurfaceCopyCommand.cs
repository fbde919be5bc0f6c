/*
 * Copies a rectangle from one surface to a position on another surface. A whole-surface copy is
 * sent to a cheaper driver call.
 */
using System.Drawing;

namespace Skyhook.Graphics.Software.Commands
{
	class SurfaceCopyCommand : SurfaceMoveCommand
	{
		public Surface Destination;

		public override void Execute()
		{
			// The whole-copy path is taken only when the source rectangle is the full surface at
			// the origin and the target is also the origin. For example, an 800x600 surface with
			// Rectangle (0,0,800,600) and Target at (0,0) goes to SurfaceCopyAll.
			if (Rectangle.Width == Surface.Size.Width && Rectangle.Height == Surface.Size.Height && Rectangle.Location == Point.Empty && Target.Location == Point.Empty)
				Driver.SurfaceCopyAll(Surface.Handle, Destination.Handle);
			else
				Driver.SurfaceCopy(Surface.Handle, Destination.Handle, Rectangle.X, Rectangle.Y, Target.X, Target.Y, Rectangle.Width, Rectangle.Height);
			Cache.Delete(this);
		}
	}
}

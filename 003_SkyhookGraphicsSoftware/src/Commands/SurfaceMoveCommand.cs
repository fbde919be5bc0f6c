/*
 * Moves a rectangle of pixels within one surface to another position. Only the X and Y of Target
 * are used; the width and height come from Rectangle.
 */
using System.Drawing;

namespace Skyhook.Graphics.Software.Commands
{
	class SurfaceMoveCommand : SurfaceCommand
	{
		public Rectangle Rectangle = Rectangle.Empty;
		public Rectangle Target = Rectangle.Empty;

		public override void Execute()
		{
			Driver.SurfaceMove(Surface.Handle, Rectangle.X, Rectangle.Y, Target.X, Target.Y, Rectangle.Width, Rectangle.Height);
			Cache.Delete(this);
		}
	}
}

/*
 * Fills only a rectangle of the surface, reusing Color from the clear-all command it derives from.
 */
using System.Drawing;

namespace Skyhook.Graphics.Software.Commands
{
	class SurfaceClearCommand : SurfaceClearAllCommand
	{
		public Rectangle Rectangle = Rectangle.Empty;

		public override void Execute()
		{
			// Cache.Delete is called only after the driver call, so the fields are read first.
			Driver.SurfaceClear(Surface.Handle, Color, Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);
			Cache.Delete(this);
		}
	}
}

/*
 * Draws a context's item list onto a surface through the SpriteDrawer. A single clip rectangle is
 * first cut into horizontal bands, one per drawer worker, so the workers can draw it in parallel.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Skyhook.Graphics.Software.Commands
{
	class SurfaceDrawCommand : SurfaceCommand
	{
		public List<Rectangle> ClipRects = new List<Rectangle>();
		public List<IDrawItem> Items;
		public SpriteDrawer Drawer;

		const int MinSize = 50;

		public override void Execute()
		{
			// Only a lone clip rectangle wider and taller than MinSize is split. Several
			// rectangles, or small ones, are drawn as given.
			if (Drawer.Parallel > 1 && ClipRects.Count == 1)
			{
				var rect = ClipRects[0];
				if (rect.Width > MinSize)
				{
					if (rect.Height > MinSize)
					{
						var parallel = Drawer.Parallel;
						// Band j covers the rows from j*H/p up to (j+1)*H/p, with integer
						// division. For example, H=101 and p=3 gives heights 33, 34 and 34
						// starting at offsets 0, 33 and 67. The last band takes the remainder, so
						// the heights always sum to H.
						ClipRects[0] = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height / parallel);
						for (var j = 1; j < parallel - 1; j++)
						{
							ClipRects.Add(new Rectangle(rect.X, rect.Y + j * rect.Height / parallel, rect.Width, (j + 1) * rect.Height / parallel - j * rect.Height / parallel));
						}
						ClipRects.Add(new Rectangle(rect.X, rect.Y + (parallel - 1) * rect.Height / parallel, rect.Width, rect.Height - rect.Height * (parallel - 1) / parallel));
					}
				}
			}
			// Drawer.Draw waits for its workers to finish, so this command is deleted only after
			// all bands have been drawn.
			Drawer.Draw(Surface, Items, ClipRects);
			Cache.Delete(this);
		}
	}
}

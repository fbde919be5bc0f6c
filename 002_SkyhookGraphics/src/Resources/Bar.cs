using System.Drawing;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources.Datas;
using Skyhook.Resources;
using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Resources {
	/// <summary>
	/// Bar is a pattern image which is streched by width
	/// and shrinks from left side.
	/// </summary>
	public class Bar : Resource<BarData> {

		IDevice Device;
		/// <summary>
		/// An empty pattern, not null, marks an uninitialized bar so IsNull and Height work before
		/// loading.
		/// </summary>
		int[] Pattern = new int[0];

		protected override void Initialize(BarData data) {
			Pattern = data.Pattern;
			Device = data.Device;
		}

		/// <summary>
		/// Draws one line of the bar at a time.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="position"></param>
		/// <param name="width"></param>
		public void Draw(IDeviceContext context, Point position, int width) {
			// Zero width draws nothing, since the end point would fall one pixel left of the
			// start.
			if(width == 0) return;
			int x = position.X;
			int y = position.Y;
			// Each pattern entry is a color for one row, so the bar's height equals the pattern
			// length.
			for(int r = 0; r < Pattern.Length; ++r)
				context.DrawLine(Pattern[r], new Point(x, y + r), new Point(x + width - 1, y + r));
		}

		/// <summary>
		/// Checks if this bar is null.
		/// </summary>
		/// <returns></returns>
		public override bool IsNull() {
			return Pattern.Length == 0;
		}

		/// <summary>
		/// Gets the bound for the given width.
		/// </summary>
		/// <param name="width"></param>
		/// <returns></returns>
		public Rectangle GetBound(int width) {
			return new Rectangle(0, 0, width, Pattern.Length);
		}

		/// <summary>
		/// Height of the bar.
		/// </summary>
		public int Height { get { return Pattern.Length; } }

	}
}

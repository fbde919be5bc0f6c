using System.Drawing;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources.Datas;
using Skyhook.Resources;
using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Resources {
	/// <summary>
	/// Filter for changing brightness level of screen.
	/// </summary>
	public class BrightnessFilter : Resource<MaskData> {

		/// <summary>
		/// Device filter created from the mask data; null until Initialize runs.
		/// </summary>
		IDeviceBrightnessFilter Filter;

		protected override void Initialize(MaskData data) {
			Filter = data.Device.CreateBrightnessFilter(data);
		}

		/// <summary>
		/// Draws filter in UL, UR, BL, BR corner
		/// (top-left, top-right, bottom-left, bottom-right)
		/// </summary>
		/// <param name="position"></param>
		public void Draw(IDeviceContext context, Point position, byte v1, byte v2, byte v3, byte v4) {
			// The four bytes are passed to the device in corner order: top-left, top-right,
			// bottom-left, bottom-right.
			context.DrawBrightnessFilter(Filter, position, v1, v2, v3, v4);
		}

		/// <summary>
		/// Bound of this filter.
		/// </summary>
		public Rectangle Bound { get { return Filter.Bound; } }

	}
}

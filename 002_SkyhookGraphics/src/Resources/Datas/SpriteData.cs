using System.Drawing;

namespace Skyhook.Graphics.Resources.Datas {
	/// <summary>
	/// Data source for sprite.
	/// </summary>
	public class SpriteData {

		/// <summary>
		/// Sprite encoding. Shows how sprite data should be processed by the device.
		/// </summary>
		public uint Encoding;

		/// <summary>
		/// Image data.
		/// </summary>
		public int[] Data = new int[0];

		/// <summary>
		/// Size of the image.
		/// </summary>
		public Size Size = Size.Empty;

		/// <summary>
		/// Image shift from left-top corner.
		/// </summary>
		public Point Shift = Point.Empty;

		/// <summary>
		/// Unique name of sprite layer, used by device. May be stripped out for better performance.
		/// </summary>
		public string Layer = "unknown";

		/// <summary>
		/// This is not an override; an empty data array means no pixels to build.
		/// </summary>
		public bool IsNull() {
			return Data.Length == 0;
		}
	}
}

using System.Drawing;

namespace Skyhook.Graphics.Resources.Datas {
	public class MaskData : GraphicsData {

		public Point Shift = Point.Empty;
		public Size Size = Size.Empty;
		public int[] Data = new int[0];

		/// <summary>
		/// Checks if this data is empty.
		/// </summary>
		/// <returns></returns>
		public override bool IsNull() {
			// A mask with no data counts as empty whatever its Size.
			return Data.Length == 0;
		}

	}
}

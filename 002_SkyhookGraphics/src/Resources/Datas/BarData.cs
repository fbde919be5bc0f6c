namespace Skyhook.Graphics.Resources.Datas {
    public class BarData : GraphicsData {

		/// <summary>
		/// Bar pattern.
		/// </summary>
		public int[] Pattern { get; internal set; }

		public BarData() : base() {
			// Starts empty so the bar reports null until a pattern is set.
			Pattern = new int[0];
		}

		/// <summary>
		/// Checks if this data is empty.
		/// </summary>
		/// <returns></returns>
		public override bool IsNull() {
			return Pattern.Length == 0;
		}

	}
}

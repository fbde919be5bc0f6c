using System.Collections.Generic;

namespace Skyhook.Graphics.Resources.Datas {
	public class FontData : GraphicsData {

		/// <summary>
		/// List of char sprites.
		/// </summary>
		public List<FontCharData> Chars { get; internal set; }

		public FontData() : base() {
			// The list starts empty, so IsNull is true until chars are added.
			Chars = new List<FontCharData>();
		}

		/// <summary>
		/// Checks if this data is empty.
		/// </summary>
		/// <returns></returns>
		public override bool IsNull() {
			return Chars.Count == 0;
		}

	}
}

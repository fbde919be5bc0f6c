using System.Collections.Generic;

namespace Skyhook.Graphics.Resources.Datas {
	public class SpriteListData : GraphicsData {

		/// <summary>
		/// Sprites data.
		/// </summary>
		public List<List<SpriteData>> Sprites { get; internal set; }

		public SpriteListData() : base() {
			// Starts with no blocks, so the data is null until blocks are added.
			Sprites = new List<List<SpriteData>>();
		}

		/// <summary>
		/// Checks if this data is empty.
		/// </summary>
		/// <returns></returns>
		public override bool IsNull() {
			return Sprites.Count == 0;
		}

	}
}

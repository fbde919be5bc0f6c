using System;
using System.Drawing;

namespace Skyhook.Graphics.Resources.Datas {
	/// <summary>
	/// One char for the font family.
	/// </summary>
	public class FontCharData : SpriteData {

		/// <summary>
		/// Distance to the next char.
		/// </summary>
		public int XAdvance;

		/// <summary>
		/// Char.
		/// </summary>
		public char UID;

	}
}

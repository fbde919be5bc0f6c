using System.Drawing;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources.Datas;
using Skyhook.Resources;

namespace Skyhook.Graphics.Resources {
    /// <summary>
    /// Wraps a SpriteList; Bound reads block 0, frame 0.
    /// </summary>
    public class Image : Resource<SpriteListData> {

		internal SpriteList SpriteList { get; private set; }

		public Image() : base() {
			// A null sprite list marks the image as unloaded; Bound must not be read while IsNull
			// is true.
			SpriteList = null;
		}

		/// <summary>
		/// The internal sprite list is built from the same data through InitializeInternal, since
		/// Initialize itself is protected.
		/// </summary>
		protected override void Initialize(SpriteListData data) {
			SpriteList = new SpriteList();
			SpriteList.InitializeInternal(data);
		}

		/// <summary>
		/// Checks if this image is null.
		/// </summary>
		/// <returns></returns>
		public override bool IsNull() {
			return SpriteList == null || SpriteList.IsNull();
		}

		/// <summary>
		/// Bound of the first sprite in first block.
		/// </summary>
		public Rectangle Bound {
			get { return SpriteList.GetFrameBound(0, 0); }
		}

	}
}

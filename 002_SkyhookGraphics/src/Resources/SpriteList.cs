using System.Collections.Generic;
using System.Drawing;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources.Datas;
using Skyhook.Resources;
using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Resources {
	/// <summary>
	/// Unique resource for storing sprites.
	/// </summary>
	public class SpriteList : Resource<SpriteListData> {

		/// <summary>
		/// Sprites are stored as blocks of frames, indexed [block][frame].
		/// </summary>
		IDeviceSprite[][] Sprites = new IDeviceSprite[0][];
		/// <summary>
		/// Each block's union bound is worked out once at load, so later queries cost only a
		/// lookup.
		/// </summary>
		Rectangle[] BlockBounds = new Rectangle[0];

		/// <summary>
		/// Initializes sprites.
		/// </summary>
		/// <param name="data"></param>
		internal void InitializeInternal(SpriteListData data) { Initialize(data); }
		protected override void Initialize(SpriteListData data) {
			BlockBounds = new Rectangle[data.Sprites.Count];
			Sprites = new IDeviceSprite[data.Sprites.Count][];
			for(int i = 0; i < data.Sprites.Count; ++i) {
				List<SpriteData> sprites = data.Sprites[i];
				IDeviceSprite[] dsprites = new IDeviceSprite[sprites.Count];
				Sprites[i] = dsprites;
				for(int j = 0; j < dsprites.Length; ++j)
					dsprites[j] = data.Device.CreateSprite(sprites[j]);
				BlockBounds[i] = CalculateBlockBound(dsprites);
			}
		}

		/// <summary>
		/// Calculates bound of whole block.
		/// </summary>
		/// <param name="sprites"></param>
		/// <returns></returns>
		Rectangle CalculateBlockBound(IDeviceSprite[] sprites) {
			// Starting from Rectangle.Empty puts the origin inside the union. For example, a frame
			// at (10,10,5,5) gives (0,0,15,15).
			Rectangle r = Rectangle.Empty;
			for(int i = 0; i < sprites.Length; ++i)
				r = Rectangle.Union(sprites[i].Bound, r);
			return r;
		}

		/// <summary>
		/// Draws sprite to the device context.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="position"></param>
		/// <param name="block"></param>
		/// <param name="frame"></param>
		public void Draw(IDeviceContext context, Point position, int block, int frame) {
			// No range check here, unlike the bound getters; indexes must be valid.
			context.DrawSprite(Sprites[block][frame], position);
		}

		/// <summary>
		/// Checks if this sprite list is empty.
		/// </summary>
		/// <returns></returns>
		public override bool IsNull() {
			return Sprites.Length == 0;
		}

		/// <summary>
		/// Gets sprite frame bound.
		/// </summary>
		/// <param name="block"></param>
		/// <param name="frame"></param>
		/// <returns></returns>
		public Rectangle GetFrameBound(int block, int frame) {
			// Only upper limits are checked; a negative block or frame index still throws.
			if(block >= Sprites.Length) return default(Rectangle);
			if(frame >= Sprites[block].Length) return default(Rectangle);
			return Sprites[block][frame].Bound;
		}

		/// <summary>
		/// Gets whole bound of total block.
		/// </summary>
		/// <param name="block"></param>
		/// <returns></returns>
		public Rectangle GetBlockBound(int block) {
			// An index past the end gives an empty rectangle instead of throwing.
			if(block >= Sprites.Length) return default(Rectangle);
			return BlockBounds[block];
		}

		/// <summary>
		/// Blocks count.
		/// </summary>
		public int BlocksCount { get { return Sprites.Length; } }

		/// <summary>
		/// Shows frame count for the given block.
		/// </summary>
		/// <param name="block"></param>
		/// <returns></returns>
		public int GetFramesCount(int block) {
			// An unknown block reports zero frames, so callers can loop over it safely.
			if(block >= Sprites.Length) return 0;
			return Sprites[block].Length;
		}

	}
}

/*
 * Builds a bitmap font from per-character data. It makes one device sprite for each character and
 * stores that character's advance and bound under the same char key. DrawText and GetBound walk
 * the text the same way: characters the font lacks are skipped, and the pen moves by each known
 * character's XAdvance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources.Datas;
using Skyhook.Resources;
using Skyhook.Texts;
using IDeviceContext = Skyhook.Graphics.Drivers.IDeviceContext;

namespace Skyhook.Graphics.Resources {

	/// <summary>
	/// Font resource.
	/// </summary>
    public class Font : Resource<FontData> {

		/// <summary>
		/// These three dictionaries always hold the same set of keys, because Initialize fills all
		/// of them together.
		/// </summary>
		Dictionary<char, IDeviceSprite> Sprites = new Dictionary<char, IDeviceSprite>();
		Dictionary<char, int> XAdvances = new Dictionary<char, int>();
		Dictionary<char, Rectangle> Bounds = new Dictionary<char, Rectangle>();

		protected override void Initialize(FontData data) {
			for(int i = 0; i < data.Chars.Count; ++i) {
				FontCharData sprite = data.Chars[i];
				IDeviceSprite dsprite = data.Device.CreateSprite(sprite);
				char c = sprite.UID;
				// Dictionary.Add throws if two chars in the data share the same UID.
				Sprites.Add(c, dsprite);
				XAdvances.Add(c, sprite.XAdvance);
				Bounds.Add(c, new Rectangle(
					sprite.Shift,
					sprite.Size));
			}
		}

		/// <summary>
		/// Draws text to the point given.
		/// </summary>
		/// <param name="position"></param>
		/// <param name="text"></param>
		public virtual void DrawText(IDeviceContext context, Point position, DynamicString text) {
			Point p = position;
			char[] chars = text.Chars;
			int count = text.Length;
			// Only the first Length entries of Chars are read.
			for(int i = 0; i < count; ++i) {
				char c = chars[i];
				IDeviceSprite sprite;
				// A character with no sprite is neither drawn nor advances the pen.
				if(Sprites.TryGetValue(c, out sprite)) {
					int k = XAdvances[c];
					context.DrawSprite(sprite, p);
					p.X += k;
				}
			}
		}

		/// <summary>
		/// Gets bound of the given text.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public Rectangle GetBound(DynamicString text) {
			// Start at the extreme values so the first known character sets all four limits.
			int xmin = Int32.MaxValue;
			int xmax = Int32.MinValue;
			int ymin = Int32.MaxValue;
			int ymax = Int32.MinValue;
			Rectangle bound = Rectangle.Empty;
			char[] chars = text.Chars;
			int count = text.Length;
			int shift = 0;
			for(int i = 0; i < count; ++i) {
				char c = chars[i];
				if(Bounds.TryGetValue(c, out bound)) {
					bound = Bounds[c];
					// Example: 'A' with bound (0,-10,8,10) and advance 9, followed by the same
					// 'B', puts B at X 9 and right edge 17, so the result is (0,-10,17,10).
					bound.X += shift;
					if(bound.X < xmin) xmin = bound.X;
					if(bound.Right > xmax) xmax = bound.Right;
					if(bound.Y < ymin) ymin = bound.Y;
					if(bound.Bottom > ymax) ymax = bound.Bottom;
					shift += XAdvances[c];
				}
			}
			return new Rectangle(xmin, ymin, xmax - xmin, ymax - ymin);
		}

	}
}

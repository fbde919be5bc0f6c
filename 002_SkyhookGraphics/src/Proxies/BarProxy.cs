/*
 * Holds a bar resource and a local copy of its width, so reading Width needs no operator call.
 */
using System;
using System.Drawing;
using Skyhook.Graphics.Core;
using Skyhook.Graphics.Core.Commands;
using Skyhook.Graphics.Resources;

namespace Skyhook.Graphics.Proxies {
    class BarProxy : ObjectProxy, IBar {

		Bar Bar;
		int _Width;

		public BarProxy() {
			Type = DisplayCommandTypes.Bar;
		}

		public void Initialize(int uid, DisplayOperator op, Bar bar, Point position, int layer, int width) {
			Initialize(uid, op);
			Bar = bar;
			Position = position;
			Layer = layer;
			_Width = width;
		}

		/// <summary>
		/// Equals the number of rows in the bar's pattern.
		/// </summary>
		public int Height { get { return Bar.Height; } }

		public int Width {
			get { return _Width; }
			set {
				// Only a real change sends a BarWidth command, so setting the same width twice
				// sends nothing.
				if(_Width != value) {
					Operator.BarWidth(UID, value);
					_Width = value;
				}
			}
		}
    }
}

/*
 * Line proxy that caches its color and end point and sends a command only when either one actually
 * changes.
 */
using System;
using System.Drawing;
using Skyhook.Graphics.Core;
using Skyhook.Graphics.Core.Commands;
using Skyhook.Maths;

namespace Skyhook.Graphics.Proxies {
    class LineProxy : ObjectProxy, ILine {

		Point _EndPosition = Point.Empty;
		int _Color;

		public LineProxy() {
			Type = DisplayCommandTypes.Line;
		}

		public void Initialize(int uid, DisplayOperator op, Point position, int layer, Point endposition, int color) {
			Initialize(uid, op);
			Position = position;
			Layer = layer;
			_EndPosition = endposition;
			_Color = color;
		}

		public int Color {
			get { return _Color; }
			set {
				if(_Color != value) {
					Operator.LineColor(UID, value);
					_Color = value;
				}
			}
		}

		/// <summary>
		/// The offset is taken before base.Put changes Position, so the end point moves with the
		/// start. Example: start (10,10), end (20,10), Put(15,12) gives offset (5,2) and end
		/// (25,12). This path does not send LineEndPosition.
		/// </summary>
		public override void Put(Point position) {
			Point offset = position.Substract(Position);
			base.Put(position);
			_EndPosition = _EndPosition.Add(offset);
		}

		public Point EndPosition {
			get { return _EndPosition; }
			set {
				if(_EndPosition != value) {
					Operator.LineEndPosition(UID, value);
					_EndPosition = value;
				}
			}
		}

	}
}

/*
 * Records the image, position and layer when initialized, and tags its commands as sprite
 * commands.
 */
using System;
using System.Drawing;
using Skyhook.Graphics.Core;
using Skyhook.Graphics.Core.Commands;
using Skyhook.Graphics.Resources;
using Image = Skyhook.Graphics.Resources.Image;

namespace Skyhook.Graphics.Proxies {
    class ImageProxy : ObjectProxy, IImage {

		Image Image;

		public ImageProxy() {
			Type = DisplayCommandTypes.Sprite;
		}

		public void Initialize(int uid, DisplayOperator op, Image image, Point position, int layer) {
			Initialize(uid, op);
			Image = image;
			Position = position;
			Layer = layer;
		}
	}
}

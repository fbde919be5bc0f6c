/*
 * Wraps one PNG as a sprite list that holds a single bank with a single sprite. The sprite uses
 * Direct encoding, sits on the "GUI" layer and has no shift. The pixels are rewritten into rows
 * that each have a header word and a trailing zero around the ARGB pixels.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Skyhook.Graphics.Resources.Datas;
using Skyhook.Resources;
using Skyhook.Graphics.Drivers;

namespace Skyhook.Graphics.Resources.Loaders
{
    public class ImageDataLoader : GraphicsDataLoader<SpriteListData>
    {
        public ImageDataLoader(ResourcesSystem resources, IDevice device)
            : base(resources, device)
        {
        }

        public override SpriteListData Load(string assetname)
        {
            var streams = Resources.Streams;
            assetname += ".png";
            if (!streams.Contains(assetname)) return new SpriteListData();

            var data = new SpriteListData
            {
                Device = Device,
                Sprites = new List<List<SpriteData>>()
            };
            // The bank has to be added before Sprites[0] is indexed.
            data.Sprites.Add(new List<SpriteData>());
            var image = new SpriteData();
            data.Sprites[0].Add(image);
            image.Encoding = SpriteEncodings.Direct;
            image.Layer = "GUI";
            image.Shift = Point.Empty;

            using (var stream = streams.OpenStream(assetname))
            {
                using var bm = new Bitmap(stream);
                image.Size = bm.Size;
                // Each row takes Width + 2 ints: a header, the pixels and a terminator. A 3x2
                // image therefore needs (3 + 2) * 2 = 10 ints.
                image.Data = new int[(image.Size.Width + 2) * image.Size.Height];
                var bd = bm.LockBits(new Rectangle(Point.Empty, bm.Size), ImageLockMode.ReadOnly,
                    PixelFormat.Format32bppArgb);
                for (int l = 0; l < bd.Height; l++)
                {
                    // The width goes in the upper 16 bits and the low half is zero, so width 3
                    // gives 0x30000.
                    image.Data[l * (bd.Width + 2)] = bd.Width << 16;
                    // The pixels start one past the header, so row 1 of a 3-wide image begins at
                    // index 6.
                    Marshal.Copy(bd.Scan0 + l * bd.Stride, image.Data, l * (bd.Width + 2) + 1, bd.Width);
                    image.Data[l * (bd.Width + 2) + 1 + bd.Width] = 0;
                }
                bm.UnlockBits(bd);
            }

            return data;
        }
    }
}

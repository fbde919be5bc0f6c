/*
 * Loads a PNG asset as a bar pattern with one 32-bit ARGB value per image row, taken from that
 * row's leftmost pixel. A missing asset yields a bare BarData with no device set.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources.Datas;
using Skyhook.Resources;

namespace Skyhook.Graphics.Resources.Loaders
{
    public class BarDataLoader : GraphicsDataLoader<BarData>
    {
        public BarDataLoader(ResourcesSystem resources, IDevice device)
            : base(resources, device)
        {
        }

        public override BarData Load(string assetname)
        {
            var streams = Resources.Streams;
            assetname += ".png";
            // The ".png" suffix is appended before the lookup, so callers pass the name without an
            // extension.
            if (!streams.Contains(assetname)) return new BarData();

            var data = new BarData
            {
                Device = Device
            };

            using (var stream = streams.OpenStream(assetname))
            {
                using var bm = new Bitmap(stream);
                data.Pattern = new int[bm.Height];
                var bd = bm.LockBits(new Rectangle(Point.Empty, bm.Size), ImageLockMode.ReadOnly,
                    PixelFormat.Format32bppArgb);
                for (int l = 0; l < bd.Height; l++)
                {
                    // Copies one int from the start of each row, so a 4x10 image gives a 10-entry
                    // pattern and ignores columns 1 to 3.
                    Marshal.Copy(IntPtr.Add(bd.Scan0, l * bd.Stride), data.Pattern, l, 1);
                }
                bm.UnlockBits(bd);
            }

            return data;
        }
    }
}

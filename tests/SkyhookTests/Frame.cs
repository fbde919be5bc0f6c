/*
 * Reads a binary PPM (P6) file written by the renderer and exposes its pixels as opaque ARGB
 * values. A read that fails with an IO error returns null, which lets callers keep polling while
 * the file is missing.
 */
using System;
using System.IO;

namespace Skyhook.Tests
{
    /// <summary>
    /// One presented frame; pixels as 0xAARRGGBB with alpha 255.
    /// </summary>
    class Frame
    {
        public int Width, Height;
        private byte[] Rgb;

        public static Frame Read(string path)
        {
            byte[] bytes;
            try
            {
                bytes = File.ReadAllBytes(path);
            }
            catch (IOException)
            {
                return null;
            }
            // Header "P6\n<width> <height>\n255\n".
            int offset = 0, line = 0;
            // Counts three newlines, so offset lands on the first pixel byte.
            while (line < 3)
                if (bytes[offset++] == '\n')
                    line++;
            // Skips the three bytes of "P6\n". The first two parts are the width and the height.
            var size = System.Text.Encoding.ASCII.GetString(bytes, 3, offset - 3).Split('\n', ' ');
            var frame = new Frame { Width = int.Parse(size[0]), Height = int.Parse(size[1]) };
            frame.Rgb = new byte[frame.Width * frame.Height * 3];
            Array.Copy(bytes, offset, frame.Rgb, 0, frame.Rgb.Length);
            return frame;
        }

        public uint this[int x, int y]
        {
            get
            {
                // Pixel (2,1) in a frame 64 wide starts at byte (64 + 2) * 3 = 198.
                int i = (y * Width + x) * 3;
                return 0xFF000000u | (uint)(Rgb[i] << 16 | Rgb[i + 1] << 8 | Rgb[i + 2]);
            }
        }
    }
}

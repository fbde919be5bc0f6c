using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Skyhook.Tests
{
    /// <summary>
    /// Writes small graphics assets in the formats the loaders read: solid rectangles of one colour
    /// per sprite, laid out row by row (header with the pixel count in its upper 16 bits, the
    /// pixels, a closing 0).
    /// </summary>
    static class GraphicsFiles
    {
        public class Sprite
        {
            public int Width, Height, ShiftX, ShiftY;
            public uint Color;

            public Sprite(int width, int height, uint color, int shiftx = 0, int shifty = 0)
            {
                Width = width; Height = height; Color = color; ShiftX = shiftx; ShiftY = shifty;
            }
        }

        static int[] Rows(Sprite sprite)
        {
            var data = new List<int>();
            for (int row = 0; row < sprite.Height; row++)
            {
                data.Add(sprite.Width << 16);
                for (int i = 0; i < sprite.Width; i++)
                    data.Add((int)sprite.Color);
                data.Add(0);
            }
            return data.ToArray();
        }

        static void WriteSprite(BinaryWriter writer, Sprite sprite, bool fontchar, char uid = ' ', short xadvance = 0)
        {
            int[] data = Rows(sprite);
            writer.Write((uint)data.Length * 4);
            if (fontchar)
            {
                writer.Write((ushort)uid);
                writer.Write(xadvance);
            }
            writer.Write("GUI");
            writer.Write(sprite.ShiftX);
            writer.Write(sprite.ShiftY);
            writer.Write((uint)sprite.Width);
            writer.Write((uint)sprite.Height);
            writer.Write(5u);
            foreach (int value in data)
                writer.Write(value);
        }

        /// <summary>
        /// A sprite list (.ssl): one array of frames per block.
        /// </summary>
        public static void SpriteList(string folder, string name, params Sprite[][] blocks)
        {
            using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, name + ".ssl"))))
                foreach (var block in blocks)
                {
                    writer.Write(block.Length);
                    foreach (var sprite in block)
                        WriteSprite(writer, sprite, false);
                }
        }

        /// <summary>
        /// A font (.fnt) whose glyphs are solid rectangles with the given advances.
        /// </summary>
        public static void Font(string folder, string name, params (char Char, short Advance, Sprite Glyph)[] chars)
        {
            using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, name + ".fnt"))))
                foreach (var c in chars)
                    WriteSprite(writer, c.Glyph, true, c.Char, c.Advance);
        }

        /// <summary>
        /// A mask (.sbm) of the given size.
        /// </summary>
        public static void Mask(string folder, string name, int width, int height)
        {
            using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, name + ".sbm"))))
            {
                writer.Write((uint)(width * height * 4));
                writer.Write(0);
                writer.Write(0);
                writer.Write((uint)width);
                writer.Write((uint)height);
                for (int i = 0; i < width * height; i++)
                    writer.Write(255);
            }
        }

        /// <summary>
        /// A PNG whose rows each have their own colour.
        /// </summary>
        public static void Png(string folder, string name, int width, params uint[] rowcolors)
        {
            using (var bitmap = new Bitmap(width, rowcolors.Length, PixelFormat.Format32bppArgb))
            {
                for (int y = 0; y < rowcolors.Length; y++)
                    for (int x = 0; x < width; x++)
                        bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb((int)rowcolors[y]));
                bitmap.Save(Path.Combine(folder, name + ".png"), ImageFormat.Png);
            }
        }
    }
}

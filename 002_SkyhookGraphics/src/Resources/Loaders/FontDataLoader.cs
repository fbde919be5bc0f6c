/*
 * Reads a ".fnt" binary stream as a run of glyph records until the stream ends, and appends each
 * record to FontData.Chars in file order. Each record is a payload byte count, code unit, advance,
 * layer string, shift, size and encoding, followed by the payload as Int32 values. The fields must
 * be read in exactly this order, because the next record starts wherever the current one's reads
 * end.
 */
using System.Drawing;
using System.IO;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics;
using Skyhook.Graphics.Resources.Datas;
using Skyhook.Resources;

namespace Skyhook.Graphics.Resources.Loaders
{
    public class FontDataLoader : GraphicsDataLoader<FontData>
    {
        public FontDataLoader(ResourcesSystem resources, IDevice device)
            : base(resources, device)
        {
        }

        public override FontData Load(string assetname)
        {
            var streams = Resources.Streams;
            assetname += ".fnt";
            if (!streams.Contains(assetname)) return new FontData();

            var data = new FontData
            {
                Device = Device
            };

            using (var stream = streams.OpenStream(assetname))
            {
                var reader = new BinaryReader(stream);
                // The loop continues while bytes remain, so a record cut short at the end makes
                // BinaryReader throw EndOfStreamException.
                while (stream.Position < stream.Length)
                {
                    FontCharData fontChar = new FontCharData();
                    // This is a byte count; it is turned into an int count by dividing by 4, so 64
                    // bytes give 16 ints.
                    var dataSize = reader.ReadUInt32();
                    var uid = (char) reader.ReadUInt16();
                    var xadv = reader.ReadInt16();
                    // BinaryReader strings carry a 7-bit-encoded length prefix, so the layer field
                    // has variable width.
                    var layer = reader.ReadString();
                    var shift = new Point(
                        reader.ReadInt32(),
                        reader.ReadInt32()
                    );
                    var size = new Size(
                        (int) reader.ReadUInt32(),
                        (int) reader.ReadUInt32()
                    );
                    var encoding = reader.ReadUInt32();

                    fontChar.Encoding = encoding;
                    fontChar.UID = uid;
                    fontChar.XAdvance = xadv;
                    fontChar.Layer = layer;
                    fontChar.Shift = shift;
                    fontChar.Size = size;

                    // A zero-byte payload leaves Data unassigned rather than creating an empty
                    // array.
                    if (dataSize > 0)
                    {
                        fontChar.Data = new int[dataSize/4];
                        for (int i = 0; i < fontChar.Data.Length; i++)
                        {
                            fontChar.Data[i] = reader.ReadInt32();
                        }
                    }

                    data.Chars.Add(fontChar);
                }
            }

            return data;
        }
    }
}

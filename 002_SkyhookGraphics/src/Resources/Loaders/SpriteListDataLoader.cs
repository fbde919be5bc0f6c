/*
 * Parses a ".ssl" stream into banks of sprites. The stream is a series of banks, each an Int32
 * sprite count followed by that many sprite records. Banks are appended to Sprites in file order,
 * so a bank's position in the file becomes its index. Each sprite record holds a payload byte
 * count, a layer string, a shift, a size and an encoding, then the payload.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Skyhook.Graphics.Drivers;
using Skyhook.Resources;
using Skyhook.Graphics.Resources.Datas;

namespace Skyhook.Graphics.Resources.Loaders
{
    public class SpriteListDataLoader : GraphicsDataLoader<SpriteListData>
    {
        public SpriteListDataLoader(ResourcesSystem resources, IDevice device)
            : base(resources, device)
        {
        }

        public override SpriteListData Load(string assetname)
        {
            var streams = Resources.Streams;
            assetname += ".ssl";
            if (!streams.Contains(assetname)) return new SpriteListData();

            var data = new SpriteListData
            {
                Device = Device
            };

            using (var stream = streams.OpenStream(assetname))
            {
                var reader = new BinaryReader(stream);
                // Banks are read until no bytes remain, and a bank cut short makes BinaryReader
                // throw.
                while (stream.Position < stream.Length)
                {
                    List<SpriteData> bank = new List<SpriteData>();
                    // A count of zero or less skips the inner loop and adds an empty bank.
                    var arrsize = reader.ReadInt32();
                    for (int j = 0; j < arrsize; j++)
                    {
                        SpriteData sprite = new SpriteData();
                        var dataSize = reader.ReadUInt32();
                        var layer = reader.ReadString();
                        var shift = new Point(
                            reader.ReadInt32(),
                            reader.ReadInt32()
                            );
                        var size = new Size(
                            (int)reader.ReadUInt32(),
                            (int)reader.ReadUInt32()
                            );
                        // The encoding comes after the size in the stream, although it is assigned
                        // first below.
                        var encoding = reader.ReadUInt32();

                        sprite.Encoding = encoding;
                        sprite.Layer = layer;
                        sprite.Shift = shift;
                        sprite.Size = size;

                        // A zero byte count leaves the sprite's Data null; otherwise 32 bytes are
                        // read as 8 ints.
                        if (dataSize > 0)
                        {
                            sprite.Data = new int[dataSize / 4];
                            for (int i = 0; i < sprite.Data.Length; i++)
                            {
                                sprite.Data[i] = reader.ReadInt32();
                            }
                        }
                        bank.Add(sprite);
                    }
                    data.Sprites.Add(bank);
                }
            }

            return data;
        }
    }
}

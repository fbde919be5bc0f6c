/*
 * Reads a ".sbm" stream holding a single mask record, made up of a payload byte count, a shift
 * point, a size and then the payload as Int32 values. Unlike the font and sprite-list loaders, it
 * reads one record and does not look at anything after it.
 */
using System.Drawing;
using System.IO;
using Skyhook.Graphics.Drivers;
using Skyhook.Graphics.Resources.Datas;
using Skyhook.Resources;

namespace Skyhook.Graphics.Resources.Loaders
{
    public class MaskDataLoader : GraphicsDataLoader<MaskData>
    {
        public MaskDataLoader(ResourcesSystem resources, IDevice device)
            : base(resources, device)
        {
        }

        public override MaskData Load(string assetname)
        {
            var streams = Resources.Streams;
            assetname += ".sbm";
            if (!streams.Contains(assetname)) return new MaskData();

            var data = new MaskData
            {
                Device = Device
            };

            using (var stream = streams.OpenStream(assetname))
            {
                var reader = new BinaryReader(stream);
                // This is a byte count, so the number of ints read is dataSize / 4.
                var dataSize = reader.ReadUInt32();
                var shift = new Point(
                    reader.ReadInt32(),
                    reader.ReadInt32()
                );
                var size = new Size(
                    (int) reader.ReadUInt32(),
                    (int) reader.ReadUInt32()
                );

                data.Shift = shift;
                data.Size = size;
                // A zero count gives an empty array here, not a null Data.
                data.Data = new int[dataSize/4];

                for (int i = 0; i < data.Data.Length; i++)
                {
                    data.Data[i] = reader.ReadInt32();
                }
            }

            return data;
        }
    }
}

/*
 * Loads text assets for the tests by reading the stream named by the asset name plus the
 * configured extension, and counts every load request.
 */
using System.IO;
using Skyhook.Resources;

namespace Skyhook.Tests
{
    /// <summary>
    /// Reads "asset + extension" as text; a missing file gives null data.
    /// </summary>
    public class TextLoader : ResourceDataLoader<TextData>
    {
        private string Extension;
        public int Calls;

        public TextLoader(ResourcesSystem resources, string extension) : base(resources) { Extension = extension; }

        public override TextData Load(string assetname)
        {
            // Counted before the existence check, so failed lookups are counted too.
            Calls++;
            if (!Resources.Streams.Contains(assetname + Extension))
                return null;
            // Disposing the reader after ReadToEnd also closes the opened stream.
            using (var reader = new StreamReader(Resources.Streams.OpenStream(assetname + Extension)))
                return new TextData { Text = reader.ReadToEnd() };
        }
    }
}

/*
 * Indexes files under data folders by lowercased file name and opens them as in-memory streams.
 * Subdirectories are flattened, so only the file name is the key. The first file found with a name
 * wins and later ones with that name are ignored. Opened files are read whole into a MemoryStream
 * and closed at once, and gzip files can be inflated into a second MemoryStream.
 */
using System;

using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Skyhook.Resources
{
    #region Streams Factory

    public class StreamsFactory
    {
        const int CopyBufferSize = 1024;

        private Dictionary<string, string> FileMapping = new Dictionary<string, string>();

        public StreamsFactory(string datafolder) 
        {
            var files = Directory.EnumerateFiles(datafolder, "*.*", SearchOption.AllDirectories).ToArray();
            foreach (var fullname in files) 
            {
                var assetname = Path.GetFileName(fullname).ToLower();
                // For example, a/Icon.png and b/icon.png both map to "icon.png"; whichever the
                // enumeration returns first is kept.
                if (!FileMapping.ContainsKey(assetname))
                    FileMapping.Add(assetname, fullname);
            }
        }

        public StreamsFactory(List<string> datafolders)
        {
            // Folders are scanned in list order, so an earlier folder takes precedence over later
            // ones for the same file name.
            foreach (var datafolder in datafolders)
            {
                var files = Directory.EnumerateFiles(datafolder, "*.*", SearchOption.AllDirectories).ToArray();
                foreach (var fullname in files)
                {
                    var assetname = Path.GetFileName(fullname).ToLower();
                    if (!FileMapping.ContainsKey(assetname))
                        FileMapping.Add(assetname, fullname);
                }
            }
        }

        public bool Contains(string assetname)
        {
            assetname = assetname.ToLower();

            return FileMapping.ContainsKey(assetname);
        }

        public Stream OpenStream(string assetname) 
        {
            assetname = assetname.ToLower();

            if (FileMapping.ContainsKey(assetname))
            {
                byte[] data = null;

                using (FileStream fs = new FileStream(FileMapping[assetname], FileMode.Open, FileAccess.Read))
                {
                    BinaryReader br = new BinaryReader(fs);
                    // Reads the whole file in one call; the length is cast to int, so this path
                    // expects files below 2 GiB.
                    data = br.ReadBytes((int)fs.Length);
                }

                return new MemoryStream(data);
            }

            // Unknown names throw rather than returning null.
            throw new Exception("Unknown stream with asset = " + assetname);
        }

        public Stream CreateGZipStream(string assetname)
        {
            assetname = assetname.ToLower();

            using (var instream = OpenStream(assetname))
            {
                var stream = new MemoryStream();
                // leaveOpen true leaves instream to the enclosing using block, which disposes it
                // after the copy.
                using (var srcstream = new GZipStream(instream, CompressionMode.Decompress, true)) 
                {
                    srcstream.CopyTo(stream);
                }

                // Rewinds so the caller reads the decompressed bytes from the start.
                stream.Position = 0;
                return stream;
            }
        }
    }

    #endregion

}

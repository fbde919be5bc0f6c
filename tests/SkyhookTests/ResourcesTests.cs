/*
 * Tests the resources system: loading through registered loaders, name lookup, caching, folder
 * order, errors, and reading raw file streams. Each test writes its files into a fresh folder from
 * TestFolder.Create before a ResourcesSystem is built over that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Skyhook.Resources;
using Xunit;

namespace Skyhook.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void ResourcesLoadThroughRegisteredLoadersAndAreCached()
        {
            // The first folder holds its note in a "texts" subfolder, with a capitalised name,
            // while the second holds one at its top level, so lookup has to search subfolders and
            // follow folder order.
            string first = TestFolder.Create(), second = TestFolder.Create();
            Directory.CreateDirectory(Path.Combine(first, "texts"));
            File.WriteAllText(Path.Combine(first, "texts", "Note.txt"), "first");
            File.WriteAllText(Path.Combine(second, "note.txt"), "second");
            File.WriteAllText(Path.Combine(second, "other.txt"), "other");

            // The using block disposes the system before the second system is built over the
            // second folder alone.
            using (var resources = new ResourcesSystem(new List<string> { first, second }))
            {
                var loader = new TextLoader(resources, ".txt");
                resources.Factory.RegisterResourceDataLoader<TextResource, TextData>(loader);

                // "NOTE" finds first/texts/Note.txt: lookup ignores case and subfolders, and the
                // first folder wins over the second.
                var note = resources.Factory.LoadResource<TextResource>("NOTE");
                Assert.Equal("first", note.Text);
                // The resulting UID is in lower case, whatever the case of the request.
                Assert.Equal("note", note.UID);
                Assert.Same(note, resources.Factory.LoadResource<TextResource>("note"));
                // The second load is served from the cache, so the loader has run only once.
                Assert.Equal(1, loader.Calls);
                Assert.Equal("other", resources.Factory.LoadResource<TextResource>("Other").Text);
            }

            using (var resources = new ResourcesSystem(second))
                Assert.Equal("second", new StreamReader(resources.Streams.OpenStream("NOTE.txt")).ReadToEnd());
        }

        [Fact]
        public void UnknownResourcesThrowAndLoadersGoInOrder()
        {
            string folder = TestFolder.Create();
            File.WriteAllText(Path.Combine(folder, "both.txt"), "text");
            File.WriteAllText(Path.Combine(folder, "both.md"), "markdown");
            File.WriteAllText(Path.Combine(folder, "readme.md"), "readme");

            using (var resources = new ResourcesSystem(folder))
            {
                TextResource result;
                // With no loaders registered, no resource type is known, so loading throws and
                // TryLoadResource returns false.
                var error = Assert.Throws<Exception>(() => resources.Factory.LoadResource<TextResource>("both"));
                Assert.Contains("Unknown resource type", error.Message);
                Assert.False(resources.Factory.TryLoadResource("both", out result));

                resources.Factory.RegisterResourceDataLoader<TextResource, TextData>(new TextLoader(resources, ".txt"));
                resources.Factory.RegisterResourceDataLoader<TextResource, TextData>(new TextLoader(resources, ".md"));

                // "both" exists with either extension, and the loader registered first (.txt) is
                // the one used.
                Assert.Equal("text", resources.Factory.LoadResource<TextResource>("both").Text);
                // When the first loader has no matching file, the next loader is tried.
                Assert.Equal("readme", resources.Factory.LoadResource<TextResource>("readme").Text);
                error = Assert.Throws<Exception>(() => resources.Factory.LoadResource<TextResource>("missing"));
                Assert.Contains("missing", error.Message);
                Assert.False(resources.Factory.TryLoadResource("missing", out result));
                // TryLoadResource also ignores case in the name it is given.
                Assert.True(resources.Factory.TryLoadResource("README", out result));
                Assert.Equal("readme", result.Text);
            }
        }

        [Fact]
        public void StreamsGiveFileBytes()
        {
            string folder = TestFolder.Create();
            byte[] content = Encoding.ASCII.GetBytes("skyhook data");
            File.WriteAllBytes(Path.Combine(folder, "plain.bin"), content);
            using (var file = File.Create(Path.Combine(folder, "packed.gz")))
            using (var gzip = new GZipStream(file, CompressionMode.Compress))
                gzip.Write(content, 0, content.Length);

            var streams = new ResourcesSystem(folder).Streams;

            Assert.True(streams.Contains("PLAIN.bin"));
            // OpenStream returns the file's whole content in a MemoryStream.
            Assert.Equal(content, ((MemoryStream)streams.OpenStream("plain.bin")).ToArray());
            // Only reading is asked for, so a file held open elsewhere for reading alone opens too.
            using (new FileStream(Path.Combine(folder, "plain.bin"), FileMode.Open, FileAccess.Read, FileShare.Read))
                Assert.Equal(content, ((MemoryStream)streams.OpenStream("plain.bin")).ToArray());
            // CreateGZipStream gives back the bytes as they were before compression.
            Assert.Equal(content, ((MemoryStream)streams.CreateGZipStream("packed.gz")).ToArray());
            // A missing file raises a plain Exception rather than returning null.
            Assert.Throws<Exception>(() => streams.OpenStream("absent.bin"));
        }
    }
}

/*
 * Bundles a resource factory with a file-name index over one or more data folders. Disposing it
 * disposes only the cached resources; the streams index keeps no files open.
 */
using System;

using System.Collections.Generic;

namespace Skyhook.Resources
{
    public class ResourcesSystem : IDisposable
    {
        /// <summary>
        /// UID reported by the null sentinel resource.
        /// </summary>
        public const string NullAsset = "__null__";

        public ResourcesFactory Factory { get; set; }
        public StreamsFactory Streams { get; set; }

        public ResourcesSystem(string datafolder) 
        {
            Factory = new ResourcesFactory();
            Streams = new StreamsFactory(datafolder);
        }

        public ResourcesSystem(List<string> datafolders)
        {
            Factory = new ResourcesFactory();
            Streams = new StreamsFactory(datafolders);
        }

        public void Dispose()
        {
            Factory.Dispose();
        }

    }
}

/*
 * Abstract base for commands that carry a target Surface and can be stored in a
 * ConcurrentMultyCache.
 */
using Skyhook.Messages;
using System.Collections.Concurrent;
using Skyhook.Collections;
using Skyhook;

namespace Skyhook.Graphics.Software.Commands {
    abstract class SurfaceCommand : Command, IConcurrentMultyCacheItem {
        public Surface Surface;

        /// <summary>
        /// The cache holding this command, settable by that cache.
        /// </summary>
        public ConcurrentMultyCache Cache { get; set; }

        public SurfaceCommand() {
        }
    }

}

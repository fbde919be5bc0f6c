/*
 * Base for display commands: each holds the frame data it changes and the cache it is deleted from
 * after running.
 */
using Skyhook.Collections;
using Skyhook.Messages;

using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  abstract class DisplayCommand : Command, IConcurrentMultyCacheItem
  {
    public FrameData Data;

    public ConcurrentMultyCache Cache { get; set; }
  }
}

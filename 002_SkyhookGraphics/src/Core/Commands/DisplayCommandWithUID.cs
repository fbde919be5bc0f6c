/*
 * Adds the UID used as the key into FrameData's controller tables.
 */
using Skyhook.Messages;

namespace Skyhook.Graphics.Core.Commands
{
  abstract class DisplayCommandWithUID : DisplayCommand
  {
    public int UID;

    public DisplayCommandWithUID() : base() { }
  }
}

/*
 * Moves the end point of the line controller with this UID through PutEnd, looking it up in
 * LineControllers directly rather than by Type, then deletes the command from its cache.
 */
using System.Drawing;

using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandLineEndPosition : DisplayCommandObject
  {
    public Point EndPosition;

    public DisplayCommandLineEndPosition() : base() { }

    public override void Execute()
    {
      Data.LineControllers[UID].EndPosition = EndPosition;
      Cache.Delete(this);
    }
  }
}

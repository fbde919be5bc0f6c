/*
 * Moves the controller chosen by Type to Position, which moves its object and then refreshes the
 * controller's world bound, then deletes itself.
 */
using System.Drawing;

using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandPut : DisplayCommandObject
  {
    public Point Position;

    public DisplayCommandPut() : base() { }

    public override void Execute()
    {
      Controller.Put(Position);
      Cache.Delete(this);
    }
  }
}

/*
 * Removes the object with this UID by calling the Destructor delegate, which must be set before
 * Execute, then deletes the command from its cache.
 */
using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandDelete : DisplayCommandWithUID
  {
    public delegate void DeleteFunction(FrameData data, int uid);
    public DeleteFunction Destructor;

    public DisplayCommandDelete() : base() { }

    public override void Execute()
    {
      Destructor(Data, UID);
      Cache.Delete(this);
    }
  }
}

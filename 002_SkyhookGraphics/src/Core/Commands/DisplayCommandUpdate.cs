/*
 * Runs Messages.Process with CommandsCount, then stores Tick as Data.LastUpdatedTick, so the tick
 * is recorded only after that call returns; finally deletes itself.
 */
using Skyhook.Messages;

using Skyhook.Graphics.Core.Drawers;

namespace Skyhook.Graphics.Core.Commands
{
  class DisplayCommandUpdate : DisplayCommand
  {
    public int Tick;
    public int CommandsCount;

    public MessageChannel<DisplayCommand> Messages;

    public DisplayCommandUpdate() : base() { }

    public override void Execute()
    {
      Messages.Process(CommandsCount);

      Data.LastUpdatedTick = Tick;

      Cache.Delete(this);
    }
  }
}

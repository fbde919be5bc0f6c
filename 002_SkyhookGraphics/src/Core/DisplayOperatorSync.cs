/*
 * Display operator variant that counts the commands it sends and, on each Update, packages the
 * frame data, message channel, tick and that count into one update command handed to DisplaySync.
 * The counter restarts whenever a new channel is connected and after every Update, so each update
 * reports only the commands sent since the previous one.
 */
using Skyhook.Graphics.Core.Commands;
using Skyhook.Graphics.Core.Drawers;
using Skyhook.Messages;

namespace Skyhook.Graphics.Core
{
    internal class DisplayOperatorSync : DisplayOperator
    {
        #region Variables

        private DisplaySync Sync;
        /// <summary>
        /// Commands sent since the last Update or channel connection.
        /// </summary>
        private int CommandsCount;

        #endregion Variables

        public DisplayOperatorSync(FrameData data, DisplayCommandsCache cache, DisplaySync sync)
            :
            base(data, cache)
        {
            Sync = sync;
            Synced = true;
        }

        #region Operators

        public override void ConnectToChannel(MessageChannel<DisplayCommand> channel)
        {
            base.ConnectToChannel(channel);
            CommandsCount = 0;
        }

        protected override void Send(DisplayCommand command)
        {
            base.Send(command);
            CommandsCount++;
        }

        /// <summary>
        /// Resets the counter only after handing the update to Sync, so the update carries the full
        /// count.
        /// </summary>
        public void Update(int tick)
        {
            var update = Commands.New<DisplayCommandUpdate>();
            update.Data = Data;
            update.Messages = Messages;
            update.Tick = tick;
            update.CommandsCount = CommandsCount;
            Sync.Update(update);
            CommandsCount = 0;
        }

        #endregion
    }
}

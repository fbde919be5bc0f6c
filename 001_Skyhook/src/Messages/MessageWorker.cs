using System.Threading;
using Skyhook.Threading;

namespace Skyhook.Messages
{
    /// <summary>
    /// Worker that runs the messages queued in its channel. When it waits for messages, its thread
    /// sleeps until one comes; otherwise every pass runs whatever is queued and returns.
    /// </summary>
    public class MessageWorker<T> : Worker where T : Command
    {
        public MessageChannel<T> Messages { get; private set; }

        private bool WaitForMessages;

        public MessageWorker(CommandProcessor<T> processor, bool waitformessages, ThreadPriority priority) : base(priority)
        {
            Messages = new MessageChannel<T>(processor);
            WaitForMessages = waitformessages;
        }

        protected override void Execute(CancellationToken token)
        {
            if (WaitForMessages)
                Messages.WaitForMessage(token);
            Messages.Process(Messages.Count);
        }

        protected override void OnStop()
        {
            Messages.Wake();
        }

        /// <summary>
        /// Blocks until the channel is empty and no message is running.
        /// </summary>
        public void Wait()
        {
            Messages.WaitForIdle();
        }
    }
}

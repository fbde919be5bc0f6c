/*
 * Messages go from Send into a queue and out through ProcessNext, which dequeues under the lock
 * and runs the processor outside it. The queue doubles as the monitor: Send, the end of each
 * message and Wake pulse it for threads blocked in WaitForMessage or WaitForIdle.
 */
using System.Collections.Generic;
using System.Threading;

namespace Skyhook.Messages
{
    /// <summary>
    /// Thread-safe FIFO of messages: any thread sends, the reader processes them in order.
    /// </summary>
    public class MessageChannel<T> where T : Command
    {
        private CommandProcessor<T> Processor;
        private Queue<T> Queue = new Queue<T>();
        /// <summary>
        /// Counts messages that have been dequeued but have not finished; an empty queue alone does
        /// not make the channel idle.
        /// </summary>
        private int Running;

        public MessageChannel(CommandProcessor<T> processor)
        {
            Processor = processor;
        }

        public int Count
        {
            get { lock (Queue) return Queue.Count; }
        }

        public void Send(T message)
        {
            lock (Queue)
            {
                Queue.Enqueue(message);
                Monitor.PulseAll(Queue);
            }
        }

        /// <summary>
        /// Processes at most count messages, fewer if the channel runs empty.
        /// </summary>
        public void Process(int count)
        {
            for (int i = 0; i < count && ProcessNext(null); i++)
            {
            }
        }

        /// <summary>
        /// Processes head messages for as long as the condition holds for them.
        /// </summary>
        public void ProcessWhile(IMessageChannelCondition<T> condition)
        {
            while (ProcessNext(condition))
            {
            }
        }

        private bool ProcessNext(IMessageChannelCondition<T> condition)
        {
            T message;
            lock (Queue)
            {
                // The head is only peeked, so a message that is not due stays first and ends
                // ProcessWhile.
                if (Queue.Count == 0 || (condition != null && !condition.NeedToProcess(Queue.Peek())))
                    return false;
                message = Queue.Dequeue();
                Running++;
            }
            try
            {
                Processor.Process(message);
            }
            finally
            {
                // Runs even if the processor throws, so WaitForIdle does not go on waiting for a
                // message that has already ended.
                lock (Queue)
                {
                    Running--;
                    Monitor.PulseAll(Queue);
                }
            }
            return true;
        }

        internal void WaitForMessage(CancellationToken token)
        {
            // Cancelling does not pulse the monitor, so on a stop, Wake is needed to get this loop
            // to recheck the token.
            lock (Queue)
                while (Queue.Count == 0 && !token.IsCancellationRequested)
                    Monitor.Wait(Queue);
        }

        internal void WaitForIdle()
        {
            lock (Queue)
                while (Queue.Count > 0 || Running > 0)
                    Monitor.Wait(Queue);
        }

        internal void Wake()
        {
            lock (Queue)
                Monitor.PulseAll(Queue);
        }
    }
}

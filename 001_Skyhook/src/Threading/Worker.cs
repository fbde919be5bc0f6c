using System.Threading;

namespace Skyhook.Threading
{
    /// <summary>
    /// Background thread that runs StartLoop once, then Execute again and again until Stop.
    /// </summary>
    public abstract class Worker
    {
        private ThreadPriority Priority;
        private Thread Thread;
        private CancellationTokenSource Cancellation;

        protected Worker(ThreadPriority priority)
        {
            Priority = priority;
        }

        public void Start()
        {
            Cancellation = new CancellationTokenSource();
            Thread = new Thread(Run);
            Thread.IsBackground = true;
            Thread.Priority = Priority;
            Thread.Start();
        }

        /// <summary>
        /// Cancels the loop, lets OnStop wake the thread, and waits for it to end.
        /// </summary>
        public void Stop()
        {
            Cancellation.Cancel();
            OnStop();
            Thread.Join();
        }

        private void Run()
        {
            CancellationToken token = Cancellation.Token;
            StartLoop();
            while (!token.IsCancellationRequested)
                Execute(token);
        }

        protected virtual void StartLoop()
        {
        }

        protected abstract void Execute(CancellationToken token);

        protected virtual void OnStop()
        {
        }
    }
}

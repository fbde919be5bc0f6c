/*
 * Paces command execution against wall-clock time measured by a Stopwatch. UpdateTime converts
 * elapsed time into a current frame and tick, and producers enqueue tick updates through Update,
 * which records the newest tick received. Execute either waits when no update has arrived yet for
 * the current tick, or first replays each skipped tick with tick-aligned time and then processes
 * updates for the current tick. Activate and Deactivate switch between waiting for updates and
 * never waiting.
 */
using System.Diagnostics;
using Skyhook.Graphics.Core.Commands;
using Skyhook.Graphics.Core.Drawers;
using Skyhook.Messages;

namespace Skyhook.Graphics.Core
{
    internal class DisplaySync : IMessageChannelCondition<DisplayCommandUpdate>
    {
        #region Variables

        private FrameData Data;

        #endregion

        #region Properties

        public MessageChannel<DisplayCommand> Messages { get; private set; }
        public MessageChannel<DisplayCommandUpdate> Updates { get; private set; }

        #endregion

        #region Timers

        private Stopwatch TimerTotal = new Stopwatch();

        #endregion Timers

        #region Variables

        /// <summary>
        /// Both start at -1, so before the first UpdateTime, Execute runs with tick -1 unless
        /// LastTick is below it.
        /// </summary>
        private int CurrentTick = -1;
        private int CurrentFrame = -1;

        #endregion Variables

        public DisplaySync(FrameData data)
        {
            Data = data;
            Messages = new MessageChannel<DisplayCommand>(new CommandProcessor<DisplayCommand>());
            Updates = new MessageChannel<DisplayCommandUpdate>(new CommandProcessor<DisplayCommandUpdate>());
        }

        #region Operators

        /// <summary>
        /// Returns false, after still advancing Data's time, when the latest received update is
        /// older than the current tick; returns true once ticks have been processed.
        /// </summary>
        public bool Execute()
        {
            if (NeedToWaitUpdate(CurrentTick))
            {
                SetCurrentTime();
                return false;
            }
            ExecuteOldTicks();
            SetCurrentTime();
            ExecuteTick();
            return true;
        }

        /// <summary>
        /// Replays each tick between the last processed one and the current one, exclusive, so
        /// commands for missed ticks run in order with their own times before the current tick.
        /// </summary>
        private void ExecuteOldTicks()
        {
            for (int tick = Data.LastUpdatedTick + 1; tick < CurrentTick; tick++)
            {
                SetTickTime(tick);
                ExecuteTick();
            }
        }

        /// <summary>
        /// Passes this object as the condition, so NeedToProcess decides which queued updates are
        /// run.
        /// </summary>
        private void ExecuteTick()
        {
            Updates.ProcessWhile(this);
        }

        /// <summary>
        /// An update is eligible once Data's tick has reached its tick, so future-tick updates stay
        /// queued.
        /// </summary>
        public bool NeedToProcess(DisplayCommandUpdate cmd)
        {
            return Data.Tick >= cmd.Tick;
        }

        private bool NeedToWaitUpdate(int tick)
        {
            return LastTick < tick;
        }

        #endregion Operators

        #region Timer

        /// <summary>
        /// FrameAligned snaps to the start of the current tick in hundredths of a frame, while
        /// Frame keeps the finer elapsed value.
        /// </summary>
        private void SetCurrentTime()
        {
            Data.Tick = CurrentTick;
            Data.Frame = CurrentFrame;
            Data.FrameAligned = Data.Tick * Data.FramesPerTick * 100;
        }

        /// <summary>
        /// Used for replayed ticks, where Frame and FrameAligned both equal the tick start, e.g.
        /// tick 5 with 2 frames per tick gives 1000.
        /// </summary>
        private void SetTickTime(int tick)
        {
            Data.Tick = tick;
            Data.Frame = tick * Data.FramesPerTick * 100;
            Data.FrameAligned = Data.Frame;
        }

        public void StartTime()
        {
            TimerTotal.Start();
        }

        /// <summary>
        /// Frame is kept in hundredths: with 60 fps, 2 frames per tick and 1000 ms elapsed,
        /// CurrentFrame is 6000 and CurrentTick is 30; both are truncated.
        /// </summary>
        public void UpdateTime()
        {
            var elapsed = (float)TimerTotal.Elapsed.TotalMilliseconds;
            CurrentFrame = (int)(elapsed * Data.FramesPerSecond * 100 / 1000);
            CurrentTick = (int)(elapsed * Data.FramesPerSecond / 1000 / Data.FramesPerTick);
        }

        #endregion Timer

        #region Operators

        /// <summary>
        /// With LastTick at -1, any tick of 0 or more waits until an update arrives.
        /// </summary>
        public void Activate()
        {
            LastTick = -1;
        }

        /// <summary>
        /// int.MaxValue is never below any tick, so Execute never waits.
        /// </summary>
        public void Deactivate()
        {
            LastTick = int.MaxValue;
        }

        /// <summary>
        /// The update is queued before LastTick advances, so when Execute sees the newer tick, that
        /// update is already in the channel.
        /// </summary>
        public void Update(DisplayCommandUpdate cmd)
        {
            Updates.Send(cmd);
            LastTick = cmd.Tick;
        }

        #endregion Operators

        #region Security

        private object LastTickLock = new object();
        private int _LastTick = -1;
        
        /// <summary>
        /// Every read and write of the backing field takes LastTickLock.
        /// </summary>
        private int LastTick
        {
            get { lock (LastTickLock) return _LastTick; }
            set { lock (LastTickLock) _LastTick = value; }
        }

        #endregion Security
    }
}

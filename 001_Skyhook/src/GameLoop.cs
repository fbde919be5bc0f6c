/*
 * Runs a fixed-rate update loop on the calling thread until Stop is called. Start raises OnStart
 * and performs the first updates. It then starts the stopwatch and repeats begin-tick, update and
 * end-tick events. Each update is scheduled at its tick number times the tick length. After its
 * updates, each pass sleeps until the next tick is due. Every OnUpdate call receives the tick
 * number and is timed under the Profiler id "updatetime".
 */
using System.Diagnostics;
using System.Threading;

namespace Skyhook
{
    /// <summary>
    /// Игровой цикл
    /// </summary>
    public class GameLoop
    {
        /// <summary>
        /// Limits catch-up: a pass that has fallen behind runs at most 5 updates, then moves on.
        /// </summary>
        private const int MaxFrameSkip = 5;

        public event Events.EmptyEvent OnStart;

        public event Events.EmptyEvent OnStartTicks;

        public event Events.EmptyEvent OnBeginTick;

        public event Events.IntEvent OnUpdate;

        public event Events.EmptyEvent OnEndTick;

        public event Events.EmptyEvent OnStop;

        public Stopwatch Timer { get; private set; }

        public int UpdatesPerSecond { get; private set; }

        /// <summary>
        /// Starts at -1, so the first OnUpdate call receives -1.
        /// </summary>
        private int Tick = -1;

        private bool IsExiting = false;

        private float MillisecondsPerTick;

        /// <summary>
        /// Создать игровой цикл
        /// </summary>
        /// <param name="tickpersecond">Количество тиков в секунду</param>
        public GameLoop(int tickpersecond)
        {
            UpdatesPerSecond = tickpersecond;
            // For example, 30 updates per second gives 33.33 ms per tick.
            MillisecondsPerTick = 1000.0f / UpdatesPerSecond;

            Timer = new Stopwatch();
        }

        /// <summary>
        /// Запустить 
        /// </summary>
        public void Start()
        {
            Events.RaiseEmptyEvent(OnStart);
            StartTicks();

            while (!IsExiting)
            {
                Events.RaiseEmptyEvent(OnBeginTick);

                // Checked again so that a Stop made by an OnBeginTick handler skips the update,
                // while OnEndTick still fires.
                if (!IsExiting)
                {
                    DoTick();
                }

                Events.RaiseEmptyEvent(OnEndTick);
            }

            Events.RaiseEmptyEvent(OnStop);
        }

        // Запуск тиков 
        private void StartTicks()
        {
            Tick = -1;
            // Updates with ticks -1 and 0 before the stopwatch starts, leaving Tick at 1.
            while (Tick < 1)
            {
                Update();   // Update 2 times at start
            }

            Timer.Start();
            Events.RaiseEmptyEvent(OnStartTicks);
            // Runs tick 1 right after the stopwatch starts, leaving Tick at 2.
            Update();
        }

        // Выполнение одного тика
        private void DoTick()
        {
            int updatecount = 0;
            float currenttime = (float)Timer.Elapsed.TotalMilliseconds;

            // Compares against one snapshot of the time. For example, at 70 ms with Tick 2: 70 >
            // 33.3 updates (Tick 3), 70 > 66.7 updates (Tick 4), and 70 > 100 stops.
            while (currenttime > TickStartTime && updatecount < MaxFrameSkip)
            {
                Update();                       // Обновить
                updatecount++;
            }

            // Continuing the example: TickEndTime is 4 × 33.33 = 133.3, so the loop sleeps about
            // 63 ms, with the fraction truncated.
            if (TickEndTime > Timer.Elapsed.TotalMilliseconds)
                Thread.Sleep((int)(TickEndTime - Timer.Elapsed.TotalMilliseconds));      // Если необходимо подождать, то ждем
        }

        // Вызов события обновления
        private void Update()
        {
            Profiler.StartMeasure("updatetime");
            Events.RaiseIntEvent(OnUpdate, Tick);
            Profiler.EndMeasure("updatetime");

            Tick++;
        }

        // Время в милисекундах для старта начала тика
        private float TickStartTime { get { return (Tick - 1) * MillisecondsPerTick; } }

        // Время в милисекундах для старта конца тика
        private float TickEndTime { get { return (Tick) * MillisecondsPerTick; } }

        /// <summary>
        /// Остановить
        /// </summary>
        public void Stop()
        {
            // Only sets the flag; the current pass finishes, then OnStop is raised.
            IsExiting = true;
        }
    }
}

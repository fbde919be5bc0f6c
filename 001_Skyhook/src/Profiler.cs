/*
 * Keeps named metrics as rolling averages over the most recent samples. StartMeasure stores a
 * start time from a shared stopwatch, and EndMeasure turns the elapsed interval into a sample.
 * UpdateMetric adds a given value as a sample directly. Each id has a sample buffer, a running
 * average and a sample count. StartMeasure also keeps a start time per id. ResetMeasure removes
 * all four entries.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using Skyhook.Collections;

namespace Skyhook
{
    /// <summary>
    /// Профайлер
    /// The game loop and the display threads measure at the same time, so every public method
    /// holds the class lock.
    /// </summary>
    public static class Profiler
    {
        /// <summary>
        /// Sets both the ring buffer capacity and the number of samples in the average.
        /// </summary>
        private const int AverageCounts = 60;

        private static Dictionary<string, int> Counts = new Dictionary<string, int>();

        private static Dictionary<string, RingBuffer<float>> Metrics = new Dictionary<string, RingBuffer<float>>();

        private static Dictionary<string, float> Measures = new Dictionary<string, float>();

        private static Dictionary<string, float> Average = new Dictionary<string, float>();

        private static Stopwatch Timer;

        /// <summary>
        /// Started once in the static constructor, so every time value counts milliseconds from the
        /// class's first use.
        /// </summary>
        static Profiler() { Timer = new Stopwatch(); Timer.Start(); }

        /// <summary>
        /// Сбросить замер
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void ResetMeasure(string id) { Counts.Remove(id); Metrics.Remove(id); Average.Remove(id); Measures.Remove(id); }

        /// <summary>
        /// Начать замер
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void StartMeasure(string id)
        {
            float current = (float)Timer.Elapsed.TotalMilliseconds;

            // The first StartMeasure for an id creates all four entries; later calls only replace
            // the start time.
            if (!Measures.ContainsKey(id))
            { Measures.Add(id, current); Metrics.Add(id, new RingBuffer<float>(AverageCounts)); Average.Add(id, 0); Counts.Add(id, 0); }
            else
                Measures[id] = current;
        }

        /// <summary>
        /// Закончить замер
        /// </summary>
        /// <param name="id">Идентификатор</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void EndMeasure(string id)
        {
            float current = (float)Timer.Elapsed.TotalMilliseconds;
            // Requires an earlier StartMeasure for this id, otherwise the dictionary lookup throws
            // KeyNotFoundException.
            current -= Measures[id];

            // Until 60 samples exist, this is a cumulative mean: an average of 10 over 3 samples
            // plus a new 14 gives (10 × 3 + 14) / 4 = 11.
            if (Counts[id] < AverageCounts)
            {
                Metrics[id].Add(current);

                float temp = Average[id];
                temp *= Counts[id];
                temp += current;

                Counts[id]++;
                temp /= Counts[id];

                Average[id] = temp;
            }
            else
            {
                // Once full, the value returned by Take is swapped out, keeping 60 samples:
                // average 12, old 6, new 18 gives (12 × 60 − 6 + 18) / 60 = 12.2.
                float old = Metrics[id].Take();

                Metrics[id].Add(current);

                float temp = Average[id];
                temp *= AverageCounts;
                temp -= old;
                temp += current;
                temp /= AverageCounts;

                Average[id] = temp;
            }
        }

        /// <summary>
        /// Обновить значение метрики.Может вызываться для новых идентификаторов и по своему усмотрению
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void UpdateMetric(string id, float value)
        {
            // A new id starts with a count of 1 and an average equal to its first value.
            if (!Metrics.ContainsKey(id))
            {
                Metrics.Add(id, new RingBuffer<float>(AverageCounts));
                Metrics[id].Add(value);
                Average.Add(id, value);
                Counts.Add(id, 1);
            }
            else
            {
                // Если буффер еще не заполнен
                if (Counts[id] < AverageCounts)
                {
                    Metrics[id].Add(value);

                    float temp = Average[id];
                    temp *= Counts[id];
                    temp += value;

                    Counts[id]++;
                    temp /= Counts[id];

                    Average[id] = temp;
                }
                else
                {
                    // Uses the same fixed-window replacement arithmetic as EndMeasure.
                    float old = Metrics[id].Take();
                    Metrics[id].Add(value);

                    float temp = Average[id];
                    temp *= AverageCounts;
                    temp -= old;
                    temp += value;
                    temp /= AverageCounts;

                    Average[id] = temp;
                }
            }
        }

        /// <summary>
        /// Получить среднее значение
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static float GetLastAverage(string id)
        {
            // An unknown id yields 0, which looks the same as a real zero average.
            if (Average.ContainsKey(id))
                return Average[id];

            return 0;
        }

        /// <summary>
        /// Получить последнее значение метрики
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static float GetLast(string id)
        {
            // Returns the buffer's Last value; an id that has never been measured yields 0.
            if (Metrics.ContainsKey(id))
                return Metrics[id].Last();

            return 0;
        }
    }
}

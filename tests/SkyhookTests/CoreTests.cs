/*
 * Tests for the settings file reader, the game loop and the static profiler. Settings are read
 * from an INI file in a new temp folder, with defaults for missing keys or a missing file, and
 * ApplyParams writes them back. The loop test records every event in order and stops the loop from
 * inside the update handler. The profiler test relies on each named metric keeping a rolling
 * window of sixty samples.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace Skyhook.Tests
{
    public class CoreTests
    {
        [Fact]
        public void SettingsFromIniKeepDefaultsForMissingKeys()
        {
            string folder = TestFolder.Create();
            string file = Path.Combine(folder, "game.ini");
            // Only size, full screen and name are given, so every other key must come from the
            // defaults.
            File.WriteAllText(file, "[Display]\nWidth=640\nHeight=480\nFullScreen=false\n[Core]\nName=Test\n");

            var settings = new ApplicationParams(file);
            // A path that does not exist yields all defaults, and reading it must not create the
            // file.
            var defaults = new ApplicationParams(Path.Combine(folder, "missing.ini"));

            Assert.Equal(new System.Drawing.Size(640, 480), settings.WindowSize);
            Assert.False(settings.FullScreen);
            Assert.Equal("Test", settings.Name);
            Assert.Equal("software", settings.Platform);
            Assert.Equal(30, settings.UpdatesPerSecond);
            Assert.True(defaults.FullScreen);
            Assert.Equal("Skyhook", defaults.Name);
            Assert.Equal("DirectDraw", defaults.Driver);
            Assert.Equal(60, defaults.FramesPerSecond);
            Assert.False(File.Exists(Path.Combine(folder, "missing.ini")));
        }

        [Fact]
        public void ApplyParamsWritesEveryKey()
        {
            string file = Path.Combine(TestFolder.Create(), "game.ini");
            // A partial file: after ApplyParams every key, given or defaulted, is written out and
            // reads back the same.
            File.WriteAllText(file, "[Display]\nWidth=800\n[Core]\nDataFolder=./Assets/\n");

            var settings = new ApplicationParams(file);
            settings.ApplyParams();
            var reread = new ApplicationParams(file);

            string text = File.ReadAllText(file);
            foreach (var key in new[] { "Width", "Height", "FullScreen", "FramesPerSecond", "Platform", "Driver", "UpdatesPerSecond", "Name", "DataFolder", "MapsFolder", "LogName" })
                Assert.Contains(key + "=", text);
            Assert.Equal(settings.WindowSize, reread.WindowSize);
            Assert.Equal(800, reread.WindowSize.Width);
            Assert.Equal("./Assets/", reread.DataFolder);
            Assert.Equal(settings.FullScreen, reread.FullScreen);
            Assert.Equal(settings.UpdatesPerSecond, reread.UpdatesPerSecond);
            Assert.Equal(settings.LogName, reread.LogName);
        }

        [Fact]
        public void GameLoopRunsTicksInOrderUntilStopped()
        {
            var loop = new GameLoop(20);
            var events = new List<string>();
            loop.OnStart += () => events.Add("start");
            loop.OnStartTicks += () => events.Add("startticks");
            // Stop is called inside the handler for tick 3, so Start must return once that pass
            // ends.
            loop.OnUpdate += tick =>
            {
                events.Add(tick.ToString());
                if (tick == 3)
                    loop.Stop();
            };
            loop.OnEndTick += () => events.Add("end");
            loop.OnStop += () => events.Add("stop");

            loop.Start();

            // Ticks -1 and 0 run before OnStartTicks, which fires once, ahead of tick 1.
            Assert.Equal(new[] { "start", "-1", "0", "startticks", "1" }, events.GetRange(0, 5));
            Assert.Equal(new[] { "end", "stop" }, events.GetRange(events.Count - 2, 2));
            Assert.Single(events.FindAll(e => e == "startticks"));
            // Ticks follow one another; catch-up may finish the pass Stop came in, but runs at
            // most five updates in a pass.
            var ticks = events.FindAll(e => int.TryParse(e, out _)).ConvertAll(int.Parse);
            // Each recorded tick is one more than the one before, starting at -1.
            for (int i = 0; i < ticks.Count; i++)
                Assert.Equal(i - 1, ticks[i]);
            Assert.InRange(ticks[ticks.Count - 1], 3, 8);
        }

        [Fact]
        public void ProfilerAveragesMeasuresAndRollsOverSixtySamples()
        {
            // One measure around a 30 ms sleep. With a single sample its average and last value
            // agree, and the wide upper bound allows for a slow scheduler.
            Profiler.StartMeasure("test.measure");
            Thread.Sleep(30);
            Profiler.EndMeasure("test.measure");
            Assert.InRange(Profiler.GetLastAverage("test.measure"), 25f, 1000f);
            Assert.Equal(Profiler.GetLastAverage("test.measure"), Profiler.GetLast("test.measure"));

            for (int i = 1; i <= 60; i++)
                Profiler.UpdateMetric("test.metric", i);
            Assert.Equal(30.5f, Profiler.GetLastAverage("test.metric"), 3);
            // The 61st sample pushes out the oldest one (1): (30.5 * 60 - 1 + 61) / 60.
            Profiler.UpdateMetric("test.metric", 61);
            Assert.Equal(31.5f, Profiler.GetLastAverage("test.metric"), 3);
            // The next sample pushes out 2: (31.5 * 60 - 2 + 62) / 60 = 32.5, while GetLast gives
            // the newest value.
            Profiler.UpdateMetric("test.metric", 62);
            Assert.Equal(32.5f, Profiler.GetLastAverage("test.metric"), 3);
            Assert.Equal(62f, Profiler.GetLast("test.metric"));

            // A measure that was started but never ended reads as 0, and so does a name that was
            // never used.
            Profiler.StartMeasure("test.open");
            Assert.Equal(0f, Profiler.GetLast("test.open"));
            Assert.Equal(0f, Profiler.GetLastAverage("test.unknown"));
            Assert.Equal(0f, Profiler.GetLast("test.unknown"));
        }
    }
}

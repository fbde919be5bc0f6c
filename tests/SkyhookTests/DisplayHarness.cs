using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using Skyhook.Graphics;
using Skyhook.Graphics.Drivers;
using Skyhook.Resources;

namespace Skyhook.Tests
{
    /// <summary>
    /// A software device on the stand-in renderer, a resources system over a temp folder and,
    /// when a description is given, a display; frames are read back from the file the renderer
    /// writes to SKYHOOK_SCREEN.
    /// </summary>
    class DisplayHarness : IDisposable
    {
        public const uint Black = 0xFF000000, Red = 0xFFFF0000, Green = 0xFF00FF00, Blue = 0xFF0000FF, White = 0xFFFFFFFF;

        public string Folder { get; private set; }
        public IDevice Device { get; private set; }
        public ResourcesSystem Resources { get; private set; }
        public Display Display { get; private set; }
        private string ScreenFile;

        public DisplayHarness(Action<string> writefiles, DisplayDescription description = null, int width = 64, int height = 64)
        {
            Folder = TestFolder.Create();
            writefiles?.Invoke(Folder);
            ScreenFile = Path.Combine(Folder, "screen.ppm");
            Environment.SetEnvironmentVariable("SKYHOOK_SCREEN", ScreenFile);

            Device = new Skyhook.Graphics.Software.DeviceCreator().CreateDevice("DirectDraw", IntPtr.Zero, new Size(width, height), false);
            Resources = new ResourcesSystem(Folder);
            Device.RegisterResources(Resources);
            if (description != null)
                Display = new Display(Device, description);
        }

        /// <summary>
        /// Background, world and overlay layer (0, 1, 2) over a world larger than the screen.
        /// </summary>
        public static DisplayDescription ThreeLayers()
        {
            return new DisplayDescription { BackgroundLayers = 1, WorldLayers = 1, OverlayLayers = 1, BackColor = Black, WorldSize = new Size(512, 256) };
        }

        public T Load<T>(string name) where T : ResourceBase
        {
            return Resources.Factory.LoadResource<T>(name);
        }

        /// <summary>
        /// Polls presented frames until one satisfies the condition, for at most five seconds;
        /// returns that frame, or null when none did.
        /// </summary>
        public Frame WaitFrame(Func<Frame, bool> condition)
        {
            return WaitFrame(ScreenFile, condition);
        }

        public static Frame WaitFrame(string screen, Func<Frame, bool> condition)
        {
            var timer = Stopwatch.StartNew();
            while (timer.ElapsedMilliseconds < 5000)
            {
                var frame = Frame.Read(screen);
                if (frame != null && condition(frame))
                    return frame;
                Thread.Sleep(10);
            }
            return null;
        }

        public void DeleteScreen()
        {
            File.Delete(ScreenFile);
        }

        public bool ScreenExists { get { return File.Exists(ScreenFile); } }

        public void Dispose()
        {
            Display?.Delete();
            Device.Release();
            Resources.Dispose();
        }
    }
}

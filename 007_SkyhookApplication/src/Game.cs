using System;
using System.Windows.Forms;
using Skyhook.Graphics;
using Skyhook.Graphics.Drivers;
using Skyhook.Input;
using Skyhook.Resources;

namespace Skyhook.Application
{
    /// <summary>
    /// Start of a game: reads the settings file, opens the window, creates the device of the
    /// configured platform on it, the resources, the display and the game loop. Run drives the
    /// loop until the window is closed, then releases everything.
    /// </summary>
    public class Game
    {
        public ApplicationParams Params { get; private set; }
        public Form Window { get; private set; }
        public IDevice Device { get; private set; }
        public ResourcesSystem Resources { get; private set; }
        public Display Display { get; private set; }
        public GameLoop Loop { get; private set; }

        /// <summary>
        /// Updated on every tick of the loop; set by the game before Run.
        /// </summary>
        public Logic Logic { get; set; }

        private DestroyMessageFilter DestroyFilter;

        /// <summary>
        /// The description gives the layers; its FPS and UPS are taken from the settings.
        /// </summary>
        public Game(string settingsfile, DisplayDescription description)
        {
            Params = new ApplicationParams(settingsfile);
            IDeviceCreator creator = GetDeviceCreator(Params.Platform);

            Window = new Form();
            Window.Text = Params.Name;
            Window.ClientSize = Params.WindowSize;
            if (Params.FullScreen)
            {
                Window.FormBorderStyle = FormBorderStyle.None;
                Window.WindowState = FormWindowState.Maximized;
            }
            Window.Show();
            InputEvents.Window = Window;

            Device = creator.CreateDevice(Params.Driver, Window.Handle, Params.WindowSize, Params.FullScreen);

            Resources = new ResourcesSystem(Params.DataFolder);
            Device.RegisterResources(Resources);

            description.FPS = Params.FramesPerSecond;
            description.UPS = Params.UpdatesPerSecond;
            Display = new Display(Device, description);

            Loop = new GameLoop(Params.UpdatesPerSecond);
            Loop.OnUpdate += Update;

            // Closing or destroying the window ends the loop. A close only ends it: the window is
            // disposed once the display has stopped, since frame handlers may still read it.
            DestroyFilter = new DestroyMessageFilter(Window);
            DestroyFilter.OnDestroyMessage += Loop.Stop;
            System.Windows.Forms.Application.AddMessageFilter(DestroyFilter);
            Window.FormClosing += (sender, e) => e.Cancel = true;
        }

        private static IDeviceCreator GetDeviceCreator(string platform)
        {
            if (platform == "software")
                return new Skyhook.Graphics.Software.DeviceCreator();
            throw new Exception("Unknown platform " + platform);
        }

        private void Update(int tick)
        {
            System.Windows.Forms.Application.DoEvents();
            if (Logic != null)
                Logic.Update(tick);
        }

        /// <summary>
        /// Runs the loop until the window closes, then releases the display, device and resources.
        /// </summary>
        public void Run()
        {
            Display.StartDraw(Loop);
            Loop.Start();

            System.Windows.Forms.Application.RemoveMessageFilter(DestroyFilter);
            Display.Delete();
            InputEvents.Window = null;
            Device.Release();
            Resources.Dispose();
            Window.Dispose();
        }
    }
}

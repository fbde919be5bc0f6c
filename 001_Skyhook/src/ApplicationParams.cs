/*
 * Holds the application settings, starting from built-in defaults and then overriding them from an
 * INI file when one exists at the given path. Each key read from the file is given the current
 * default as its fallback value. ApplyParams writes every setting back to that same file under its
 * Display or Core section.
 */
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Skyhook.Ini;

namespace Skyhook
{
    public class ApplicationParams
    {
        private string Filename;

        public Size WindowSize { get; private set; }

        public bool FullScreen { get; private set; }            // Полноэкранный режим

        public string Platform { get; private set; }              // Рендерер, который будет использоваться

        public string Driver { get; private set; }                  // Драйвер рендерер, (по умолчанию нужно DirectDraw)

        public int UpdatesPerSecond { get; private set; }

        public int FramesPerSecond { get; private set; }

        public string Name { get; private set; }

        public string DataFolder { get; private set; }

        public string MapsFolder { get; private set; }

        public string LogName { get; private set; }

        public ApplicationParams(string filename)
        {
            SetDefaultParams();
            // Must follow SetDefaultParams, which sets Filename to "default.ini"; in the other
            // order the caller's path would be overwritten.
            Filename = filename;
            LoadParamsFromFile();
        }

        private void SetDefaultParams()
        {
            Filename = "default.ini";

            // The default window matches the primary monitor's resolution, in line with the
            // full-screen default below.
            int width = SystemInformation.PrimaryMonitorSize.Width;
            int height = SystemInformation.PrimaryMonitorSize.Height;

            WindowSize = new Size(width, height);
            FullScreen = true;
            Platform = "software";
            Driver = "DirectDraw";
            Name = "Skyhook";
            UpdatesPerSecond = 30;
            FramesPerSecond = 60;
            DataFolder = @"./Data/";
            MapsFolder = @"./Data/Maps/";
            LogName = "log.txt";
        }

        /// <summary>
        /// The setters are private, so this saves the values that were loaded or defaulted at
        /// construction.
        /// </summary>
        public void ApplyParams()
        {
            SaveParamsToFile();
        }

        private void LoadParamsFromFile()
        {
            // With no file, every default stays in place and no file is created until ApplyParams
            // runs.
            if(File.Exists(Filename))
            {
                IniFile iniFile = new IniFile(Filename);

                int tempwidth = iniFile.GetValue<int>("Display", "Width", WindowSize.Width);
                int tempheight = iniFile.GetValue<int>("Display", "Height", WindowSize.Height);

                // Size is a struct, so WindowSize is rebuilt from the two values read separately.
                WindowSize = new Size(tempwidth, tempheight);

                FullScreen = iniFile.GetValue<bool>("Display", "FullScreen", FullScreen);
                FramesPerSecond = iniFile.GetValue<int>("Display", "FramesPerSecond", FramesPerSecond);

                Platform = iniFile.GetValue<string>("Core", "Platform", Platform);
                Driver = iniFile.GetValue<string>("Core", "Driver", Driver);

                UpdatesPerSecond = iniFile.GetValue<int>("Core", "UpdatesPerSecond", UpdatesPerSecond);

                Name = iniFile.GetValue<string>("Core", "Name", Name);
                DataFolder = iniFile.GetValue<string>("Core", "DataFolder", DataFolder);
                MapsFolder = iniFile.GetValue<string>("Core", "MapsFolder", MapsFolder);
                LogName = iniFile.GetValue<string>("Core", "LogName", LogName);
            }
        }

        private void SaveParamsToFile()
        {
            // Opens the same file that was read at construction, so a save overwrites those keys
            // in place.
            IniFile iniFile = new IniFile(Filename);

            iniFile.SetOrAddValue<int>("Display", "Width", WindowSize.Width, true);
            iniFile.SetOrAddValue<int>("Display", "Height", WindowSize.Height, true);
            iniFile.SetOrAddValue<bool>("Display", "FullScreen", FullScreen, true);
            iniFile.SetOrAddValue<int>("Display", "FramesPerSecond", FramesPerSecond, true);

            iniFile.SetOrAddValue<string>("Core", "Platform", Platform, true);
            iniFile.SetOrAddValue<string>("Core", "Driver", Driver, true);
            iniFile.SetOrAddValue<int>("Core", "UpdatesPerSecond", UpdatesPerSecond, true);
            iniFile.SetOrAddValue<string>("Core", "Name", Name, true);
            iniFile.SetOrAddValue<string>("Core", "DataFolder", DataFolder, true);
            iniFile.SetOrAddValue<string>("Core", "MapsFolder", MapsFolder, true);
            iniFile.SetOrAddValue<string>("Core", "LogName", LogName, true);

            iniFile.Save();
        }

    }
}

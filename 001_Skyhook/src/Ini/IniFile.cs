using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Skyhook.Ini
{
    /// <summary>
    /// INI file of [Section] headers and key=value lines; names are case-insensitive and lines
    /// starting with ';' or '#' are comments. A missing file reads as empty and is created by Save.
    /// </summary>
    public class IniFile
    {
        private string Filename;
        private Dictionary<string, Dictionary<string, string>> Sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public IniFile(string filename)
        {
            Filename = filename;
            if (!File.Exists(filename))
                return;

            Dictionary<string, string> section = null;
            foreach (string rawline in File.ReadAllLines(filename))
            {
                string line = rawline.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '#')
                    continue;
                if (line[0] == '[' && line.EndsWith("]"))
                {
                    section = GetSection(line.Substring(1, line.Length - 2).Trim());
                    continue;
                }
                int equals = line.IndexOf('=');
                if (section != null && equals > 0)
                    section[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
        }

        private Dictionary<string, string> GetSection(string name)
        {
            Dictionary<string, string> section;
            if (!Sections.TryGetValue(name, out section))
            {
                section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                Sections.Add(name, section);
            }
            return section;
        }

        /// <summary>
        /// A missing key, or a value that does not convert to T, gives defaultvalue.
        /// </summary>
        public T GetValue<T>(string section, string key, T defaultvalue)
        {
            Dictionary<string, string> values;
            string value;
            if (!Sections.TryGetValue(section, out values) || !values.TryGetValue(key, out value))
                return defaultvalue;
            try
            {
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultvalue;
            }
        }

        /// <summary>
        /// Sets an existing key; a missing key is added only when add is true.
        /// </summary>
        public void SetOrAddValue<T>(string section, string key, T value, bool add)
        {
            Dictionary<string, string> values = GetSection(section);
            if (add || values.ContainsKey(key))
                values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public void Save()
        {
            using (StreamWriter writer = new StreamWriter(Filename))
                foreach (KeyValuePair<string, Dictionary<string, string>> section in Sections)
                {
                    writer.WriteLine("[" + section.Key + "]");
                    foreach (KeyValuePair<string, string> value in section.Value)
                        writer.WriteLine(value.Key + "=" + value.Value);
                    writer.WriteLine();
                }
        }
    }
}

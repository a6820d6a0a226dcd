/*
 * Reads key values from one section of an INI file in managed code. Section and key names match
 * regardless of case, values are trimmed, and a missing file, section or key gives an empty
 * string, as the Windows profile API does.
 */
using System;
using System.IO;

namespace AxInterface.Data
{
    public class IniFile
    {
        private readonly string _path;

        public IniFile(string path)
        {
            _path = path;
        }

        public string Read(string key, string section)
        {
            if (!File.Exists(_path))
                return string.Empty;

            bool inSection = false;
            foreach (string raw in File.ReadAllLines(_path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }

                int eq = line.IndexOf('=');
                if (inSection && eq > 0 && !line.StartsWith(";")
                    && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(eq + 1).Trim();
                }
            }
            return string.Empty;
        }
    }
}

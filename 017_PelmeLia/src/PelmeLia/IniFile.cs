/*
 * Reads and writes key values in the INI file whose path is held in the public path field, in
 * managed code with the rules of the Windows private profile API (the kernel32 functions are
 * missing under Mono): section and key names match without regard to case, the first match wins,
 * spaces around a value and one pair of surrounding quotes are dropped, and lines starting with
 * ';' are comments. Each call goes to the file by path, and nothing is cached. A path without a
 * directory is taken from the working directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PelmeLia
{
    
    public class IniFile
    {
        public string path;

        /// <summary>
        /// Writes Value under Key in Section, replacing the first such key, adding the key at the
        /// end of the section, or adding the section at the end of the file (created if missing).
        /// A null Value removes the key.
        /// </summary>
        private static long WritePrivateProfileString(string section, string key, string val, string filePath)
        {
            List<string> lines = File.Exists(filePath) ? new List<string>(File.ReadAllLines(filePath, Encoding.Default)) : new List<string>();
            int start = -1, end = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                string name = SectionName(lines[i]);
                if (name == null) continue;
                if (start >= 0) { end = i; break; }
                if (string.Equals(name, section, StringComparison.OrdinalIgnoreCase)) start = i;
            }
            if (start < 0)
            {
                if (val == null) return 1;
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
                end = lines.Count;
            }
            int found = -1;
            for (int i = start + 1; i < end && found < 0; i++)
                if (string.Equals(KeyName(lines[i]), key, StringComparison.OrdinalIgnoreCase)) found = i;
            if (found >= 0 && val == null) lines.RemoveAt(found);
            else if (found >= 0) lines[found] = key + "=" + val;
            else if (val != null)
            {
                // New keys go after the section's last non-blank line.
                int at = end;
                while (at > start + 1 && lines[at - 1].Trim().Length == 0) at--;
                lines.Insert(at, key + "=" + val);
            }
            File.WriteAllLines(filePath, lines.ToArray(), Encoding.Default);
            return 1;
        }

        /// <summary>
        /// Copies the value of Key in Section (or def when the file, section or key is missing)
        /// into retVal, cut to size - 1 characters, and returns its length.
        /// </summary>
        private static int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath)
        {
            string value = def;
            if (File.Exists(filePath))
            {
                bool inSection = false;
                foreach (string line in File.ReadAllLines(filePath, Encoding.Default))
                {
                    string name = SectionName(line);
                    if (name != null)
                    {
                        if (inSection) break;
                        inSection = string.Equals(name, section, StringComparison.OrdinalIgnoreCase);
                    }
                    else if (inSection && string.Equals(KeyName(line), key, StringComparison.OrdinalIgnoreCase))
                    {
                        value = line.Substring(line.IndexOf('=') + 1).Trim();
                        if (value.Length > 1 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                            value = value.Substring(1, value.Length - 2);
                        break;
                    }
                }
            }
            if (value.Length > size - 1) value = value.Substring(0, size - 1);
            retVal.Length = 0;
            retVal.Append(value);
            return value.Length;
        }

        /// <summary>The name of a [section] line, otherwise null.</summary>
        private static string SectionName(string line)
        {
            string t = line.Trim();
            if (!t.StartsWith("[")) return null;
            int close = t.IndexOf(']');
            return (close > 0 ? t.Substring(1, close - 1) : t.Substring(1)).Trim();
        }

        /// <summary>The key of a key=value line, otherwise null (comments and other lines).</summary>
        private static string KeyName(string line)
        {
            string t = line.Trim();
            int eq = t.IndexOf('=');
            if (t.StartsWith(";") || eq < 0) return null;
            return t.Substring(0, eq).Trim();
        }

        /// <summary>
        /// INIFile Constructor.
        /// </summary>
        /// <param name="INIPath"></param>
        public IniFile(string INIPath)
        {
            path = INIPath;
        }
        /// <summary>
        /// Write Data to the INI File
        /// </summary>
        /// <param name="Section"></param>
        /// Section name
        /// <param name="Key"></param>
        /// Key Name
        /// <param name="Value"></param>
        /// Value Name

        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }
        /// <summary>
        /// Read Data Value From the Ini File
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public string IniReadValue(string Section, string Key)
        {
            // Values are read into a 255-character buffer, so longer values come back cut short; a
            // missing section or key yields the empty default.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();

        }
    }

}

/*
 * Keeps key=value lines under [section] headers in the text file at path, with no cache: each call
 * loads the whole file, and each write saves it back whole. Both public methods match headers
 * through FindSection and keys through IsKey, so they agree on which lines count. A key belongs to
 * the first header of its name and is sought only up to the next line starting with '['.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Ini
{
    /// <summary>
    /// Reads and writes the settings file FMEAEx6.ini: [section] lines, key=value lines. Sections and
    /// keys are found without regard to case, and a missing key reads as an empty string.
    /// </summary>
    public class IniFile
    {
        public string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int section = FindSection(lines, Section);
            if (section < 0)
            {
                lines.Add("[" + Section + "]");
                lines.Add(Key + "=" + Value);
            }
            else
            {
                int end = section + 1;
                while (end < lines.Count && !lines[end].TrimStart().StartsWith("["))
                {
                    if (IsKey(lines[end], Key))
                    {
                        lines[end] = Key + "=" + Value;
                        File.WriteAllLines(path, lines.ToArray());
                        return;
                    }
                    end++;
                }
                // The key is not in the section, and end now stops at the next header or at
                // lines.Count, so the key lands last in its section; e.g. [A], x=1, [B] plus y=2
                // gives [A], x=1, y=2, [B].
                lines.Insert(end, Key + "=" + Value);
            }
            File.WriteAllLines(path, lines.ToArray());
        }

        public string IniReadValue(string Section, string Key)
        {
            if (!File.Exists(path))
                return "";
            List<string> lines = new List<string>(File.ReadAllLines(path));
            int section = FindSection(lines, Section);
            // The section >= 0 test keeps a missing section, at index -1, from scanning from the
            // file's first line.
            for (int i = section + 1; section >= 0 && i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
            {
                // The value is everything after the first '=', trimmed: a = b=c reads as b=c.
                if (IsKey(lines[i], Key))
                    return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
            }
            return "";
        }

        private static int FindSection(List<string> lines, string Section)
        {
            return lines.FindIndex(l => string.Equals(l.Trim(), "[" + Section + "]", StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsKey(string line, string Key)
        {
            int eq = line.IndexOf('=');
            // eq > 0 rejects lines with no '=' and lines that start with one.
            return eq > 0 && string.Equals(line.Substring(0, eq).Trim(), Key, StringComparison.OrdinalIgnoreCase);
        }
    }
}

/*
 * Reads and rewrites INI files by scanning their lines in managed code. A trimmed line is a
 * section header when it starts with [ and ends with ], and a key line when it holds an = inside
 * the current section. Lines before the first header belong to no section.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace InstallUtil
{
    /// <summary>
    /// Reads and writes values of an INI file (the private profile strings of kernel32): lines
    /// "[Section]" and "Key=Value". Section and key names are not case-sensitive.
    /// </summary>
    static class Kernel32Wrapper
    {
        /// <summary>
        /// A missing file, section or key gives defaultValue. The first match wins, and the key is
        /// the text before the first =, so "Key = a=b " yields "a=b".
        /// </summary>
        public static string ReadIniValue(string section, string key, string fileName, string defaultValue)
        {
            if (!File.Exists(fileName))
                return defaultValue;
            string current = null;
            foreach (string line in File.ReadAllLines(fileName))
            {
                string text = line.Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                    current = text.Substring(1, text.Length - 2);
                else if (Same(current, section) && text.Contains("=") && Same(text.Substring(0, text.IndexOf('=')).Trim(), key))
                    return text.Substring(text.IndexOf('=') + 1).Trim();
            }
            return defaultValue;
        }

        /// <summary>Sets the value, adding the key and the section when they are missing, and the file.</summary>
        public static void WriteIniStringValue(string section, string key, string value, string fileName)
        {
            List<string> lines = File.Exists(fileName) ? new List<string>(File.ReadAllLines(fileName)) : new List<string>();
            string current = null;
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                    current = text.Substring(1, text.Length - 2);
                else if (Same(current, section) && text.Contains("=") && Same(text.Substring(0, text.IndexOf('=')).Trim(), key))
                {
                    // The rewritten line loses its original indentation and the spacing around =.
                    lines[i] = key + "=" + value;
                    File.WriteAllLines(fileName, lines);
                    return;
                }
                // sectionEnd marks the line after the section's last non-empty line, so a new key
                // goes before the blank lines. For [A], x=1, blank, [B], the key is inserted at
                // index 2.
                if (Same(current, section) && text.Length > 0)
                    sectionEnd = i + 1;
            }
            if (sectionEnd < 0)
            {
                lines.Add("[" + section + "]");
                sectionEnd = lines.Count;
            }
            lines.Insert(sectionEnd, key + "=" + value);
            // GetFullPath gives a directory even for a bare file name, and CreateDirectory does
            // nothing when the directory already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            File.WriteAllLines(fileName, lines);
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}

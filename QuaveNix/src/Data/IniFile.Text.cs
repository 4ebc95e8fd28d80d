// Stands in for the Windows profile-string functions of kernel32 (GetPrivateProfileString,
// WritePrivateProfileString) where the program runs without them (Mono on Linux): the same
// "[Section]" / "Key=Value" text file, names matched without regard to case.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuaveNix.Data
{
    public partial class IniFile
    {
        /// <summary>
        /// True only when the runtime reports Windows NT, so Mono on Linux gets false.
        /// </summary>
        static readonly bool hasProfileApi = Environment.OSVersion.Platform == PlatformID.Win32NT;

        static string ReadText(string filename, string section, string key)
        {
            // Name of the section being read; null until the first header, so keys above any
            // header never match a named section.
            string current = null;
            foreach (var line in File.Exists(filename) ? File.ReadAllLines(filename) : new string[0])
            {
                var text = line.Trim();
                // A header is any trimmed line inside brackets; its text is compared without
                // trimming, so "[ Main ]" names " Main ".
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    current = text.Substring(1, text.Length - 2);
                }
                else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && text.Contains("=")
                    && string.Equals(text.Substring(0, text.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    // The first match wins and only the first '=' splits, so "Path = a=b" gives
                    // "a=b".
                    return text.Substring(text.IndexOf('=') + 1).Trim();
                }
            }
            // A missing file, section or key all read as an empty string.
            return "";
        }

        /// <summary>
        /// A null value removes the key; a null key removes the section.
        /// </summary>
        static void WriteText(string filename, string section, string key, string value)
        {
            var lines = File.Exists(filename) ? File.ReadAllLines(filename).ToList() : new List<string>();
            int sectionStart = lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
            if (sectionStart < 0)
            {
                // Nothing to remove, so the file is left untouched.
                if (key == null || value == null) return;
                lines.Add("[" + section + "]");
                sectionStart = lines.Count - 1;
            }
            // The section runs to the next line starting with '[' or to the end of the file.
            int sectionEnd = lines.FindIndex(sectionStart + 1, l => l.Trim().StartsWith("["));
            if (sectionEnd < 0) sectionEnd = lines.Count;

            if (key == null)
            {
                lines.RemoveRange(sectionStart, sectionEnd - sectionStart);
            }
            else
            {
                // Only the section body is searched: with the header at index 2 and the next
                // header at 5, indexes 3 and 4 are searched.
                int keyLine = lines.FindIndex(sectionStart + 1, sectionEnd - sectionStart - 1,
                    l => l.Contains("=") && string.Equals(l.Substring(0, l.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase));
                // A rewritten line loses its spacing and takes the caller's key casing; a new key
                // goes just before the next header.
                if (keyLine >= 0 && value == null) lines.RemoveAt(keyLine);
                else if (keyLine >= 0) lines[keyLine] = key + "=" + value;
                else if (value != null) lines.Insert(sectionEnd, key + "=" + value);
            }
            File.WriteAllLines(filename, lines);
        }
    }
}

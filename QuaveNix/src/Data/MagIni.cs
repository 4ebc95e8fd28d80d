/*
 * Per-user settings stored in Mag.ini under the roaming application data folder, in a QuaveNix
 * subfolder named for Utilities.CurrentYear, so each year has its own file. Typed accessors turn
 * the stored strings into numbers and flags and back. Missing or bad values get defaults in some
 * accessors and throw in others, as noted on each. Only ShowTinMatchWarnings keeps a cached value.
 */
using QuaveNix.Data;
using System;
using System.IO;

namespace QuaveNix.Data
{
    public class MagIni : IniFile
    {
        public static string Filename { get; private set; }
        static MagIni()
        {
            string applicationDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), $"QuaveNix\\{Utilities.CurrentYear}");
            if (!Directory.Exists(applicationDataPath)) Directory.CreateDirectory(applicationDataPath);
            Filename = Path.Combine(applicationDataPath, "Mag.ini");
        }
        /// <summary>
        /// The section defaults to GlobalSettings, so callers can pass just a key.
        /// </summary>
        public static string Read(string Key, string Section = Sections.GlobalSettings )
        {
            return Read(Filename, Key, Section);
        }
        public static void Write(string Key, string Value, string Section = Sections.GlobalSettings )
        {
            Write(Filename, Key, Value, Section);
        }
        public static int? ActivePayer
        {
            get
            {
                int value;
                // A missing or non-numeric value gives null.
                if (int.TryParse(Read(Filename, "ActivePayer", Sections.GlobalSettings), out value))
                {
                    return value;
                }
                return null;
            }
            // Writing null passes a null value, which removes the key.
            set => Write(Filename, "ActivePayer", value?.ToString(), Sections.GlobalSettings);
        }
        public static double? TextSize
        {
            get
            {
                double value;
                if (double.TryParse(Read(Filename, "TextSize", Sections.GlobalSettings), out value))
                {
                    return value;
                }
                // A missing or unparsable value gives 12.
                return 12;
            }
            set => Write(Filename, "TextSize", value?.ToString(), Sections.GlobalSettings);
        }

        public static double? ReadDouble(string key, string section = Sections.GlobalSettings)
        {
            // Double.Parse throws FormatException on an empty or missing value, so a key that was
            // never written fails here instead of returning null.
            return Double.Parse(Read(Filename, key, section));     
        }
        public static void WriteDouble(string key, double? value, string section = Sections.GlobalSettings)
        {
            Write(Filename, key, value?.ToString(), section);
        }

        public static bool? ReadBoolean(string key, string section = Sections.GlobalSettings)
        {
            // Boolean.Parse accepts "True" and "False" in any case, which is what WriteBoolean's
            // ToString produces; anything else, including a missing key, throws.
            return Boolean.Parse(Read(Filename, key, section));
        }
        public static void WriteBoolean(string key, bool? value, string section = Sections.GlobalSettings)
        {
            Write(Filename, key, value?.ToString(), section);
        }

        public static string ForceVersion
        {
            get => Read(Filename, "ForceVersion", Sections.GlobalSettings);
            set => Write(Filename, "ForceVersion", value, Sections.GlobalSettings);
        }

        public static string Email
        {
            get => Read(Filename, "email", Sections.GlobalSettings);
            set => Write("email", value, Sections.GlobalSettings);
        }

        /// <summary>
        /// Cached after the first read and updated by the setter, so edits made to the file while
        /// running are not seen.
        /// </summary>
        static bool? showTinMatchWarnings;
        public static bool ShowTinMatchWarnings
        {
            get
            {
                if (!showTinMatchWarnings.HasValue)
                {
                    // Only "Y" counts as true; a missing key or any other text is false.
                    showTinMatchWarnings = Read("ShowTINMatchWarnings", Sections.GlobalSettings) == "Y";
                }
                return showTinMatchWarnings.Value;
            }
            set
            {
                showTinMatchWarnings = value;
                Write("ShowTINMatchWarnings", value ? "Y" : "N", Sections.GlobalSettings);
            }
        }
    }
}

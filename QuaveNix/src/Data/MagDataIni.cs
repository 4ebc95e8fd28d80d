/*
 * Settings stored in MagData.ini under Settings.ApplicationDataPath. The static constructor
 * creates that folder before any access. DatabaseName caches its value and, when the file has
 * none, builds a default path and saves it back. The other properties read the file on every
 * access.
 */
using QuaveNix.Data;
using System;
using System.IO;

namespace QuaveNix.Data
{
    public class MagDataIni : IniFile
    {
        public static string Filename { get; private set; }
        static string databaseName;

        /// <summary>
        /// Runs once, on first use of the class, so the folder exists before the first read or
        /// write.
        /// </summary>
        static MagDataIni()
        {
            string applicationDataPath = Settings.ApplicationDataPath;
            if (!Directory.Exists(applicationDataPath)) Directory.CreateDirectory(applicationDataPath);
            Filename = Path.Combine(applicationDataPath, "MagData.ini");

        }

        /// <summary>
        /// Reads the stored value directly, with no cache and no default, so it is empty when
        /// nothing has been saved.
        /// </summary>
        public static string RawDatabaseName => Read(Filename, "DatabaseName", Sections.GlobalSettings);

        public static string DatabaseName
        {
            get
            {
                // The cache is used only once it holds a non-empty value, so an empty stored name
                // is read again on every access.
                if (string.IsNullOrEmpty(databaseName))
                {
                    databaseName = Read(Filename, "DatabaseName", Sections.GlobalSettings);
                }
                
                if (string.IsNullOrEmpty(databaseName))
                {
                    if (Settings.IsRunningLocal)
                    {
                        databaseName =Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), $"QuaveNix\\{Utilities.CurrentYear}");
                    }
                    else
                    {
                        databaseName = Path.Combine(Settings.ApplicationDataPath, "Data");
                    }
                    // Goes through the setter, so the default is both cached and written to the
                    // INI file.
                    DatabaseName = Path.Combine(databaseName, $"MagData{Utilities.CurrentYear}.mdb");
                }
                return databaseName;
            }
            set 
            {
                databaseName= value;
                Write(Filename, "DatabaseName", value, Sections.GlobalSettings); 
            }
        }

        public static string ContactName
        {
            get => Read("ContactName", Sections.GlobalSettings);
            set => Write("ContactName", value, Sections.GlobalSettings);
        }
        public static string ContactPhone
        {
            get => Read("ContactPhone", Sections.GlobalSettings);
            set => Write("ContactPhone", value, Sections.GlobalSettings);
        }
        public static string ContactCompany
        {
            get => Read("ContactCompany", Sections.GlobalSettings);
            set => Write("ContactCompany", value, Sections.GlobalSettings);
        }

        /// <summary>
        /// These overloads fix the file to Filename; the section defaults to null here, unlike
        /// MagIni, which defaults to GlobalSettings.
        /// </summary>
        public static void Write(string Key, string Value, string Section = null)
        {
            Write(Filename, Key, Value, Section);
        }
        public static string Read(string Key, string Section = null )
        {
            return Read(Filename, Key, Section);
        }

        public static string ActivationKey
        {
            // Stored under the key "key" and read from the file on every access.
            get => Read(Filename, "key", Sections.GlobalSettings);
            set => Write("key", value, Sections.GlobalSettings);
        }
    }
}

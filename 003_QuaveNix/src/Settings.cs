using System;
using System.Linq;
using System.Reflection;
using System.IO;
using QuaveNix.Data;


namespace QuaveNix
{
    public class Settings
    {
        public static bool IsRunningLocal
        {
            get
            {
                string pathRoot = Path.GetPathRoot(ApplicationPath);
                // Roots are matched by name ignoring case. A network share or unmatched root
                // yields no drive, so it is not local.
                var disk = (from d in DriveInfo.GetDrives() where d.RootDirectory.Name.Equals(pathRoot, StringComparison.CurrentCultureIgnoreCase) select d).FirstOrDefault();
                return disk != null && disk.DriveType == DriveType.Fixed;
            }
        }
        /// <summary>
        /// The e-file key also passes here, so IsEFileActivated implies IsActivated.
        /// </summary>
        public static bool IsActivated { get { string key = MagDataIni.ActivationKey; return key == "2020MAG-PRINT" || key == "NOTYET"; } }
        public static bool IsEFileActivated { get { return MagDataIni.ActivationKey == "NOTYET"; } }
        public static string ApplicationPath { get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); } }
        /// <summary>
        /// A fixed local drive gives a per-user folder, for example AppData\Roaming\QuaveNix\2025.
        /// Any other drive keeps data beside the executable.
        /// </summary>
        public static string ApplicationDataPath { get { if (IsRunningLocal) return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QuaveNix", 2025.ToString()); else return ApplicationPath; } }
        public static string DatabaseName { get { return MagDataIni.DatabaseName; } set { MagDataIni.DatabaseName = value; } }
        /// <summary>
        /// Set by the command line: a missing database is created instead of asking the user.
        /// </summary>
        public static bool AutoCreateDatabase { get; set; }
        /// <summary>
        /// DatabaseName must be a file path, because its folder becomes DataPath.
        /// </summary>
        public static string DataPath { get { return Path.GetDirectoryName(DatabaseName); } }
        public static string ToGovPath { get { return Path.Combine(DataPath, @"ToGov"); } }
        public static string ForceVersion { get { return MagIni.ForceVersion; } set { MagIni.ForceVersion = value; } }

        /// <summary>
        /// zur Anpassung für private Label. Leer lassen, oder in diese Felder eintragen
        /// </summary>
        public static string PrivateLabelName { get; set; }
        public static string PrivateLabelEMail { get; set; }

        /// <summary>
        /// Base address of the helpdesk service that takes the support tickets.
        /// </summary>
        public static string SupportServiceAddress { get; set; } = "https://helpdesk.example/api/v2/";
        /// <summary>
        /// The tax year the forms and reports are printed for.
        /// </summary>
        public static string ReportYear { get { return Utilities.CurrentYearString; } }
    }
}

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
        /// The tax year the forms and reports are printed for.
        /// </summary>
        public static string ReportYear { get { return Utilities.CurrentYearString; } }

        /// <summary>
        /// Base address of the vendor's relay service (e-file submissions and statuses, TIN
        /// matching, support tickets), e.g. "http://127.0.0.1:5000/". Blank keeps each service's
        /// own address; set, each service keeps its path under this address. The e-file and TIN
        /// services read it when first used.
        /// </summary>
        public static string RelayServiceAddress { get; set; }
        /// <summary>
        /// The address a service is reached at: its own address, or its path under
        /// RelayServiceAddress when that is set.
        /// </summary>
        public static Uri ServiceAddress(string address)
        {
            return string.IsNullOrWhiteSpace(RelayServiceAddress) ? new Uri(address) : new Uri(new Uri(RelayServiceAddress), new Uri(address).AbsolutePath);
        }
    }
}

/*
 * Holds static settings and base addresses shared across the application. CheckForUpdate is worked
 * out on its first read and cached after that. A DoNotUpdate.txt file beside the executing
 * assembly turns it off first; otherwise the Global Settings ini value decides. The setter
 * replaces the cached value.
 */
using System.Reflection;
using System.IO;
using QuaveNix.Data;

namespace QuaveNix
{
    public static class Globals
    {
        // Shared base URLs
        public const string QuaveNixWebUri = "https://www.vendor-site.example";
        public const string QuaveNixFilesUri = "https://files.vendor-site.example";
        public const string QuaveNixApiUri = "https://api.vendor-site.example";

        public static bool Silent { get; set; }
        public static bool Silent2 { get; set; }
        public static QuaveNix.Data.User User { get; set; }
        public static bool ValidateForIRIS = false;

        /// <summary>
        /// This stays null until the first get or set, and after that holds the answer that is
        /// returned.
        /// </summary>
        private static bool? checkForUpdate;
        public static bool CheckForUpdate
        {
            get
            {
                if ( ! checkForUpdate.HasValue )
                {
                    // When this file is present, it wins over the ini value, which is then never
                    // read.
                    if ( File.Exists ( Path.Combine ( Path.GetDirectoryName ( Assembly.GetExecutingAssembly().Location ), "DoNotUpdate.txt" ) ) )
                    {
                        checkForUpdate = false;
                    }
                    if ( ! checkForUpdate.HasValue )
                    {
                        // Only "N", in any letter case, turns update checks off; any other value
                        // gives true.
                        checkForUpdate = ! string.Equals( MagDataIni.Read ( "CheckForUpdate", "Global Settings" ), "N", System.StringComparison.CurrentCultureIgnoreCase );
                    }
                }
                return (bool)checkForUpdate;
            }
            set { checkForUpdate = value; }
        }
    }
}

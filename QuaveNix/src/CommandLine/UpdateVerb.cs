/*
 * Command-line verb that controls updating. Validate turns the switches into global flags, and
 * Execute, when Install is set, forces a mandatory download and install through AutoUpdater.NET
 * from AppCastURL.
 */
namespace QuaveNix.CommandLine
{
    public class UpdateVerb
    {
        [Option(HelpText = "If an update is available then download and install it", Required = false, Default = false)]
        public bool Install { get; set; }

        [Option(HelpText = "If an update is available don't prompt the user", Required = false, Default = false)]
        public bool Ignore { get; set; }

        public void Validate()
        {
            // Ignore wins in Validate when both switches are given, so Silent is then left
            // unchanged, yet Execute still installs because Install is set.
            if(Ignore)
            {
                Globals.CheckForUpdate = false;
            }
            else if (Install)
            {
                Globals.Silent = true;
            }
        }

        /// <summary>The update server's address of this tax year's update file.</summary>
        public static string AppCastURL => string.Format("{0}/{1}/autoupdate.xml", "https://updates.example", Utilities.CurrentYear);

        public int Execute()
        {
            if (Install)
            {
                AutoUpdaterDotNET.AutoUpdater.Mandatory = true;
                // Synchronous makes the update check run before Execute returns rather than in the
                // background.
                AutoUpdaterDotNET.AutoUpdater.Synchronous = true;
                AutoUpdaterDotNET.AutoUpdater.UpdateMode = AutoUpdaterDotNET.Mode.ForcedDownload;
                AutoUpdaterDotNET.AutoUpdater.Start(AppCastURL, null);
            }
            return 0;
        }
    }
}

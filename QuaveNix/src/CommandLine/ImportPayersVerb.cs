using System.Windows;

namespace QuaveNix.CommandLine
{
    public class ImportPayersVerb
    {
        [Option(HelpText = "Source file to import", Required = true)]
        public string Source { get; set; }

        [Option(HelpText = "Do not show any UI")]
        public bool Silent { get; set; }

        public void Validate()
        {
            Globals.Silent = Silent;
        }

        /// <summary>
        /// Imports the payers of the batch without their payees.
        /// </summary>
        public int Execute()
        {
            if (System.IO.File.Exists(Source))
            {
                // Needs a running WPF Application with a main window to act as owner, as the
                // Import verb does.
                var importer = new Import.ImportBatch() { Owner = Application.Current.MainWindow, ImportPayersOnly = true };
                importer.Import(Source);
            }

            return 0;
        }
    }
}

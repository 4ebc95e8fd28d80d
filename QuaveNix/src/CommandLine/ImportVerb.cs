/*
 * Command-line verb that runs a full batch import of a file through ImportBatch, owned by the
 * application's main window, and can delete the file afterwards. Validate copies the Silent switch
 * into Globals.
 */
using System.Windows;

namespace QuaveNix.CommandLine
{
    public class ImportVerb
    {
        [Option(HelpText = "Source file to import", Required = true)]
        public string Source { get; set; }

        [Option(HelpText = "Delete the source file when done", Default = false)]
        public bool Delete { get; set; }

        [Option(HelpText = "Do not show any UI")]
        public bool Silent { get; set; }

        public void Validate()
        {
            Globals.Silent = Silent;
        }

        public int Execute()
        {
            if (System.IO.File.Exists(Source))
            {
                var importer = new Import.ImportBatch() { Owner = Application.Current.MainWindow };
                importer.Import(Source);

                // Deletion depends only on the switch and runs once Import returns.
                if (Delete)
                {
                    System.IO.File.Delete(Source);
                }
            }

            return 0;
        }
    }
}

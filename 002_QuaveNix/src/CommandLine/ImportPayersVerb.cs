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
        /// Imports the payers of a batch file (its payees are left out); always returns 0.
        /// </summary>
        public int Execute()
        {
            if (System.IO.File.Exists(Source))
            {
                new Import.ImportBatch() { ImportPayersOnly = true }.Import(Source);
            }
            return 0;
        }
    }
}

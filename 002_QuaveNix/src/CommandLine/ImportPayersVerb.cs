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
        /// Accepts the options but performs no import and always returns 0.
        /// </summary>
        public int Execute()
        {
            return 0;
        }
    }
}

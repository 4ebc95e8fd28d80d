/*
 * Command-line verb carrying an optional company name and e-mail address for Parser to fill.
 */
namespace QuaveNix.CommandLine
{
    public class PrivateLabelVerb
    {
        [Option(HelpText = "Company name you would like to be displayed", Required = false)]
        public string Name { get; set; }

        [Option(HelpText = "E-Mail", Required = false)]
        public string EMail { get; set; }
    }
}

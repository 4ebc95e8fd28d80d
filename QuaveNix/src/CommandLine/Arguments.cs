/*
 * Holds the parsed command-line options and verbs as properties, which an attribute-driven parser
 * fills from the Option and Verb attributes. Validate lets each verb that was given check its own
 * values. Execute then copies the global options into the shared settings that later code reads,
 * so it must run before any database work. Execute always returns 0.
 */
using QuaveNix.Data;

namespace QuaveNix.CommandLine
{
    public class Arguments
    {
        [Option(HelpText = "The database filename")]
        public string Database { get; set; }
        [Option(Hidden = true)]
        public string ActivationKey { get; set; }

        [Verb("ImportPayees", HelpText = "Import a batch of payees")]
        public ImportPayeesVerb ImportPayees { get; set; }
        [Verb("ImportPayers", HelpText = "Import a batch of payers")]
        public ImportPayersVerb ImportPayers { get; set; }
        [Verb("Import", HelpText = "Import a batch of payers and payees")]
        public ImportVerb Import { get; set; }
        [Verb("Repair", HelpText = "Repair/Compact QuaveNix Database")]
        public RepairVerb RepairDatabase { get; set; }
        [Verb("PrivateLabel", HelpText = "Private label information")]
        public PrivateLabelVerb PrivateLabel { get; set; }

        [Verb("Update", HelpText = "Program update options")]
        public UpdateVerb Update { get; set; }

        public void Validate()
        {
            // Verbs not given on the command line stay null and are skipped by the
            // null-conditional calls; PrivateLabel gets no Validate call here.
            Import?.Validate();
            ImportPayers?.Validate();
            ImportPayees?.Validate();
            RepairDatabase?.Validate();
            Update?.Validate();
        }

        public int Execute()
        {
            // A blank or whitespace key leaves the stored activation key untouched instead of
            // clearing it.
            if (!string.IsNullOrWhiteSpace(ActivationKey))
            {
                MagDataIni.ActivationKey = ActivationKey;
            }
            if (!string.IsNullOrWhiteSpace(Database))
            {
                // ChangeExtension forces the .mdb extension, e.g. "books.accdb" becomes
                // "books.mdb" and "books" becomes "books.mdb".
                Settings.DatabaseName = System.IO.Path.ChangeExtension(Database, "mdb");
                // With this set, QuaveNixDBConnectionInterceptor.Opening no longer asks about a
                // missing database file.
                Settings.AutoCreateDatabase = true;
            }
            if (PrivateLabel != null)
            {
                Settings.PrivateLabelName = PrivateLabel.Name;
                Settings.PrivateLabelEMail = PrivateLabel.EMail;
            }
            return 0;
        }
    }
}

/*
 * Command-line verb that imports payees from a file into one existing payer, using a predefined
 * import format. Execute finds the payer by record number or EIN, then looks up the format that
 * matches both the payer's form type and the requested Format. It hands the payer and format to an
 * import object from ImportFactory, and can delete the source file afterwards. Validate copies the
 * Silent switch into Globals.
 */
using System;
using System.Linq;

namespace QuaveNix.CommandLine
{
    public class ImportPayeesVerb
    {
        [Option(HelpText = "Source file to import", Required = true)]
        public string Source { get; set; }

        [Option(HelpText = "Delete the source file after importing", Default = false)]
        public bool Delete { get; set; }

        [Option(HelpText = "Do not show any UI")]
        public bool Silent { get; set; }

        [Option(HelpText = "The RecordNumber or EIN for the Payer to import under")]
        public string PayerId { get; set; }

        [Option(HelpText = "Delete all payees before importing", Default = false)]
        public bool Overwrite { get; set; }

        [Option(HelpText = "Combine amounts for payees with matching Tax ID #", Default = false)]
        public bool Combine { get; set; }

        [Option(HelpText = "Skip duplicate payees", Default = false)]
        public bool SkipDuplicates { get; set; }

        [Option(HelpText = "The Predefined Import format", Required = true)]
        public int Format { get; set; }


        public void Validate()
        {
            Globals.Silent = Silent;
        }

        public int Execute()
        {
            if (System.IO.File.Exists(Source))
            {
                bool imported = false;
                using (var context = new Data.QuaveNixContext())
                {
                    Data.Payer payer = null;
                    // A numeric PayerId is tried first as a record number. A non-numeric ID, or a
                    // number that matches no record, falls through to the EIN lookup, so "12"
                    // finds record 12 if present and is otherwise formatted as an EIN.
                    if (int.TryParse(PayerId, out int recordNumber))
                    {
                        payer = context.Payers.SingleOrDefault(p => p.RecordNumber == recordNumber);
                    }

                    if (payer == null)
                    {
                        // The ID is put into the stored EIN layout with TIN type "1" before
                        // comparing. SingleOrDefault throws if two payers match.
                        var ein = Utilities.FormatTin(PayerId, "1");
                        payer = context.Payers.SingleOrDefault(p => p.Ein == ein);
                    }

                    if (payer == null)
                    {
                        Console.WriteLine("Payer " + PayerId + " does not exist.");
                    }
                    else
                    {
                        using (var settingsContext = new Data.MagSettingsContext())
                        {
                            // The format row is keyed by the form number, derived from the payer's
                            // FileType, and by the requested Format. The same Format value can
                            // therefore select different layouts for different forms.
                            var formNum = Utilities.ConvertFileTypeToFormNumber(payer.FileType);
                            var importFormat = settingsContext.DC1s.FirstOrDefault(d => d.FormNum == formNum && d.Format == Format);
                            if (importFormat == null)
                            {
                                Console.WriteLine(string.Format("Import format {0} does not exist.", Format));
                            }
                            else
                            {
                                var filename = Source;
                                // Create receives a separate variable by ref, so any change it
                                // makes to the name leaves Source untouched.
                                var import = Import.ImportFactory.Create(importFormat, ref filename);
                                var request = new Import.ImportBase.ImportPayeesRequest()
                                {
                                    Payer = payer,
                                    SourceFilename = Source,
                                    OverwriteExistingPayees = Overwrite,
                                    CombineMatchingPayees = Combine,
                                    SkipDuplicatePayees = SkipDuplicates
                                };
                                import.ImportPayees(request);
                                imported = true;
                            }
                        }
                    }
                }

                // The file is deleted only when the payer and import format were found and the
                // import ran.
                if (Delete && imported)
                {
                    System.IO.File.Delete(Source);
                }

            }
            else
            {
                Console.WriteLine("The source file does not exist");
            }

            // Returns 0 on every path, including a missing file, payer or format; those cases are
            // reported only on the console.
            return 0;
        }
    }
}

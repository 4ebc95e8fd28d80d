/*
 * Runs the import menus, command-line verbs, batch import, export and previous-year import against
 * a new database file made for each test in a temporary folder. The constructor creates that file
 * and points Settings.DatabaseName at it before any QuaveNixContext opens, and Dispose puts the
 * old name back. Layouts go into the settings database itself, so SaveLayout records their Links
 * and Dispose deletes exactly those rows. Tests write CSV, fixed-width or PDF sources into the
 * folder, run the importer and read the result back through a fresh context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using QuaveNix.CommandLine;
using QuaveNix.Data;
using QuaveNix.Import;
using Xunit;

namespace QuaveNix.Tests
{
    /// <summary>
    /// Imports and the export into and out of a database made here, through the classes the
    /// import and export menus and the command-line verbs call, on the layouts the settings database
    /// ships or on layouts (DC1/DC2 rows) made in it and removed afterwards.
    /// </summary>
    [Collection("Database")]
    public class ImportDatabaseTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" form gives each test instance its own folder, so files and databases
        /// from one test never meet another's; Dispose deletes it recursively.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "QuaveNixImportTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured when the field initialiser runs, before the constructor's UseDatabase replaces
        /// the name, so Dispose can restore the database other code expects.
        /// </summary>
        private readonly string previousDatabaseName = Settings.DatabaseName;
        /// <summary>
        /// Links of the DC1 rows this test added to the shared settings database; Dispose removes
        /// only these, leaving the shipped layouts in place.
        /// </summary>
        private readonly List<int> layouts = new List<int>();

        public ImportDatabaseTests()
        {
            Directory.CreateDirectory(folder);
            // Only the database file lives in the test folder; the settings database stays shared,
            // which is why layouts need explicit cleanup.
            UseDatabase(Path.Combine(folder, "MagData2025.mdb"));
        }

        public void Dispose()
        {
            using (var settingsContext = new MagSettingsContext())
            {
                // The filter on recorded Links keeps shipped layouts. Fields is included so each
                // layout's DC2 rows are loaded along with the DC1 being removed.
                settingsContext.DC1s.RemoveRange(settingsContext.DC1s.Include(d => d.Fields).Where(d => layouts.Contains(d.Link)));
                settingsContext.SaveChanges();
            }
            // Restored before the folder is deleted; the test's database files are inside that
            // folder and go with it.
            Settings.DatabaseName = previousDatabaseName;
            Directory.Delete(folder, true);
        }

        private static void UseDatabase(string filename)
        {
            // The file is created first; the name is switched only after that, so the next context
            // opens an existing database.
            QuaveNixContext.CreateDatabase(filename);
            Settings.DatabaseName = filename;
        }

        private DC1 SaveLayout(DC1 dc1)
        {
            using (var settingsContext = new MagSettingsContext())
            {
                settingsContext.DC1s.Add(dc1);
                settingsContext.SaveChanges();
            }
            // Link is read only after SaveChanges, so a key the database fills in on save is the
            // one recorded for cleanup.
            layouts.Add(dc1.Link);
            return dc1;
        }

        private static Payer AddPayer(string fileType, string ein, string name)
        {
            using (var context = new QuaveNixContext())
            {
                var payer = new Payer() { FileType = fileType, Ein = ein, Name = name };
                context.Payers.Add(payer);
                context.SaveChanges();
                // The payer is returned after its context is disposed and is passed to import
                // requests as a detached entity.
                return payer;
            }
        }

        private static List<T> Payees<T>(string ein) where T : Payee
        {
            using (var context = new QuaveNixContext())
            {
                // Single throws unless exactly one payer has the EIN. Sorting by name fixes the
                // order the asserts rely on: ANN LEE comes before JOHN SMITH.
                return context.Payers.Single(p => p.Ein == ein).Payees<T>().OrderBy(p => p.Name).ToList();
            }
        }

        /// <summary>
        /// In the CSV layouts Pos1 is the column number, and Name is Fld upper-cased, e.g. "Tin"
        /// gives "TIN".
        /// </summary>
        private static DC2 Field(float pos1, string fld) => new DC2() { Pos1 = pos1, Fld = fld, Name = fld.ToUpper() };

        [DatabaseFact]
        public void CsvMappingOffersThePayerAndPayeeFieldsByNumber()
        {
            foreach (var type in new[] { typeof(Payer), typeof(Payee1099NEC) })
            {
                // The fields CSVMappingWindow.CreateImportGrid offers: those with a number, in order.
                var fields = (type.GetProperty("Fields").GetValue(null) as Fields).Values.Where(f => f.FldNumber > 0).OrderBy(f => f.FldNumber).ToList();
                // Value throws if the type has no form number, failing the test at this point.
                double formNumber = Utilities.ConvertTypeToFormNumber(type).Value;
                using (var settingsContext = new MagSettingsContext())
                {
                    // The DC3 rows of the form in the settings database must match the numbered
                    // fields one for one.
                    Assert.Equal(settingsContext.DC3s.Count(d => d.FormNumber == formNumber), fields.Count);
                }
                // The numbers must run 1, 2, 3… without gaps, so fields[13] and fields[14] below
                // are fields 14 and 15.
                Assert.Equal(Enumerable.Range(1, fields.Count).Select(n => (double?)n), fields.Select(f => f.FldNumber));
                Assert.Equal(new[] { "Email", "BatchPrint" }, new[] { fields[13].FieldName, fields[14].FieldName });
            }
            Assert.Equal(new double?[] { 1, 3, 10 }, new[] { "Ein", "Name", "FileType" }.Select(name => Payer.Fields[name].FldNumber));
            Assert.Equal(new double?[] { 1, 3, 17 }, new[] { "Tin", "Name", "NonEE" }.Select(name => Payee1099NEC.Fields[name].FldNumber));
        }

        [DatabaseFact]
        public void CsvMappingImportsPayersAndPayeesAndAgainSkipsDuplicatesOrCombines()
        {
            // The layouts as CSVMappingWindow saves them: one column per field, first row headers.
            var payerLayout = SaveLayout(ImportReaderTests.Layout("D", DC1.FormNums.Payer, 999,
                Field(1, "Ein"), Field(2, "Payer"), Field(3, "Addr"), Field(4, "City"), Field(5, "State"), Field(6, "Zip"), Field(7, "FileType")));
            // Set after the layout is saved, so only the in-memory object passed to ImportFactory
            // carries this description, not the stored row.
            payerLayout.FDescription = "LAST CSV MAPPING";
            var payers = Path.Combine(folder, "payers.csv");
            File.WriteAllText(payers, "EIN,NAME,ADDRESS,CITY,STATE,ZIP,TYPE\r\n" +
                "12-3456789,ACME LAND,1 MAIN ST,PORTLAND,OR,97201,1099S\r\n" +
                "98-7654321,BETA TITLE,2 OAK AVE,SALEM,OR,97301,1099S\r\n");

            // ImportFactory.Create takes the source by ref and may rewrite it; the requests name
            // the file separately.
            var source = payers;
            ImportFactory.Create(payerLayout, ref source).ImportPayers(new ImportBase.ImportPayersRequest() { SourceFilename = payers });
            // The same two rows imported again with CombineMatchingPayers must still leave only
            // two payers, one per name.
            ImportFactory.Create(payerLayout, ref source).ImportPayers(new ImportBase.ImportPayersRequest() { SourceFilename = payers, CombineMatchingPayers = true });

            using (var context = new QuaveNixContext())
            {
                Assert.Equal(new[] { "ACME LAND", "BETA TITLE" }, context.Payers.OrderBy(p => p.Name).Select(p => p.Name).ToArray());
            }

            var payeeLayout = SaveLayout(ImportReaderTests.Layout("D", DC1.FormNums.Payee1099S, 999,
                Field(1, "Tin"), Field(2, "Payee"), Field(3, "Addr"), Field(4, "City"), Field(5, "State"), Field(6, "Zip"), Field(7, "CloseDate"), Field(8, "GProceeds")));
            var payees = Path.Combine(folder, "payees.csv");
            // The quotes keep the comma in "250,000.00" inside one column; the import reads it as
            // 250000.
            File.WriteAllText(payees, "TIN,NAME,ADDRESS,CITY,STATE,ZIP,CLOSED,PROCEEDS\r\n" +
                "123-45-6789,JOHN SMITH,5 ELM ST,BEND,OR,97701,03/15/2025,\"250,000.00\"\r\n" +
                "987-65-4321,ANN LEE,6 FIR ST,BEND,OR,97701,04/01/2025,180000\r\n");
            Payer acme;
            using (var context = new QuaveNixContext())
            {
                acme = context.Payers.Single(p => p.Ein == "12-3456789");
            }
            var importer = ImportFactory.Create(payeeLayout, ref source);

            // Both payee rows go to ACME only; in name order the proceeds are ANN LEE 180000, JOHN
            // SMITH 250000.
            importer.ImportPayees(new ImportBase.ImportPayeesRequest() { Payer = acme, SourceFilename = payees });
            Assert.Equal(new decimal?[] { 180000m, 250000m }, Payees<Payee1099S>("12-3456789").Select(p => p.GProceeds));

            // Importing the identical rows with SkipDuplicatePayees adds nothing: still two
            // payees.
            importer.ImportPayees(new ImportBase.ImportPayeesRequest() { Payer = acme, SourceFilename = payees, SkipDuplicatePayees = true });
            Assert.Equal(2, Payees<Payee1099S>("12-3456789").Count);

            // Combining adds each row's amount to the matching payee: 180000 + 180000 = 360000 and
            // 250000 + 250000 = 500000.
            importer.ImportPayees(new ImportBase.ImportPayeesRequest() { Payer = acme, SourceFilename = payees, CombineMatchingPayees = true });
            Assert.Equal(new decimal?[] { 360000m, 500000m }, Payees<Payee1099S>("12-3456789").Select(p => p.GProceeds));

            // Overwriting replaces the combined amounts with the file's values again. BETA TITLE
            // never receives payees because every request names ACME.
            importer.ImportPayees(new ImportBase.ImportPayeesRequest() { Payer = acme, SourceFilename = payees, OverwriteExistingPayees = true });
            Assert.Equal(new decimal?[] { 180000m, 250000m }, Payees<Payee1099S>("12-3456789").Select(p => p.GProceeds));
            Assert.Empty(Payees<Payee1099S>("98-7654321"));
        }

        [DatabaseFact]
        public void SkipDuplicatesLeavesOutA1099NecWithTheSameValuesButNotOneWithAnotherAmount()
        {
            var layout = SaveLayout(ImportReaderTests.Layout("D", DC1.FormNums.Payee1099NEC, 999, Field(1, "Tin"), Field(2, "Payee"), Field(3, "Addr"), Field(4, "NonEE")));
            var payer = AddPayer("1099NEC", "12-3456789", "ACME");
            var payees = Path.Combine(folder, "payees.csv");
            var source = payees;
            File.WriteAllText(payees, "TIN,NAME,ADDRESS,NONEMPLOYEE\r\n123-45-6789,JOHN SMITH,5 ELM ST,1200\r\n987-65-4321,ANN LEE,6 FIR ST,300\r\n");
            ImportFactory.Create(layout, ref source).ImportPayees(new ImportBase.ImportPayeesRequest() { Payer = payer, SourceFilename = payees });

            // JOHN SMITH's row is unchanged while ANN LEE's amount goes from 300 to 350.
            File.WriteAllText(payees, "TIN,NAME,ADDRESS,NONEMPLOYEE\r\n123-45-6789,JOHN SMITH,5 ELM ST,1200\r\n987-65-4321,ANN LEE,6 FIR ST,350\r\n");
            ImportFactory.Create(layout, ref source).ImportPayees(new ImportBase.ImportPayeesRequest() { Payer = payer, SourceFilename = payees, SkipDuplicatePayees = true });

            // The unchanged row is skipped as a duplicate and the changed one is added as a new
            // payee, giving 300, 350 and 1200 once each.
            Assert.Equal(new decimal?[] { 300m, 350m, 1200m }, Payees<Payee1099NEC>("12-3456789").Select(p => p.NonEE).OrderBy(v => v));
        }

        [DatabaseFact]
        public void ImportPayeesVerbImportsAFileInAPredefinedLayout()
        {
            // A fixed-width layout of the test's own, format 9001. The asserts below show what it
            // yields from these lines: TIN 987654321 stored as "987-65-4321", first and last name
            // joined as "LEE, ANN", and wages "00000100000" read as 1000 (two implied decimals).
            SaveLayout(new DC1() { FormNum = DC1.FormNums.PayeeW2, Format = 9001, FType = "S", Qualify = 1004, FDescription = "TEST EFW2 W-2s",
                Fields =
                {
                    new DC2() { Fld_Number = 1, Fld = "Tin", Name = "TIN", Pos1 = 3, Len1 = 9 },
                    new DC2() { Fld_Number = 2, Fld = "Payee", Name = "PAYEE", Pos1 = 12, Len1 = 54, Func1 = 42 },
                    new DC2() { Fld_Number = 3, Fld = "Wages", Name = "WAGES", Pos1 = 188, Len1 = 11, Func1 = 11 },
                } });
            // The payer is stored with a dashed EIN while the verb below passes "123456789"; the
            // test expects the verb to find it.
            AddPayer("W2", "12-3456789", "ACME");
            var file = Path.Combine(folder, "W2REPORT");
            File.WriteAllLines(file, new[]
            {
                ImportReaderTests.Line(512, 0, "RE"),
                ImportReaderTests.Line(512, 0, "RW123456789JOHN", 41, "SMITH", 187, "00005000000"),
                ImportReaderTests.Line(512, 0, "RW987654321ANN", 41, "LEE", 187, "00000100000"),
            });

            // Execute returns 0 when the import succeeds.
            Assert.Equal(0, new ImportPayeesVerb() { Source = file, PayerId = "123456789", Format = 9001 }.Execute());

            var payees = Payees<PayeeW2>("12-3456789");
            Assert.Equal(new[] { "LEE, ANN", "SMITH, JOHN" }, payees.Select(p => p.Name));
            Assert.Equal(new decimal?[] { 1000m, 50000m }, payees.Select(p => p.Wages));
            Assert.Equal("987-65-4321", payees[0].Tin);
        }

        /// <summary>Batch layouts of the test's own (format 1 is the shipped one): payer and 1099-MISC format 9002.</summary>
        private void SaveBatchLayouts()
        {
            // Format is set after Layout builds the row, so the batch file can name these layouts
            // as payer and payee format 9002.
            var payerLayout = ImportReaderTests.Layout("D", DC1.FormNums.Payer, 1003, Field(1, "FileType"), Field(2, "Ein"), Field(3, "Payer"), Field(4, "City"));
            payerLayout.Format = 9002;
            SaveLayout(payerLayout);
            var payeeLayout = ImportReaderTests.Layout("D", DC1.FormNums.Payee1099MISC, 1003, Field(1, "Tin"), Field(2, "Payee"), Field(3, "Rents"), Field(4, "EntryDate"));
            payeeLayout.Format = 9002;
            SaveLayout(payeeLayout);
        }

        [DatabaseFact]
        public void BatchImportAddsPayersWithTheirPayeesOrPayersOnly()
        {
            SaveBatchLayouts();
            var file = Path.Combine(folder, "batch.csv");
            // A row starting with "0" is a payer record naming its payer and payee formats; the
            // rows after it, up to the next payer record, are its payees. BOB JONES's row omits
            // EntryDate.
            File.WriteAllText(file, "RecordInd,PayerFormat,PayeeFormat,FileType,Ein,Payer,City\r\n" +
                "0,9002,9002,1099MISC,12-3456789,ACME,PORTLAND\r\n" +
                "Tin,Payee,Rents,EntryDate\r\n" +
                "123-45-6789,JOHN SMITH,1200.50,01/15/2025\r\n" +
                "987-65-4321,ANN LEE,300,\r\n" +
                "0,9002,9002,1099MISC,98-7654321,BETA,SALEM\r\n" +
                "111-22-3333,BOB JONES,99\r\n");

            Assert.True(new ImportBatch().Import(file));

            // In name order ANN LEE (300) precedes JOHN SMITH (1200.50).
            Assert.Equal(new decimal?[] { 300m, 1200.50m }, Payees<Payee1099MISC>("12-3456789").Select(p => p.Rents));
            // Index 1 is JOHN SMITH, the only row with a date.
            Assert.Equal(new DateTime(2025, 1, 15), Payees<Payee1099MISC>("12-3456789")[1].EntryDate);
            Assert.Equal("111-22-3333", Payees<Payee1099MISC>("98-7654321").Single().Tin);

            // A second run with ImportPayersOnly adds the two payers again (four in all) but no
            // payees, so the count stays at three.
            Assert.True(new ImportBatch() { ImportPayersOnly = true }.Import(file));
            using (var context = new QuaveNixContext())
            {
                Assert.Equal(4, context.Payers.Count());
                Assert.Equal(3, context.Payee1099MISCs.Count());
            }
        }

        [DatabaseFact]
        public void ExportWritesTheBatchLayoutThatImportsBack()
        {
            using (var context = new QuaveNixContext())
            {
                // Three payers with different file types, one payee each, so the export must write
                // MISC, W-2 and 1095-C records.
                var payer = new Payer() { FileType = "1099MISC", Ein = "12-3456789", Name = "ACME", City = "PORTLAND", Email = "ap@acme.example" };
                payer.Payee1099MISCs.Add(new Payee1099MISC() { Tin = "123-45-6789", Name = "SMITH, JOHN", Rents = 1200.25m, EntryDate = new DateTime(2025, 1, 15), BatchPrint = "Y" });
                context.Payers.Add(payer);
                var employer = new Payer() { FileType = "W2", Ein = "98-7654321", Name = "BETA" };
                employer.PayeeW2s.Add(new PayeeW2() { Tin = "987-65-4321", Name = "LEE, ANN", Wages = 5000m, St1 = "OR", StWage1 = 5000m });
                context.Payers.Add(employer);
                var insurer = new Payer() { FileType = "1095C", Ein = "55-1234567", Name = "GAMMA" };
                insurer.Payee1095Cs.Add(new Payee1095C() { Tin = "555-12-3456", Name = "DOE, JANE", CoverageCodeAll = "1E", ContribJan = 95.5m, ZipJan = "97201" });
                context.Payers.Add(insurer);
                context.SaveChanges();
            }
            var file = Path.Combine(folder, "MagExportAll.csv");

            // As the Export All (CSV) menu runs it: payer format 1, payee format 1.
            using (var context = new QuaveNixContext())
            {
                // Payers go in name order, so ACME's record is the first after the header.
                new Export().ExportPayersAndPayees(file, context.Payers.OrderBy(p => p.Name).ToList(), 1, 1);
            }

            var lines = File.ReadAllLines(file);
            // Every value is quoted: the header row, then ACME's payer record with formats 1 and
            // 1, then the payee header row.
            Assert.StartsWith("\"RecordInd\",\"PayerFormat\",\"PayeeFormat\",\"Ein\",\"TinType\",\"Payer\",", lines[0]);
            Assert.StartsWith("\"0\",\"1\",\"1\",\"12-3456789\",", lines[1]);
            Assert.StartsWith("\"Tin\",\"TinType\",\"Payee\",", lines[2]);

            // Importing the export back into the same database doubles everything: each payer
            // appears twice and every payee field read here round-trips unchanged, giving two
            // payees of each form.
            Assert.True(new ImportBatch().Import(file));
            using (var context = new QuaveNixContext())
            {
                Assert.Equal(new[] { "ACME", "ACME", "BETA", "BETA", "GAMMA", "GAMMA" }, context.Payers.OrderBy(p => p.Name).Select(p => p.Name).ToArray());
                Assert.All(context.Payers.Where(p => p.Name == "ACME").ToList(), p => Assert.Equal(new[] { "1099MISC", "PORTLAND", "ap@acme.example" }, new[] { p.FileType, p.City, p.Email }));
                Assert.All(context.Payee1099MISCs.ToList(), p => Assert.Equal(new object[] { "123-45-6789", "SMITH, JOHN", 1200.25m, new DateTime(2025, 1, 15), "Y" }, new object[] { p.Tin, p.Name, p.Rents, p.EntryDate, p.BatchPrint }));
                Assert.All(context.PayeeW2s.ToList(), p => Assert.Equal(new object[] { "987-65-4321", "LEE, ANN", 5000m, "OR", 5000m }, new object[] { p.Tin, p.Name, p.Wages, p.St1, p.StWage1 }));
                Assert.All(context.Payee1095Cs.ToList(), p => Assert.Equal(new object[] { "555-12-3456", "DOE, JANE", "1E", 95.5m, "97201" }, new object[] { p.Tin, p.Name, p.CoverageCodeAll, p.ContribJan, p.ZipJan }));
                Assert.Equal(new[] { 2, 2, 2 }, new[] { context.Payee1099MISCs.Count(), context.PayeeW2s.Count(), context.Payee1095Cs.Count() });
            }
        }

        [DatabaseFact]
        public void ImportPayeesVerbReadsAQuickbooksOnlineW2PdfThroughItsShippedLayout()
        {
            AddPayer("W2", "12-3456789", "ACME");
            var file = Path.Combine(folder, "w2s.pdf");
            // Two W-2s, the second with an empty box-12 value.
            ImportReaderTests.WriteQuickbooksOnlineW2s(file,
                ImportReaderTests.QuickbooksOnlineW2("123-45-6789", "JOHN SMITH\n1 MAIN ST\nPORTLAND OR 97201", "4321.00", "DD 250.00", "OR 123456789"),
                ImportReaderTests.QuickbooksOnlineW2("987-65-4321", "ANN LEE\nPO BOX 9\nSALEM OR 97301", "1000.00", "", "OR 123456789"));

            // Format 3 names a layout the settings database already ships; here PayerId is given
            // with its dash.
            Assert.Equal(0, new ImportPayeesVerb() { Source = file, PayerId = "12-3456789", Format = 3 }.Execute());

            var payees = Payees<PayeeW2>("12-3456789");
            Assert.Equal(new[] { "LEE, ANN", "SMITH, JOHN" }, payees.Select(p => p.Name));
            Assert.Equal(new decimal?[] { 1000m, 4321m }, payees.Select(p => p.Wages));
            // payees[1] is JOHN SMITH, whose "DD 250.00" becomes BoxCode1 "DD" and BoxAmt1 250;
            // payees[0] is ANN LEE, whose city SALEM comes from the last address line.
            Assert.Equal(new object[] { "DD", 250m, "OR", "SALEM" }, new object[] { payees[1].BoxCode1, payees[1].BoxAmt1, payees[1].St1, payees[0].City });
        }

        /// <summary>
        /// Runs the protected import steps directly on a file name, skipping the file dialog that
        /// Import(owner) shows.
        /// </summary>
        private class PreviousYearFile : ImportPreviousYear
        {
            /// <summary>The steps of Import(owner) after the file dialog.</summary>
            public void Import(string filename)
            {
                sourceFilename = filename;
                GetPayerAndPayeesRecords();
                ConvertPayersAndPayees(false, false);
            }
        }

        [DatabaseFact]
        public void PreviousYearBringsPayersAndPayeeNamesWithoutAmounts()
        {
            // The previous-year database is filled while Settings points at it, then the name is
            // switched back so the import writes into the current database and reads the other
            // only by file name.
            var current = Settings.DatabaseName;
            var previous = Path.Combine(folder, "MagData2024.mdb");
            UseDatabase(previous);
            using (var context = new QuaveNixContext())
            {
                var payer = new Payer() { FileType = "1099MISC", Ein = "12-3456789", Name = "ACME", Contact = "JANE DOE" };
                payer.Payee1099MISCs.Add(new Payee1099MISC() { Tin = "123-45-6789", Name = "SMITH, JOHN", Address = "1 MAIN ST", Rents = 1200m });
                context.Payers.Add(payer);
                context.SaveChanges();
            }
            Settings.DatabaseName = current;

            new PreviousYearFile().Import(previous);

            using (var context = new QuaveNixContext())
            {
                // The payer's Contact carries over from the previous year.
                Assert.Equal("JANE DOE", context.Payers.Single().Contact);
            }
            var payee = Assert.Single(Payees<Payee1099MISC>("12-3456789"));
            // Name, TIN and address carry over, while Rents comes back null: amounts are not
            // brought forward.
            Assert.Equal(new object[] { "123-45-6789", "SMITH, JOHN", "1 MAIN ST", null }, new object[] { payee.Tin, payee.Name, payee.Address, payee.Rents });
        }
    }
}

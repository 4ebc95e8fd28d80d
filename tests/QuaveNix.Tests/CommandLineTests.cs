/*
 * Each test parses a command line through Parse, then checks the parsed Arguments, the help text
 * caught from Console.Out, or what a verb's Execute writes to the console, the database and the
 * settings. Settings, MagDataIni and Globals are static, so every value a test changes is put back
 * in a finally block. The class is in the "Settings" collection, so xUnit runs it one at a time
 * with the other tests in that collection. The database tests first point Settings.DatabaseName at
 * a new folder under the temp path, then open a QuaveNixContext.
 */
using System;
using System.IO;
using System.Linq;
using QuaveNix.CommandLine;
using QuaveNix.Data;
using Xunit;

namespace QuaveNix.Tests
{
    /// <summary>
    /// The program's command line: parsed into Arguments and its verbs, the options applied, and a
    /// verb run without windows.
    /// </summary>
    [Collection("Settings")]
    public class CommandLineTests
    {
        /// <summary>
        /// Globals.Silent is static and some parses set it (--Silent, --help, Update --Install).
        /// Clearing it before each parse keeps one parse's flag out of the next assertion.
        /// </summary>
        static Parser.ParseResults<Arguments> Parse(params string[] args)
        {
            Globals.Silent = false;
            return new Parser().Parse<Arguments>(args);
        }

        [Fact]
        public void EachVerbIsParsedWithItsOptions()
        {
            // Options before the verb name, such as --Database, land on Arguments itself, and
            // options after it land on that verb's object. Verbs not on the command line stay
            // null, as the Import check shows.
            var arguments = Parse("--Database=c:\\data\\pay", "ImportPayees", "--Source=payees.csv", "--PayerId=12-3456789", "--Format=3", "--Overwrite").Value;
            Assert.Equal("c:\\data\\pay", arguments.Database);
            Assert.Equal("payees.csv", arguments.ImportPayees.Source);
            Assert.Equal("12-3456789", arguments.ImportPayees.PayerId);
            Assert.Equal(3, arguments.ImportPayees.Format);
            Assert.True(arguments.ImportPayees.Overwrite);
            Assert.False(arguments.ImportPayees.Delete);
            Assert.Null(arguments.Import);

            // --Silent after the verb still sets the global flag.
            var results = Parse("Import", "--Source=batch.csv", "--Delete", "--Silent");
            Assert.Equal("batch.csv", results.Value.Import.Source);
            Assert.True(results.Value.Import.Delete);
            Assert.True(Globals.Silent);

            Assert.Equal("payers.csv", Parse("ImportPayers", "--Source=payers.csv").Value.ImportPayers.Source);
            // The verb word "Repair" fills the RepairDatabase property. Silent is false again
            // because Parse cleared it and nothing in this line set it.
            Assert.NotNull(Parse("Repair").Value.RepairDatabase);
            Assert.False(Globals.Silent);

            var privateLabel = Parse("PrivateLabel", "--Name=Acme Payroll", "--EMail=help@acme.example").Value.PrivateLabel;
            Assert.Equal("Acme Payroll", privateLabel.Name);
            Assert.Equal("help@acme.example", privateLabel.EMail);

            // Update --Install turns Silent on, and Update --Ignore turns CheckForUpdate off.
            // CheckForUpdate is set back to true afterwards so later tests see it on.
            Parse("Update", "--Install");
            Assert.True(Globals.Silent);
            Globals.CheckForUpdate = true;
            Parse("Update", "--Ignore");
            Assert.False(Globals.CheckForUpdate);
            Globals.CheckForUpdate = true;
        }

        [Fact]
        public void HelpListsTheOptionsAndVerbsButNotHiddenOnes()
        {
            // Help goes to Console.Out, so a StringWriter takes its place. The finally block puts
            // the real writer back even when an assertion throws.
            var console = Console.Out;
            var help = new StringWriter();
            Console.SetOut(help);
            try
            {
                var results = Parse("--help");
                // --help also turns Silent on, as well as flagging the result.
                Assert.True(results.HelpWasTriggered);
                Assert.True(Globals.Silent);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("--Database", help.ToString());
            Assert.Contains("ImportPayees", help.ToString());
            Assert.Contains("Import a batch of payers and payees", help.ToString());
            // ActivationKey is a real option, used by a later test, but it is left out of the help
            // text.
            Assert.DoesNotContain("ActivationKey", help.ToString());
        }

        [Fact]
        public void UnknownOptionsAreSkippedAndBadValuesEndInHelp()
        {
            // --Colour and --Fast are unknown options. They are passed over without ending in
            // help, and the verb's own options still parse.
            var results = Parse("--Colour=red", "ImportPayers", "--Source=payers.csv", "--Fast");
            Assert.False(results.HelpWasTriggered);
            Assert.Equal("payers.csv", results.Value.ImportPayers.Source);

            // an unknown verb ends the parsing
            Assert.Null(Parse("Export", "Repair").Value.RepairDatabase);

            // A value that does not convert to an int, or an int option given no value, ends in
            // help rather than an exception.
            Assert.True(Parse("ImportPayees", "--Format=three").HelpWasTriggered);
            Assert.True(Parse("ImportPayees", "--Format").HelpWasTriggered);
        }

        [Fact]
        public void AMissingRequiredSourceIsReportedByTheVerb()
        {
            // The parser does not enforce Source. The verb finds the missing file when it runs,
            // writes a message and still returns 0.
            var results = Parse("ImportPayees", "--PayerId=1", "--Format=1");
            Assert.False(results.HelpWasTriggered);
            Assert.Null(results.Value.ImportPayees.Source);

            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, results.Value.ImportPayees.Execute());
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("The source file does not exist", output.ToString());
        }

        [Fact]
        public void ExecuteAppliesDatabaseActivationKeyAndPrivateLabel()
        {
            // Execute stores the database name and activation key in Settings and in the ini file,
            // so the old values are saved here and written back in finally.
            string databaseName = Settings.DatabaseName;
            string activationKey = MagDataIni.ActivationKey;
            try
            {
                // The database path is given without an extension, and the asserts below expect
                // ".mdb" to be added to it.
                var arguments = Parse("--Database=" + Path.Combine(Path.GetTempPath(), "QuaveNixTest", "Payroll"), "--ActivationKey=TEST-KEY",
                    "PrivateLabel", "--Name=Acme Payroll", "--EMail=help@acme.example").Value;
                Assert.Equal(0, arguments.Execute());

                Assert.Equal(Path.Combine(Path.GetTempPath(), "QuaveNixTest", "Payroll.mdb"), Settings.DatabaseName);
                Assert.Equal(Path.Combine(Path.GetTempPath(), "QuaveNixTest", "Payroll.mdb"), MagDataIni.RawDatabaseName);
                Assert.True(IniKeys.Exist(MagDataIni.Filename, "DatabaseName", IniFile.Sections.GlobalSettings));
                Assert.False(IniKeys.Exist(MagDataIni.Filename, "NoSuchKey", IniFile.Sections.GlobalSettings));
                // Giving a database also turns on AutoCreateDatabase, which is why finally sets it
                // back to false.
                Assert.True(Settings.AutoCreateDatabase);
                Assert.Equal("Acme Payroll", Settings.PrivateLabelName);
                Assert.Equal("help@acme.example", Settings.PrivateLabelEMail);

                // the key is stored; a key that is not the product's leaves the evaluation in force
                Assert.Equal("TEST-KEY", MagDataIni.ActivationKey);
                Assert.False(Settings.IsActivated);
                Assert.Equal(Utilities.Editions.Trial, Utilities.GetEdition());
            }
            finally
            {
                Settings.DatabaseName = databaseName;
                MagDataIni.ActivationKey = activationKey;
                Settings.AutoCreateDatabase = false;
                Settings.PrivateLabelName = null;
                Settings.PrivateLabelEMail = null;
            }
        }

        /// <summary>
        /// The subclass exists only to reach IniFile.KeyExists through a public static wrapper.
        /// </summary>
        private class IniKeys : IniFile
        {
            public static bool Exist(string filename, string key, string section) => KeyExists(filename, key, section);
        }

        [DatabaseFact]
        public void ImportPayeesRunsWithoutWindowsIntoTheGivenDatabase()
        {
            string databaseName = Settings.DatabaseName;
            string folder = Path.Combine(Path.GetTempPath(), "QuaveNixTest", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string source = Path.Combine(folder, "payees.csv");
            try
            {
                // No source file exists yet, so this Execute only applies --Database (with
                // auto-create) to the new folder. Its ImportPayees object is run again later, once
                // the source file exists.
                var arguments = Parse("--Database=" + Path.Combine(folder, "Payroll"), "ImportPayees", "--Source=" + source, "--PayerId=12-3456789", "--Format=999", "--Delete").Value;
                arguments.Execute();
                using (var context = new QuaveNixContext())
                {
                    // The payer's EIN is the same as the first parse's --PayerId.
                    context.Payers.Add(new Payer() { FileType = "1099NEC", Name = "ACME PAYROLL", Ein = "12-3456789" });
                    context.SaveChanges();
                }

                // a payer that is not in the database
                File.WriteAllText(source, "SMITH,JOHN,123-45-6789,100.00");
                var console = Console.Out;
                var output = new StringWriter();
                Console.SetOut(output);
                try
                {
                    // This parse has no --Database. It still uses the folder set above, because
                    // Settings keeps it.
                    Assert.Equal(0, Parse("ImportPayees", "--Source=" + source, "--PayerId=98-7654321", "--Format=999").Value.ImportPayees.Execute());
                    Assert.Contains("Payer 98-7654321 does not exist.", output.ToString());

                    // the payer is found by its EIN; the import format is not there; the source is kept, as nothing was imported
                    Assert.Equal(0, arguments.ImportPayees.Execute());
                    Assert.Contains("Import format 999 does not exist.", output.ToString());
                    Assert.True(File.Exists(source));
                }
                finally
                {
                    Console.SetOut(console);
                }
                using (var context = new QuaveNixContext())
                {
                    // Neither failing import added a payee to the one payer.
                    Assert.Equal(0, context.Payers.Single().Payees().Count());
                }
            }
            finally
            {
                Settings.DatabaseName = databaseName;
                Settings.AutoCreateDatabase = false;
            }
        }

        [DatabaseFact]
        public void RepairCompactsTheDatabaseKeepsTheOldFileUnderATimestampedNameAndASecuredDatabaseSecured()
        {
            string databaseName = Settings.DatabaseName;
            string folder = Path.Combine(Path.GetTempPath(), "QuaveNixTest", Guid.NewGuid().ToString("N"));
            try
            {
                // The file does not exist yet. Saving through the first context is expected to
                // leave a database holding the two payers.
                Settings.DatabaseName = Path.Combine(folder, "Payroll.mdb");
                using (var context = new QuaveNixContext())
                {
                    context.Payers.Add(new Payer() { FileType = "1099NEC", Name = "ACME PAYROLL", Ein = "12-3456789" });
                    context.Payers.Add(new Payer() { FileType = "W2", Name = "ACME INC", Ein = "98-7654321" });
                    context.SaveChanges();
                }

                // The repair leaves a compacted database under the same name and keeps the old
                // file renamed with a timestamp to the second, matching the
                // Payroll_????-??-??-??-??-?? pattern below.
                Assert.Equal(0, Parse("Repair", "--Silent").Value.RepairDatabase.Execute());

                // the old file is kept (then deleted here: a second repair within the second would take its name)
                File.Delete(Assert.Single(Directory.GetFiles(folder, "Payroll_????-??-??-??-??-??.mdb")));
                // The repair's temporary files are gone when it returns.
                Assert.Empty(Directory.GetFiles(folder, "*.tmp"));
                using (var context = new QuaveNixContext())
                {
                    Assert.Equal(new[] { "ACME INC", "ACME PAYROLL" }, context.Payers.Select(p => p.Name).OrderBy(n => n).ToArray());
                    // Securing the database here lets the second repair show that a secured
                    // database stays secured and can still be read.
                    Assert.True(context.EnableSecurity());
                }

                Assert.Equal(0, Parse("Repair", "--Silent").Value.RepairDatabase.Execute());

                Assert.True(QuaveNixContext.CheckIfSecurityIsEnabled(Settings.DatabaseName));
                using (var context = new QuaveNixContext())
                {
                    Assert.Equal(2, context.Payers.Count());
                }
            }
            finally
            {
                Settings.DatabaseName = databaseName;
                // Repair --Silent turned the static Silent flag on, so it is cleared for later
                // tests.
                Globals.Silent = false;
            }
        }
    }
}

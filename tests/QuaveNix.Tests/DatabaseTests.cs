/*
 * Tests that write real database files through QuaveNixContext and MagSettingsContext and then
 * read them back. Each test points Settings.DatabaseName at a new file in a GUID folder owned by
 * its own class instance, and Dispose deletes that folder. Values are read back in a fresh context
 * after the writing context is disposed, so they come from the file and not from entities the
 * writer still tracks. Two contexts that are open at once stand in for two users when the tests
 * check concurrent saves. DatabaseFact skips every one of these tests outside x64 processes.
 */
using System;
using System.IO;
using System.Linq;
using System.Data.Entity;
using System.Runtime.InteropServices;
using QuaveNix.Data;
using Xunit;

namespace QuaveNix.Tests
{
    /// <summary>
    /// A test of a database file. The Jet provider replacement keeps the file as an SQLite database,
    /// whose native library ships for linux-x64 only, so elsewhere (arm64) these tests are skipped.
    /// </summary>
    public sealed class DatabaseFactAttribute : FactAttribute
    {
        /// <summary>
        /// Sets Skip when the process is not x64, so xUnit reports the test as skipped instead of
        /// running it.
        /// </summary>
        public DatabaseFactAttribute()
        {
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
                Skip = "The SQLite native library behind the Jet provider replacement exists for linux-x64 only.";
        }
    }

    /// <summary>
    /// The database as the program uses it: Settings.DatabaseName names the file and every
    /// QuaveNixContext opens it. Each test gets a new file in a temporary folder. Tests that set
    /// Settings.DatabaseName share this collection, so they do not run at the same time.
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for every test, so each test gets its own
        /// folder, and Dispose removes only that folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "QuaveNix.Tests", Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Only sets the path. The file is created by the first context that uses it, as the
        /// File.Exists check after the first save shows.
        /// </summary>
        private string UseNewDatabase(string name = "MagData2025.mdb")
        {
            string file = Path.Combine(folder, name);
            Settings.DatabaseName = file;
            return file;
        }

        /// <summary>
        /// xUnit calls Dispose after each test. The folder is deleted with everything in it,
        /// including copies such as the backup subfolder.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>
        /// Every payer gets the same EIN and address, so tests tell payers apart by Name or
        /// FileType.
        /// </summary>
        private static Payer NewPayer(string fileType, string name)
        {
            return new Payer { FileType = fileType, Name = name, Ein = "12-3456789", Address = "1 MAIN ST", City = "SPRINGFIELD", State = "IL", Zip = "62701" };
        }

        [DatabaseFact]
        public void NewDatabaseKeepsPayersWithPayeesOfTwoFormTypes()
        {
            string file = UseNewDatabase();
            using (var context = new QuaveNixContext())
            {
                var nec = NewPayer("1099NEC", "ACME INC");
                nec.Payee1099NECs.Add(new Payee1099NEC { Name = "SMITH,JOHN", Tin = "234-56-7890", NonEE = 1200m });
                var w2 = NewPayer("W2", "ACME PAYROLL");
                w2.PayeeW2s.Add(new PayeeW2 { Name = "DOE,JANE", Tin = "345-67-8901", Wages = 50000m, BoxCode1 = "D", BoxAmt1 = 100m });
                context.Payers.Add(nec);
                context.Payers.Add(w2);
                context.SaveChanges();
            }

            Assert.True(File.Exists(file));
            // CheckIfCurrentYear reads the file by its path without opening a context.
            Assert.True(QuaveNixContext.CheckIfCurrentYear(file));
            using (var context = new QuaveNixContext())
            {
                Assert.Equal("2025", context.Metadata.Single(m => m.Key == Metadata.Keys.Year).Value);
                // The metadata rows are written with the database, and the last-modified date is
                // never earlier than the creation date.
                Assert.True(context.Metadata.Single(m => m.Key == Metadata.Keys.DateLastModified).AsDateTime() >= context.Metadata.Single(m => m.Key == Metadata.Keys.DateCreated).AsDateTime());
                Assert.Equal(2, context.CountAllPayees());
                // Payees() returns the payee kind that matches the payer's FileType. The casts
                // hold only because a 1099NEC payer yields Payee1099NEC and a W2 payer yields
                // PayeeW2.
                var nec = (Payee1099NEC)context.Payers.Single(p => p.FileType == "1099NEC").Payees().Single();
                var w2 = (PayeeW2)context.Payers.Single(p => p.FileType == "W2").Payees().Single();
                Assert.Equal(("SMITH,JOHN", "234-56-7890", 1200m), (nec.Name, nec.Tin, nec.NonEE));
                Assert.Equal(("DOE,JANE", 50000m, "D", 100m), (w2.Name, w2.Wages, w2.BoxCode1, w2.BoxAmt1));
            }
        }

        [DatabaseFact]
        public void DeletingPayeesOrAPayerLeavesOtherPayersPayees()
        {
            UseNewDatabase();
            using (var context = new QuaveNixContext())
            {
                foreach (var name in new[] { "FIRST", "SECOND", "THIRD" })
                {
                    var payer = NewPayer("1099NEC", name);
                    payer.Payee1099NECs.Add(new Payee1099NEC { Name = name + ",ONE", NonEE = 1m });
                    payer.Payee1099NECs.Add(new Payee1099NEC { Name = name + ",TWO", NonEE = 2m });
                    context.Payers.Add(payer);
                }
                context.SaveChanges();
            }

            using (var context = new QuaveNixContext())
            {
                // DeletePayees returns how many payees it removed, two here, and keeps FIRST
                // itself as a payer with no payees.
                Assert.Equal(2, context.DeletePayees(context.Payers.Single(p => p.Name == "FIRST")));
                // Deleting a payer (PayersWindow) deletes its payees first, in SaveChanges.
                context.Payers.Remove(context.Payers.Single(p => p.Name == "SECOND"));
                context.SaveChanges();
            }

            using (var context = new QuaveNixContext())
            {
                Assert.Equal(new[] { "FIRST", "THIRD" }, context.Payers.Select(p => p.Name).OrderBy(n => n).ToArray());
                Assert.Equal(new[] { "THIRD,ONE", "THIRD,TWO" }, context.Payee1099NECs.Select(p => p.Name).OrderBy(n => n).ToArray());
            }
        }

        [DatabaseFact]
        public void EnhancedSecurityEncryptsStoredTinsUntilDisabled()
        {
            string file = UseNewDatabase();
            using (var context = new QuaveNixContext())
            {
                var payer = NewPayer("1099NEC", "ACME INC");
                payer.Payee1099NECs.Add(new Payee1099NEC { Name = "SMITH,JOHN", Tin = "234-56-7890", NonEE = 1200m });
                context.Payers.Add(payer);
                context.SaveChanges();
                Assert.False(context.IsSecurityEnabled);

                // Security is enabled after the TIN is already saved, so the existing row must be
                // encrypted in place; EnableSecurity returns true when it succeeds.
                Assert.True(context.EnableSecurity());
            }

            Assert.True(QuaveNixContext.CheckIfSecurityIsEnabled(file));
            using (var context = new QuaveNixContext())
            {
                Assert.True(context.IsSecurityEnabled);
                // Raw SQL bypasses the entity mapping and sees the stored value, which differs
                // from the TIN, while the entity query on the next lines returns it readable.
                string stored = context.Database.SqlQuery<string>("SELECT Tin FROM [1099NECs]").Single();
                Assert.NotEqual("234-56-7890", stored);
                Assert.Equal("234-56-7890", context.Payee1099NECs.Single().Tin);

                Assert.True(context.DisableSecurity());
            }

            // After DisableSecurity the file reports no security, and the raw column below holds
            // the plain TIN again.
            Assert.False(QuaveNixContext.CheckIfSecurityIsEnabled(file));
            using (var context = new QuaveNixContext())
            {
                Assert.Equal("234-56-7890", context.Database.SqlQuery<string>("SELECT Tin FROM [1099NECs]").Single());
            }
        }

        [DatabaseFact]
        public void ABackupCopyMadeAfterSavesHoldsEveryPayerSaved()
        {
            string file = UseNewDatabase();
            // Each payer is saved in its own context, opened and disposed fifteen times, so the
            // file copy checks that every save had reached the file itself.
            for (int i = 1; i <= 15; i++)
            {
                using (var context = new QuaveNixContext())
                {
                    context.Payers.Add(NewPayer("1099NEC", $"PAYER {i}"));
                    context.SaveChanges();
                }
            }

            // backupButton_Click copies the database file alone
            string backup = Path.Combine(folder, "Backup", "MagData2025.mdb");
            Directory.CreateDirectory(Path.GetDirectoryName(backup));
            File.Copy(file, backup);
            // Points the program at the copy, so the count below comes only from the backup.
            Settings.DatabaseName = backup;
            using (var context = new QuaveNixContext())
            {
                Assert.Equal(15, context.Payers.Count());
            }
        }

        [DatabaseFact]
        public void AConflictOnlyInUncomparedColumnsIsOverwrittenWithoutAsking()
        {
            UseNewDatabase();
            using (var context = new QuaveNixContext())
            {
                context.Payers.Add(NewPayer("1099NEC", "ACME INC"));
                context.SaveChanges();
            }

            // Both contexts load the same payer, and the second saves first. The first then saves
            // a different EFiled value; EFiled is not compared for conflicts, so the first save
            // wins without a prompt.
            using (var first = new QuaveNixContext())
            using (var second = new QuaveNixContext())
            {
                var mine = first.Payers.Single();
                var theirs = second.Payers.Single();
                theirs.EFiled = DateTime.Today;
                second.SaveChanges();
                mine.EFiled = DateTime.Today.AddDays(-1);
                first.SaveChanges();
            }

            using (var context = new QuaveNixContext())
            {
                var payer = context.Payers.Single();
                Assert.Equal(DateTime.Today.AddDays(-1), payer.EFiled);
            }
        }

        [DatabaseFact]
        public void ClearingAStoredPayeesNameKeepsThePayee()
        {
            UseNewDatabase();
            using (var context = new QuaveNixContext())
            {
                var payer = NewPayer("1099NEC", "ACME INC");
                payer.Payee1099NECs.Add(new Payee1099NEC { Name = "SMITH,JOHN", NonEE = 1200m });
                context.Payers.Add(payer);
                context.SaveChanges();
            }

            using (var context = new QuaveNixContext())
            {
                // An empty name is saved without the payee row being deleted, so its NonEE amount
                // survives.
                context.Payee1099NECs.Single().Name = "";
                context.SaveChanges();
            }

            using (var context = new QuaveNixContext())
            {
                Assert.Equal(1200m, context.Payee1099NECs.Single().NonEE);
            }
        }

        [DatabaseFact]
        public void AChangeToAPayerAnotherUserDeletedIsDropped()
        {
            UseNewDatabase();
            using (var context = new QuaveNixContext())
            {
                context.Payers.Add(NewPayer("1099NEC", "ACME INC"));
                context.SaveChanges();
            }

            using (var first = new QuaveNixContext())
            using (var second = new QuaveNixContext())
            {
                // The first context loaded the payer before the second deleted it. The first
                // context's save of the City change is dropped without an error, and the payer
                // stays deleted.
                var mine = first.Payers.Single();
                second.Payers.Remove(second.Payers.Single());
                second.SaveChanges();
                mine.City = "CHICAGO";
                first.SaveChanges();
            }

            using (var context = new QuaveNixContext())
            {
                Assert.Empty(context.Payers);
            }
        }

        [DatabaseFact]
        public void AnOlderDatabaseGetsTheTablesAndColumnsItLacks()
        {
            UseNewDatabase("Old.mdb");
            using (var context = new QuaveNixContext())
            {
                // Dropping a table and a column makes the file look like an older schema.
                context.Database.ExecuteSqlCommand("DROP TABLE [1095Cs]");
                context.Database.ExecuteSqlCommand("ALTER TABLE [1099NECs] DROP COLUMN [GPara]");
            }

            // The same file under another name is a database this process has not opened yet.
            File.Copy(Path.Combine(folder, "Old.mdb"), UseNewDatabase());
            // Saving a GPara value and a 1095C payee proves that the missing column and table were
            // added back when the copy was opened.
            using (var context = new QuaveNixContext())
            {
                var payer = NewPayer("1099NEC", "ACME INC");
                payer.Payee1099NECs.Add(new Payee1099NEC { Name = "SMITH,JOHN", GPara = 5m });
                payer.Payee1095Cs.Add(new Payee1095C { Name = "DOE,JANE" });
                context.Payers.Add(payer);
                context.SaveChanges();
            }
            using (var context = new QuaveNixContext())
            {
                Assert.Equal(5m, context.Payee1099NECs.Single().GPara);
                Assert.Equal("DOE,JANE", context.Payee1095Cs.Single().Name);
            }
        }

        [DatabaseFact]
        public void ImportLayoutsAndFieldNumbersComeFromTheSettingsDatabase()
        {
            // Link is the key of the layout added to the shared settings database. The finally
            // block removes that layout so later runs do not find it.
            int link;
            using (var context = new MagSettingsContext())
            {
                // FormNum decides the entity type that GetEntityType returns, here Payee1099NEC.
                var layout = new DC1 { FDescription = "NEC LAYOUT", FormNum = DC1.FormNums.Payee1099NEC, FType = DC1.FTypes.Delimeted };
                layout.Fields.Add(new DC2 { Name = "Amount", Pos1 = 3 });
                context.DC1s.Add(layout);
                context.SaveChanges();
                link = layout.Link;
            }
            try
            {
                using (var context = new MagSettingsContext())
                {
                    var layout = context.DC1s.Single(d => d.Link == link);
                    Assert.Equal(typeof(Payee1099NEC), layout.GetEntityType());
                    // Pos1 reads back as the float 3.
                    Assert.Equal(("Amount", 3f), (layout.Fields.Single().Name, layout.Fields.Single().Pos1));
                }
                // The number the shipped field catalogue (dc3) gives.
                Assert.Equal(17d, Item.GetFields(typeof(Payee1099NEC))["NonEE"].FldNumber);
            }
            finally
            {
                using (var context = new MagSettingsContext())
                {
                    // The layout's fields are loaded with it before the layout is removed.
                    context.DC1s.Remove(context.DC1s.Include(d => d.Fields).Single(d => d.Link == link));
                    context.SaveChanges();
                }
            }
        }
    }
}

/*
 * Checks the payer and payee rules on Payer objects built in memory: how payee state codes are
 * tallied against the payer's own state numbers, what CopyTo carries over, how
 * CreateSecondCorrection builds a new payee record for two form kinds, and that Payees<T> hands
 * back the payer's own list. One test instead works on a database file: it stores a payer with one
 * payee, turns security on, adds a second correction from a new context, then reads the Tin column
 * both as raw SQL and through the context.
 */
using System;
using System.IO;
using System.Linq;
using QuaveNix.Data;
using Xunit;

namespace QuaveNix.Tests
{
    /// <summary>
    /// The payer and payee rules the payers window and the payee windows rest on, run on objects
    /// made in memory; the second correction under enhanced security over a database file.
    /// </summary>
    [Collection("Database")]
    public class PayersAndPayeesTests
    {
        [Fact]
        public void PayeeStatesTellWhichStateNumbersThePayerNeeds()
        {
            // The payees name CA twice, once as "ca", and NY once; TX is a payer state that no
            // payee uses, and it has no state number.
            var payer = new Payer { FileType = "1099NEC", State1 = "CA", StateNum1 = "123-4567", State2 = "TX" };
            payer.Payee1099NECs.Add(new Payee1099NEC { St1 = "ca", St2 = "NY" });
            payer.Payee1099NECs.Add(new Payee1099NEC { St1 = "CA" });

            // GetPayeeStateFilings counts payees per state code from both St1 and St2; the asserts
            // show "ca" and "CA" fold into one count of 2, lookups ignore case ("ny" finds NY),
            // and a payer state with no payee is not a key.
            var filings = payer.GetPayeeStateFilings();

            Assert.Equal(2, filings["CA"]);
            Assert.Equal(1, filings["ny"]);
            Assert.False(filings.ContainsKey("TX"));
            // GetStateNumber matches the payer's own state slots ignoring case; it gives null both
            // for a slot with no number (TX) and for a state the payer does not have (NY).
            Assert.Equal("123-4567", payer.GetStateNumber("ca"));
            Assert.Null(payer.GetStateNumber("TX"));
            Assert.Null(payer.GetStateNumber("NY"));
        }

        [Fact]
        public void ACopiedPayerTakesTheValuesButNotTheKeysNorThePayees()
        {
            // RecordNumber 7 and a payee are set on the source only so the test can show that
            // neither is carried over.
            var source = new Payer { RecordNumber = 7, FileType = "1099NEC", Name = "ACME INC", Ein = "12-3456789", State1 = "CA", StateNum1 = "123-4567" };
            source.Payee1099NECs.Add(new Payee1099NEC { Payer = source, Name = "DOE JOHN" });

            // a copy goes to a payer of the type chosen for it; a split keeps the type
            var copy = new Payer { FileType = "1099MISC" };
            // The second argument decides FileType: with false the target keeps the type it
            // already has, with true it takes the source's, as the FileType asserts show.
            source.CopyTo(copy, false);
            var split = new Payer();
            source.CopyTo(split, true);

            Assert.Equal("1099MISC", copy.FileType);
            Assert.Equal("1099NEC", split.FileType);
            Assert.Equal("ACME INC", split.Name);
            Assert.Equal("123-4567", split.GetStateNumber("CA"));
            // Keys are not copied: the record number stays 0 and the split keeps its own Id.
            Assert.Equal(0, split.RecordNumber);
            Assert.NotEqual(source.Id, split.Id);
            // Payees stay with the source; the split starts with none.
            Assert.Equal(1, source.PayeeCount);
            Assert.Equal(0, split.PayeeCount);
        }

        [Fact]
        public void ASecondCorrectionIsANewRecordOfTheSamePayee()
        {
            var payer = new Payer { FileType = "1099NEC" };
            // An NEC payee that is already e-filed and has an amount of 1000, so the test can see
            // which fields the correction resets.
            var nec = new Payee1099NEC { Payer = payer, Name = "DOE JOHN", Tin = "123-45-6789", NonEE = 1000m, EfileStatus = Payee.EfileStatuses.EFiled };

            // For an NEC payee the result is a new record linked back through ParentId, keeping
            // the payer, name and TIN, but marked Corrected, with NonEE back to 0, GPara null and
            // the e-file status reset to not filed.
            var secondNec = nec.CreateSecondCorrection();

            // the form's own copy: corrected, reported boxes zeroed, to be e-filed
            Assert.Same(payer, secondNec.Payer);
            Assert.Equal(nec.Id, secondNec.ParentId);
            Assert.NotEqual(nec.Id, secondNec.Id);
            Assert.Equal("DOE JOHN", secondNec.Name);
            Assert.Equal("123-45-6789", secondNec.Tin);
            Assert.Equal(Payee.Correcteds.Corrected, secondNec.Corrected);
            Assert.Equal(0m, secondNec.NonEE);
            Assert.Null(secondNec.GPara);
            Assert.Equal(Payee.EfileStatuses.NotEFiled, secondNec.EfileStatus);

            // An INT payee goes the other way: its copy is flagged Second and Modified and keeps
            // the withholding of 12.
            var interest = new Payee1099INT { Payer = payer, Name = "DOE JOHN", Tin = "123-45-6789", FedTax = 12m };

            var secondInterest = interest.CreateSecondCorrection();

            // the shared copy: a second correction with the same figures
            Assert.Same(payer, secondInterest.Payer);
            Assert.Equal(Payee.Correcteds.Second, secondInterest.Corrected);
            Assert.True(secondInterest.Modified);
            Assert.Equal(12m, secondInterest.FedTax);
        }

        [DatabaseFact]
        public void ASecondCorrectionUnderEnhancedSecurityStoresItsTinEncrypted()
        {
            // Each run points Settings.DatabaseName at a file inside a new GUID-named temp folder,
            // which the last line deletes whole.
            Settings.DatabaseName = Path.Combine(Path.GetTempPath(), "QuaveNix.Tests", Guid.NewGuid().ToString("N"), "MagData2025.mdb");
            using (var context = new QuaveNixContext())
            {
                var payer = new Payer { FileType = "1099NEC", Name = "ACME INC" };
                payer.Payee1099NECs.Add(new Payee1099NEC { Name = "DOE JOHN", Tin = "123-45-6789", NonEE = 1000m });
                context.Payers.Add(payer);
                context.SaveChanges();
                // Security is turned on only after the plain payee is saved, so the correction
                // added in the next context is written with security already on.
                Assert.True(context.EnableSecurity());
            }

            using (var context = new QuaveNixContext())
            {
                // The correction is built from the payee as loaded by a new context, not from the
                // object made above.
                context.Payee1099NECs.Add(context.Payee1099NECs.Single().CreateSecondCorrection());
                context.SaveChanges();
            }

            using (var context = new QuaveNixContext())
            {
                // Raw SQL skips the entity layer, so neither stored Tin may equal the plain value,
                // while reading through the context must give the plain value for both rows.
                Assert.All(context.Database.SqlQuery<string>("SELECT Tin FROM [1099NECs]").ToList(), tin => Assert.NotEqual("123-45-6789", tin));
                Assert.Equal(new[] { "123-45-6789", "123-45-6789" }, context.Payee1099NECs.ToList().Select(p => p.Tin));
                Assert.True(context.DisableSecurity());
            }
            Directory.Delete(Path.GetDirectoryName(Settings.DatabaseName), true);
        }

        [Fact]
        public void TheUnder600SelectionWorksOnThePayersOwnListOfOriginals()
        {
            var payer = new Payer { FileType = "1099MISC" };
            var original = new Payee1099MISC { Payer = payer, Rents = 599m };
            // Only this payee has Corrected set ("X"); the other keeps its default, which the
            // asserts show equals Payee.Correcteds.Original.
            var corrected = new Payee1099MISC { Payer = payer, Rents = 10m, Corrected = "X" };
            payer.Payee1099MISCs.Add(original);
            payer.Payee1099MISCs.Add(corrected);

            // the windows remove payees from this list; only originals ("N") are removed
            Assert.Same(payer.Payee1099MISCs, payer.Payees<Payee1099MISC>());
            Assert.Same(payer.Payee1099NECs, payer.Payees<Payee1099NEC>());
            Assert.Equal(Payee.Correcteds.Original, original.Corrected);
            Assert.Equal(Payee.Correcteds.Corrected, corrected.Corrected);
        }
    }
}

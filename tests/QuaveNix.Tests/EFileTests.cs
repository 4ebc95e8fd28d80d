/*
 * Checks, record by record, the fixed-width files the e-file generators write. Each test builds
 * payers and payees in memory and hands them to a generator subclass. The subclass overrides
 * LoadPayers, SaveEFile, the UI-thread call and the user prompts. The test calls CreateEFile with
 * a request naming the output file, then splits that file into records of the format's fixed
 * length and checks record kinds and field offsets. Several tests also check that EFileFactory
 * picks the same generator class for the request. One test runs over a real database, which is why
 * the class joins the Database collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using QuaveNix.Data;
using QuaveNix.EFile;
using Xunit;
using Request = QuaveNix.EFile.EFile.EFileRequest;
using Response = QuaveNix.EFile.EFile.EFileResponse;

namespace QuaveNix.Tests
{
    /// <summary>
    /// The e-file generators as the e-file window runs them (CreateEFile with a request): one
    /// through the factory over a database, the others over payers and payees made here, each
    /// through a subclass that hands it the payers, keeps the e-file row instead of saving it and
    /// answers the two questions the driver asks the user.
    /// </summary>
    [Collection("Database")]
    public class EFileTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test writes under its own folder.
        /// NewRequest adds a fresh subfolder for every file.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "efile-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The delete is recursive because files sit in per-request subfolders, and also remove the
        /// database the database test creates.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void FireFileHoldsOnePayerGroupPerPayerWithItsAmountsAndTotals()
        {
            var nec = NewPayer(1, "1099NEC");
            AddPayee(nec, new Payee1099NEC { Name = "DOE JOHN", NonEE = 1500m, FedTax = 100m });
            // Two payers of different form types, the second with two payees, so the file holds
            // one A…C group per payer.
            var misc = NewPayer(2, "1099MISC");
            AddPayee(misc, new Payee1099MISC { Name = "ROE JANE", Rents = 1200m, Royalties = 300m });
            AddPayee(misc, new Payee1099MISC { Name = "POE ANN", Rents = 800m });

            var generator = new Fire1220 { Payers = { nec, misc } };
            var response = generator.CreateEFile(NewRequest(EFile.EFile.Kinds.IRS_1220, "FILING1099"));

            // 748 is the FIRE record length. ReadRecords also checks that every line has exactly
            // that length.
            var records = ReadRecords(response, 748);
            // The record kinds run: T; then A, B, C for the NEC payer; then A, B, B, C for the
            // MISC payer; then F.
            Assert.Equal("TABCABBCF", string.Concat(records.Select(r => r[0])));
            // The T record counts payees across all payers: 1 + 2 = 3.
            Assert.Equal("00000003", records[0].Substring(295, 8));                       // T: payees in the file
            Assert.Equal("ACME HOLDINGS", records[0].Substring(109, 40).Trim());          // T: company
            Assert.Equal("4 PINE RD".PadRight(40) + "DURHAM".PadRight(40) + "NC27701", records[0].Substring(189, 87));
            // Records 1 through 9 carry their own sequence number at the same offset.
            Assert.Equal(Enumerable.Range(1, 9).Select(i => i.ToString("00000000")), records.Select(r => r.Substring(499, 8)));
            Assert.Equal("NE", records[1].Substring(25, 2));                             // A: type of return
            // The NEC payee has NonEE and FedTax, so the A record lists amount codes 1 and 4.
            Assert.Equal("14", records[1].Substring(27, 18).Trim());                     // A: amount codes
            // Amounts are in cents, zero-padded to twelve: 1500.00 becomes 000000150000 and 100.00
            // becomes 000000010000.
            Assert.Equal("000000150000", records[2].Substring(54, 12));                  // B: amount 1
            Assert.Equal("000000010000", records[2].Substring(90, 12));                  // B: amount 4
            Assert.Equal("DOE JOHN", records[2].Substring(287, 40).Trim());
            // Record 4 is the MISC payer's A record. Rents and Royalties give codes 1 and 2.
            Assert.Equal("12", records[4].Substring(27, 18).Trim());
            Assert.Equal("00000002", records[7].Substring(1, 8));                        // C: payees
            // Total 1 of the MISC group is rents 1200 + 800 = 2000.00, which is 200000 cents
            // padded to 18 digits. Total 2 is royalties of 300.00, which is 30000.
            Assert.Equal(new string('0', 12) + "200000", records[7].Substring(15, 18)); // C: total 1
            Assert.Equal(new string('0', 13) + "30000", records[7].Substring(33, 18));  // C: total 2
            // The F record counts A records: one per payer, so 2.
            Assert.Equal("00000002", records[8].Substring(1, 8));                        // F: A records

            Assert.True(response.Success);
            Assert.Equal(2, response.NumberOfDistinctPayers);
            Assert.Equal(3, response.NumberOfPayees);
            Assert.Equal("1099", response.eFile.Kind);
            // Attachments appear in the order the generator adds them: a Payee Details Report per
            // payer, then the file, then the transmittal summary.
            Assert.Equal(new[] { "Payee Details Report", "Payee Details Report", "E-File", "IRS Transmittal Summary" }, response.eFile.Attachments.Select(a => a.Kind));
            Assert.Equal(2, response.eFile.EFilePayers.Count);
            // SaveEFile captured the row, so the response and the saved row must be the same
            // object.
            Assert.Same(response.eFile, generator.Saved);
            // A file that is not a test marks every filed payee EFiled.
            Assert.All(nec.Payees().Concat(misc.Payees()), p => Assert.Equal(Payee.EfileStatuses.EFiled, p.EfileStatus));
        }

        [Fact]
        public void NorthCarolinaFileTakesThePayeesOfTheStateWithItsNumberAndAKRecord()
        {
            var payer = NewPayer(1, "1099NEC");
            payer.State1 = "NC";
            payer.StateNum1 = "600123456";
            AddPayee(payer, new Payee1099NEC { Name = "DOE JOHN", NonEE = 1500m, St1 = "NC", StTax1 = 50m, StIncome1 = 1500m });
            // The payee with St1 = SC is left out of the NC file, so only one B record remains.
            AddPayee(payer, new Payee1099NEC { Name = "ROE JANE", NonEE = 900m, St1 = "SC", StTax1 = 20m, StIncome1 = 900m });

            // The factory picks the NC subclass when the request's State is NC.
            Assert.IsType<EFile1220_NC>(EFileFactory.Create(NewRequest(EFile.EFile.Kinds.IRS_1220, "FILING1099", "NC")));
            var response = new FireNC { Payers = { payer } }.CreateEFile(NewRequest(EFile.EFile.Kinds.IRS_1220, "FILING1099", "NC"));

            var records = ReadRecords(response, 748);
            Assert.Equal("TABCKF", string.Concat(records.Select(r => r[0])));
            // The B record carries the payer's state number, then NC income and tax in cents: 1500
            // becomes 000000150000 and 50 becomes 000000005000.
            Assert.Equal("600123456", records[2].Substring(664, 9));                     // B: NC withholding number
            Assert.Equal("NC", records[2].Substring(687, 2));
            Assert.Equal("000000150000", records[2].Substring(710, 12));                 // B: NC income
            Assert.Equal("000000005000", records[2].Substring(722, 12));                 // B: NC tax withheld
            Assert.Equal("00000001", records[4].Substring(1, 8));                        // K: payees of the state
            // The K record totals state tax for the state's one payee: 50.00 becomes 5000 cents
            // padded to 18.
            Assert.Equal(new string('0', 14) + "5000", records[4].Substring(706, 18));  // K: state tax
            Assert.Equal("37", records[4].Substring(746, 2));                            // K: NC code
            // A state file gives the state's web site in the response and leaves the row's
            // Interface unset.
            Assert.Equal("https://www.ncdor.gov/", response.WebSite);
            Assert.Null(response.eFile.Interface);
        }

        [Fact]
        public void NebraskaFilePutsThePayersNebraskaIdIntoTheARecord()
        {
            var payer = NewPayer(1, "1099NEC");
            payer.State1 = "NE";
            payer.StateNum1 = "21-1234567";
            AddPayee(payer, new Payee1099NEC { Name = "DOE JOHN", NonEE = 1500m, St1 = "NE", StTax1 = 50m, StIncome1 = 1500m });

            var response = new FireNE { Payers = { payer } }.CreateEFile(NewRequest(EFile.EFile.Kinds.IRS_1220, "FILING1099", "NE"));

            // The expected A-record value keeps the digits after the dash, 1234567, padded with
            // zeros to nine.
            Assert.Equal("001234567", ReadRecords(response, 748)[1].Substring(370, 9));   // A: NE withholding ID
        }

        [Fact]
        public void Form1042SFileHoldsTheRecipientUnderItsWithholdingAgent()
        {
            var payer = NewPayer(1, "1042S");
            // The payee's State is cleared after AddPayee has set it.
            AddPayee(payer, new Payee1042S { Name = "MUELLER HANS", IncomeCode = "06", GrossIncome = 1000m, FedTax = 300m, TaxRate3 = 30.0, CountryCode = "GM", RecipCountryCode = "GM" }).State = null;

            var request = NewRequest(EFile.EFile.Kinds.IRS_1187, "FILING1042S");
            // The Test flag marks the T record TEST and leaves payee statuses unchanged.
            request.Test = true;
            Assert.IsType<EFile1187>(EFileFactory.Create(request));
            var response = new Fire1187 { Payers = { payer } }.CreateEFile(request);

            // The 1042-S format uses 1020-character records, with kinds T, W, Q, C, F.
            var records = ReadRecords(response, 1020);
            Assert.Equal("TWQCF", string.Concat(records.Select(r => r[0])));
            Assert.Equal("TEST", records[0].Substring(194, 4));                          // as ManualEFileWindow reads it
            Assert.Equal("0", records[1].Substring(1, 1));                               // W: original returns
            Assert.Equal("06", records[2].Substring(268, 2));                            // Q: income code
            // Gross income 1000.00 becomes 100000 cents. A TaxRate3 of 30.0 is written as 3000,
            // with two implied decimals.
            Assert.Equal("000000100000", records[2].Substring(270, 12));                 // Q: gross income
            Assert.Equal("3000", records[2].Substring(371, 4));                          // Q: chapter 3 rate
            Assert.Equal("00000001", records[3].Substring(1, 8));
            // FedTax 300.00 becomes 30000 cents, padded to fifteen.
            Assert.Equal(new string('0', 10) + "30000", records[3].Substring(24, 15));  // C: tax withheld
            Assert.Equal("1042S", response.eFile.Kind);
            Assert.All(payer.Payees(), p => Assert.Equal(Payee.EfileStatuses.NotEFiled, p.EfileStatus)); // a test file files nothing
        }

        [Fact]
        public void PayeeThatFailsValidationStopsTheFileUnlessTheUserIgnoresIt()
        {
            var payer = NewPayer(1, "1099NEC");
            // A negative NonEE fails validation.
            var invalid = AddPayee(payer, new Payee1099NEC { Name = "DOE JOHN", NonEE = -5m });

            var generator = new Fire1220 { Payers = { payer } };
            var request = NewRequest(EFile.EFile.Kinds.IRS_1220, "FILING1099");
            // ConfirmValidationWarnings returns false, so CreateEFile reports failure, writes no
            // file and saves no row.
            var response = generator.CreateEFile(request);

            Assert.False(response.Success);
            Assert.False(File.Exists(request.Filename));
            Assert.Null(generator.Saved);
            // The warnings map is keyed by the failing payee object itself.
            Assert.Equal(new object[] { invalid }, generator.Warnings.Keys);
            Assert.Contains("Nonemployee compensation must be a positive amount", generator.Warnings[invalid].Select(w => w.ErrorMessage));

            generator.IgnoreWarnings = true;
            // Once the user agrees to ignore warnings, the same payee goes through. A new request
            // is used so the file goes to a fresh path.
            Assert.True(generator.CreateEFile(NewRequest(EFile.EFile.Kinds.IRS_1220, "FILING1099")).Success);
        }

        [Fact]
        public void PayeesFiledBeforeAreLeftOutWhenTheUserAsksForNewOnes()
        {
            var payer = NewPayer(1, "1099NEC");
            // This payee was filed before, and AskNewPayeesOnly answers true below, so it is
            // skipped and only one B record is written.
            AddPayee(payer, new Payee1099NEC { Name = "DOE JOHN", NonEE = 1500m }).EfileStatus = Payee.EfileStatuses.EFiled;
            AddPayee(payer, new Payee1099NEC { Name = "ROE JANE", NonEE = 900m });

            var response = new Fire1220 { Payers = { payer }, NewPayeesOnly = true }.CreateEFile(NewRequest(EFile.EFile.Kinds.IRS_1220, "FILING1099"));

            var records = ReadRecords(response, 748);
            Assert.Equal("TABCF", string.Concat(records.Select(r => r[0])));
            Assert.Equal("ROE JANE", records[2].Substring(287, 40).Trim());
        }

        [Fact]
        public void SsaFileHoldsTheWagesOfEachEmployeeAndTheEmployerTotals()
        {
            var payer = NewPayer(1, "W2");
            AddPayee(payer, new PayeeW2 { Name = "JOHN DOE", Wages = 50000m, FedTax = 6000m, SSWage = 50000m, SSTax = 3100m, MediWage = 50000m, MediTax = 725m, BoxCode1 = "D", BoxAmt1 = 2000m });
            // Cents in the second payee check the totals: wages 50000 + 30000.50 = 80000.50,
            // written 000000008000050. SS tax 3100 + 1860.03 = 4960.03, written 000000000496003.
            AddPayee(payer, new PayeeW2 { Name = "JANE ROE", Wages = 30000.5m, FedTax = 2500m, SSWage = 30000.5m, SSTax = 1860.03m, MediWage = 30000.5m, MediTax = 435.01m });

            Assert.IsType<EFileW2>(EFileFactory.Create(NewRequest(EFile.EFile.Kinds.SSA, "FILINGW2")));
            var response = new Ssa { Payers = { payer } }.CreateEFile(NewRequest(EFile.EFile.Kinds.SSA, "FILINGW2"));

            // SSA records are 512 characters, with two-letter kinds.
            var records = ReadRecords(response, 512);
            Assert.Equal(new[] { "RA", "RE", "RW", "RW", "RT", "RF" }, records.Select(r => r.Substring(0, 2)));
            Assert.Equal("ACME HOLDINGS", records[0].Substring(37, 57).Trim());          // RA: company
            // The employer address takes 22 characters, the city 22, then state and ZIP: 51 in
            // all.
            Assert.Equal("4 PINE RD".PadRight(22) + "DURHAM".PadRight(22) + "NC27701", records[0].Substring(116, 51));
            // The W-2 name is split into separate first-name and last-name fields.
            Assert.Equal("JOHN", records[2].Substring(11, 15).Trim());
            Assert.Equal("DOE", records[2].Substring(41, 20).Trim());
            Assert.Equal("00005000000", records[2].Substring(187, 11));                  // RW: wages
            Assert.Equal("00000600000", records[2].Substring(198, 11));                  // RW: federal tax
            // The code D amount of 2000.00 becomes 00000200000 in its eleven-digit field.
            Assert.Equal("00000200000", records[2].Substring(286, 11));                  // RW: code D
            Assert.Equal("0000002", records[4].Substring(2, 7));                         // RT: RW records
            Assert.Equal("000000008000050", records[4].Substring(9, 15));                // RT: wages
            // Federal tax totals 6000 + 2500 = 8500.00, written 000000000850000.
            Assert.Equal("000000000850000", records[4].Substring(24, 15));               // RT: federal tax
            Assert.Equal("000000000496003", records[4].Substring(54, 15));               // RT: SS tax
            Assert.Equal("000000002", records[5].Substring(7, 9));                       // RF: RW records
            Assert.Equal("W2", response.eFile.Kind);
            using (var pdf = new MemoryStream())
            {
                // The 6559 transmittal is a PDF attachment, read back with PdfPig. Its text joins
                // payer name, EIN, W-2 count, total wages and total federal tax.
                response.eFile.Attachments.Single(a => a.Kind == "SSA Transmittal 6559").Save(pdf);
                using (var document = UglyToad.PdfPig.PdfDocument.Open(pdf.ToArray()))
                    Assert.Contains("ACME INC 1 | 41-7654321 | 2 | 80000.5 | 8500", string.Concat(document.GetPages().Select(p => p.Text)));
            }
        }

        [Fact]
        public void WisconsinW2FileAddsTheStateRecordOfEachEmployeeOfTheState()
        {
            var payer = NewPayer(1, "W2");
            payer.State1 = "WI";
            payer.StateNum1 = "036-0000123456";
            AddPayee(payer, new PayeeW2 { Name = "JOHN DOE", Wages = 50000m, St1 = "WI", StWage1 = 50000m, StTax1 = 2500m });
            // Only the employee with St1 = WI is filed: there is one RW with its RS record.
            AddPayee(payer, new PayeeW2 { Name = "JANE ROE", Wages = 30000m, St1 = "MN", StWage1 = 30000m, StTax1 = 1500m });

            Assert.IsType<EFileW2_WI>(EFileFactory.Create(NewRequest(EFile.EFile.Kinds.SSA, "FILINGW2", "WI")));
            var response = new SsaWI { Payers = { payer } }.CreateEFile(NewRequest(EFile.EFile.Kinds.SSA, "FILINGW2", "WI"));

            var records = ReadRecords(response, 512);
            Assert.Equal(new[] { "RA", "RE", "RW", "RS", "RT", "RV", "RF" }, records.Select(r => r.Substring(0, 2)));
            var rs = records[3];
            Assert.Equal("55", rs.Substring(2, 2));                                     // RS: WI code
            Assert.Equal("DOE", rs.Substring(48, 20).Trim());
            // The account number keeps its digits and drops the dash: 036-0000123456 becomes
            // 0360000123456.
            Assert.Equal("0360000123456", rs.Substring(247, 20).Trim());                // RS: WI account number
            Assert.Equal("00005000000", rs.Substring(275, 11));                          // RS: state wages
            Assert.Equal("00000250000", rs.Substring(286, 11));                          // RS: state tax
            // After the state tax field, the rest of the 512-character record is blank.
            Assert.Equal(new string(' ', 215), rs.Substring(297, 215));
            Assert.Equal("0000001", records[5].Substring(2, 7));                         // RV: RS records
        }

        [Fact]
        public void WestVirginiaW2TotalTaxDueCountsAQuarterLeftBlankAsZero()
        {
            var payer = NewPayer(1, "W2");
            AddPayee(payer, new PayeeW2 { Name = "JOHN DOE", Wages = 50000m, St1 = "WV", StWage1 = 50000m, StTax1 = 2500m });
            var request = NewRequest(EFile.EFile.Kinds.SSA, "FILINGW2", "WV");
            // Q4TaxDue is left null and counts as zero: 600 + 650 + 700 = 1950.00, written
            // 000000001950.
            request.StateSpecificData = new Request.WestVirginiaW2 { Q1TaxDue = 600m, Q2TaxDue = 650m, Q3TaxDue = 700m };

            var records = ReadRecords(new SsaWV { Payers = { payer } }.CreateEFile(request), 512);
            Assert.Equal("000000001950", records[5].Substring(80, 12));                  // RV: total tax due
        }

        [DatabaseFact]
        public void FactoryGeneratorFilesThePayersOfTheDatabaseAndSavesTheEFile()
        {
            // Points the data context at a database file inside this test's folder.
            Settings.DatabaseName = Path.Combine(folder, "MagData2025.mdb");
            using (var context = new QuaveNixContext())
            {
                // The payer is given record number 0. The saved row ends up numbered 1, which is
                // what PayerIDs then selects.
                var payer = NewPayer(0, "1099NEC");
                payer.Payee1099NECs.Add(new Payee1099NEC { Name = "DOE JOHN", Tin = "123-45-6780", Address = "3 ELM ST", City = "RALEIGH", State = "NC", Zip = "27601", NonEE = 1500m });
                context.Payers.Add(payer);
                context.SaveChanges();
            }
            var request = NewRequest(EFile.EFile.Kinds.IRS_1220, "FILING1099");
            request.PayerIDs = new[] { 1 };

            // The factory overload that takes a CancellationToken also returns the base FIRE
            // generator.
            Assert.IsType<EFile1220>(EFileFactory.Create(System.Threading.CancellationToken.None, request));
            // Fire1220OverDatabase overrides only InvokeOnUIThread. Its payers therefore come from
            // the database, and its e-file row is saved there.
            Assert.Equal("TABCF", string.Concat(ReadRecords(new Fire1220OverDatabase().CreateEFile(request), 748).Select(r => r[0])));

            using (var context = new QuaveNixContext())
            {
                var eFile = context.EFiles.Single();
                // The kinds are sorted because rows read back from the database come in no
                // guaranteed order.
                Assert.Equal(new[] { "E-File", "IRS Transmittal Summary", "Payee Details Report" }, eFile.Attachments.Select(a => a.Kind).OrderBy(k => k));
                Assert.Equal(1, eFile.EFilePayers.Single().PayerRecordNumber);
                Assert.Equal(Payee.EfileStatuses.EFiled, context.Payee1099NECs.Single().EfileStatus);
            }
        }

        #region Payers and generators made here
        /// <summary>
        /// PayerIDs 1 and 2 cover the payer numbers these tests use. Transmit's company and address
        /// are what the T and RA records show.
        /// </summary>
        private Request NewRequest(EFile.EFile.Kinds kind, string whatToFile, string state = null)
        {
            return new Request
            {
                Kind = kind,
                YearToFile = 2025,
                State = state,
                Filename = Path.Combine(folder, Guid.NewGuid().ToString("N"), "EFILE.TXT"),
                PayerIDs = new[] { 1, 2 },
                IncludeOriginal = true,
                Transmit = new Transmit
                {
                    WhatToFile = whatToFile,
                    YearToFile = "2025",
                    TransmitterEin = "41-1234567",
                    TCC = "12ABC",
                    TCC1042S = "34DEF",
                    PIN = "AB12CD34",
                    PreparerCode = "L",
                    Transmitter1 = "ACME PAYROLL",
                    TransmitterAddress = "1 MAIN ST",
                    TransmitterCity = "RALEIGH",
                    TransmitterState = "NC",
                    TransmitterZip = "27601",
                    TransmitterContact = "PAT SMITH",
                    TransmitterEmail = "PAT@EXAMPLE.COM",
                    Company = "ACME HOLDINGS",
                    Address = "4 PINE RD",
                    City = "DURHAM",
                    State = "NC",
                    Zip = "27701"
                }
            };
        }

        /// <summary>
        /// The EIN ends in the record number, so record 1 gives 41-7654321, the EIN the 6559 text
        /// shows.
        /// </summary>
        private static Payer NewPayer(int recordNumber, string fileType)
        {
            return new Payer { RecordNumber = recordNumber, FileType = fileType, Name = "ACME INC " + recordNumber, NameControl = "ACME", Ein = "41-765432" + recordNumber, Address = "2 OAK AVE", City = "RALEIGH", State = "NC", Zip = "27601" };
        }

        /// <summary>
        /// Numbers each payee after those of its type on the payer, starting at 1. The TIN is
        /// derived from that number: record 1 gives 123-45-6781.
        /// </summary>
        private static T AddPayee<T>(Payer payer, T payee) where T : Payee
        {
            var payees = payer.Payees<T>();
            payee.RecordNumber = payees.Count + 1;
            payee.Payer = payer;
            payee.Tin = "123-45-67" + (80 + payee.RecordNumber);
            payee.Address = "3 ELM ST";
            payee.City = "RALEIGH";
            payee.State = "NC";
            payee.Zip = "27601";
            payees.Add(payee);
            return payee;
        }

        /// <summary>
        /// Success is checked first, so a failed generation shows there and not as a missing file.
        /// The text splits on CRLF, and the trailing line end leaves an empty last piece, which is
        /// checked and dropped. Every remaining record must have exactly the format's length.
        /// </summary>
        private static List<string> ReadRecords(Response response, int recordLength)
        {
            Assert.True(response.Success);
            var text = File.ReadAllText(response.EFileRequest.Filename);
            var records = text.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();
            Assert.Equal(string.Empty, records.Last());
            records.RemoveAt(records.Count - 1);
            Assert.All(records, r => Assert.Equal(recordLength, r.Length));
            return records;
        }

        /// <summary>
        /// EFile1220 over the payers made here; records the warnings and answers the questions as
        /// told.
        /// </summary>
        private class Fire1220 : EFile1220
        {
            public List<Payer> Payers = new List<Payer>();
            /// <summary>
            /// Holds the row SaveEFile was given; it stays null when the file stops before saving.
            /// </summary>
            public Data.EFile Saved;
            /// <summary>
            /// Holds the warnings the generator passed to ConfirmValidationWarnings, keyed by the
            /// failing object.
            /// </summary>
            public Dictionary<object, List<ValidationResult>> Warnings;
            /// <summary>
            /// These are the answers given to the two prompts; both default to false.
            /// </summary>
            public bool IgnoreWarnings, NewPayeesOnly;
            protected override IList<Payer> LoadPayers() => Payers;
            protected override void InvokeOnUIThread(Action action) => action();
            protected override void SaveEFile(Data.EFile eFile) => Saved = eFile;
            protected override bool ConfirmValidationWarnings(Dictionary<object, List<ValidationResult>> warnings) { Warnings = warnings; return IgnoreWarnings; }
            /// <summary>
            /// Always a definite answer, never null.
            /// </summary>
            protected override bool? AskNewPayeesOnly() => NewPayeesOnly;
        }

        /// <summary>
        /// Only the UI-thread hook is replaced, so loading and saving run through the database as
        /// in the base generator.
        /// </summary>
        private class Fire1220OverDatabase : EFile1220
        {
            protected override void InvokeOnUIThread(Action action) => action();
        }

        /// <summary>
        /// The same hooks as Fire1220 without recording, over the NC generator; the other
        /// subclasses below repeat them for their generators.
        /// </summary>
        private class FireNC : EFile1220_NC
        {
            public List<Payer> Payers = new List<Payer>();
            protected override IList<Payer> LoadPayers() => Payers;
            protected override void InvokeOnUIThread(Action action) => action();
            protected override void SaveEFile(Data.EFile eFile) { }
            protected override bool ConfirmValidationWarnings(Dictionary<object, List<ValidationResult>> warnings) => false;
        }

        private class FireNE : EFile1220_NE
        {
            public List<Payer> Payers = new List<Payer>();
            protected override IList<Payer> LoadPayers() => Payers;
            protected override void InvokeOnUIThread(Action action) => action();
            protected override void SaveEFile(Data.EFile eFile) { }
            protected override bool ConfirmValidationWarnings(Dictionary<object, List<ValidationResult>> warnings) => false;
        }

        private class Fire1187 : EFile1187
        {
            public List<Payer> Payers = new List<Payer>();
            protected override IList<Payer> LoadPayers() => Payers;
            protected override void InvokeOnUIThread(Action action) => action();
            protected override void SaveEFile(Data.EFile eFile) { }
            protected override bool ConfirmValidationWarnings(Dictionary<object, List<ValidationResult>> warnings) => false;
        }

        private class Ssa : EFileW2
        {
            public List<Payer> Payers = new List<Payer>();
            protected override IList<Payer> LoadPayers() => Payers;
            protected override void InvokeOnUIThread(Action action) => action();
            protected override void SaveEFile(Data.EFile eFile) { }
            protected override bool ConfirmValidationWarnings(Dictionary<object, List<ValidationResult>> warnings) => false;
        }

        private class SsaWI : EFileW2_WI
        {
            public List<Payer> Payers = new List<Payer>();
            protected override IList<Payer> LoadPayers() => Payers;
            protected override void InvokeOnUIThread(Action action) => action();
            protected override void SaveEFile(Data.EFile eFile) { }
            protected override bool ConfirmValidationWarnings(Dictionary<object, List<ValidationResult>> warnings) => false;
        }

        private class SsaWV : EFileW2_WV
        {
            public List<Payer> Payers = new List<Payer>();
            protected override IList<Payer> LoadPayers() => Payers;
            protected override void InvokeOnUIThread(Action action) => action();
            protected override void SaveEFile(Data.EFile eFile) { }
            protected override bool ConfirmValidationWarnings(Dictionary<object, List<ValidationResult>> warnings) => false;
        }
        #endregion
    }
}

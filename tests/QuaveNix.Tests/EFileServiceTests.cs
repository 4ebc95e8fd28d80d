/*
 * Runs each transmission service end to end against the relay. A generator subclass or a
 * hand-built Data.EFile supplies the file and its attachments. SubmitAsync sends it, and
 * GetStatusAsync or ProcessAckAsync writes statuses and ids back onto that same in-memory e-file
 * and its payer rows. Reading the relay folder field starts the shared relay before any service
 * call. The relay keeps each submission under a folder per e-file id, so a test can compare what
 * was sent. TIN matching goes through TinService, with requests built from payees made here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using QuaveNix.Data;
using QuaveNix.EFile;
using QuaveNix.EFile.IRS;
using QuaveNix.EFile.IRS.Services;
using Xunit;
using Request = QuaveNix.EFile.EFile.EFileRequest;

namespace QuaveNix.Tests
{
    /// <summary>
    /// Submitting e-files and reading their statuses back through the service classes the summary
    /// and activity windows call, against the relay service replacement; TIN matching through
    /// TinService. The e-file rows are made in memory (by the generators where they build here).
    /// </summary>
    public class EFileServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder. NewRequest
        /// also puts each generated file in its own subfolder under it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "efile-services-" + Guid.NewGuid().ToString("N"));
        // starts the relay (once) before a service is first used
        private readonly string relayFolder = TestRelay.Relay.Folder;

        /// <summary>
        /// A static constructor runs once, before the first instance, so the setting is in place
        /// before any generator opens its report viewer.
        /// </summary>
        static EFileServiceTests()
        {
            // The generators make their transmittal summaries in a WinForms report viewer; here
            // that runs on the test's own thread, which must not take a WinForms synchronization
            // context (no message loop runs it, so the tests' awaits would never resume).
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
        }

        /// <summary>
        /// The delete is recursive because generated files sit in subfolders. The folder may not
        /// exist when a test wrote nothing to disk.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public async Task FireFileMadeByTheGeneratorIsSubmittedAndComesBackGoodWithItsIrsFilename()
        {
            // The real FIRE generator writes a one-payer, one-payee NEC file to request.Filename.
            var payer = NewPayer("1099NEC");
            AddPayee(payer, new Payee1099NEC { Name = "DOE JOHN", NonEE = 1500m });
            var request = NewRequest(EFile.EFile.Kinds.IRS_1220, "FILING1099", "MAG_FIRE");
            // Only the response's in-memory e-file row is used, because the subclass's SaveEFile
            // keeps nothing.
            var eFile = new Fire1220 { Payers = { payer } }.CreateEFile(request).eFile;

            // Submission marks both the e-file and its single payer row Waiting. The relay's
            // stored copy must match the generated text exactly.
            Assert.True(await FireService.SubmitAsync(eFile));
            Assert.Equal("Waiting", eFile.Status);
            Assert.Equal("Waiting", eFile.EFilePayers.Single().Status);
            Assert.Equal(File.ReadAllText(request.Filename), File.ReadAllText(Path.Combine(relayFolder, "irs-fire", eFile.Id, "EFILE.TXT")));

            // Reading the status turns both rows GOOD. It also sets an IRS filename of the form
            // ORIG.<TCC>.<four digits>, using the request's TCC, sets a status date and clears
            // Processing.
            Assert.True(await FireService.GetStatusAsync(eFile));
            Assert.Equal("GOOD", eFile.Status);
            Assert.Equal("GOOD", eFile.EFilePayers.Single().Status);
            Assert.Matches(@"^ORIG\.12ABC\.\d{4}$", eFile.InterfaceId);
            Assert.NotNull(eFile.StatusDate);
            Assert.False(eFile.Processing);
        }

        [Fact]
        public async Task FireFileWithAShortRecordComesBackBad()
        {
            // as the Manual E-File window builds it from a file on disk
            var eFile = new Data.EFile { Kind = "1099", ContactEmail = "PAT@EXAMPLE.COM", IsTest = "N", IsOriginal = "Y", IsCorrection = "N", IsReplacement = "N" };
            // Record lengths: "T2025".PadRight(748) is 748 characters. "\r\nA2025".PadRight(740)
            // is 740 characters, but that includes the two-character line end, so record 2 has
            // only 738. "\r\nF".PadRight(750) leaves a 748-character F record. That is why the
            // description names record 2 and 738.
            eFile.Attachments.Add(NewAttachment("E-File", "SHORT.TXT", "T2025".PadRight(748) + "\r\nA2025".PadRight(740) + "\r\nF".PadRight(750) + "\r\n"));
            // The single payer row is what receives the BAD status.
            eFile.EFilePayers.Add(new EFilePayer { EFile = eFile });

            Assert.True(await FireService.SubmitAsync(eFile));
            Assert.True(await FireService.GetStatusAsync(eFile));

            Assert.Equal("BAD", eFile.Status);
            Assert.Equal("Record 2 is 738 characters long before its line end, not 748.", eFile.StatusDescription);
            Assert.Equal("BAD", eFile.EFilePayers.Single().Status);
        }

        [Fact]
        public async Task SsaFileMadeByTheGeneratorGetsItsIdsOnSubmissionAndIsAccepted()
        {
            var payer = NewPayer("W2");
            AddPayee(payer, new PayeeW2 { Name = "JOHN DOE", Wages = 50000m, FedTax = 6000m, SSWage = 50000m, SSTax = 3100m, MediWage = 50000m, MediTax = 725m });
            // The SSA generator writes its file as EFILE.TXT, the name that submission later
            // records as OriginalId.
            var eFile = new Ssa { Payers = { payer } }.CreateEFile(NewRequest(EFile.EFile.Kinds.SSA, "FILINGW2", "SSA_EWRWS")).eFile;

            // Submission alone yields Received, a twelve-digit InterfaceId and a ReplacementId of
            // WF plus four digits.
            Assert.True(await SsaService.SubmitAsync(eFile));
            Assert.Equal("Received", eFile.Status);
            Assert.Equal("EFILE.TXT", eFile.OriginalId);
            Assert.Matches(@"^\d{12}$", eFile.InterfaceId);
            Assert.Matches(@"^WF\d{4}$", eFile.ReplacementId);

            // The status check moves Received to Accepted and copies it onto the payer row.
            Assert.True(await SsaService.GetStatusAsync(eFile));
            Assert.Equal("Accepted", eFile.Status);
            Assert.Equal("Accepted", eFile.EFilePayers.Single().Status);
        }

        [Fact]
        public async Task AirFileWhoseManifestMatchesItIsAcceptedUnderAReceiptId()
        {
            // This is the AIR forms payload. The manifest below must carry its checksum and size,
            // or it no longer matches.
            var forms = "<Form109495CTransmittalUpstream xmlns=\"urn:us:gov:treasury:irs:ext:aca:air:ty25\"><Form1094CUpstreamDetail /></Form109495CTransmittalUpstream>";
            string checksum;
            // The checksum is the MD5 of the UTF-8 bytes, as uppercase hex with BitConverter's
            // dashes removed. The payload is all ASCII, so forms.Length is also its byte count.
            using (var md5 = MD5.Create())
                checksum = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(forms))).Replace("-", "");
            var manifest = "<ACAUIBusinessHeader xmlns:p1=\"urn:us:gov:treasury:irs:ext:aca:air:ty25\"><p1:ACATransmitterManifestReqDtl><p1:PaymentYr>2025</p1:PaymentYr>"
                + $"<p1:FormTypeCd>1094/1095C</p1:FormTypeCd><p1:ChecksumAugmentationNum>{checksum}</p1:ChecksumAugmentationNum><p1:AttachmentByteSizeNum>{forms.Length}</p1:AttachmentByteSizeNum></p1:ACATransmitterManifestReqDtl></ACAUIBusinessHeader>";
            // The e-file is built as for an upload. The forms and their manifest are separate
            // attachments, told apart only by Kind.
            var eFile = new Data.EFile { Kind = "1095", Interface = "MAG_AIR", IsTest = "Y", IsOriginal = "Y", IsCorrection = "N", IsReplacement = "N" };
            eFile.Attachments.Add(NewAttachment("E-File", "AIR.XML", forms));
            eFile.Attachments.Add(NewAttachment("E-File Manifest", "Manifest for AIR.XML", manifest));
            eFile.EFilePayers.Add(new EFilePayer { EFile = eFile });

            // Submission yields Received. The status check then gives Accepted and a receipt id of
            // the form 1094C-<two digits>-<eight digits>.
            Assert.True(await AirService.SubmitAsync(eFile));
            Assert.Equal("Received", eFile.Status);
            Assert.True(await AirService.GetStatusAsync(eFile));

            Assert.Equal("Accepted", eFile.Status);
            Assert.Equal("Accepted", eFile.EFilePayers.Single().Status);
            Assert.Matches(@"^1094C-25-\d{8}$", eFile.InterfaceId);
        }

        [Fact]
        public async Task AirAcknowledgementOfATaxYear2024FileSetsThePayersItNamesAndTheReceiptId()
        {
            // The acknowledgement is read from disk, so each test writes one into its own folder
            // first.
            var ack = Path.Combine(folder, "ACK.XML");
            Directory.CreateDirectory(folder);
            // This acknowledgement uses the older tax-year namespace. Each
            // TransmitterErrorDetailGrp names a submission as receipt id, pipe, payer number:
            // payer 1 is accepted, payer 2 is rejected with an error message.
            File.WriteAllText(ack, "<FormBCTransmitterSubmissionDtl xmlns=\"urn:us:gov:treasury:irs:ext:aca:air:ty24\" xmlns:irs=\"urn:us:gov:treasury:irs:common\"><ACATransmitterSubmissionDetail>"
                + "<TransmitterErrorDetailGrp><UniqueSubmissionId>1094C-24-00000042|1</UniqueSubmissionId><SubmissionLevelStatusCd>Accepted</SubmissionLevelStatusCd></TransmitterErrorDetailGrp>"
                + "<TransmitterErrorDetailGrp><UniqueSubmissionId>1094C-24-00000042|2</UniqueSubmissionId><SubmissionLevelStatusCd>Rejected</SubmissionLevelStatusCd>"
                + "<irs:ErrorMessageDetail><irs:ErrorMessageTxt>EIN does not match</irs:ErrorMessageTxt></irs:ErrorMessageDetail></TransmitterErrorDetailGrp>"
                + "</ACATransmitterSubmissionDetail></FormBCTransmitterSubmissionDtl>");
            var eFile = new Data.EFile { Kind = "1095", Interface = "IRS_AIR_UI" };
            // The payer rows' InterfaceIds "1" and "2" are what the numbers after the pipe are
            // matched against.
            eFile.EFilePayers.Add(new EFilePayer { EFile = eFile, InterfaceId = "1" });
            eFile.EFilePayers.Add(new EFilePayer { EFile = eFile, InterfaceId = "2" });

            // Expected result: the receipt id is the part before the pipe. Each named payer gets
            // its status and message. Mixed results roll up to Partially Accepted. The file itself
            // is attached as E-File Ack.
            await AirService.ProcessAckAsync(eFile, ack);

            Assert.Equal("Partially Accepted", eFile.Status);
            Assert.Equal("1094C-24-00000042", eFile.InterfaceId);
            Assert.Equal(new[] { "Accepted", "Rejected" }, eFile.EFilePayers.Select(p => p.Status));
            Assert.Equal("EIN does not match", eFile.EFilePayers[1].StatusDescription);
            Assert.Contains(eFile.Attachments, a => a.Kind == "E-File Ack");
        }

        [Fact]
        public async Task AirAcknowledgementThatRejectsOnePayerAndLeavesTheOtherUnnamedIsPartiallyAccepted()
        {
            var ack = Path.Combine(folder, "ACK.XML");
            Directory.CreateDirectory(folder);
            // Only payer 2 is named. Payer 1 still ends up Accepted, so a payer the
            // acknowledgement leaves out counts as accepted.
            File.WriteAllText(ack, "<FormBCTransmitterSubmissionDtl xmlns=\"urn:us:gov:treasury:irs:ext:aca:air:ty25\" xmlns:irs=\"urn:us:gov:treasury:irs:common\"><ACATransmitterSubmissionDetail>"
                + "<TransmitterErrorDetailGrp><UniqueSubmissionId>1094C-25-00000042|2</UniqueSubmissionId><SubmissionLevelStatusCd>Rejected</SubmissionLevelStatusCd></TransmitterErrorDetailGrp>"
                + "</ACATransmitterSubmissionDetail></FormBCTransmitterSubmissionDtl>");
            var eFile = new Data.EFile { Kind = "1095", Interface = "IRS_AIR_UI" };
            eFile.EFilePayers.Add(new EFilePayer { EFile = eFile, InterfaceId = "1" });
            eFile.EFilePayers.Add(new EFilePayer { EFile = eFile, InterfaceId = "2" });

            await AirService.ProcessAckAsync(eFile, ack);

            Assert.Equal(new[] { "Accepted", "Rejected" }, eFile.EFilePayers.Select(p => p.Status));
            Assert.Equal("Partially Accepted", eFile.Status);
        }

        [Fact]
        public async Task AirAcknowledgementWithARecordErrorLeavesTheErrorOnThePayee()
        {
            var ack = Path.Combine(folder, "ACK.XML");
            Directory.CreateDirectory(folder);
            // A UniqueRecordId has a third part, the payee's record number. So |1|2 points at the
            // second payee of payer submission 1, while the submission itself is accepted.
            File.WriteAllText(ack, "<FormBCTransmitterSubmissionDtl xmlns=\"urn:us:gov:treasury:irs:ext:aca:air:ty25\" xmlns:irs=\"urn:us:gov:treasury:irs:common\"><ACATransmitterSubmissionDetail>"
                + "<TransmitterErrorDetailGrp><UniqueSubmissionId>1094C-25-00000042|1</UniqueSubmissionId><SubmissionLevelStatusCd>Accepted</SubmissionLevelStatusCd></TransmitterErrorDetailGrp>"
                + "<TransmitterErrorDetailGrp><UniqueRecordId>1094C-25-00000042|1|2</UniqueRecordId>"
                + "<irs:ErrorMessageDetail><irs:ErrorMessageTxt>TIN does not match</irs:ErrorMessageTxt></irs:ErrorMessageDetail></TransmitterErrorDetailGrp>"
                + "</ACATransmitterSubmissionDetail></FormBCTransmitterSubmissionDtl>");
            var payer = NewPayer("1095C");
            AddPayee(payer, new Payee1095C { Name = "JOHN DOE" });
            // There are two payees so the record error must land on the second one. Only that
            // payee is kept for the asserts.
            var payee = AddPayee(payer, new Payee1095C { Name = "JANE ROE" });
            var eFile = new Data.EFile { Kind = "1095", Interface = "IRS_AIR_UI" };
            // RecordNumber 1 ties this payer row to the Payee Details Report below through
            // EFilePayerRecordNumber.
            eFile.EFilePayers.Add(new EFilePayer { EFile = eFile, RecordNumber = 1, Payer = payer, InterfaceId = "1" });
            // The report's CSV maps record numbers to payee names, which is how record 2 is traced
            // back to a payee.
            var payeeDetails = NewAttachment("Payee Details Report", "ACME INC - Payee Details Report.csv", "RecordNumber,Name\r\n1,JOHN DOE\r\n2,JANE ROE\r\n");
            payeeDetails.EFilePayerRecordNumber = 1;
            eFile.Attachments.Add(payeeDetails);

            // as the activity window takes the receipt id, then the acknowledgement
            await AirService.SetEFileStatusAsync(eFile, "Processing", "1094C-25-00000042");
            await AirService.ProcessAckAsync(eFile, ack);

            // An accepted submission with a record-level error rolls up to Accepted with errors.
            // The payee gets the full three-part record id and the message.
            Assert.Equal("Accepted with errors", eFile.Status);
            Assert.Equal("1094C-25-00000042|1|2", payee.InterfaceId);
            Assert.Equal("TIN does not match", payee.EfileDescription);
        }

        [Fact]
        public async Task IrisTransmissionIsAcceptedUnderItsReceiptIdAndOneWithABadTccIsRejected()
        {
            // The manifest's UniqueTransmissionId embeds the e-file's Id and the TCC, and
            // submission copies that id as OriginalId.
            var eFile = NewIrisEFile("12ABC");
            Assert.True(await IrisService.SubmitAsync(eFile));
            Assert.Equal("Received", eFile.Status);
            Assert.Equal(eFile.Id + ":IRIS:12ABC::A", eFile.OriginalId);
            Assert.Matches(@"^2025-\d{11}$", eFile.InterfaceId);
            Assert.True(await IrisService.GetStatusAsync(eFile));
            Assert.Equal("Accepted", eFile.Status);
            Assert.Equal("Accepted", eFile.EFilePayers.Single().Status);

            // With a four-character TCC the relay rejects the transmission and names the TCC in
            // its description.
            var rejected = NewIrisEFile("12AB");
            Assert.True(await IrisService.SubmitAsync(rejected));
            Assert.True(await IrisService.GetStatusAsync(rejected));
            Assert.Equal("Rejected", rejected.Status);
            Assert.Contains("TCC", rejected.StatusDescription);
        }

        [Fact]
        public async Task TinMatchingMatchesAWellFormedTinAndNotAMalformedOne()
        {
            var payer = NewPayer("1099NEC");
            var payees = new[] { AddPayee(payer, new Payee1099NEC { Name = "DOE JOHN" }), AddPayee(payer, new Payee1099NEC { Name = "ROE JANE" }) };
            // AddPayee gave this payee 123-45-6782. Cutting the last digit leaves eight digits, so
            // the service answers code 1 and echoes the TIN unchanged.
            payees[1].Tin = "123-45-678";

            var results = new List<TinService.TinMatchResult>();
            // Requests are sent one at a time, so results keep the order of the payees.
            foreach (var payee in payees)
                results.Add(await TinService.SubmitAsync(new TinService.TinMatchRequest { Tin = payee.Tin, Name = payee.Name, TinType = payee.TinType }));

            Assert.Equal(new int?[] { 0, 1 }, results.Select(r => r.ResponseCode));
            Assert.Equal("TIN and Name combination matches IRS records", results[0].ResponseDescription);
            Assert.Equal("TIN was missing or TIN not 9-digit numeric", results[1].ResponseDescription);
            Assert.Equal("123-45-678", results[1].Tin);
        }

        #region E-files made here
        /// <summary>
        /// Builds the request the generators read. The file goes into a fresh subfolder of folder.
        /// PayerIDs names record 1, the only payer NewPayer makes. The TCC here is the one the FIRE
        /// status test expects inside the IRS filename.
        /// </summary>
        private Request NewRequest(EFile.EFile.Kinds kind, string whatToFile, string transmitInterface)
        {
            return new Request
            {
                Kind = kind,
                YearToFile = 2025,
                Filename = Path.Combine(folder, Guid.NewGuid().ToString("N"), "EFILE.TXT"),
                PayerIDs = new[] { 1 },
                IncludeOriginal = true,
                Transmit = new Transmit
                {
                    WhatToFile = whatToFile,
                    YearToFile = "2025",
                    Interface = transmitInterface,
                    TransmitterEin = "41-1234567",
                    TCC = "12ABC",
                    PIN = "AB12CD34",
                    PreparerCode = "L",
                    Transmitter1 = "ACME PAYROLL",
                    TransmitterAddress = "1 MAIN ST",
                    TransmitterCity = "RALEIGH",
                    TransmitterState = "NC",
                    TransmitterZip = "27601",
                    TransmitterContact = "PAT SMITH",
                    TransmitterEmail = "PAT@EXAMPLE.COM"
                }
            };
        }

        /// <summary>
        /// Builds an IRIS e-file by hand. Its manifest's UniqueTransmissionId is
        /// &lt;Id&gt;:IRIS:&lt;tcc&gt;::A, and it has one payer row for the status to reach.
        /// </summary>
        private Data.EFile NewIrisEFile(string tcc)
        {
            var eFile = new Data.EFile { Kind = "1099", Interface = "IRS_IRIS", IsTest = "Y", IsOriginal = "Y", IsCorrection = "N", IsReplacement = "N" };
            eFile.Attachments.Add(NewAttachment("E-File", "IRIS.XML", "<IRTransmission xmlns=\"urn:us:gov:treasury:irs:ir\"><IRTransmissionManifest>"
                + $"<UniqueTransmissionId>{eFile.Id}:IRIS:{tcc}::A</UniqueTransmissionId><TaxYr>2025</TaxYr><TransmitterGrp><TransmitterControlCd>{tcc}</TransmitterControlCd></TransmitterGrp>"
                + "</IRTransmissionManifest></IRTransmission>"));
            eFile.EFilePayers.Add(new EFilePayer { EFile = eFile });
            return eFile;
        }

        private static EFileAttachment NewAttachment(string kind, string filename, string text)
        {
            var attachment = new EFileAttachment { Kind = kind, OriginalFilename = filename };
            // Load takes the text as UTF-8 bytes, the way a file read from disk would arrive.
            attachment.Load(new MemoryStream(Encoding.UTF8.GetBytes(text)));
            return attachment;
        }

        private static Payer NewPayer(string fileType)
        {
            // RecordNumber 1 is what the requests' PayerIDs select.
            return new Payer { RecordNumber = 1, FileType = fileType, Name = "ACME INC", NameControl = "ACME", Ein = "41-7654321", Address = "2 OAK AVE", City = "RALEIGH", State = "NC", Zip = "27601" };
        }

        /// <summary>
        /// Numbers the payee after those of its type already on the payer, starting at 1.
        /// RecordNumber must be set before the TIN, which is built from it: record 1 gives
        /// 123-45-6781, record 2 gives 123-45-6782.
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
        /// The generators over the payers made here; the e-file row is kept in memory.
        /// </summary>
        private class Fire1220 : EFile1220
        {
            /// <summary>
            /// LoadPayers returns these payers in place of a database read.
            /// </summary>
            public List<Payer> Payers = new List<Payer>();
            protected override IList<Payer> LoadPayers() => Payers;
            /// <summary>
            /// Runs the action inline, since a test has no UI thread to marshal to.
            /// </summary>
            protected override void InvokeOnUIThread(Action action) => action();
            /// <summary>
            /// Keeps nothing; the tests take the e-file straight from the response.
            /// </summary>
            protected override void SaveEFile(Data.EFile eFile) { }
            /// <summary>
            /// Answers no to warnings, so any payee that fails validation stops the file.
            /// </summary>
            protected override bool ConfirmValidationWarnings(Dictionary<object, List<ValidationResult>> warnings) => false;
        }

        /// <summary>
        /// Same hooks as Fire1220, over the W-2 generator.
        /// </summary>
        private class Ssa : EFileW2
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

/*
 * Each test builds a payer with NewPayer, adds payees with AddPayee and builds a request with
 * NewRequest. It then runs an Iris or Air1095C generator, loads the XML it wrote and compares
 * named elements in the IRS namespaces. It also checks the attachments and payer rows on the
 * returned e-file. Each request writes to its own subfolder of this instance's folder. xUnit
 * builds a new instance for each test, and Dispose deletes the folder afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;
using QuaveNix.Data;
using QuaveNix.EFile;
using UglyToad.PdfPig;
using Xunit;
using Kinds = QuaveNix.EFile.EFile.Kinds;
using Request = QuaveNix.EFile.EFile.EFileRequest;

namespace QuaveNix.Tests
{
    /// <summary>
    /// The IRIS and AIR XML files as the e-file window makes them: the factory picks the generator
    /// for the request, and a subclass of that generator runs it over payers made here (the
    /// database does not run yet), runs on this thread what the program runs on the UI thread and
    /// keeps the e-file row instead of saving it. The files are read back with LINQ to XML. The
    /// 1094 transmittal reads the page margins, and Mono's printer list is not safe to load from
    /// two threads, so these run with the printing tests, one at a time.
    /// </summary>
    [Collection("Printer")]
    public class EFileXmlTests : IDisposable
    {
        /// <summary>
        /// IRIS elements are in this namespace. Element lookups by a name without it would find
        /// nothing and return null.
        /// </summary>
        private static readonly XNamespace ir = "urn:us:gov:treasury:irs:ir";
        /// <summary>
        /// A new folder name comes with each test instance, so tests never read each other's files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "efilexml-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The folder exists only if a generator wrote something, so a test that fails first
            // leaves nothing to delete.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void IrisFileCarriesTheIssuerItsNecRecipientsAndTheirTotals()
        {
            // The payer's state and state id number show up in the first payee's StateTaxGrp.
            var payer = NewPayer("1099NEC");
            payer.State1 = "NC";
            payer.StateNum1 = "600123456";
            // Expected totals: NonEE 1500 + 900.40 = 2400.00. FedTax is 100.00 because only the
            // first payee has it. GPara 250 shows up as ExcessParachutePaymentAmt in both the
            // detail and the totals.
            AddPayee(payer, new Payee1099NEC { Name = "JOHN DOE", NonEE = 1500m, GPara = 250m, FedTax = 100m, St1 = "NC", StTax1 = 50m, StIncome1 = 1500m });
            AddPayee(payer, new Payee1099NEC { Name = "JANE ROE", NonEE = 900.40m });
            var request = NewRequest(Kinds.IRS_1220, "FILING1099", "IRS_IRIS");

            // The factory maps an IRS_1220 request for 2025 on the IRS_IRIS interface to the IRIS
            // generator. The test then runs its own subclass of that type, not the factory's
            // instance.
            Assert.IsType<EFileIrisA2A_2025>(EFileFactory.Create(request));
            var response = new Iris { Payers = { payer } }.CreateEFile(request);

            Assert.True(response.Success);
            // The request was named EFILE.TXT. After the run, Filename holds the XML file the
            // generator wrote, EFILE.XML in the same folder.
            Assert.Equal("EFILE.XML", Path.GetFileName(request.Filename));
            var xml = XDocument.Load(request.Filename);
            var manifest = xml.Root.Element(ir + "IRTransmissionManifest");
            // The transmission id is the e-file row's Id, then ":IRIS:", the TCC 12ABC and "::A".
            // The same id is kept as the row's OriginalId.
            Assert.Equal(response.eFile.Id + ":IRIS:12ABC::A", (string)manifest.Element(ir + "UniqueTransmissionId"));
            Assert.Equal(response.eFile.OriginalId, (string)manifest.Element(ir + "UniqueTransmissionId"));
            Assert.Equal("2025", (string)manifest.Element(ir + "TaxYr"));
            // "O" follows from IncludeOriginal being set and the payees having no correction mark.
            Assert.Equal("O", (string)manifest.Element(ir + "TransmissionTypeCd"));
            // One payer gives one issuer form, and its two payees give two recipient forms.
            Assert.Equal("1", (string)manifest.Element(ir + "TotalIssuerFormCnt"));
            Assert.Equal("2", (string)manifest.Element(ir + "TotalRecipientFormCnt"));

            var header = xml.Root.Element(ir + "IRSubmission1Grp").Element(ir + "IRSubmission1Header");
            // The issuer TIN is the payer's EIN 41-7654321 with the hyphen removed.
            Assert.Equal("417654321", (string)header.Element(ir + "IssuerDetail").Element(ir + "TIN"));
            Assert.Equal("2", (string)header.Element(ir + "TotalReportedRcpntFormCnt"));
            var totals = header.Element(ir + "IRSubmission1FormTotals");
            Assert.Equal("2400.00", (string)totals.Element(ir + "Form1099NECTotalAmtGrp").Element(ir + "NonemployeeCompensationAmt"));
            Assert.Equal("100.00", (string)totals.Element(ir + "Form1099NECTotalAmtGrp").Element(ir + "FederalIncomeTaxWithheldAmt"));
            var byState = totals.Element(ir + "Form1099NECTotalByStateGrp");
            Assert.Equal("NC", (string)byState.Element(ir + "StateAbbreviationCd"));
            Assert.Equal("50.00", (string)byState.Element(ir + "StateTaxWithheldAmt"));

            // Each IRSubmission1Detail wraps one element named for the form, so Single takes that
            // inner element.
            var details = xml.Root.Element(ir + "IRSubmission1Grp").Elements(ir + "IRSubmission1Detail").Select(d => d.Elements().Single()).ToList();
            Assert.Equal(new[] { "Form1099NECDetail", "Form1099NECDetail" }, details.Select(d => d.Name.LocalName));
            // AddPayee's TINs 123-45-6781 and 123-45-6782, with the hyphens removed.
            Assert.Equal(new[] { "123456781", "123456782" }, details.Select(d => (string)d.Element(ir + "RecipientDetail").Element(ir + "TIN")));
            Assert.Equal(new[] { "1500.00", "900.40" }, details.Select(d => (string)d.Element(ir + "NonemployeeCompensationAmt")));
            Assert.Equal("250.00", (string)details[0].Element(ir + "ExcessParachutePaymentAmt"));
            Assert.Equal("250.00", (string)totals.Element(ir + "Form1099NECTotalAmtGrp").Element(ir + "ExcessParachutePaymentAmt"));
            var stateGroup = details[0].Element(ir + "StateLocalTaxGrp");
            Assert.Equal("600123456", (string)stateGroup.Element(ir + "StateTaxGrp").Element(ir + "StateIdNum"));
            // The second payee has no state fields, so no state group is written for it.
            Assert.Null(details[1].Element(ir + "StateLocalTaxGrp"));

            // The attachments are kept in this order: the payee details report, then the e-file
            // itself.
            Assert.Equal(new[] { "Payee Details Report", "E-File" }, response.eFile.Attachments.Select(a => a.Kind));
            // The header's SubmissionId is stored as InterfaceId on the single payer row, which
            // ties the row to its part of the file.
            Assert.Equal((string)header.Element(ir + "SubmissionId"), response.eFile.EFilePayers.Single().InterfaceId);
        }

        [Fact]
        public void Iris1042SFileHoldsTheRecipientUnderItsWithholdingAgent()
        {
            var payer = NewPayer("1042S");
            // WHAgentChapter3 "Y" is expected to give ChapterTypeCd 3 in the header.
            payer.WHAgentChapter3 = "Y";
            payer.ForeignCorp = "Y";
            payer.WHAgentCountryCode = "GM";
            // AddPayee sets the state to NC, so it is cleared again here for a foreign recipient.
            AddPayee(payer, new Payee1042S { Name = "HANS MUELLER", UniqueFormId = "17", IncomeCode = "06", GrossIncome = 1000m, FedTax = 300m, TaxRate3 = 30.0, CountryCode = "GM", RecipCountryCode = "GM" }).State = null;
            var request = NewRequest(Kinds.IRS_1187, "FILING1042S", "IRS_IRIS");

            Assert.IsType<EFileIrisA2A_2025>(EFileFactory.Create(request));
            var response = new Iris { Payers = { payer } }.CreateEFile(request);

            var xml = XDocument.Load(request.Filename);
            var group = xml.Root.Element(ir + "IRSubmission3Grp");
            var header = group.Element(ir + "IRSubmission3Header");
            Assert.Equal("3", (string)header.Element(ir + "ChapterTypeCd"));
            Assert.Equal("1", (string)header.Element(ir + "TotalReportedRcpntFormCnt"));
            Assert.Equal("417654321", (string)header.Element(ir + "Form1042TIssuerDetail").Element(ir + "EIN"));
            Assert.Equal("GM", (string)header.Element(ir + "Form1042TIssuerDetail").Descendants(ir + "CountryCd").Single());
            var detail = group.Element(ir + "Form1042SDetail");
            Assert.Equal("06", (string)detail.Element(ir + "IncomeTypeCd"));
            // Amounts on the 1042-S are written as whole numbers (1000, 300), while the 1099
            // amounts above have two decimals.
            Assert.Equal("1000", (string)detail.Element(ir + "GrossIncomeAmt"));
            Assert.Equal("300", (string)detail.Element(ir + "FederalIncomeTaxWithheldAmt"));
            Assert.Equal("GM", (string)detail.Element(ir + "Form1042SRecipientDetail").Descendants(ir + "CountryCd").Single());
            var manifest = xml.Root.Element(ir + "IRTransmissionManifest");
            Assert.Equal("1", (string)manifest.Element(ir + "TotalRecipientFormCnt"));
            Assert.Equal("34DEF", (string)manifest.Element(ir + "TransmitterGrp").Element(ir + "TransmitterControlCd"));   // the 1042-S TCC
            // On a 1042-S file the transmission id is built with the 1042-S TCC, not the general
            // one.
            Assert.Equal(response.eFile.Id + ":IRIS:34DEF::A", (string)manifest.Element(ir + "UniqueTransmissionId"));
        }

        [Fact]
        public void IrisSecondCorrectionOf1099GIsACorrectionTotallingItsWithheldTax()
        {
            var payer = NewPayer("1099G");
            // The only payee is marked as a second correction. The request skips originals and
            // takes second corrections.
            AddPayee(payer, new Payee1099G { Name = "JOHN DOE", UnComp = 1000m, FedTax = 100m }).Corrected = Payee.Correcteds.Second;
            var request = NewRequest(Kinds.IRS_1220, "FILING1099", "IRS_IRIS");
            request.IncludeOriginal = false;
            request.Include2nd = true;

            Assert.True(new Iris { Payers = { payer } }.CreateEFile(request).Success);

            var xml = XDocument.Load(request.Filename);
            // A file made only of corrections is sent with TransmissionTypeCd "C".
            Assert.Equal("C", (string)xml.Root.Element(ir + "IRTransmissionManifest").Element(ir + "TransmissionTypeCd"));
            // The form totals still hold the corrected payee's 100.00 withheld.
            Assert.Equal("100.00", (string)xml.Descendants(ir + "Form1099GTotalAmtGrp").Single().Element(ir + "FederalIncomeTaxWithheldAmt"));
        }

        [Fact]
        public void IrisForeignIssuerCarriesItsCountryAnd1098FWithoutACodeIsFiledWithCodeE()
        {
            // A foreign issuer's country code, CA here, is written inside the issuer detail.
            var payer = NewPayer("1098F");
            payer.ForeignCorp = "Y";
            payer.WHAgentCountryCode = "CA";
            // The payee is given no 1098-F code, and the detail is expected to carry code E.
            AddPayee(payer, new Payee1098F { Name = "JOHN DOE", RequiredAmt = 500m });
            var request = NewRequest(Kinds.IRS_1220, "FILING1099", "IRS_IRIS");

            Assert.True(new Iris { Payers = { payer } }.CreateEFile(request).Success);

            var xml = XDocument.Load(request.Filename);
            var detail = xml.Descendants(ir + "Form1098FDetail").Single();
            Assert.Equal("E", (string)detail.Element(ir + "Form1098FCd"));
            Assert.Equal("CA", (string)xml.Descendants(ir + "IssuerDetail").Single().Descendants(ir + "CountryCd").Single());
        }

        [Fact]
        public void Air1095CFileCountsTheFormsInItsManifestAndCarriesTheEmployeeMonths()
        {
            var payer = NewPayer("1095C");
            payer.Contact = "PAT SMITH";
            payer.Phone = "9195550100";
            // Only months with a coverage code, January and February, get an offer element.
            // Individual 0 is marked for January and March only, so only those two month
            // indicators are written.
            var employee = AddPayee(payer, new Payee1095C { Name = "JOHN DOE", CoverageCodeJan = "1E", CoverageCodeFeb = "1H" });
            employee.Individuals[0].Name = "JOHN DOE";
            employee.Individuals[0].Tin = "123-45-6781";
            employee.Individuals[0].Jan = true;
            employee.Individuals[0].Mar = true;
            // CoverageCodeAll gives a single annual offer code and no monthly group.
            AddPayee(payer, new Payee1095C { Name = "JANE ROE", CoverageCodeAll = "1A" });
            // The AIR interface and its TCC are set in their own 1095 fields on Transmit. The
            // general Interface is left null.
            var request = NewRequest(Kinds.IRS_1095C, "FILING1095C", null);
            request.Transmit.Interface1095 = "IRS_AIR_UI";
            request.Transmit.TCC1095 = "BB123";

            Assert.IsType<EFileAir2025_1095C>(EFileFactory.Create(request));
            var response = new Air1095C { Payers = { payer } }.CreateEFile(request);

            // The AIR namespace for tax year 2025, which the generator uses for both the forms
            // file and the manifest.
            XNamespace p1 = "urn:us:gov:treasury:irs:ext:aca:air:ty25";
            var forms = XDocument.Load(request.Filename);
            var transmittal = forms.Root.Element(p1 + "Form1094CUpstreamDetail");
            Assert.Equal("2", (string)transmittal.Element(p1 + "Form1095CAttachedCnt"));
            var statements = transmittal.Elements(p1 + "Form1095CUpstreamDetail").ToList();
            Assert.Equal(2, statements.Count);
            var offers = statements[0].Element(p1 + "EmployeeOfferAndCoverageGrp").Element(p1 + "MonthlyOfferCoverageGrp");
            Assert.Equal(new[] { "JanOfferCd", "FebOfferCd" }, offers.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("1H", (string)offers.Element(p1 + "FebOfferCd"));
            var months = statements[0].Element(p1 + "CoveredIndividualGrp").Element(p1 + "CoveredIndividualMonthlyIndGrp");
            Assert.Equal(new[] { "JanuaryInd", "MarchInd" }, months.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("1A", (string)statements[1].Element(p1 + "EmployeeOfferAndCoverageGrp").Element(p1 + "AnnualOfferOfCoverageCd"));

            // The manifest is written beside the forms file under the name "Manifest for "
            // followed by the forms file's name.
            var manifestFile = Path.Combine(Path.GetDirectoryName(request.Filename), "Manifest for EFILE.TXT");
            var manifest = XDocument.Load(manifestFile).Root.Element(p1 + "ACATransmitterManifestReqDtl");
            Assert.Equal("2", (string)manifest.Element(p1 + "TotalPayeeRecordCnt"));
            Assert.Equal("1", (string)manifest.Element(p1 + "TotalPayerRecordCnt"));
            Assert.Equal("1094/1095C", (string)manifest.Element(p1 + "FormTypeCd"));
            Assert.Equal("P", (string)manifest.Element(p1 + "TestFileCd"));
            Assert.Equal("EFILE.TXT", (string)manifest.Element(p1 + "DocumentSystemFileNm"));
            // The checksum is the MD5 of the E-File attachment's bytes, written as upper-case hex
            // with BitConverter's dashes removed. The byte count below is the attachment's length,
            // so the attachment has to hold exactly the bytes the manifest describes.
            var formsAttachment = response.eFile.Attachments.Single(a => a.Kind == "E-File").Data.ToArray();
            using (var md5 = MD5.Create())
                Assert.Equal(BitConverter.ToString(md5.ComputeHash(formsAttachment)).Replace("-", ""), (string)manifest.Element(XNamespace.Get("urn:us:gov:treasury:irs:common") + "ChecksumAugmentationNum"));
            Assert.Equal(formsAttachment.Length.ToString(), (string)manifest.Element(p1 + "AttachmentByteSizeNum"));

            var transmittalPdf = response.eFile.Attachments.Single(a => a.Kind == "Paper Filing 1094-C Transmittal");
            // The 1094-C transmittal PDF belongs to the payer's row, not to the e-file as a whole.
            Assert.Same(response.eFile.EFilePayers.Single(), transmittalPdf.EFilePayer);
            using (var pdf = PdfDocument.Open(transmittalPdf.Data.ToArray()))
                Assert.Equal("Paper Filing 1094-C TransmittalYear: 2025PrePrinted: FalseWatermark: (image)", string.Concat(pdf.GetPages().Select(p => p.Text)));
            Assert.Equal("Manifest for EFILE.TXT", response.eFile.Attachments.Single(a => a.Kind == "E-File Manifest").OriginalFilename);
        }

        [Fact]
        public void AirFileOfSecondCorrectionsOnlyGoesAsACorrectionTransmission()
        {
            var payer = NewPayer("1095C");
            payer.Contact = "PAT SMITH";
            payer.Phone = "9195550100";
            AddPayee(payer, new Payee1095C { Name = "JANE ROE", CoverageCodeAll = "1A" }).Corrected = Payee.Correcteds.Second;
            var request = NewRequest(Kinds.IRS_1095C, "FILING1095C", null);
            request.Transmit.Interface1095 = "IRS_AIR_UI";
            request.Transmit.TCC1095 = "BB123";
            request.IncludeOriginal = false;
            request.Include2nd = true;

            Assert.True(new Air1095C { Payers = { payer } }.CreateEFile(request).Success);

            XNamespace p1 = "urn:us:gov:treasury:irs:ext:aca:air:ty25";
            // As with IRIS, an AIR file holding only second corrections gets TransmissionTypeCd
            // "C", here in its manifest.
            var manifest = XDocument.Load(Path.Combine(Path.GetDirectoryName(request.Filename), "Manifest for EFILE.TXT")).Root.Element(p1 + "ACATransmitterManifestReqDtl");
            Assert.Equal("C", (string)manifest.Element(p1 + "TransmissionTypeCd"));
        }

        #region Payers and generators made here
        private Request NewRequest(Kinds kind, string whatToFile, string @interface)
        {
            // Each request writes into its own GUID subfolder, so the forms file and its manifest
            // from one call never overwrite another's. PayerIDs {1} matches NewPayer's
            // RecordNumber 1. TCC is used on general IRIS files and TCC1042S on 1042-S files.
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
                    Interface = @interface,
                    TransmitterEin = "41-1234567",
                    TCC = "12ABC",
                    TCC1042S = "34DEF",
                    Transmitter1 = "ACME PAYROLL",
                    TransmitterAddress = "1 MAIN ST",
                    TransmitterCity = "RALEIGH",
                    TransmitterState = "NC",
                    TransmitterZip = "27601",
                    TransmitterContact = "PAT SMITH",
                    TransmitterEmail = "PAT@EXAMPLE.COM",
                    Phone = "9195550100"
                }
            };
        }

        private static Payer NewPayer(string fileType)
        {
            return new Payer { RecordNumber = 1, FileType = fileType, Name = "ACME INC", NameControl = "ACME", Ein = "41-7654321", TinType = "1", Address = "2 OAK AVE", City = "RALEIGH", State = "NC", Zip = "27601" };
        }

        private static T AddPayee<T>(Payer payer, T payee) where T : Payee
        {
            // Payees are numbered by how many of type T the payer already holds, so the first gets
            // RecordNumber 1 and TIN 123-45-6781. The payee is returned so callers can change
            // Corrected or State afterwards.
            var payees = payer.Payees<T>();
            payee.RecordNumber = payees.Count + 1;
            payee.Payer = payer;
            payee.TinType = "2";
            payee.Tin = "123-45-678" + payee.RecordNumber;
            payee.Address = "3 ELM ST";
            payee.City = "RALEIGH";
            payee.State = "NC";
            payee.Zip = "27601";
            payees.Add(payee);
            return payee;
        }

        /// <summary>
        /// LoadPayers returns the test's own list instead of reading the database, and SaveEFile
        /// does nothing, so the e-file row is only returned in the response. The
        /// validation-warnings prompt is answered with false, and work meant for the UI thread runs
        /// right away on the test thread.
        /// </summary>
        private class Iris : EFileIrisA2A_2025
        {
            public List<Payer> Payers = new List<Payer>();
            protected override IList<Payer> LoadPayers() => Payers;
            protected override void SaveEFile(Data.EFile eFile) { }
            protected override bool ConfirmValidationWarnings(Dictionary<object, List<ValidationResult>> warnings) => false;
            protected override void InvokeOnUIThread(Action action) => action();
        }

        /// <summary>
        /// The same overrides as Iris, on the AIR 1095-C generator.
        /// </summary>
        private class Air1095C : EFileAir2025_1095C
        {
            public List<Payer> Payers = new List<Payer>();
            protected override IList<Payer> LoadPayers() => Payers;
            protected override void SaveEFile(Data.EFile eFile) { }
            protected override bool ConfirmValidationWarnings(Dictionary<object, List<ValidationResult>> warnings) => false;
            protected override void InvokeOnUIThread(Action action) => action();
        }
        #endregion
    }
}

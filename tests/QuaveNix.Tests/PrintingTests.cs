/*
 * Builds report requests from in-memory payers or from hand-made DataSets, runs them in a
 * ReportViewer or through ReportRequest.Run, renders PDF and searches the text PdfPig extracts.
 * PayerWithTwoPayees supplies a 1099NEC payer whose two payees the totals tests add up, and Text
 * and Pdf turn rendered bytes into a single string covering all pages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.Reporting.WinForms;
using QuaveNix.Data;
using QuaveNix.Printing;
using UglyToad.PdfPig;
using Xunit;

namespace QuaveNix.Tests
{
    /// <summary>
    /// Forms and reports made below the report window (a WPF window), saved as PDF and read back.
    /// Reading the page margins needs a printer (CUPS here; .ci/run adds one).
    /// </summary>
    [Collection("Printer")]
    public class PrintingTests
    {
        private static Payer PayerWithTwoPayees()
        {
            var payer = new Payer { FileType = "1099NEC", Name = "ACME INC", Ein = "12-3456789", Address = "1 MAIN ST", City = "SPRINGFIELD", State = "IL", Zip = "62701" };
            // The first payee has NonEE 1200.50 and tax 100 and the second 800 with EmailSent "Y";
            // the totals tests rely on 1200.50 + 800 = 2000.50.
            payer.Payee1099NECs.Add(new Payee1099NEC { Payer = payer, Name = "SMITH,JOHN", Tin = "234-56-7890", NonEE = 1200.50m, FedTax = 100m });
            payer.Payee1099NECs.Add(new Payee1099NEC { Payer = payer, Name = "JONES,MARY", Tin = "345-67-8901", NonEE = 800m, EmailSent = "Y" });
            return payer;
        }

        private static string Text(byte[] pdf)
        {
            // Page texts are joined with nothing between them, so a search can match across a page
            // break.
            using (var document = PdfDocument.Open(pdf))
                return string.Concat(document.GetPages().Select(p => p.Text));
        }

        private static string Pdf(ReportViewer viewer)
        {
            // Renders the viewer's local report to PDF bytes, discarding the out values, and
            // extracts the text.
            return Text(viewer.LocalReport.Render("PDF", null, out _, out _, out _, out _, out _));
        }

        [Fact]
        public void FormsOfAPayerPrintItsPayeesWithTheEvaluationWatermark()
        {
            // Only the first of the four flags is set; the watermark assert below expects the
            // evaluation image in the output.
            ReportRequest request = FormsReportRequest.Create(new List<Payer> { PayerWithTwoPayees() }, "1099NEC", true, false, false, false);
            using (var viewer = new ReportViewer())
            {
                viewer.Run(request);
                string text = Pdf(viewer);

                Assert.Equal("Form 1099-NEC", viewer.LocalReport.DisplayName);
                // The payer, both payees and the first payee's amount printed with two decimals
                // must all appear.
                Assert.Contains("SMITH,JOHN", text);
                Assert.Contains("1200.50", text);
                Assert.Contains("JONES,MARY", text);
                Assert.Contains("ACME INC", text);
                Assert.Contains("Watermark: (image)", text);
            }
        }

        [Fact]
        public void NotEMailedAndNotConfirmedSelectTheirPayees()
        {
            var payers = new List<Payer> { PayerWithTwoPayees() };
            // The third flag alone selects payees not e-mailed, leaving only the first one since
            // the second has EmailSent "Y"; the second flag alone (not confirmed) keeps both rows
            // here.
            DataTable notEmailed = FormsReportRequest.Create(payers, "1099NEC", false, false, true, false).DataSet.Tables[0];
            DataTable notConfirmed = FormsReportRequest.Create(payers, "1099NEC", false, true, false, false).DataSet.Tables[0];

            Assert.Equal(new[] { "SMITH,JOHN" }, notEmailed.Rows.Cast<DataRow>().Select(r => r["Payee"]));
            Assert.Equal(2, notConfirmed.Rows.Count);
            // Setting the fourth flag switches the report to the substitute form layout.
            Assert.Equal("QuaveNix.Printing.Forms.Form1099NECSubstitute.rdlc", FormsReportRequest.Create(payers, "1099NEC", true, false, false, true).ReportName);
        }

        [DatabaseFact]
        public void TotalsSummaryAddsUpThePayeesAmounts()
        {
            var payer = PayerWithTwoPayees();
            // CalculateAmountsTotal over all payees gives one totals entry, which the collection
            // initializer adds to the AmountsTotals the viewer runs.
            var totals = new AmountsTotals { payer.CalculateAmountsTotal(payer.Payees()) };
            using (var viewer = new ReportViewer())
            {
                viewer.Run(totals);
                string text = Pdf(viewer);

                // Box 1 sums 1200.50 + 800 = 2000.50, box 4 holds only the first payee's 100, and
                // the payee count is 2.
                Assert.Contains("Box 1: Nonemployee comp | 2000.50", text);
                Assert.Contains("Box 4: Federal income tax withheld | 100", text);
                Assert.Contains("Number of Payees | 2", text);
            }
        }

        [DatabaseFact]
        public void TotalsDetailAddsUpTheStateAmountsThatShareAColumn()
        {
            var payer = PayerWithTwoPayees();
            // StTax1 and StTax2 are separate state slots that share one report column, so that
            // column's detail total is 112.50 + 100 = 212.50.
            payer.Payee1099NECs[0].StTax1 = 112.50m;
            payer.Payee1099NECs[0].StTax2 = 100m;

            var totalDetails = ReportViewerRuns.CalculateTotalDetails<Payee1099NEC>(payer);

            // Columns maps the column key "N-1" to the name of a TotalDetail property, and
            // reflection reads that property from each detail row.
            var stateTax = typeof(QuaveNix.Printing.Reports.TotalDetails.TotalDetail).GetProperty(totalDetails.Columns["N-1"].AmountField);
            // Two detail rows: the first has no value in that column, the second carries the
            // 212.50 sum.
            Assert.Equal(new decimal?[] { null, 212.50m }, totalDetails.Select(d => (decimal?)stateTax.GetValue(d)));
        }

        [Fact]
        public void LibraryPrintsTheRequestedFormToPdf()
        {
            // The DataSet is made by hand with the table and column names the form binds to: a
            // Payer table of text columns and a 1099NECs table with a decimal NonEE.
            var dataSet = new DataSet();
            DataTable payers = dataSet.Tables.Add("Payer");
            foreach (string column in new[] { "RecordNumber", "FileType", "EIN", "Payer", "Payer2", "Address", "Address2", "City", "State", "Zip", "Phone" })
                payers.Columns.Add(column);
            payers.Rows.Add("1", "1099NEC", "12-3456789", "ACME INC", "", "1 MAIN ST", "", "SPRINGFIELD", "IL", "62701", "");
            DataTable payees = dataSet.Tables.Add("1099NECs");
            payees.Columns.Add("Payee");
            payees.Columns.Add("NonEE", typeof(decimal));
            payees.Rows.Add("SMITH,JOHN", 1200.50m);
            // Evaluation is set on the request, and the watermark image is expected in the output
            // checked below.
            var request = new ReportRequest { ReportName = "QuaveNix.Printing.Forms.Form1099NEC.rdlc", PayerRecordNumber = "1", Year = "2025", Copy = "B", Evaluation = true, DataSet = dataSet };
            string filename = Path.GetTempFileName();

            // The Report is disposed once saved, and the temp file is read and deleted before any
            // assert, so a failing assert leaves no file behind.
            using (Report report = request.Run())
                report.SaveToPDF(filename);
            string text = Text(File.ReadAllBytes(filename));
            File.Delete(filename);

            Assert.Contains("PayerName1: ACME INC", text);
            Assert.Contains("SMITH,JOHN", text);
            Assert.Contains("1200.50", text);
            Assert.Contains("Watermark: (image)", text);
        }

        [Fact]
        public void AReportRefusesAParameterItDoesNotDeclare()
        {
            using (var viewer = new ReportViewer())
            {
                // An AmountsTotals with only Corrected set is enough to load the totals report; a
                // parameter that report does not declare must throw ArgumentException.
                viewer.Run(new AmountsTotals { Corrected = "Corrected" });

                Assert.Throws<ArgumentException>(() => viewer.LocalReport.SetParameters(new ReportParameter("Year", "2025")));
            }
        }
    }
}

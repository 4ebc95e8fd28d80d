/*
 * Writes the PA W-2 e-file as a CSV with every field quoted, one row per payee, and attaches the
 * finished file to the EFile record. The overrides below share the csvWriter and the cached payer
 * fields. OnBeforeFirstPayer must create the writer before any row is written. OnBeforePayer
 * caches the payer's EIN, TIN type and PA account number, and each OnPayee writes a row from those
 * values plus the payee. OnAfterLastPayer disposes the writer, and the attachment is then loaded
 * on the UI thread from the file on disk.
 */
using System;
using System.IO;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration;
using System.Windows;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    public class EFileW2_PA : EFile
    {
        private CsvWriter csvWriter;
        private string paAccountNumber;
        private string payerEin;
        private string payerTinType;

        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "PA";
            // Forces a .csv extension before the base runs, e.g. "w2.txt" becomes "w2.csv", so the
            // attachment read later uses the same path.
            eFileRequest.Filename = Path.ChangeExtension(eFileRequest.Filename, "csv");
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://www.revenue.state.pa.us/";
            return eFileResponse;
        }

        protected override void OnBeforeFirstPayer(StreamWriter writer)
        {
            // The third argument leaves the StreamWriter open when csvWriter is disposed.
            csvWriter = new CsvWriter(writer, new Configuration
            {
                ShouldQuote = (field, context) => true
            }, true);
        }

        protected override void OnBeforePayer(StreamWriter writer, Payer payer)
        {
            // Null when the payer has no filing whose state matches PA case-insensitively.
            paAccountNumber = payer.StateFilings.FirstOrDefault(sf => sf.State.Equals("PA", StringComparison.CurrentCultureIgnoreCase))?.Number;
            payerEin = Utilities.UnformatTin(payer.Ein);
            payerTinType = payer.TinType;
        }
        protected override void OnPayee(StreamWriter writer, Payee payee)
        {
            csvWriter.WriteField(payerEin);
            // Prefixes "00" to the TIN type, e.g. "1" becomes "001".
            csvWriter.WriteField("00" + payerTinType);
            csvWriter.WriteField(paAccountNumber);
            csvWriter.WriteField(string.Format("{0:0000}", eFileRequest.YearToFile));
            csvWriter.WriteField(Utilities.UnformatTin(payee.Tin));
            csvWriter.WriteField("00" + payee.TinType);
            csvWriter.WriteField(Trim(payee.Account, 20));
            var nameParts = Utilities.ParseName(payee.Name);
            csvWriter.WriteField(Trim(nameParts.LastName, 30));
            csvWriter.WriteField(Trim(nameParts.FirstName, 20));
            csvWriter.WriteField(Trim(nameParts.MiddleName, 20));
            csvWriter.WriteField(Trim(nameParts.Suffix, 4));
            csvWriter.WriteField(Trim(payee.Address, 50));
            csvWriter.WriteField(Trim(payee.Address2, 50));
            // The empty column keeps the later fields in position.
            csvWriter.WriteField(string.Empty);
            csvWriter.WriteField(Trim(payee.City, 50));
            csvWriter.WriteField(Trim(payee.State, 30));
            csvWriter.WriteField(Trim(Utilities.UnformatZip(payee.Zip), 5));
            csvWriter.WriteField(IsCanadianProvince(payee.State) ? "CA" : "US");

            var payeeW2 = payee as PayeeW2;
            // Totals start at zero and add the PA amounts from either state slot, e.g. St1 PA with
            // wage 1000 and St2 PA with wage 500 gives "1500.00". A null amount in a matching slot
            // makes the total null, which formats as an empty field.
            decimal? totalStateWage = 0;
            decimal? totalStateTax = 0;
            if ("PA".Equals(payeeW2.St1, StringComparison.CurrentCultureIgnoreCase))
            {
                totalStateWage += payeeW2.StWage1;
                totalStateTax += payeeW2.StTax1;
            }
            if ("PA".Equals(payeeW2.St2, StringComparison.CurrentCultureIgnoreCase))
            {
                totalStateWage += payeeW2.StWage2;
                totalStateTax += payeeW2.StTax2;
            }
            csvWriter.WriteField(string.Format("{0:0.00}", totalStateWage));
            csvWriter.WriteField(string.Format("{0:0.00}", totalStateTax));
            csvWriter.NextRecord();
        }
        private string Trim(string value, int length)
        {
            // Truncates to at most length characters, e.g. ("ABCDEFG", 4) gives "ABCD"; null and
            // shorter values pass through unchanged.
            if (value?.Length > length)
                return value.Substring(0, length);
            else
                return value;
        }
        protected override void OnAfterLastPayer(StreamWriter writer)
        {
            // Disposing flushes the buffered rows, while the underlying StreamWriter stays open.
            csvWriter.Dispose();
        }

        protected override void CreateEFileAttachments(Data.EFile eFile)
        {
            base.CreateEFileAttachments(eFile);

            // must create attachment on UI thread
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Dispatcher.Invoke blocks until this runs, so the attachment is in
                // eFile.Attachments before the method returns.
                var attachment = new EFileAttachment();
                attachment.Kind = "E-File";
                attachment.OriginalFilename = Path.GetFileName(eFileRequest.Filename);
                attachment.Load(eFileRequest.Filename);
                eFile.Attachments.Add(attachment);
            });
        }
    }
}

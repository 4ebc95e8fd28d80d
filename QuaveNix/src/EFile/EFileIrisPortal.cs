using System.Collections.Generic;
using System.IO;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration;
using QuaveNix.Data;
using QuaveNix.Printing;

namespace QuaveNix.EFile
{
    /// <summary>
    /// The forms as a CSV file to upload by hand to the IRS IRIS Taxpayer Portal: a header row,
    /// then one row per payee with its issuer, the recipient and the form's amounts, one column
    /// per amount headed with the amount's description. The amount columns are those of the
    /// first payee's form; the portal takes one form type per file.
    /// </summary>
    public class EFileIrisPortal : EFile
    {
        private CsvWriter csvWriter;
        private List<Amount> amountColumns;
        private Payer currentPayer;

        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            eFileRequest.Filename = Path.ChangeExtension(eFileRequest.Filename, "csv");
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.irs.gov/filing/e-file-information-returns-with-iris";
            return eFileResponse;
        }

        protected override void OnBeforeFirstPayer(StreamWriter writer)
        {
            csvWriter = new CsvWriter(writer, new Configuration
            {
                ShouldQuote = (field, context) => true
            }, true);
        }

        protected override void OnBeforePayer(StreamWriter writer, Payer payer)
        {
            currentPayer = payer;
        }

        protected override void OnPayee(StreamWriter writer, Payee payee)
        {
            // A state amount shows once per state and once more under the state's name: the
            // first of each field is the form's box.
            var amounts = payee.GetAmounts().GroupBy(a => a.FieldName).Select(g => g.First()).ToList();
            if (amountColumns == null)
            {
                amountColumns = amounts;
                foreach (var header in new[] { "Form Type", "Tax Year",
                    "Payer TIN Type", "Payer TIN", "Payer Name Line 1", "Payer Name Line 2", "Payer Address Line 1", "Payer Address Line 2", "Payer City", "Payer State", "Payer ZIP Code", "Payer Phone",
                    "Recipient TIN Type", "Recipient TIN", "Recipient Name Line 1", "Recipient Name Line 2", "Recipient Address Line 1", "Recipient Address Line 2", "Recipient City", "Recipient State", "Recipient ZIP Code",
                    "Account Number", "Corrected" })
                {
                    csvWriter.WriteField(header);
                }
                foreach (var amount in amountColumns)
                {
                    csvWriter.WriteField(amount.Description);
                }
                csvWriter.NextRecord();
            }

            csvWriter.WriteField(currentPayer.FileType);
            csvWriter.WriteField(eFileRequest.YearToFile.ToString());
            csvWriter.WriteField(currentPayer.TinType == "2" ? "SSN" : "EIN");
            csvWriter.WriteField(Utilities.UnformatTin(currentPayer.Ein));
            csvWriter.WriteField(currentPayer.Name);
            csvWriter.WriteField(currentPayer.Name2);
            csvWriter.WriteField(currentPayer.Address);
            csvWriter.WriteField(currentPayer.Address2);
            csvWriter.WriteField(currentPayer.City);
            csvWriter.WriteField(currentPayer.State);
            csvWriter.WriteField(currentPayer.Zip);
            csvWriter.WriteField(currentPayer.Phone);
            csvWriter.WriteField(payee.TinType == "1" ? "EIN" : "SSN");
            csvWriter.WriteField(Utilities.UnformatTin(payee.Tin));
            csvWriter.WriteField(payee.Name);
            csvWriter.WriteField(payee.Name2);
            csvWriter.WriteField(payee.Address);
            csvWriter.WriteField(payee.Address2);
            csvWriter.WriteField(payee.City);
            csvWriter.WriteField(payee.State);
            csvWriter.WriteField(payee.Zip);
            csvWriter.WriteField(payee.Account);
            csvWriter.WriteField(payee.Corrected == Payee.Correcteds.Original ? "N" : "Y");
            foreach (var column in amountColumns)
            {
                csvWriter.WriteField(string.Format("{0:0.00}", amounts.FirstOrDefault(a => a.FieldName == column.FieldName)?.Value));
            }
            csvWriter.NextRecord();
        }

        protected override void OnAfterLastPayer(StreamWriter writer)
        {
            csvWriter.Dispose();
        }

        protected override void CreateEFileAttachments(Data.EFile eFile)
        {
            base.CreateEFileAttachments(eFile);
            AttachEFile(eFile);
        }
    }
}

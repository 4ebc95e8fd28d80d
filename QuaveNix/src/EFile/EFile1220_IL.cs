/*
 * Produces the "IL" 1220 file. CreateEFile sets the state and turns K records off before the base
 * run, OnBeforeFirstPayer puts a fixed header line ahead of the base output, and FormatBRecord
 * patches the state code and a 1099-K amount into each base B record.
 */
using System.IO;
using System.Linq;
using System.Text;
using QuaveNix.Data;
using static QuaveNix.EFile.EFile1220;

namespace QuaveNix.EFile
{
    public class EFile1220_IL : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "IL";
            IncludeKRecords = false;

            var response = base.CreateEFile(eFileRequest);
            response.WebSite = "https://www2.illinois.gov/rev/programs/electronicservices/Pages/electronicw2.aspx";
            return response;
        }

        protected override string GetStateCode(string state)
        {
            if (state == "IL")
            {
                return "17";
            }
            return string.Empty;
        }

        protected override void OnBeforeFirstPayer(StreamWriter writer)
        {
            var header = new StringBuilder();
            // The header is 12 + 9 + 9 + 70 + 412 = 512 characters before the line end. It is
            // written before base.OnBeforeFirstPayer, so it comes before anything that hook
            // writes.
            header.Append("***HEADER***");
            header.Append("ILFIRE***");
            header.Append(new string(' ', 9));
            header.Append(new string(' ', 70));
            header.Append(new string(' ', 412));
            header.Append(EndOfLine);
            writer.Write(header.ToString());
            base.OnBeforeFirstPayer(writer);
        }

        protected override string FormatBRecord(Payee payee, decimal?[] paymentAmounts)
        {
            var result = base.FormatBRecord(payee, paymentAmounts);
            // For these form types the two characters at 662–663 are replaced with the state code
            // "17", so the record length does not change.
            if (payee is Payee1097BTC || payee is Payee1098 || payee is Payee1098C || payee is Payee1098E || payee is Payee1098T ||
                payee is Payee1099A || payee is Payee1099C || payee is Payee1099CAP || payee is Payee1099NEC || payee is Payee1099Q ||
                payee is Payee1099S || payee is Payee1099SA || payee is Payee3921 || payee is Payee3922 || payee is Payee5498ESA ||
                payee is Payee5498SA || payee is PayeeW2G)
            {
                result = result.Substring(0, 662) + GetStateCode(StateBeingFiled) + result.Substring(664);
            }
            if (payee is Payee1099K)
            {
                // For 1099-K payees the 12 characters at 734–745 are replaced with a zero amount.
                result = result.Substring(0, 734) + FormatAmount(0.00m) + result.Substring(746);
            }
            return result;
        }
    }
}

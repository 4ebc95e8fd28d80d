/*
 * Produces the "ND" 1220 file without K records, and sets two money fields of each base B record
 * to zero.
 */
using QuaveNix.Data;
using static QuaveNix.EFile.EFile1220;

namespace QuaveNix.EFile
{
    public class EFile1220_ND : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "ND";
            IncludeKRecords = false;

            var response = base.CreateEFile(eFileRequest);
            response.WebSite = "http://www.nd.gov/tax/";
            return response;
        }
        protected override string FormatBRecord(Payee payee, decimal?[] paymentAmounts)
        {
            var record = base.FormatBRecord(payee, paymentAmounts);
            // Removes 24 characters at 722, then inserts zero amounts at 722 and 734. This keeps
            // the length when each zero amount is 12 characters wide.
            record = record.Remove(722, 24).Insert(722, FormatAmount(0)).Insert(734, FormatAmount(0));
            return record;
        }
    }
}

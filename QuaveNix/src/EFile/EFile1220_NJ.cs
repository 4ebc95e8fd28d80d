/*
 * Produces the "NJ" 1220 file without K records. For 1099-NEC payees only, the B record field at
 * 722–733 is replaced with NJ withholding.
 */
using System;
using QuaveNix.Data;
using static QuaveNix.EFile.EFile1220;

namespace QuaveNix.EFile
{
    public class EFile1220_NJ : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "NJ";
            IncludeKRecords = false;

            var response = base.CreateEFile(eFileRequest);
            response.WebSite = "https://www.state.nj.us/treasury/revenue/swdev.shtml";
            return response;
        }

        protected override string FormatBRecord(Payee payee, decimal?[] paymentAmounts)
        {
            var record = base.FormatBRecord(payee, paymentAmounts);
            if (payee is Payee1099NEC)
            {
                var payee1099 = payee as Payee1099NEC;
                decimal? withheld = 0.00m;
                // Both slots are compared exactly and added. A payee with neither slot set to "NJ"
                // gets a zero amount written over the base value.
                if (string.Equals(payee1099.St1, StateBeingFiled))
                {
                    withheld += payee1099.StTax1;
                }
                if (string.Equals(payee1099.St2, StateBeingFiled))
                {
                    withheld += payee1099.StTax2;
                }
                record = record.Remove(722, 12).Insert(722, FormatAmount(withheld));
            }
            return record;
        }
    }
}

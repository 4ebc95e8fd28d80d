/*
 * Adapts the shared 1220 e-file builder for CA by setting the state and K-record flag before
 * delegating, then overwriting fixed positions in the base A and C records.
 */
using System;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    public class EFile1220_CA : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "CA";
            IncludeKRecords = true;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://www.ca.gov/Agencies/Franchise-Tax-Board";
            return eFileResponse;
        }

        protected override String FormatARecord(Payer payer)
        {
            // Swaps the single character at index 45 for "L", so the record length stays the same.
            return base.FormatARecord(payer).Remove(45, 1).Insert(45, "L");
        }

        protected override String FormatCRecord(Int32 numberOfPayees, decimal?[] controlTotals)
        {
            decimal? income = null;
            // Without CA totals the amount is null, and the 18 characters at index 706 are
            // rewritten either way.
            if (this.stateTotals.ContainsKey("CA")) income = this.stateTotals["CA"].StateIncomeTax;

            return base.FormatCRecord(numberOfPayees, controlTotals)
                .Remove(706, 18).Insert(706, FormatAmount(income, 18));
        }
    }
}

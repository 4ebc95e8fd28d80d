/*
 * Files RI W-2s through the shared W-2 writer and rewrites the base RT record: three spans are
 * blanked and two 15-character amounts are filled from the RI state totals.
 */
using System.Collections.Generic;

namespace QuaveNix.EFile
{
    public class EFileW2_RI : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "RI";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://www.tax.ri.gov/taxforms/withholding.php";
            return eFileResponse;
        }

        protected override string FormatRTRecord(Data.Payer payer)
        {
            var rt = base.FormatRTRecord(payer);

            // With no RI entry in stateTotals, the total stays null and both amounts are formatted
            // from null.
            StateTotal stateTotal = null;
            if (stateTotals.ContainsKey(StateBeingFiled))
                stateTotal = stateTotals[StateBeingFiled];

            // Each Remove and Insert pair uses equal widths, so every later offset holds. The last
            // span ends at 512, so the base record must be at least that long.
            return
                rt.Remove(9, 30).Insert(9, new string(' ', 30)).
                Remove(39, 15).Insert(39, FormatAmount(stateTotal?.StateWage, 15)).
                Remove(54, 45).Insert(54, new string(' ', 45)).
                Remove(99, 15).Insert(99, FormatAmount(stateTotal?.StateTax, 15)).
                Remove(114, 398).Insert(114, new string(' ', 398));
        }
    }
}

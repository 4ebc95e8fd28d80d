/*
 * Produces the "NE" 1220 file without K records. FormatARecord writes the payer's NE filing ID
 * into the A record. FormatBRecord replaces a 30-character block of each B record with three
 * 10-wide amounts and sets the state code to "31".
 */
using System;
using System.Linq;
using QuaveNix.Data;
using static QuaveNix.EFile.EFile1220;

namespace QuaveNix.EFile
{
    public class EFile1220_NE : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "NE";
            IncludeKRecords = false;

            var response = base.CreateEFile(eFileRequest);
            response.WebSite = "http://revenue.nebraska.gov";
            return response;
        }

        protected override string FormatARecord(Payer payer)
        {
            var record = base.FormatARecord(payer);
            // The ID comes from the payer's "NE" state filing; a "21-" prefix is
            // removed before the ID is padded to 9 characters at 370.
            var stateId = payer.StateFilings.FirstOrDefault(sf => sf.State.Equals("NE", StringComparison.CurrentCultureIgnoreCase))?.Number;
            if (stateId?.StartsWith("21-") == true)
            {
                stateId = stateId.Substring(3);
            }

            return record.Remove(370, 9).Insert(370, Utilities.SetLength(stateId, 9, '0'));
        }

        protected override string FormatBRecord(Payee payee, decimal?[] paymentAmounts)
        {
            var record = base.FormatBRecord(payee, paymentAmounts);
            // Income is the sum of the form's own boxes whatever the state, while state income and
            // withholding add only slots whose state equals "NE" exactly. Example: a 1099-NEC with
            // NonEE 800, GPara 200, and St1 "NE" with income 800 and tax 40 gives 1000, 800 and
            // 40. Any null box in a sum, such as an unset Boat on a 1099-MISC, makes that total
            // null. Payee types not listed keep all three at zero.
            decimal? income = 0.00m,
                stateIncome = 0.00m,
                withheld = 0.00m;

            if (payee is Payee1099MISC)
            {
                var payee1099 = payee as Payee1099MISC;
                income += payee1099.Rents + payee1099.Royalties + payee1099.OtherIncome + payee1099.Boat + payee1099.Med + payee1099.SubPmt + payee1099.PmtAttorney;
                if (string.Equals(StateBeingFiled, payee1099.St1))
                {
                    stateIncome += payee1099.StIncome1;
                    withheld += payee1099.StTax1;
                }
                if (string.Equals(StateBeingFiled, payee1099.St2))
                {
                    stateIncome += payee1099.StIncome2;
                    withheld += payee1099.StTax2;
                }
            }
            else if (payee is Payee1099NEC)
            {
                var payee1099 = payee as Payee1099NEC;
                income += payee1099.NonEE + payee1099.GPara;
                if (string.Equals(StateBeingFiled, payee1099.St1))
                {
                    stateIncome += payee1099.StIncome1;
                    withheld += payee1099.StTax1;
                }
                if (string.Equals(StateBeingFiled, payee1099.St2))
                {
                    stateIncome += payee1099.StIncome2;
                    withheld += payee1099.StTax2;
                }
            }
            else if (payee is Payee1099R)
            {
                var payee1099 = payee as Payee1099R;
                income += payee1099.GDist;
                if (string.Equals(StateBeingFiled, payee1099.St1))
                {
                    stateIncome += payee1099.StDist1;
                    withheld += payee1099.StTax1;
                }
                if (string.Equals(StateBeingFiled, payee1099.St2))
                {
                    stateIncome += payee1099.StDist2;
                    withheld += payee1099.StTax2;
                }
            }
            else if (payee is PayeeW2G)
            {
                var payeeW2G = payee as PayeeW2G;
                income += payeeW2G.GProceeds;
                if (string.Equals(StateBeingFiled, payeeW2G.St1))
                {
                    stateIncome += payeeW2G.StWinnings1;
                    withheld += payeeW2G.StTax1;
                }
            }

            // Removing 30 characters at 662 and then inserting at 662, 672 and 682, in that order,
            // places federal income, NE income and NE withholding back to back. Offsets 746–747
            // get "31" directly, without GetStateCode.
            record = record.Remove(662, 30).Insert(662, FormatAmount(income, 10)).Insert(672, FormatAmount(stateIncome, 10)).Insert(682, FormatAmount(withheld, 10))
                .Remove(746, 2).Insert(746, "31");
            return record;
        }
    }
}

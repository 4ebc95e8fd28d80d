/*
 * Files DE with K records and rewrites a fixed slice of every payee B record so it carries the
 * payer's DE filing number in place of the base content.
 */
using System;
using System.Linq;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    public class EFile1220_DE : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "DE";
            IncludeKRecords = true;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://revenue.delaware.gov/business-tax-forms/1099-reporting/";
            return eFileResponse;
        }

        protected override string FormatBRecord(Payee payee, decimal?[] paymentAmounts)
        {
            string number = payee.Payer.StateFilings.FirstOrDefault(sf => sf.State.Equals(StateBeingFiled, StringComparison.CurrentCultureIgnoreCase))?.Number;
            // Cuts the 22 characters at index 662 and inserts "DE" plus the number fitted to 20
            // with '0'. A 20-character fitted value keeps the record length unchanged. The base
            // record must be at least 684 characters long, or Remove throws. number is null when
            // the payer has no DE filing.
            return base.FormatBRecord(payee, paymentAmounts).Remove(662, 22).Insert(662, "DE" + Utilities.SetLength(number, 20, '0', false));
        }
    }
}

/*
 * Builds Maryland's 1220 electronic file. It sets the state and the K-record flag, lets the base
 * class build the file, then adds the state's site to the response. Each base B record is rebuilt
 * with Maryland fields at fixed positions.
 */
using System;
using System.Linq;
using System.Net.Http;

namespace QuaveNix.EFile
{
    // See IRS Publication 1220
    // https://www.irs.gov/pub/irs-pdf/p1220.pdf

    public class EFile1220_MD : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "MD";
            IncludeKRecords = true;

            var retval = base.CreateEFile(eFileRequest);
            retval.WebSite = "https://mdtaxconnect.gov";

            return retval;
        }

        protected override string FormatBRecord(Data.Payee payee, decimal?[] paymentAmounts)
        {
            var retval = base.FormatBRecord(payee, paymentAmounts);

            // Null when the payer has no filing whose state matches MD, ignoring case.
            var stateId = payee.Payer.StateFilings.FirstOrDefault(sf => sf.State.Equals("MD", StringComparison.CurrentCultureIgnoreCase))?.Number;

            // 700-711 zeroes, 712-713 spaces, 714-721 Maryland ID#, 722-733 kept as is,
            // 734-745 zeroes, 746-747 "24"
            retval = retval.Substring(0, 700)
                + Utilities.SetLength(string.Empty, 12, '0', false)
                + "  "
                + Utilities.SetLength(stateId, 8)
                + retval.Substring(722, 12)
                + Utilities.SetLength(string.Empty, 12, '0', false)
                + "24"
                + retval.Substring(748);

            // The spliced spans total 48 characters, so the record keeps its length.
            return retval;
        }
    }
}

/*
 * Adapts the shared 1220 e-file builder for MS with K records switched off, and zeroes one amount
 * field in B records for 1099-NEC payees.
 */
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    public class EFile1220_MS : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "MS";
            IncludeKRecords = false;
            EFileResponse eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://www.dor.ms.gov/business/pages/withholding-tax.aspx";
            return eFileResponse;
        }

        protected override string FormatBRecord(Payee payee, decimal?[] paymentAmounts)
        {
            string newBRecord = base.FormatBRecord(payee, paymentAmounts);

            // Non-Employee Compensation is never reported to Mississippi.
            if (payee is Payee1099NEC)
            {
                // Replaces the 12 characters at index 734 with a 12-wide zero amount; other payee
                // types keep the base record unchanged.
                newBRecord = newBRecord.Remove(734, 12).Insert(734, FormatAmount(0.00M, 12));
            }
            return newBRecord;
        }
    }
}

/*
 * Builds Michigan's 1220 electronic file by setting the state and the K-record flag, letting the
 * base class build it, then adding the state's guide page to the response.
 */
using System.Drawing.Imaging;
using System.Net.Http;

namespace QuaveNix.EFile
{
    // See IRS Publication 1220
    // https://www.irs.gov/pub/irs-pdf/p1220.pdf

    public class EFile1220_MI : EFile1220
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "MI";
            IncludeKRecords = true;

            var retval = base.CreateEFile(eFileRequest);
            retval.WebSite = "https://www.michigan.gov/taxes/business-taxes/incomestatement/income-record-form-remittance-guide";

            return retval;
        }
    }
}

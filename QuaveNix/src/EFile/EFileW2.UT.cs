/*
 * Files UT W-2s through the shared W-2 writer, overwriting the 215 characters from offset 297 of
 * each RS record with spaces, so each record must be at least 512 long.
 */
using System.Text;

namespace QuaveNix.EFile
{
    public class EFileW2_UT : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "UT";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://tax.utah.gov/withholding";
            return eFileResponse;
        }

        protected override StringBuilder FormatRSRecord(Data.PayeeW2 payee, string state = null)
        {
            var rs = base.FormatRSRecord(payee, state);
            return rs.Remove(297, 215).Insert(297, new string(' ', 215));
        }
    }
}

/*
 * Files SC W-2s through the shared W-2 writer, replacing six characters at offset 196 of each RS
 * record with "12" and the four-digit year, e.g. 2023 gives "122023".
 */
using System.Text;

namespace QuaveNix.EFile
{
    public class EFileW2_SC : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "SC";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "http://www.sctax.org/default.htm";
            return eFileResponse;
        }

        protected override StringBuilder FormatRSRecord(Data.PayeeW2 payee, string state = null)
        {
            var rs = base.FormatRSRecord(payee, state);
            return rs.Remove(196, 6).Insert(196, string.Format("12{0:0000}", eFileRequest.YearToFile));
        }
    }
}

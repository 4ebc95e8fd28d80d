/*
 * Files WI W-2s through the shared W-2 writer and changes each RS record twice. The 20 characters
 * at offset 247 become the payer's WI account number, and offsets 297 to 511 are blanked.
 */
using System.Linq;
using System.Text;

namespace QuaveNix.EFile
{
    public class EFileW2_WI : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "WI";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.revenue.wi.gov/Pages/Businesses/home.aspx";
            return eFileResponse;
        }

        protected override StringBuilder FormatRSRecord(Data.PayeeW2 payee, string state = null)
        {
            var rs = base.FormatRSRecord(payee, state);

            // Dashes are stripped before SetLength fits the number to 20 characters, e.g. "12-345"
            // becomes "12345".
            var stateTaxId = payee.Payer.StateFilings.FirstOrDefault(sf => sf.State.Equals(StateBeingFiled, System.StringComparison.CurrentCultureIgnoreCase))?.Number?.Replace("-", "");

            return
                rs.Remove(247, 20).Insert(247, Utilities.SetLength(stateTaxId, 20)).
                Remove(297, 215).Insert(297, new string(' ', 215));
        }
    }
}

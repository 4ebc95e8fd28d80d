/*
 * Overwrites the EIN and state ID columns of each RS record for the AR variant of the W-2 file.
 */
using QuaveNix.Data;
using System.Linq;
using System.Text;

namespace QuaveNix.EFile
{
	public class EFileW2_AR: EFileW2
	{
		public override EFileResponse CreateEFile(EFileRequest eFileRequest)
		{
			StateBeingFiled = "AR";
			var response = base.CreateEFile(eFileRequest);
			response.WebSite = "http://www.arkansas.gov/dfa/income_tax/tax_wh_forms.html";
			return response;
		}

		protected override StringBuilder FormatRSRecord(PayeeW2 payee, string state = null)
		{
			var returnValue = base.FormatRSRecord(payee, state);
			var stateIdentification = payee.Payer.StateFilings.FirstOrDefault(sf => sf.State.Equals(StateBeingFiled, System.StringComparison.CurrentCultureIgnoreCase))?.Number;
			var Ein = Utilities.SetLength(Utilities.UnformatTin(payee.Payer.Ein), 9);

			returnValue.Remove(247, 9).Insert(247, Ein);
			returnValue.Remove(337, 75).Insert(337, Utilities.SetLength(Ein, 75));
			// Hyphens are stripped from the state ID first (for example, "12-345" becomes
			// "12345"), then it is fitted to 75 characters like the EIN copy above.
			returnValue.Remove(412, 75).Insert(412, Utilities.SetLength(stateIdentification?.Replace("-", ""), 75));

			return returnValue;
		}
	}
}

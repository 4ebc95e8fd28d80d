/*
 * Zero-fills and rewrites fixed columns of the RA, RE and RS records the base builds for the CO
 * variant of the W-2 file. The RS state amount is recomputed from the payee's two state slots.
 */
using QuaveNix.Data;
using System;
using System.Text;

namespace QuaveNix.EFile
{
	public class EFileW2_CO: EFileW2
	{
		public override EFileResponse CreateEFile(EFileRequest eFileRequest)
		{
			StateBeingFiled = "CO";
			var response = base.CreateEFile(eFileRequest);
			response.WebSite = "https://www.colorado.gov/revenueonline";
			return response;
		}

		protected override StringBuilder FormatRARecord()
		{
			var returnValue = base.FormatRARecord();
			var zipCode = Utilities.UnformatZip(eFileRequest.Transmit.TransmitterZip);
			var zipPlus4 = string.Empty;
			// A ZIP longer than five digits supplies its next four as the plus-4; for example,
			// 123456789 gives 6789. Otherwise it stays empty before being padded with '0'.
			if (zipCode?.Length > 5)
			{
				zipPlus4 = zipCode.Substring(5, 4);
			}
			returnValue.Remove(29, 6).Insert(29, new string('0', 6));
			returnValue.Remove(273, 22).Insert(273, new string('0', 22));
			returnValue.Remove(346, 4).Insert(346, Utilities.SetLength(zipPlus4, 4, '0', false));
			returnValue.Remove(355, 40).Insert(355, new string('0', 40));
			return returnValue;
		}

		protected override StringBuilder FormatRERecord(Payer payer)
		{
			var returnValue = base.FormatRERecord(payer);
			returnValue.Remove(26, 4).Insert(26, Utilities.SetLength(payer.EstablishNum, 4, '0', false));
			returnValue.Remove(219, 1).Insert(219, "0");
			return returnValue;
		}

		protected override StringBuilder FormatRSRecord(PayeeW2 payee, string state = null)
		{
			var returnValue = base.FormatRSRecord(payee, state);
			decimal? stateAmount = null;
			// Adds StTax1 and StTax2 for each slot whose state matches the argument ignoring case,
			// then rounds away from zero; for example, 12.40 + 3.10 = 15.50 becomes 16. With no
			// match the amount stays null.
			if (string.Equals(state, payee.St1, StringComparison.CurrentCultureIgnoreCase))
			{
				stateAmount = (stateAmount ?? 0) + payee.StTax1;
			}
			if (string.Equals(state, payee.St2, StringComparison.CurrentCultureIgnoreCase))
			{
				stateAmount = (stateAmount ?? 0) + payee.StTax2;
			}
			if (stateAmount != null)
			{
				stateAmount = Math.Round((decimal)stateAmount, MidpointRounding.AwayFromZero);
			}
			returnValue = returnValue.Remove(4, 5).Insert(4, "00000");
			returnValue = returnValue.Remove(194, 48).Insert(194, new string('0', 48));
			returnValue = returnValue.Remove(286, 11).Insert(286, FormatAmount(stateAmount, 11));
			returnValue = returnValue.Remove(297, 190).Insert(297, new string('0', 190)); //More remove and insert of zeros
			return returnValue;
		}
	}
}

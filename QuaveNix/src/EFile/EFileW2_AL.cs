/*
 * Rewrites fixed columns of each RS record for the AL variant of the W-2 file, which is written
 * with no line terminator.
 */
using QuaveNix.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Utilities = QuaveNix.Utilities;

namespace QuaveNix.EFile
{
	public class EFileW2_AL: EFileW2
	{
		public override EFileResponse CreateEFile(EFileRequest eFileRequest)
		{
			EndOfLine = String.Empty;
			StateBeingFiled = "AL";
			var response = base.CreateEFile(eFileRequest);
			response.WebSite = "https://revenue.alabama.gov/audience/businesses/";
			return response;
		}

		protected override StringBuilder FormatRSRecord(PayeeW2 payee, string state = null)
		{
			var returnValue = base.FormatRSRecord(payee, state);
			// Takes the number of the payer's first filing for the filed state, compared ignoring
			// case; with no match, null goes to SetLength.
			var stateIdentification = payee.Payer.StateFilings.FirstOrDefault(sf => sf.State.Equals(StateBeingFiled, StringComparison.CurrentCultureIgnoreCase))?.Number;
			// StringBuilder Remove and Insert edit the builder in place, so returnValue carries
			// every change. Each pair writes the width it removes, such as 9 EIN digits at 257 and
			// the 4-digit year at 392.
			returnValue.Remove(247, 10).Insert(247, Utilities.SetLength(stateIdentification, 10, '0', false));
			returnValue.Remove(257, 9).Insert(257, Utilities.SetLength(Utilities.UnformatTin(payee.Payer.Ein), 9));
			returnValue.Remove(297, 10).Insert(297, FormatAmount(payee.FedTax, 10));
			returnValue.Remove(337, 11).Insert(337, "00000000000");
			returnValue.Remove(392, 4).Insert(392, eFileRequest.YearToFile.ToString());
			return returnValue;
		}
	}
}

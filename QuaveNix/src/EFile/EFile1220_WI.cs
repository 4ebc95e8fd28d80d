/*
 * Builds the WI variant of the 1220-format file with K records enabled, then patches the state
 * block of each supported B record after the base builder formats it.
 */
using QuaveNix.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities = QuaveNix.Utilities;

namespace QuaveNix.EFile
{
	public class EFile1220_WI: EFile1220
	{
		public override EFileResponse CreateEFile(EFileRequest eFileRequest)
		{
			StateBeingFiled = "WI";
			IncludeKRecords = true;
			var response = base.CreateEFile(eFileRequest);
			response.WebSite = "https://www.revenue.wi.gov/Pages/Businesses/home.aspx";
			return response;
		}

		protected override string FormatBRecord(Payee payee, decimal?[] paymentAmounts)
		{
			var returnValue = base.FormatBRecord(payee, paymentAmounts);

			if (payee is Payee1099R || payee is Payee1099MISC || payee is Payee1099NEC || payee is PayeeW2G)
			{
				string returnValueState;

				// When the 12 characters at 723 are blank, a fixed code is used; otherwise the
				// payer's WI filing number is used.
				if (String.IsNullOrWhiteSpace(returnValue.Substring(723, 12)))
				{
					returnValueState = "036888888888801";
				}
				else
				{
					returnValueState = payee.Payer.StateFilings.FirstOrDefault(sf => sf.State.Equals("WI", StringComparison.CurrentCultureIgnoreCase))?.Number;
				}

				// Each Remove/Insert pair swaps equal widths (15 characters at 662 and 2 at 682),
				// so the record length stays the same.
				return returnValue.Remove(662, 15).Insert(662, Utilities.SetLength(returnValueState, 15, '0', false)).Remove(682, 2).Insert(682, "55");
			}
			else
			{
				throw new NotImplementedException();
			}
		}
	}
}

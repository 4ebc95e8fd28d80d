/*
 * Produces the OR variant of the 1220-format file. CreateEFile sets shared state fields and
 * delegates to the base builder. GetPayeeConditions supplies labelled payee filters. Each Format
 * override takes the base record string and overwrites a slice at a fixed offset, keeping the
 * record length.
 */
using QuaveNix.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities = QuaveNix.Utilities;

namespace QuaveNix.EFile
{
	public class EFile1220_OR: EFile1220
	{
		public override EFileResponse CreateEFile(EFileRequest eFileRequest)
		{
			// These are set before the base call so they are in place when it runs; EndOfLine is
			// two spaces.
			StateBeingFiled = "OR";
			IncludeKRecords = false;
			EndOfLine = "  ";
			var response = base.CreateEFile(eFileRequest);
			response.WebSite = "https://www.oregon.gov/DOR/programs/businesses/pages/iwire.aspx";
			return response;
		}

		protected override List<KeyValuePair<string, Func<Payee, bool>>> GetPayeeConditions()
		{
			var returnValue = new List<KeyValuePair<string, Func<Payee, bool>>>();
			// Extension mode returns a single filter for RecordNumber -1 and ignores the other
			// flags; with no flag set the list is empty.
			if (eFileRequest.Extension)
			{
				returnValue.Add(new KeyValuePair<string, Func<Payee, bool>>("EXTENSION", p => p.RecordNumber == -1));
			}
			else
			{
				if (eFileRequest.IncludeOriginal)
				{
					// Corrected values "N", "Y" and "2" mark the three groups. A payee also needs
					// its payer's state to equal the filed state ignoring case, or else
					// PayeeIncludesStateInfo must accept it.
					returnValue.Add(new KeyValuePair<string, Func<Payee, bool>>("ORIGINAL", p => p.Corrected == "N" && (String.Equals(p.Payer?.State, StateBeingFiled, StringComparison.CurrentCultureIgnoreCase) || PayeeIncludesStateInfo(StateBeingFiled, p))));
				}
				if (eFileRequest.IncludeCorrected)
				{
					returnValue.Add(new KeyValuePair<string, Func<Payee, bool>>("CORRECTED", p => p.Corrected == "Y"  && (String.Equals(p.Payer?.State, StateBeingFiled, StringComparison.CurrentCultureIgnoreCase) || PayeeIncludesStateInfo(StateBeingFiled, p))));
				}
				if (eFileRequest.Include2nd)
				{
					returnValue.Add(new KeyValuePair<string, Func<Payee, bool>>("SECOND", p => p.Corrected == "2" && (String.Equals(p.Payer?.State, StateBeingFiled, StringComparison.CurrentCultureIgnoreCase) || PayeeIncludesStateInfo(StateBeingFiled, p))));
				}
			}
			return returnValue;
		}

		protected override string FormatARecord(Payer payer)
		{
			var returnValue = base.FormatARecord(payer);
			// Only the character at index 662 is replaced: "2" when TinType is "2", otherwise "1".
			returnValue = returnValue.Substring(0, 662) + (payer.TinType == "2" ? "2" : "1") + returnValue.Substring(663);
			return returnValue;
		}

		protected override string FormatBRecord(Payee payee, decimal?[] paymentAmounts)
		{
			var returnValue = base.FormatBRecord(payee, paymentAmounts);

			if (payee is Payee1099K || payee is Payee1099MISC || payee is Payee1099NEC || payee is Payee1099G || payee is Payee1099R || payee is PayeeW2G)
			{
				var returnValueState = Utilities.SetLength(payee.Payer.StateFilings.FirstOrDefault(sf => sf.State.Equals("OR", StringComparison.CurrentCultureIgnoreCase))?.Number, 8, '0', false) + "000000000OR";
				if (payee is Payee1099MISC)
				{
					var payee1099MISC = payee as Payee1099MISC;

					decimal? stIncomeTotal = null;
					decimal? stTaxTotal = null;

					// The match is ordinal and case-sensitive, and each matching slot adds to the
					// totals; for example, St1 and St2 both "OR" with incomes 100 and 50 give 150.
					if (String.Equals(payee1099MISC.St1, StateBeingFiled))
					{
						stIncomeTotal = payee1099MISC.StIncome1 + (stIncomeTotal ?? 0);
						stTaxTotal = payee1099MISC.StTax1 + (stTaxTotal ?? 0);
					}

					if (String.Equals(payee1099MISC.St2, StateBeingFiled))
					{
						stIncomeTotal = payee1099MISC.StIncome2 + (stIncomeTotal ?? 0);
						stTaxTotal = payee1099MISC.StTax2 + (stTaxTotal ?? 0);
					}
					returnValueState += FormatAmount(stIncomeTotal, 12) + new String(' ', 29) + FormatAmount(stTaxTotal, 12) + new String('0', 12);
				}
				else
				{
					returnValueState += new String(' ', 41);
				}

				// Exactly as many characters as the state block holds are overwritten, starting at
				// 662, so the record keeps its length.
				returnValue = returnValue.Substring(0, 662) + returnValueState + returnValue.Substring(662 + returnValueState.Length);
			}
			else
			{
				throw new NotImplementedException();
			}

			return returnValue;
		}

		protected override string FormatFRecord()
		{
			var returnValue = base.FormatFRecord();
			// totalNumberOfPayees is written as eight zero-padded digits over columns 49 to 56;
			// for example, 37 becomes 00000037.
			returnValue = returnValue.Substring(0, 49) + $"{totalNumberOfPayees:00000000}" + returnValue.Substring(57);

			return returnValue;
		}
	}
}

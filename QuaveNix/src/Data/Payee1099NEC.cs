/*
 * Holds one 1099-NEC payee record, mapped to the "1099NECs" table, with its box amounts, a Y/N
 * direct-sales flag and up to two state tax and income pairs, each setter raising change events.
 * The rest of the class feeds filing and printing from those values: fixed 18-slot amount arrays
 * and name arrays for FIRE files, totals for the 1096, printable amounts with line codes, copies
 * and zeroed corrections. BeforeSave fills in or clears the state codes to match their amounts,
 * and Validate2 checks signs and whether a correction belongs in IRIS.
 */
using QuaveNix.Data;
using QuaveNix.Printing.Functions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace QuaveNix.Data
{
	[Serializable]
	[Table(TableName)]
	public class Payee1099NEC : Payee, IFIRESystemPayee<Payee1099NEC>
	{
		public const string TableName = "1099NECs";
		public const string FileType = "1099NEC";
		#region Constructor
		public Payee1099NEC()
		{
			SetDefaultValues();
		}
		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
		}
		#endregion
		#region Fields

		/// <summary>
		/// Lazily built on the first read of Fields from this type's metadata and then reused;
		/// every ShortDescription lookup below goes through it.
		/// </summary>
		protected static Fields fields;

		[NotMapped]
		public static Fields Fields
		{
			get
			{
				if (fields == null)
				{
					fields = GetFields(typeof(Payee1099NEC));
				}
				return fields;
			}
		}

		private decimal? nonEE;

		[QuaveNix(ShortDescription = "Box 1: Nonemployee comp")]
		public decimal? NonEE
		{
			get { return nonEE; }
			set
			{
				// Nullable.Equals treats two nulls as equal, so assigning null over null or 5 over
				// 5 raises no event.
				if (!Nullable.Equals(nonEE, value))
				{
					nonEE = value;
					OnPropertyChanged("NonEE");
				}
			}
		}

		private string sales;

		/// <summary>
		/// The private property is the mapped "Sales" column (one character), while the public
		/// Sales is not mapped; its setter raises change events for both names.
		/// </summary>
		[Column("Sales")]
		[MaxLength(1)]
		private string _Sales
		{
			get { return sales; }
			set
			{
				if (!string.Equals(sales, value, StringComparison.Ordinal))
				{
					sales = value;
					OnPropertyChanged("Sales");
					OnPropertyChanged("_Sales");
				}
			}
		}

		[QuaveNix(ShortDescription = "Box 2: Direct sales of $5000 (Y/N)")]
		[NotMapped]
		public string Sales
		{
			get
			{
				return _Sales;
			}
			set
			{
				// The comparison uses the raw incoming value, before ConvertValueToYesNo runs on
				// it.
				if (!string.Equals(Sales, value, StringComparison.Ordinal))
				{
					_Sales = ConvertValueToYesNo(value);
					OnPropertyChanged("Sales");
				}
			}
		}

		private decimal? gPara;

		[QuaveNix(ShortDescription = "Box 3: Excess golden parachute pmt")]
		public decimal? GPara
		{
			get { return gPara; }
			set
			{
				if (!Nullable.Equals(gPara, value))
				{
					gPara = value;
					OnPropertyChanged("GPara");
				}
			}
		}

		private decimal? fedTax;

		[QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
		public decimal? FedTax
		{
			get { return fedTax; }
			set
			{
				if (!Nullable.Equals(fedTax, value))
				{
					fedTax = value;
					OnPropertyChanged("FedTax");
				}
			}
		}

		private string st1;

		[QuaveNix(ShortDescription = "Box 6: State 1")]
		[MaxLength(2)]
		public string St1
		{
			get { return st1; }
			set
			{
				if (!string.Equals(st1, value, StringComparison.Ordinal))
				{
					st1 = value;
					// Changing state 1 also raises changes for the state 2 fields, so anything
					// bound to them refreshes as well.
					OnPropertyChanged("St2");
					OnPropertyChanged("StTax2");
					OnPropertyChanged("StIncome2");
					OnPropertyChanged("St1");
				}
			}
		}

		private decimal? stTax1;

		[QuaveNix(ShortDescription = "Box 5: State tax 1")]
		public decimal? StTax1
		{
			get { return stTax1; }
			set
			{
				if (!Nullable.Equals(stTax1, value))
				{
					stTax1 = value;
					OnPropertyChanged("StTax1");
				}
			}
		}

		private decimal? stIncome1;

		[QuaveNix(ShortDescription = "Box 7: State income 1")]
		public decimal? StIncome1
		{
			get { return stIncome1; }
			set
			{
				if (!Nullable.Equals(stIncome1, value))
				{
					stIncome1 = value;
					OnPropertyChanged("StIncome1");
				}
			}
		}

		private string st2;

		[QuaveNix(ShortDescription = "Box 6: State 2")]
		[MaxLength(2)]
		public string St2
		{
			get { return st2; }
			set
			{
				if (!string.Equals(st2, value, StringComparison.Ordinal))
				{
					st2 = value;
					OnPropertyChanged("StTax2");
					OnPropertyChanged("StIncome2");
					OnPropertyChanged("St2");
				}
			}
		}

		private decimal? stTax2;

		[QuaveNix(ShortDescription = "Box 5: State tax 2")]
		public decimal? StTax2
		{
			get { return stTax2; }
			set
			{
				if (!Nullable.Equals(stTax2, value))
				{
					stTax2 = value;
					OnPropertyChanged("StTax2");
				}
			}
		}

		private decimal? stIncome2;

		[QuaveNix(ShortDescription = "Box 7: State income 2")]
		public decimal? StIncome2
		{
			get { return stIncome2; }
			set
			{
				if (!Nullable.Equals(stIncome2, value))
				{
					stIncome2 = value;
					OnPropertyChanged("StIncome2");
				}
			}
		}
		#endregion
		#region Convenience methods
		/// <summary>
		/// Copies the record, marks it Corrected "Y", and sets every amount that is non-null here
		/// to zero, keeping both state codes; for example NonEE 500 becomes 0, while amounts that
		/// are null on this record are not assigned.
		/// </summary>
		public Payee1099NEC CreateSecondCorrection()
		{
			var payee = Copy<Payee1099NEC>();
			payee.Corrected = "Y";
			if (NonEE != null)
				payee.NonEE = 0M;
			if (FedTax != null)
				payee.FedTax = 0M;
			if (GPara != null)
				payee.GPara = 0M;
			payee.St1 = St1;
			if (StTax1 != null)
				payee.StTax1 = 0M;
			if (StIncome1 != null)
				payee.StIncome1 = 0M;
			payee.St2 = St2;
			if (StTax2 != null)
				payee.StTax2 = 0M;
			if (StIncome2 != null)
				payee.StIncome2 = 0M;
			return payee;
		}

		/// <summary>
		/// Slot positions match GetPaymentAmounts: index 0 is NonEE and index 3 is FedTax, and the
		/// other 16 of the 18 slots are null.
		/// </summary>
		public static string[] GetPaymentAmountNames()
		{
			return new string[] { Fields["NonEE"].ShortDescription, null, null, Fields["FedTax"].ShortDescription, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
		}

		public decimal?[] GetPaymentAmounts()
		{
			decimal?[] amounts = new decimal?[] { NonEE, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
			// A zero Box 3 passes, for example GPara 0, while GPara 100 throws, because Box 3 has
			// no slot in the 18 amounts.
			if (GPara != null && GPara != 0)
			{
				throw new Exception("A 1099-NEC with Box 3 value can not be E-Filed to the FIRE system.  It must be filed to IRIS.");
			}
			amounts[3] = FedTax;
			return amounts;
		}

		/// <summary>
		/// The GetPaymentAmounts call runs the Box 3 check, so this also throws when GPara is
		/// nonzero; the tuple holds FedTax, the Decimal.Add result over NonEE and GPara, and false.
		/// </summary>
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			var amounts = GetPaymentAmounts();
			return new Tuple<decimal?, decimal?, bool>(FedTax, Decimal.Add(new decimal?[] { NonEE, GPara }), false);
		}
		#endregion
		#region amounts stuff
		public override IEnumerable<Printing.Amount> GetAmounts()
		{
			var fields = Fields;
			var states = StatesList.Default;

			// The trailing strings are line codes that go with each printed amount: A, B and C for
			// the boxes, and N-1 or N-2 for state tax or income.
			yield return new Printing.Amount("NonEE", fields["NonEE"].ShortDescription, NonEE, "A");
			yield return new Printing.Amount("GPara", fields["GPara"].ShortDescription, GPara, "B");
			yield return new Printing.Amount("FedTax", fields["FedTax"].ShortDescription, FedTax, "C");
			// TrimEnd drops the trailing digit and spaces, so "Box 5: State tax 1" becomes "Box 5:
			// State tax", which lets both state pairs share one N-1 or N-2 label.
			yield return new Printing.Amount("StTax1", fields["StTax1"].ShortDescription.TrimEnd('1', ' '), StTax1, "N-1");
			yield return new Printing.Amount("StIncome1", fields["StIncome1"].ShortDescription.TrimEnd('1', ' '), StIncome1, "N-2");
			if (!string.IsNullOrEmpty(St1))
			{
				// Uses the StatesList.Default entry when the code is a key and the raw code
				// otherwise, so with St1 "XX" not in the list the code becomes "O-XX-1".
				string state = states.ContainsKey(St1) ? states[St1] : St1;
				yield return new Printing.Amount("StTax1", fields["StTax1"].ShortDescription.TrimEnd('1', ' ') + " - " + state, StTax1, "O-" + state + "-1");
				yield return new Printing.Amount("StIncome1", fields["StIncome1"].ShortDescription.TrimEnd('1', ' ') + " - " + state, StIncome1, "O-" + state + "-2");
			}
			yield return new Printing.Amount("StTax2", fields["StTax2"].ShortDescription.TrimEnd('2', ' '), StTax2, "N-1");
			yield return new Printing.Amount("StIncome2", fields["StIncome2"].ShortDescription.TrimEnd('2', ' '), StIncome2, "N-2");
			if (!string.IsNullOrEmpty(St2))
			{
				string state = states.ContainsKey(St2) ? states[St2] : St2;
				yield return new Printing.Amount("StTax2", fields["StTax2"].ShortDescription.TrimEnd('2', ' ') + " - " + state, StTax2, "O-" + state + "-1");
				yield return new Printing.Amount("StIncome2", fields["StIncome2"].ShortDescription.TrimEnd('2', ' ') + " - " + state, StIncome2, "O-" + state + "-2");
			}
		}
		#endregion
		#region IFIRESystemPayee<Payee1099NEC>
		[NotMapped]
		public virtual Payee1099NEC Parent
		{
			get
			{
				if (!string.IsNullOrWhiteSpace(ParentId))
				{
					// Queries the context on every read, so callers repeat the lookup each time; a
					// blank ParentId gives null without a query.
					return Context.Payee1099NECs.FirstOrDefault(p => p.Id == ParentId);
				}
				return null;
			}
		}

		public Payee1099NEC Copy()
		{
			// Box values are assigned one by one after the base copy, so each one on the new item
			// equals this record's value.
			Payee1099NEC newItem = this.Copy<Payee1099NEC>();
			newItem.NonEE = NonEE;
			newItem.FedTax = FedTax;
			newItem.GPara = GPara;
			newItem.St1 = St1;
			newItem.StTax1 = StTax1;
			newItem.StIncome1 = StIncome1;
			newItem.St2 = St2;
			newItem.StTax2 = StTax2;
			newItem.StIncome2 = StIncome2;
			return (Payee1099NEC)newItem;
		}
		#endregion
		public override void BeforeSave(IEnumerable<ChangeItem> Changes)
		{
			base.BeforeSave(Changes);
			foreach (var Change in Changes)
			{
				switch (Change.PropertyName)
				{
					case "St1":
					case "StTax1":
					case "StIncome1":
						// Keeps each state code consistent with its amounts: if either amount is
						// set and the code is blank, the payee's State fills it in; if both
						// amounts are null, the code is cleared. For example StTax1 10 with St1
						// empty takes State.
						if (StTax1 != null || StIncome1 != null)
						{
							if (string.IsNullOrWhiteSpace(St1))
							{
								// Assigning here raises change events in turn, and running this
								// case again for several changes in the same group gives the same
								// result.
								St1 = State;
							}
						}
						else
						{
							if (!string.IsNullOrWhiteSpace(St1))
							{
								St1 = null;
							}
						}
						break;
					case "St2":
					case "StTax2":
					case "StIncome2":
						if (StTax2 != null || StIncome2 != null)
						{
							if (string.IsNullOrWhiteSpace(St2))
							{
								St2 = State;
							}
						}
						else
						{
							if (!string.IsNullOrWhiteSpace(St2))
							{
								St2 = null;
							}
						}
						break;
				}
			}
		}

		public override IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate2(ValidationContext validationContext)
		{
			// Each negative box gives its own result tied to that property, so one record can
			// report several errors at once.
			if (ValueIsNegative(NonEE))
			{
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Nonemployee compensation must be a positive amount", new string[] { "NonEE" });
			}

			if (ValueIsNegative(GPara))
			{
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Golden Parachute must be a positive amount", new string[] { "GPara" });
			}

			if (ValueIsNegative(FedTax))
			{
				yield return new System.ComponentModel.DataAnnotations.ValidationResult("Federal income tax withheld must be a positive amount", new string[] { "FedTax" });
			}
			// Any stored e-file message is shown as an error against EfileStatus.
			if (!string.IsNullOrWhiteSpace(EfileDescription))
			{
				yield return new System.ComponentModel.DataAnnotations.ValidationResult(EfileDescription, new string[] { "EfileStatus" });
			}
			// This applies only when IRIS validation is on, the record is a correction (Corrected
			// is anything but "N") and it is not yet Filed.
			if (Globals.ValidateForIRIS && Corrected != "N" && EfileStatus != "Filed")
			{
				// The comparison against true also fails when there is no parent, so a correction
				// with no ParentId or no matching record is sent to FIRE as well.
				if (Parent?.InterfaceIdIsIris != true)
				{
					yield return new System.ComponentModel.DataAnnotations.ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", new string[] { "Corrected" });
				}
			}
			yield break;
		}
	}
}

/*
 * Holds one payee's amounts for a 1099-NEC record, stored in the 1099NECs table: nonemployee
 * compensation, federal tax withheld, and up to two states with their tax and income. Each setter
 * stores and notifies only on a real change, and St1 and St2 also notify the second-state amounts.
 * The payment arrays use the same 16-slot layout as the 1099-MISC payee but fill only slots 0 and
 * 3, which Get1096Values reads back. CreateSecondCorrection and Validate2 follow the same pattern
 * as 1099-MISC.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
#pragma warning disable CS0660, CS0661
	[Serializable()]
	[Table(TableName)]
	public class Payee1099NEC : Payee, IFIRESystemPayee<Payee1099NEC>
	{
		#region TableName, FileType
		public const string TableName = "1099NECs";
		public const string FileType = "1099NEC";
		#endregion

		#region Backing fields
		private decimal? _NonEE;
		private decimal? _FedTax;
		private string _St1;
		private decimal? _StTax1;
		private decimal? _StIncome1;
		private string _St2;
		private decimal? _StTax2;
		private decimal? _StIncome2;
		#endregion

		#region Fields, constructor, SetDefaultValues
		/// <summary>
		/// Computed on the first read of Fields and reused by every instance afterwards.
		/// </summary>
		protected static Fields fields; // Initialized when needed
		[NotMapped]
		public static Fields Fields { get { if (fields == null) fields = Item.GetFields(typeof(Payee1099NEC)); return fields; } }

		public Payee1099NEC()
		{
			SetDefaultValues();
		}

		/// <summary>
		/// Adds nothing beyond the base defaults; unlike 1099-MISC there is no Sales flag to
		/// preset.
		/// </summary>
		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
		}
		#endregion

		#region Payment Amounts
		[QuaveNix(ShortDescription = "Box 1: Nonemployee comp")]
		public decimal? NonEE { get { return _NonEE; } set { if (_NonEE == value) return; _NonEE = value; OnPropertyChanged("NonEE"); } }
		[QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
		public decimal? FedTax { get { return _FedTax; } set { if (_FedTax == value) return; _FedTax = value; OnPropertyChanged("FedTax"); } }

		[QuaveNix(ShortDescription = "Box 6: State 1")]
		[MaxLength(2)]
		public string St1
		{
			get { return _St1; }
			// Notifies the second-state properties before St1 so bindings on them refresh when the
			// first state changes.
			set { if (_St1 == value) return; _St1 = value; OnPropertyChanged(nameof(St2)); OnPropertyChanged(nameof(StTax2)); OnPropertyChanged(nameof(StIncome2)); OnPropertyChanged("St1"); }
		}
		[QuaveNix(ShortDescription = "Box 5: State tax 1")]
		public decimal? StTax1 { get { return _StTax1; } set { if (_StTax1 == value) return; _StTax1 = value; OnPropertyChanged("StTax1"); } }
		[QuaveNix(ShortDescription = "Box 7: State income 1")]
		public decimal? StIncome1 { get { return _StIncome1; } set { if (_StIncome1 == value) return; _StIncome1 = value; OnPropertyChanged("StIncome1"); } }
		[MaxLength(2)]
		[QuaveNix(ShortDescription = "Box 6: State 2")]
		public string St2 { get { return _St2; } set { if (_St2 == value) return; _St2 = value; OnPropertyChanged(nameof(StTax2)); OnPropertyChanged(nameof(StIncome2)); OnPropertyChanged("St2"); } }
		[QuaveNix(ShortDescription = "Box 5: State tax 2")]
		public decimal? StTax2 { get { return _StTax2; } set { if (_StTax2 == value) return; _StTax2 = value; OnPropertyChanged("StTax2"); } }
		[QuaveNix(ShortDescription = "Box 7: State income 2")]
		public decimal? StIncome2 { get { return _StIncome2; } set { if (_StIncome2 == value) return; _StIncome2 = value; OnPropertyChanged("StIncome2"); } }

		#endregion

		#region Item methods

		public Payee1099NEC CreateSecondCorrection()
		{
			// Copy first, then move amounts: p receives every amount and state field, and this
			// payee's non-null amounts become 0 while nulls stay null. Example: NonEE 500 and
			// FedTax null leave this with NonEE 0 and FedTax null, and p with NonEE 500.
			var p = Utilities.CopyPayeeForSecondCorrection(this);
			p.NonEE = NonEE;
			p.FedTax = FedTax;
			p.St1 = St1;
			p.StTax1 = StTax1;
			p.StIncome1 = StIncome1;
			p.St2 = St2;
			p.StTax2 = StTax2;
			p.StIncome2 = StIncome2;
			if (NonEE != null) NonEE = 0;
			if (FedTax != null) FedTax = 0;
			if (StTax1 != null) StTax1 = 0;
			if (StIncome1 != null) StIncome1 = 0;
			if (StTax2 != null) StTax2 = 0;
			if (StIncome2 != null) StIncome2 = 0;
			return p;
		}

		// This must return the payment amount names in the order of pageX (and in the reverse order of FXD mappings)
		public static string[] GetPaymentAmountNames()
		{
			// Names are listed at indexes 0 and 3, matching the positions GetPaymentAmounts uses
			// for NonEE and FedTax.
			return new string[] {
				Fields[nameof(NonEE)].ShortDescription,
				null,
				null,
				Fields[nameof(FedTax)].ShortDescription, null,
				null, null, null,
				null, null, null, null, null, null, null, null };
		}

		public decimal?[] GetPaymentAmounts()
		{
			// Slot 0 holds NonEE and slot 3 holds FedTax; the other 14 slots are null, keeping
			// length 16 like GetPaymentAmountNames.
			return new decimal?[] { NonEE, null, null, FedTax,
									null, null, null, null, null, null, null, null, null, null, null, null };
		}

		// 2020 support
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
            // Return data in the format: 2020 "MiscellaneousIncome1st", 2020 "MiscellaneousIncome2nd", IsSecondTIN
            var values = GetPaymentAmounts();
            // Returns (FedTax, NonEE, false): FedTax goes first, NonEE second with nothing added
            // to it, and the flag is always false. Example: NonEE 500 and FedTax 50 give (50, 500,
            // false).
            var nonEE = values[0];
            var fedTax = values[3];
            return new Tuple<decimal?, decimal?, bool>(fedTax, nonEE, false);
        }

        #endregion

        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			// Each negative amount yields its own result naming that property.
			if (ValueIsNegative(NonEE)) yield return new ValidationResult("Nonemployee compensation must be a positive amount", new string[] { nameof(NonEE) });
			if (ValueIsNegative(FedTax)) yield return new ValidationResult("Federal income tax withheld must be a positive amount", new string[] { nameof(FedTax) });

			// Same combined-filing rule as 1099-MISC: only with FedStateFiling "Y" do two
			// different recognized state codes on one form produce an error, reported on the
			// second-state fields.
			if (Payer?.FedStateFiling == "Y" && !string.Equals(St1, St2, StringComparison.CurrentCultureIgnoreCase) && Utilities.GetIRSStateCodes().ContainsValue(St1) && Utilities.GetIRSStateCodes().ContainsValue(St2))
				yield return new ValidationResult($"{St1} and {St2} can't be on the same form when using Combined Federal/State Filing", new string[] { nameof(St2), nameof(StIncome2), nameof(StTax2) });
		}
	}
}

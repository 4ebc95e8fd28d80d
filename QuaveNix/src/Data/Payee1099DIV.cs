/*
 * Holds the dividend-form amounts for one payee as change-notifying properties mapped to the
 * "1099DIVs" table, and returns them in several fixed shapes: matching name and amount arrays, a
 * pair of summary totals, labeled Amount records, and validation results. Field metadata is
 * fetched once through Data.Item.GetFields and kept in a static cache, so labels in the name array
 * and in GetAmounts come from the QuaveNix ShortDescription on each property. Copy and
 * CreateSecondCorrection both begin with the inherited generic Copy and then set the form amounts,
 * the second one setting each non-null amount to zero. Validate2 reports negative amounts, mixed
 * participating states under combined federal/state filing, and corrections that IRIS validation
 * cannot accept.
 */
using QuaveNix.Printing;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;

namespace QuaveNix.Data
{
	[Table("1099DIVs"), Serializable]
	public class Payee1099DIV : Payee, IFIRESystemPayee<Payee1099DIV>
	{
		/// <summary>
		/// Matches the name given in the Table attribute on the class.
		/// </summary>
		public const string TableName = "1099DIVs";

		public const string FileType = "1099DIV";

		/// <summary>
		/// Shared by every instance and filled on the first read of the Fields property, so the
		/// reflection work behind GetFields runs once per process rather than once per call.
		/// </summary>
		protected static Fields fields;

		#region "Box Data"
		[QuaveNix(ShortDescription = "Box 1a: Total ordinary dividends")]
		public decimal? ODiv
		{
			get { return oDiv; }
			// Each setter returns early when the value is unchanged, so OnPropertyChanged fires
			// only on a real change; decimal equality compares by value, so setting 5.00 over 5
			// raises nothing, and null over null raises nothing either.
			set
			{
				if (oDiv == value) return;
				oDiv = value;
				OnPropertyChanged("ODiv");
			}
		}
		private decimal? oDiv;

		[QuaveNix(ShortDescription = "Box 1b: Qualified dividends")]
		public decimal? QualDiv
		{
			get { return qualDiv; }
			set
			{
				if (qualDiv == value) return;
				qualDiv = value;
				OnPropertyChanged("QualDiv");
			}
		}
		private decimal? qualDiv;

		[QuaveNix(ShortDescription = "Box 2a: Total capital gain dist")]
		public decimal? TotalCapGain
		{
			get { return totalCapGain; }
			set
			{
				if (totalCapGain == value) return;
				totalCapGain = value;
				OnPropertyChanged("TotalCapGain");
			}
		}
		private decimal? totalCapGain;

		[QuaveNix(ShortDescription = "Box 2d: Collectibles (28%) gain")]
		public decimal? RateGain
		{
			get { return rateGain; }
			set
			{
				if (rateGain == value) return;
				rateGain = value;
				OnPropertyChanged("RateGain");
			}
		}
		private decimal? rateGain;

		[QuaveNix(ShortDescription = "Box 2b: Unrecap. Sec. 1250 gain")]
		public decimal? UnRecap
		{
			get { return unRecap; }
			set
			{
				if (unRecap == value) return;
				unRecap = value;
				OnPropertyChanged("UnRecap");
			}
		}
		private decimal? unRecap;

		[QuaveNix(ShortDescription = "Box 2c: Section 1202 gain")]
		public decimal? Sect1202
		{
			get { return sect1202; }
			set
			{
				if (sect1202 == value) return;
				sect1202 = value;
				OnPropertyChanged("Sect1202");
			}
		}
		private decimal? sect1202;

		[QuaveNix(ShortDescription = "Box 2e: Section 897 ordinary dividends")]
		public decimal? Sect897Div
		{
			get { return sect897Div; }
			set
			{
				if (sect897Div == value) return;
				sect897Div = value;
				OnPropertyChanged("Sect897Div");
			}
		}
		private decimal? sect897Div;

		[QuaveNix(ShortDescription = "Box 2f: Section 897 capital gain")]
		public decimal? Sect897CapGain
		{
			get { return sect897CapGain; }
			set
			{
				if (sect897CapGain == value) return;
				sect897CapGain = value;
				OnPropertyChanged("Sect897CapGain");
			}
		}
		private decimal? sect897CapGain;

		[QuaveNix(ShortDescription = "Box 3: Nondividend distributions")]
		public decimal? NonTaxDist
		{
			get { return nonTaxDist; }
			set
			{
				if (nonTaxDist == value) return;
				nonTaxDist = value;
				OnPropertyChanged("NonTaxDist");
			}
		}
		private decimal? nonTaxDist;

		[QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
		public decimal? FedTax
		{
			get { return fedTax; }
			set
			{
				if (fedTax == value) return;
				fedTax = value;
				OnPropertyChanged("FedTax");
			}
		}
		private decimal? fedTax;

		[QuaveNix(ShortDescription = "Box 5: Section 199A dividends")]
		public decimal? REITDiv
		{
			get { return reitDiv; }
			set
			{
				if (reitDiv == value) return;
				reitDiv = value;
				OnPropertyChanged("REITDiv");
			}
		}
		private decimal? reitDiv;

		[QuaveNix(ShortDescription = "Box 6: Investment expenses")]
		public decimal? InvExp
		{
			get { return invExp; }
			set
			{
				if (invExp == value) return;
				invExp = value;
				OnPropertyChanged("InvExp");
			}
		}
		private decimal? invExp;

		[QuaveNix(ShortDescription = "Box 7: Foreign tax paid")]
		public decimal? ForeignTax
		{
			get { return foreignTax; }
			set
			{
				if (foreignTax == value) return;
				foreignTax = value;
				OnPropertyChanged("ForeignTax");
			}
		}
		private decimal? foreignTax;

		[QuaveNix(ShortDescription = "Box 8: Foreign country")]
		[MaxLength(12)]
		public string ForeignCountry
		{
			get { return foreignCountry; }
			set
			{
				// Ordinal comparison means a change in letter case alone, such as "uk" to "UK",
				// still counts as a change and raises the notification.
				if (string.Equals(foreignCountry, value, StringComparison.Ordinal)) return;
				foreignCountry = value;
				OnPropertyChanged("ForeignCountry");
			}
		}
		private string foreignCountry;

		[QuaveNix(ShortDescription = "Box 9: Cash liquidation distributions")]
		public decimal? CashLiq
		{
			get { return cashLiq; }
			set
			{
				if (cashLiq == value) return;
				cashLiq = value;
				OnPropertyChanged("CashLiq");
			}
		}
		private decimal? cashLiq;

		[QuaveNix(ShortDescription = "Box 10: Noncash liquidation distributions")]
		public decimal? NonCashLiq
		{
			get { return nonCashLiq; }
			set
			{
				if (nonCashLiq == value) return;
				nonCashLiq = value;
				OnPropertyChanged("NonCashLiq");
			}
		}
		private decimal? nonCashLiq;

		/// <summary>
		/// The mapped column name differs from the property name, so renaming either side breaks
		/// the mapping to existing rows.
		/// </summary>
		[Column("ExamptInt")]
		[QuaveNix(ShortDescription = "Box 12: Exempt-interest dividends")]
		public decimal? ExemptInt
		{
			get { return exemptInt; }
			set
			{
				if (exemptInt == value) return;
				exemptInt = value;
				OnPropertyChanged("ExemptInt");
			}
		}
		private decimal? exemptInt;

		[QuaveNix(ShortDescription = "Box 13: Specified private activity bond interest dividend")]
		public decimal? BondInt
		{
			get { return bondInt; }
			set
			{
				if (bondInt == value) return;
				bondInt = value;
				OnPropertyChanged("BondInt");
			}
		}
		private decimal? bondInt;

		/// <summary>
		/// Holds a two-letter state code; GetAmounts looks it up in StatesList and Validate2
		/// compares it with the IRS state codes.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 14: State 1")]
		[MaxLength(2)]
		public string St1
		{
			get { return st1; }
			set
			{
				if (string.Equals(st1, value, StringComparison.Ordinal)) return;
				st1 = value;
				OnPropertyChanged("St1");
			}
		}
		private string st1;

		[QuaveNix(ShortDescription = "Box 16: State tax withheld 1")]
		public decimal? StTax1
		{
			get { return stTax1; }
			set
			{
				if (stTax1 == value) return;
				stTax1 = value;
				OnPropertyChanged("StTax1");
			}
		}
		private decimal? stTax1;

		[QuaveNix(ShortDescription = "Box 14: State 2")]
		[MaxLength(2)]
		public string St2
		{
			get { return st2; }
			set
			{
				if (string.Equals(st2, value, StringComparison.Ordinal)) return;
				st2 = value;
				OnPropertyChanged("St2");
			}
		}
		private string st2;

		[QuaveNix(ShortDescription = "Box 16: State tax withheld 2")]
		public decimal? StTax2
		{
			get { return stTax2; }
			set
			{
				if (stTax2 == value) return;
				stTax2 = value;
				OnPropertyChanged("StTax2");
			}
		}
		private decimal? stTax2;
		#endregion

		/// <summary>
		/// NotMapped keeps the entity mapping from treating this as a column; the null-coalescing
		/// assignment builds the cache on first use and returns the stored value on every later
		/// read.
		/// </summary>
		[NotMapped]
		public static Fields Fields => fields ?? (fields = Data.Item.GetFields(typeof(Payee1099DIV)));

		/// <summary>
		/// Used to copy from one 1099DIV to another.
		/// </summary>
		public Payee1099DIV Copy()
		{
			// The generic Copy runs first, and each form amount is then assigned through its
			// setter, so the copy raises change notifications for those amounts.
			var copy = this.Copy<Payee1099DIV>();
			copy.ODiv = ODiv;
			copy.QualDiv = QualDiv;
			copy.TotalCapGain = TotalCapGain;
			copy.RateGain = RateGain;
			copy.UnRecap = UnRecap;
			copy.Sect1202 = Sect1202;
			copy.Sect897Div = Sect897Div;
			copy.Sect897CapGain = Sect897CapGain;
			copy.NonTaxDist = NonTaxDist;
			copy.REITDiv = REITDiv;
			copy.FedTax = FedTax;
			copy.InvExp = InvExp;
			copy.ForeignTax = ForeignTax;
			copy.CashLiq = CashLiq;
			copy.NonCashLiq = NonCashLiq;
			copy.ExemptInt = ExemptInt;
			copy.BondInt = BondInt;
			copy.Sect897Div = Sect897Div;
			copy.Sect897CapGain = Sect897CapGain;
			copy.St1 = St1;
			copy.StTax1 = StTax1;
			copy.St2 = St2;
			copy.StTax2 = StTax2;
			return copy;
		}

		/// <summary>
		/// Returns 18 labels whose positions match GetPaymentAmounts one for one, including the
		/// null at index 3; callers pair the two arrays by index, so a change to the order in one
		/// must be made in the other.
		/// </summary>
		public static string[] GetPaymentAmountNames()
		{
			return new[] { Fields["ODiv"].ShortDescription, Fields["QualDiv"].ShortDescription, Fields["TotalCapGain"].ShortDescription,
			null,
			Fields["REITDiv"].ShortDescription, Fields["UnRecap"].ShortDescription, Fields["Sect1202"].ShortDescription,
				Fields["RateGain"].ShortDescription, Fields["NonTaxDist"].ShortDescription, Fields["FedTax"].ShortDescription, Fields["InvExp"].ShortDescription,
				Fields["ForeignTax"].ShortDescription, Fields["CashLiq"].ShortDescription, Fields["NonCashLiq"].ShortDescription, Fields["ExemptInt"].ShortDescription,
				Fields["BondInt"].ShortDescription, Fields["Sect897Div"].ShortDescription, Fields["Sect897CapGain"].ShortDescription
			};
		}
		public decimal?[] GetPaymentAmounts()
		{
			// The default entry at index 3 keeps the slot that the name array leaves null, so
			// every later index stays aligned with its label.
			return new[] { ODiv, QualDiv, TotalCapGain, default(decimal?),
				REITDiv, UnRecap, Sect1202, RateGain, NonTaxDist, FedTax, InvExp, ForeignTax,
				CashLiq, NonCashLiq, ExemptInt, BondInt, Sect897Div, Sect897CapGain };
		}

		/// <summary>
		/// Item1 is FedTax, taken from index 9, and Item2 combines ODiv, TotalCapGain, NonTaxDist,
		/// CashLiq, NonCashLiq and ExemptInt, taken from indexes 0, 2, 8, 12, 13 and 14, through
		/// the Add extension; Item3 is always false. These indexes depend on the order in
		/// GetPaymentAmounts, so reordering that array silently changes both totals.
		/// </summary>
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			var amounts = GetPaymentAmounts();
			return new Tuple<decimal?, decimal?, bool>(amounts[9], new[] { amounts[0], amounts[2], amounts[8], amounts[12], amounts[13], amounts[14] }.Add(), false);
		}

		public Payee1099DIV CreateSecondCorrection()
		{
			// Builds a correction record with Corrected set to "Y" in which every amount that had
			// a value becomes zero. For example, ODiv 250 and QualDiv null give ODiv 0, while
			// QualDiv keeps whatever the generic Copy gave it. The state codes are copied
			// unchanged, so a zeroed state tax still names its state.
			var copyPayee = this.Copy<Payee1099DIV>();
			copyPayee.Corrected = "Y";
			if (ODiv != null) copyPayee.ODiv = 0;
			if (QualDiv != null) copyPayee.QualDiv = 0;
			if (TotalCapGain != null) copyPayee.TotalCapGain = 0;
			if (RateGain != null) copyPayee.RateGain = 0;
			if (UnRecap != null) copyPayee.UnRecap = 0;
			if (Sect1202 != null) copyPayee.Sect1202 = 0;
			if (Sect897Div != null) copyPayee.Sect897Div = 0;
			if (Sect897CapGain != null) copyPayee.Sect897CapGain = 0;
			if (NonTaxDist != null) copyPayee.NonTaxDist = 0;
			if (REITDiv != null) copyPayee.REITDiv = 0;
			if (FedTax != null) copyPayee.FedTax = 0;
			if (InvExp != null) copyPayee.InvExp = 0;
			if (ForeignTax != null) copyPayee.ForeignTax = 0;
			if (CashLiq != null) copyPayee.CashLiq = 0;
			if (NonCashLiq != null) copyPayee.NonCashLiq = 0;
			if (ExemptInt != null) copyPayee.ExemptInt = 0;
			if (BondInt != null) copyPayee.BondInt = 0;
			if (Sect897Div != null) copyPayee.Sect897Div = 0;
			if (Sect897CapGain != null) copyPayee.Sect897CapGain = 0;
			copyPayee.St1 = St1;
			if (StTax1 != null) copyPayee.StTax1 = 0;
			copyPayee.St2 = St2;
			if (StTax2 != null) copyPayee.StTax2 = 0;

			return copyPayee;
		}
		/// <summary>
		/// A lazy iterator, so Fields and StatesList are read only when enumeration starts. It
		/// yields the seventeen box amounts with codes A to Q, then one or two entries for each
		/// state tax slot.
		/// </summary>
		public override IEnumerable<Amount> GetAmounts()
		{
			var fields = Fields;
			var statesList = StatesList.Default;
			yield return new Amount("ODiv", fields["ODiv"].ShortDescription, ODiv, "A");
			yield return new Amount("QualDiv", fields["QualDiv"].ShortDescription, QualDiv, "B");
			yield return new Amount("TotalCapGain", fields["TotalCapGain"].ShortDescription, TotalCapGain, "C");
			yield return new Amount("UnRecap", fields["UnRecap"].ShortDescription, UnRecap, "D");
			yield return new Amount("Sect1202", fields["Sect1202"].ShortDescription, Sect1202, "E");
			yield return new Amount("RateGain", fields["RateGain"].ShortDescription, RateGain, "F");
			yield return new Amount("Sect897Div", fields["Sect897Div"].ShortDescription, Sect897Div, "G");
			yield return new Amount("Sect897CapGain", fields["Sect897CapGain"].ShortDescription, Sect897CapGain, "H");
			yield return new Amount("NonTaxDist", fields["NonTaxDist"].ShortDescription, NonTaxDist, "I");
			yield return new Amount("FedTax", fields["FedTax"].ShortDescription, FedTax, "J");
			yield return new Amount("REITDiv", fields["REITDiv"].ShortDescription, REITDiv, "K");
			yield return new Amount("InvExp", fields["InvExp"].ShortDescription, InvExp, "L");
			yield return new Amount("ForeignTax", fields["ForeignTax"].ShortDescription, ForeignTax, "M");
			yield return new Amount("CashLiq", fields["CashLiq"].ShortDescription, CashLiq, "N");
			yield return new Amount("NonCashLiq", fields["NonCashLiq"].ShortDescription, NonCashLiq, "O");
			yield return new Amount("ExemptInt", fields["ExemptInt"].ShortDescription, ExemptInt, "P");
			yield return new Amount("BondInt", fields["BondInt"].ShortDescription, BondInt, "Q");
			// TrimEnd removes only trailing '1' and space characters, so "Box 16: State tax
			// withheld 1" becomes "Box 16: State tax withheld" and the "16" inside the label is
			// left as it is.
			yield return new Amount("StTax1", fields["StTax1"].ShortDescription.TrimEnd('1', ' ') ?? "", StTax1, "R-1");
			// A second entry is added only when a state code is present; its label and code carry
			// the state's name from StatesList, or the raw code when the list lacks it, so "ZZ"
			// gives the code "R-ZZ".
			if (!string.IsNullOrEmpty(St1))
			{
				string fedStateStr = statesList.ContainsKey(St1) ? statesList[St1] : St1;
				yield return new Amount("StTax1", fields["StTax1"].ShortDescription.TrimEnd('1', ' ') + " - " + fedStateStr, StTax1, "R-" + fedStateStr);
			}
			// Same trimming as the first state slot but on the trailing '2', giving the same base
			// label for both slots.
			yield return new Amount("StTax2", fields["StTax2"].ShortDescription.TrimEnd('2', ' ') ?? "", StTax2, "R-1");
			if (!string.IsNullOrEmpty(St2))
			{
				string fedStateStr = statesList.ContainsKey(St2) ? statesList[St2] : St2;
				yield return new Amount("StTax2", fields["StTax2"].ShortDescription.TrimEnd('2', ' ') + " - " + fedStateStr, StTax2, "R-" + fedStateStr);
			}
		}

		/// <summary>
		/// Runs a query through Context each time it is read and keeps no result; a blank or
		/// whitespace ParentId returns null without querying.
		/// </summary>
		[NotMapped]
		public virtual Payee1099DIV Parent => string.IsNullOrWhiteSpace(ParentId) ? null : Context.Payee1099DIVs.FirstOrDefault(p => p.Id == ParentId);

		/// <summary>
		/// Yields one result per failed rule, each naming the properties to flag, so a record with
		/// two negative amounts gets two separate messages. The state comparison in the combined
		/// filing check ignores case, so "ca" and "CA" count as the same state and pass.
		/// </summary>
		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			// Thirteen amounts are checked for sign, each in its own if statement; how
			// ValueIsNegative treats null is decided in the base class.
			if (ValueIsNegative(ODiv))
				yield return new ValidationResult("Total ordinary dividend must be a positive amount", new[] { "ODiv" });
			if (ValueIsNegative(QualDiv))
				yield return new ValidationResult("Qualified dividend must be a positive amount", new[] { "QualDiv" });
			if (ValueIsNegative(NonTaxDist))
				yield return new ValidationResult("Nondividend distribution must be a positive amount", new[] { "NonTaxDist" });
			if (ValueIsNegative(UnRecap))
				yield return new ValidationResult("Unrecap section 1250 gain must be a positive amount", new[] { "UnRecap" });
			if (ValueIsNegative(Sect1202))
				yield return new ValidationResult("Section 1202 gain must be a positive amount", new[] { "Sect1202" });
			if (ValueIsNegative(RateGain))
				yield return new ValidationResult("28% Rate Gain must be a positive amount", new[] { "RateGain" });
			if (ValueIsNegative(InvExp))
				yield return new ValidationResult("Investment expense must be a positive amount", new[] { "InvExp" });
			if (ValueIsNegative(FedTax))
				yield return new ValidationResult("Federal income tax withheld must be a positive amount", new[] { "FedTax" });
			if (ValueIsNegative(ForeignTax))
				yield return new ValidationResult("Foreign tax must be a positive amount", new[] { "ForeignTax" });
			if (ValueIsNegative(CashLiq))
				yield return new ValidationResult("Cash liquidation must be a positive amount", new[] { "CashLiq" });
			if (ValueIsNegative(NonCashLiq))
				yield return new ValidationResult("Noncash liquidation must be a positive amount", new[] { "NonCashLiq" });
			if (ValueIsNegative(ExemptInt))
				yield return new ValidationResult("Exempt interest must be a positive amount", new[] { "ExemptInt" });
			if (ValueIsNegative(BondInt))
				yield return new ValidationResult("Bond interest must be a positive amount", new[] { "BondInt" });

			// With combined federal/state filing, two different participating states can't share one form
			if (Payer?.FedStateFiling == "Y" && !string.Equals(St1, St2, StringComparison.CurrentCultureIgnoreCase)
					&& Utilities.GetIRSStateCodes().ContainsValue(St1) && Utilities.GetIRSStateCodes().ContainsValue(St2))
				yield return new ValidationResult(St1 + " and " + St2 + " can't be on the same form when using Combined Federal/State Filing", new[] { "St2", "StTax2" });

			// Any non-blank e-file description is surfaced as an error and attached to
			// EfileStatus, not to the description field itself.
			if (!string.IsNullOrWhiteSpace(EfileDescription))
				yield return new ValidationResult(EfileDescription, new[] { "EfileStatus" });
			// Applies only to corrections (Corrected other than "N") that are not yet filed, and
			// only while IRIS validation is switched on.
			if (Globals.ValidateForIRIS && Corrected != "N" && EfileStatus != "Filed")
			{
				// The comparison with true is needed because Parent may be null: a blank ParentId,
				// a parent that was not found, or a parent whose flag is false or null all raise
				// the error.
				if (Parent?.InterfaceIdIsIris != true)
					yield return new ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", new[] { "Corrected" });
			}
		}
	}
}

/*
 * Models one payee's original issue discount return: nullable box amounts, two state slots and a
 * description, mapped to the table named by TableName. Each property setter raises
 * OnPropertyChanged only when the value actually changes. The amounts are exposed as a fixed
 * 16-slot array, and Get1096Values uses it for the federal tax and gross totals.
 * CreateSecondCorrection copies every box onto a new payee, then zeroes the populated amounts on
 * this one. BeforeSave uppercases an edited Description, and Validate2 lazily yields one result
 * per failed rule.
 */
namespace QuaveNix.Data
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	[Serializable]
	[Table(TableName)]
	public class Payee1099OID : Payee, IFIRESystemPayee<Payee1099OID>
	{
		[QuaveNix(ShortDescription = "Box 1: Original issue discount")]
		public decimal? OIssue
		{
			get { return m_OIssue; }
			set
			{
				// Every setter in this class returns early on an equal value, so no change
				// notification fires; Nullable.Equals treats two nulls as equal, and assigning
				// null to a null box raises nothing.
				if (Nullable.Equals(m_OIssue, value))
					return;
				m_OIssue = value;
				OnPropertyChanged(nameof(OIssue));
			}
		}
		private decimal? m_OIssue;

		[QuaveNix(ShortDescription = "Box 2:  Other periodic interest")]
		public decimal? OInt
		{
			get { return m_OInt; }
			set
			{
				if (Nullable.Equals(m_OInt, value))
					return;
				m_OInt = value;
				OnPropertyChanged(nameof(OInt));
			}
		}
		private decimal? m_OInt;

		[QuaveNix(ShortDescription = "Box 3: Early withdrawal penalty")]
		public decimal? Penalty
		{
			get { return m_Penalty; }
			set
			{
				if (Nullable.Equals(m_Penalty, value))
					return;
				m_Penalty = value;
				OnPropertyChanged(nameof(Penalty));
			}
		}
		private decimal? m_Penalty;

		[QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
		public decimal? FedTax
		{
			get { return m_FedTax; }
			set
			{
				if (Nullable.Equals(m_FedTax, value))
					return;
				m_FedTax = value;
				OnPropertyChanged(nameof(FedTax));
			}
		}
		private decimal? m_FedTax;

		[QuaveNix(ShortDescription = "Box 5: Market discount")]
		public decimal? MarketDiscount
		{
			get { return m_MarketDiscount; }
			set
			{
				if (Nullable.Equals(m_MarketDiscount, value))
					return;
				m_MarketDiscount = value;
				OnPropertyChanged(nameof(MarketDiscount));
			}
		}
		private decimal? m_MarketDiscount;

		[QuaveNix(ShortDescription = "Box 6:  Acquisition premium")]
		public decimal? AcquisitionPrem
		{
			get { return m_AcquisitionPrem; }
			set
			{
				if (Nullable.Equals(m_AcquisitionPrem, value))
					return;
				m_AcquisitionPrem = value;
				OnPropertyChanged(nameof(AcquisitionPrem));
			}
		}
		private decimal? m_AcquisitionPrem;

		[QuaveNix(ShortDescription = "Box 8: Original issue discount on US Treasury obligations")]
		public decimal? Orig
		{
			get { return m_Orig; }
			set
			{
				if (Nullable.Equals(m_Orig, value))
					return;
				m_Orig = value;
				OnPropertyChanged(nameof(Orig));
			}
		}
		private decimal? m_Orig;

		[QuaveNix(ShortDescription = "Box 9: Investment expenses")]
		public decimal? InvExp
		{
			get { return m_InvExp; }
			set
			{
				if (Nullable.Equals(m_InvExp, value))
					return;
				m_InvExp = value;
				OnPropertyChanged(nameof(InvExp));
			}
		}
		private decimal? m_InvExp;

		[QuaveNix(ShortDescription = "Box 10: Bond premium")]
		public decimal? BondPremium
		{
			get { return m_BondPremium; }
			set
			{
				if (Nullable.Equals(m_BondPremium, value))
					return;
				m_BondPremium = value;
				OnPropertyChanged(nameof(BondPremium));
			}
		}
		private decimal? m_BondPremium;

		[QuaveNix(ShortDescription = "Box 11: Tax-Exempt OID")]
		public decimal? TaxExempt
		{
			get { return m_TaxExempt; }
			set
			{
				if (Nullable.Equals(m_TaxExempt, value))
					return;
				m_TaxExempt = value;
				OnPropertyChanged(nameof(TaxExempt));
			}
		}
		private decimal? m_TaxExempt;

		/// <summary>
		/// Holds a state code of at most two characters; Validate2 compares it with St2 under
		/// Combined Federal/State Filing.
		/// </summary>
		[MaxLength(2)]
		[QuaveNix(ShortDescription = "Box 12: State 1")]
		public string St1
		{
			get { return m_St1; }
			set
			{
				// Ordinal comparison is case-sensitive, so changing "ny" to "NY" counts as a
				// change and raises OnPropertyChanged.
				if (string.Equals(m_St1, value, StringComparison.Ordinal))
					return;
				m_St1 = value;
				OnPropertyChanged(nameof(St1));
			}
		}
		private string m_St1;

		[QuaveNix(ShortDescription = "Box 14: State tax withheld 1")]
		public decimal? StTax1
		{
			get { return m_StTax1; }
			set
			{
				if (Nullable.Equals(m_StTax1, value))
					return;
				m_StTax1 = value;
				OnPropertyChanged(nameof(StTax1));
			}
		}
		private decimal? m_StTax1;

		[QuaveNix(ShortDescription = "Box 12: State 2")]
		[MaxLength(2)]
		public string St2
		{
			get { return m_St2; }
			set
			{
				if (string.Equals(m_St2, value, StringComparison.Ordinal))
					return;
				m_St2 = value;
				OnPropertyChanged(nameof(St2));
			}
		}
		private string m_St2;

		[QuaveNix(ShortDescription = "Box 14: State tax withheld 2")]
		public decimal? StTax2
		{
			get { return m_StTax2; }
			set
			{
				if (Nullable.Equals(m_StTax2, value))
					return;
				m_StTax2 = value;
				OnPropertyChanged(nameof(StTax2));
			}
		}
		private decimal? m_StTax2;

		/// <summary>
		/// Limited to 40 characters; BeforeSave uppercases it and Validate2 rejects null or
		/// whitespace.
		/// </summary>
		[MaxLength(40)]
		[QuaveNix(ShortDescription = "Box 7: Description")]
		public string Description
		{
			get { return m_Description; }
			set
			{
				if (string.Equals(m_Description, value, StringComparison.Ordinal))
					return;
				m_Description = value;
				OnPropertyChanged(nameof(Description));
			}
		}
		private string m_Description;

		public Payee1099OID()
		{
		}

		/// <summary>
		/// Feeds the Table attribute on the class, so entities of this type map to this table.
		/// </summary>
		public const string TableName = "1099OIDs";

		[NotMapped]
		public static new Fields Fields
		{
			get
			{
				// Built once on first access through Item.GetFields for this exact type, then
				// returned from the cache on later calls.
				if (fields == null)
					fields = Item.GetFields(typeof(Payee1099OID));
				return fields;
			}
		}
		/// <summary>
		/// Hides the base Payee field, so this class keeps its own cached Fields instead of sharing
		/// the base one.
		/// </summary>
		protected new static Fields fields;

		public const string FileType = "1099OID";

		//box amounts
		public static string[] GetPaymentAmountNames()
		{
			// Returns 16 slots that line up index for index with GetPaymentAmounts; null marks a
			// slot this form leaves unused, and box 4 BondPremium sits at index 4 ahead of Orig
			// and InvExp.
			return new string[] {
				Fields[nameof(OIssue)].ShortDescription,						
				Fields[nameof(OInt)].ShortDescription,						
				Fields[nameof(Penalty)].ShortDescription,						
				Fields[nameof(FedTax)].ShortDescription,						
				Fields[nameof(BondPremium)].ShortDescription,						
				Fields[nameof(Orig)].ShortDescription,						
				Fields[nameof(InvExp)].ShortDescription,						
				null,
				null,
				Fields[nameof(MarketDiscount)].ShortDescription,						
				Fields[nameof(AcquisitionPrem)].ShortDescription,						
				Fields[nameof(TaxExempt)].ShortDescription,
				null,
				null,
				null,
				null
			};
		}
		public decimal?[] GetPaymentAmounts()
		{
			// Slot order must stay in step with GetPaymentAmountNames and with the fixed indexes
			// read in Get1096Values.
			return new decimal?[] {
				OIssue,						
				OInt,						
				Penalty,						
				FedTax,						
				BondPremium,						
				Orig,						
				InvExp,						
				null,
				null,
				MarketDiscount,						
				AcquisitionPrem,						
				TaxExempt,
				null,
				null,
				null,
				null,
			};
		}
		/// <summary>
		/// Returns federal tax withheld, the gross total and a fixed false flag.
		/// </summary>
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			var boxAmounts = GetPaymentAmounts();
			return new Tuple<decimal?, decimal?, bool>(
				boxAmounts[3],//Income Tax Withheld
				Decimal.Add(new decimal?[] { boxAmounts[0], boxAmounts[1], boxAmounts[5], boxAmounts[9], boxAmounts[10] }), //Gross amount for Original Issue of Discount Obligations
				false);

		}

		public Payee1099OID CreateSecondCorrection()
		{
			// Utilities.CopyPayeeForSecondCorrection builds the new payee; the box values and
			// state fields are copied onto it below.
			var newFile = Utilities.CopyPayeeForSecondCorrection(this);
			newFile.OIssue = OIssue;						
			newFile.OInt = OInt;						
			newFile.Penalty = Penalty;						
			newFile.FedTax = FedTax;						
			newFile.MarketDiscount = MarketDiscount;						
			newFile.AcquisitionPrem = AcquisitionPrem;						
			newFile.Orig = Orig;						
			newFile.InvExp = InvExp;						
			newFile.BondPremium = BondPremium;						
			newFile.TaxExempt = TaxExempt;
			newFile.St1 = St1;
			newFile.StTax1 = StTax1;
			newFile.St2 = St2;
			newFile.StTax2 = StTax2;
			newFile.Description = Description;
			// Zeroing runs after the copy, so the new payee keeps the original figures; OIssue 150
			// stays 150 on newFile and becomes 0 here. A null box stays null, and the state codes
			// and Description are kept unchanged on this payee.
			if (OIssue.HasValue)
				OIssue = 0;						
			if (OInt.HasValue)
				OInt = 0;						
			if (Penalty.HasValue)
				Penalty = 0;						
			if (FedTax.HasValue)
				FedTax = 0;						
			if (MarketDiscount.HasValue)
				MarketDiscount = 0;						
			if (AcquisitionPrem.HasValue)
				AcquisitionPrem = 0;						
			if (Orig.HasValue)
				Orig = 0;						
			if (InvExp.HasValue)
				InvExp = 0;						
			if (BondPremium.HasValue)
				BondPremium = 0;						
			if (TaxExempt.HasValue)
				TaxExempt = 0;
			if (StTax1.HasValue)
				StTax1 = 0;
			if (StTax2.HasValue)
				StTax2 = 0;
			return newFile;
		}

		public override void BeforeSave(IEnumerable<ChangeItem> changes)
		{
			// Base processing runs first; the Description change is then read from the same change
			// list.
			base.BeforeSave(changes);
			foreach (var change in changes)
			{
				switch (change.PropertyName)
				{
					case nameof(Description):
						// When Description was among the changes it is uppercased with the current
						// culture; "bond a" becomes "BOND A", and a value already uppercase leaves
						// the setter silent.
						Description = Description?.ToUpper();
						break;
				}
			}
		}
		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			// Results are yielded one at a time, so a payee can collect several failures and
			// nothing is checked until the caller enumerates.
			if (ValueIsNegative(OIssue))
				yield return new ValidationResult("Original issue must be a positive amount", new[] { nameof(Payee1099OID.OIssue) });

			if (ValueIsNegative(OInt))
				yield return new ValidationResult("Other interest must be a positive amount", new[] { nameof(Payee1099OID.OInt) });

			if (ValueIsNegative(Penalty))
				yield return new ValidationResult("Penalty must be a positive amount", new[] { nameof(Payee1099OID.Penalty) });

			if (ValueIsNegative(FedTax))
				yield return new ValidationResult("Federal tax withheld must be a positive amount", new[] { nameof(Payee1099OID.FedTax) });

			if (ValueIsNegative(InvExp))
				yield return new ValidationResult("Investment expense must be a positive amount", new[] { nameof(Payee1099OID.InvExp) });

			if (ValueIsNegative(BondPremium))
				yield return new ValidationResult("Bond Premium must be a positive amount", new[] { nameof(Payee1099OID.BondPremium) });

			if (string.IsNullOrWhiteSpace(Description))
				yield return new ValidationResult("Description is a required value", new[] { nameof(Payee1099OID.Description) });

			// Runs only when the payer uses Combined Federal/State Filing ("Y"), the two states
			// differ ignoring case and both appear as values in Utilities.GetIRSStateCodes(). St1
			// "NY" with St2 "ny" passes, while "NY" with "CA" fails against St2 and StTax2.
			if (this.Payer?.FedStateFiling == "Y" &&
				!string.Equals(St1, St2, StringComparison.CurrentCultureIgnoreCase) &&
				Utilities.GetIRSStateCodes().ContainsValue(St1) &&
				Utilities.GetIRSStateCodes().ContainsValue(St2))
			{
				yield return new ValidationResult($"{St1} and {St2} can't be on the same form when using Combined Federal/State Filing", new[] { nameof(Payee1099OID.St2), nameof(StTax2) });
			}
		}
	}
}

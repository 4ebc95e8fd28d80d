/*
 * Models a 1099-SA payee record stored in the 1099SAs table, whose properties raise change
 * notifications only on real changes. The distribution code is persisted as a code followed by a
 * short label, while the public DistCode exposes only the leading code. That reduced code is what
 * Validate2 checks against the code dictionary. The three account-type boxes use private
 * column-mapped properties behind public setters that apply ConvertValueToYesNo. Box amounts
 * occupy fixed slots of a sixteen-slot array read by Get1096Values. CreateSecondCorrection copies
 * every form field, then zeroes the original's amounts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows;

namespace QuaveNix.Data
{
	/// <summary>
	/// 1099-SA Payee
	/// </summary>
	/// <summary>
	/// Payee1099SA defines a 1099 Payee for the 1099-SA Transaction
	/// </summary>
	[Serializable]
	[Table("1099SAs")]
	public class Payee1099SA : Payee, IFIRESystemPayee<Payee1099SA>
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Payee1099SA"/> class.
		/// </summary>
		public Payee1099SA()
		{
			// New payees therefore start with N passed to the HSA, Archer and Medi setters.
			this.SetDefaultValues();
		}
		#endregion Constructors
		#region Fields
		public const string TableName = "1099SAs";
		public const string FileType = "1099SA";
		/// <summary>
		/// Hides the base cache so this type keeps its own field metadata, computed on the first
		/// read of Fields and reused afterwards.
		/// </summary>
		new protected static Fields fields = null;

		[NotMapped]
		new public static Fields Fields
		{
			get
			{
				if (fields == null)
					fields = Item.GetFields(typeof(Payee1099SA));
				return Payee1099SA.fields;
			}
		}
		/// <summary>
		/// Slot 0 is box 1 GrossDistribution, slot 1 is box 2 Earnings and slot 3 is box 4 FMV;
		/// these indexes must match GetPaymentAmounts.
		/// </summary>
		public static string[] GetPaymentAmountNames()
		{
			return new string[] { Fields["GrossDistribution"].ShortDescription, Fields["Earnings"].ShortDescription, null, Fields["FMV"].ShortDescription, null, null, null, null, null, null, null, null, null, null, null, null };
		}
		public decimal?[] GetPaymentAmounts()
		{
			return new decimal?[] { GrossDistribution, Earnings, null, FMV, null, null, null, null, null, null, null, null, null, null, null, null };
		}
		#endregion
		#region Properties
		#region Payment Amounts
		[QuaveNix(ShortDescription = "Box 1: Gross distribution")]
		public decimal? GrossDistribution
		{
			get { return this.grossDistribution; }
			set
			{
				if (this.grossDistribution != value)
				{
					this.grossDistribution = value;
					OnPropertyChanged("GrossDistribution");
				}
			}
		}
		private decimal? grossDistribution;

		[QuaveNix(ShortDescription = "Box 2: Earnings on excess contributions")]
		public decimal? Earnings
		{
			get { return this.earnings; }
			set
			{
				if (this.earnings != value)
				{
					this.earnings = value;
					OnPropertyChanged("Earnings");
				}
			}
		}
		private decimal? earnings;

		#endregion Payment Amounts
		#region Checkbox Indicators
		/// <summary>
		/// Holds the persisted text of up to 20 characters, such as '1-Normal distr.', and raises
		/// both DistCode and _DistCode when it changes.
		/// </summary>
		[Column("DistCode")]
		[MaxLength(20)]
		private string _DistCode
		{
			get { return this.distCode; }
			set
			{
				if (this.distCode != value)
				{
					this.distCode = value;
					this.OnPropertyChanged("DistCode");
					this.OnPropertyChanged("_DistCode");
				}
			}
		}
		private string distCode;

		[NotMapped]
		[QuaveNix(ShortDescription = "Distribution code")]
		public string DistCode
		{
			// Reduces the stored text to its leading code, so '3-Disability' gives '3'. Null or
			// empty text is returned as is, and text that starts with no known code is returned
			// whole.
			get
			{
				if (string.IsNullOrEmpty(this._DistCode))
					return this._DistCode;
				if (this._DistCode.StartsWith(Payee1099SA.DistributionCodes.NormalDistribution))
					return Payee1099SA.DistributionCodes.NormalDistribution;
				if (this._DistCode.StartsWith(Payee1099SA.DistributionCodes.ExcessContribution))
					return Payee1099SA.DistributionCodes.ExcessContribution;
				if (this._DistCode.StartsWith(Payee1099SA.DistributionCodes.Disability))
					return Payee1099SA.DistributionCodes.Disability;
				if (this._DistCode.StartsWith(Payee1099SA.DistributionCodes.DeathDistribution))
					return Payee1099SA.DistributionCodes.DeathDistribution;
				if (this._DistCode.StartsWith(Payee1099SA.DistributionCodes.ProhibitedTransaction))
					return Payee1099SA.DistributionCodes.ProhibitedTransaction;
				if (this._DistCode.StartsWith(Payee1099SA.DistributionCodes.DeathDistributionToNonSpouse))
					return Payee1099SA.DistributionCodes.DeathDistributionToNonSpouse;
				return this._DistCode;
			}
			set
			{
				// Compares with the reduced code, so assigning '1' while '1-Normal distr.' is
				// stored does nothing and raises no notification.
				if (this.DistCode == value)
					return;
				// A value starting with a known code is replaced by that code plus a fixed label,
				// so '4' or '4-x' becomes '4-Death distr.'. A null value fails every check through
				// the null-conditional and is stored as null, as is any unrecognized value.
				if (value?.StartsWith(Payee1099SA.DistributionCodes.NormalDistribution) == true)
					this._DistCode = $"{Payee1099SA.DistributionCodes.NormalDistribution}-Normal distr.";
				else if (value?.StartsWith(Payee1099SA.DistributionCodes.ExcessContribution) == true)
					this._DistCode = $"{Payee1099SA.DistributionCodes.ExcessContribution}-Excess contrib.";
				else if (value?.StartsWith(Payee1099SA.DistributionCodes.Disability) == true)
					this._DistCode = $"{Payee1099SA.DistributionCodes.Disability}-Disability";
				else if (value?.StartsWith(Payee1099SA.DistributionCodes.DeathDistribution) == true)
					this._DistCode = $"{Payee1099SA.DistributionCodes.DeathDistribution}-Death distr.";
				else if (value?.StartsWith(Payee1099SA.DistributionCodes.ProhibitedTransaction) == true)
					this._DistCode = $"{Payee1099SA.DistributionCodes.ProhibitedTransaction}-Prohibited trans.";
				else if (value?.StartsWith(Payee1099SA.DistributionCodes.DeathDistributionToNonSpouse) == true)
					this._DistCode = $"{Payee1099SA.DistributionCodes.DeathDistributionToNonSpouse}-Death distr. to nonspouse";
				else
					this._DistCode = value;
				this.OnPropertyChanged("DistCode");
			}
		}

		[QuaveNix(ShortDescription = "Box 4: FMV on date of death")]
		public decimal? FMV
		{
			get { return this.fmv; }
			set
			{
				if (this.fmv != value)
				{
					this.fmv = value;
					OnPropertyChanged("FMV");
				}
			}
		}
		private decimal? fmv;
		/// <summary>
		/// Only this private property maps to the HSA column and stores its value unconverted; the
		/// public HSA setter is the path that applies ConvertValueToYesNo.
		/// </summary>
		[Column("HSA")]
		[MaxLength(1)]
		private string _HSA
		{
			get { return this.hsa; }
			set
			{
				if (this.hsa != value)
				{
					this.hsa = value;
					this.OnPropertyChanged("HSA");
					this.OnPropertyChanged("_HSA");
				}
			}
		}
		private string hsa;

		[QuaveNix(ShortDescription = "Box 5: HSA")]
		[NotMapped]
		public string HSA
		{
			get { return this._HSA; }
			set
			{
				// Compares against the stored value, then writes the converted value through _HSA;
				// Archer and Medi below follow the same pattern.
				if (this.HSA != value)
				{
					this._HSA = ConvertValueToYesNo(value);
					this.OnPropertyChanged("HSA");
				}
			}
		}
		[Column("Archer")]
		[MaxLength(1)]
		private string _Archer
		{
			get { return this.archer; }
			set
			{
				if (this.archer != value)
				{
					this.archer = value;
					this.OnPropertyChanged("Archer");
					this.OnPropertyChanged("_Archer");
				}
			}
		}
		private string archer;

		[NotMapped]
		[QuaveNix(ShortDescription = "Box5: Archer MSA")]
		public string Archer
		{
			get { return this._Archer; }
			set
			{
				if (this.Archer != value)
				{
					this._Archer = ConvertValueToYesNo(value);
					this.OnPropertyChanged("Archer");
				}
			}
		}
		[Column("Medi")]
		[MaxLength(1)]
		private string _Medi
		{
			get { return this.medi; }
			set
			{
				if (this.medi != value)
				{
					this.medi = value;
					this.OnPropertyChanged("Medi");
					this.OnPropertyChanged("_Medi");
				}
			}
		}
		private string medi;
		[NotMapped]
		[QuaveNix(ShortDescription = "Box 5: MA MSA")]
		public string Medi
		{
			get { return this._Medi; }
			set
			{
				if (this.Medi != value)
				{
					this._Medi = ConvertValueToYesNo(value);
					this.OnPropertyChanged("Medi");
				}
			}
		}
		#endregion Checkbox Indicators
		#endregion Properties
		#region Utilities
		/// <summary>
		/// Each code is a single distinct character, so the StartsWith checks in DistCode can match
		/// at most one of them.
		/// </summary>
		public static class DistributionCodes
		{
			public static string NormalDistribution = "1";
			public static string ExcessContribution = "2";
			public static string Disability = "3";
			public static string DeathDistribution = "4";
			public static string ProhibitedTransaction = "5";
			public static string DeathDistributionToNonSpouse = "6";
		}
		/// <summary>
		/// Maps each code to an uppercase label, adding the optional blank entry first.
		/// Dictionary.Add throws on a duplicate key, so the codes must stay distinct.
		/// </summary>
		public class DistributionCodesList : Dictionary<string, string>
		{
			public DistributionCodesList() : this(false) { }
			public DistributionCodesList(bool includeBlank)
			{
				if (includeBlank)
					this.Add(string.Empty, string.Empty);
				this.Add(DistributionCodes.NormalDistribution, "NORMAL DISTRIBUTION");
				this.Add(DistributionCodes.ExcessContribution, "EXCESS CONTRIBUTION");
				this.Add(DistributionCodes.Disability, "DISABILITY");
				this.Add(DistributionCodes.DeathDistribution, "DEATH DISTRIBUTION");
				this.Add(DistributionCodes.ProhibitedTransaction, "PROHIBITED TRANSACTION");
				this.Add(DistributionCodes.DeathDistributionToNonSpouse, "DEATH DISTRIBUTION TO NON SPOUSE");
			}
			/// <summary>
			/// Built without the blank entry, so Validate2 rejects an empty distribution code.
			/// </summary>
			public static DistributionCodesList Default { get; } = new DistributionCodesList();
		}
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
			// the second value must be the value to appear on the 1096
			var values = this.GetPaymentAmounts();
			// Slot 0 is GrossDistribution, so box 1 is the 1096 amount; for example, 800 yields
			// (0, 800, false).
			return new Tuple<decimal?, decimal?, bool>(0, values[0], false);
		}

		public Payee1099SA CreateSecondCorrection()
		{
			// DistCode is copied through its public setter, so the copy stores the code with its
			// label reapplied; everything is copied before the amounts below are zeroed.
			var newPayee = Utilities.CopyPayeeForSecondCorrection(this);
			newPayee.GrossDistribution = this.GrossDistribution;
			newPayee.Earnings = this.Earnings;
			newPayee.DistCode = this.DistCode;
			newPayee.FMV = this.FMV;
			newPayee.HSA = this.HSA;
			newPayee.Archer = this.Archer;
			newPayee.Medi = this.Medi;
			// Only non-null amounts on the original are reset to 0; its DistCode and the three
			// boxes are left unchanged.
			if (this.GrossDistribution != null)
				this.GrossDistribution = 0;
			if (this.Earnings != null)
				this.Earnings = 0;
			if (this.FMV != null)
				this.FMV = 0;
			return newPayee;
		}
		#endregion Utilities
		#region Overrides
		public override void SetDefaultValues()
		{
			base.SetDefaultValues();
			HSA = "N";
			Archer = "N";
			Medi = "N";
		}

		/// <summary>
		/// Validate the given item.
		/// </summary>
		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			if (ValueIsNegative(this.GrossDistribution))
				yield return new ValidationResult("Gross distribution must be a positive amount", new string[] { "GrossDistribution" });

			if (ValueIsNegative(this.Earnings))
				yield return new ValidationResult("Earnings of excess contributions must be a positive amount", new string[] { "Earnings" });

			// DistCode returns the reduced code, so a stored '2-Excess contrib.' passes as '2',
			// while null, empty or any code outside 1 to 6 fails.
			if (this.DistCode == null || !Payee1099SA.DistributionCodesList.Default.ContainsKey(this.DistCode))
				yield return new ValidationResult("Distribution code must have a valid value", new string[] { "DistCode" });
		}
		#endregion
	}
}

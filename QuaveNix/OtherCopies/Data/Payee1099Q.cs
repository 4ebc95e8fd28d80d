/*
 * Holds one 1099-Q payee record: three box amounts, a fair market value, a distribution code and
 * three one-character flags. Each setter returns early when the value is unchanged, so
 * property-changed notifications fire only on real changes. The distribution code, transfer flag
 * and not-beneficiary flag are stored through private mapped properties, and public unmapped
 * wrappers reshape input before storing it. Amounts are exposed as 16-slot arrays with only the
 * first three slots filled. Second corrections copy every value into a new record and then zero
 * the amounts held on this one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using QuaveNix.Controls;

namespace QuaveNix.Data {
	[Table(TableName)]
	// ReSharper disable once InconsistentNaming
	[Serializable]
	public class Payee1099Q : Payee, IFIRESystemPayee<Payee1099Q> {
		public const string TableName = "1099Qs";

		// ReSharper disable once UnusedMember.Global
		public const string FileType = "1099Q";

		/// <summary>
		/// Hides the base cache; it stays null until the Fields getter first builds it for this
		/// type.
		/// </summary>
		protected static new Fields fields;

		private decimal? _GrossDist;
		private decimal? _Earnings;
		private decimal? _Basis;
		private decimal? _FMV;
		private string _DistributionCodeValue;
		private string _TransferValue;
		private string _PrivateState;
		private string _NotBeneValue;

		[QuaveNix(ShortDescription = "Box 1: Gross distibution")]
		public decimal? GrossDist {
			get { return _GrossDist; }
			set {
				// Nullable decimal equality treats null and null as equal, and numerically equal
				// values such as 1.0 and 1.00 as equal, so neither raises a notification.
				if(_GrossDist.Equals(value))
					return;

				_GrossDist = value;
				OnPropertyChanged(nameof(GrossDist));
			}
		}

		[QuaveNix(ShortDescription = "Box 2: Earnings")]
		public decimal? Earnings {
			get { return _Earnings; }
			set {
				if(_Earnings.Equals(value))
					return;

				_Earnings = value;
				OnPropertyChanged(nameof(Earnings));
			}
		}

		[QuaveNix(ShortDescription = "Box 3: Basis")]
		public decimal? Basis {
			get { return _Basis; }
			set {
				if(_Basis.Equals(value))
					return;

				_Basis = value;
				OnPropertyChanged(nameof(Basis));
			}
		}

		[QuaveNix(ShortDescription = "Fair market value")]
		public decimal? FMV {
			get { return _FMV; }
			set {
				if(_FMV.Equals(value))
					return;

				_FMV = value;
				OnPropertyChanged(nameof(FMV));
			}
		}

		/// <summary>
		/// Holds the persisted long form that the public setter writes, such as "1-Distribution".
		/// Raising both names lets listeners on the public property refresh when the column value
		/// changes.
		/// </summary>
		[Column("DistributionCode")]
		[MaxLength(40)]
		private string _DistributionCode {
			get { return _DistributionCodeValue; }
			set {
				if(_DistributionCodeValue == value)
					return;

				_DistributionCodeValue = value;
				OnPropertyChanged(nameof(DistributionCode));
				OnPropertyChanged(nameof(_DistributionCode));
			}
		}

		[NotMapped]
		[QuaveNix(ShortDescription = "Distribution code")]
		public string DistributionCode {
			// Maps the stored text back to its bare code by prefix, so "5-Death" reads as "5".
			// Null or empty values, and text that starts with no known code, come back unchanged.
			get {
				if(string.IsNullOrEmpty(_DistributionCode))
					return _DistributionCode;
				if(_DistributionCode.StartsWith(DistributionCodes.Distribution))
					return DistributionCodes.Distribution;
				if(_DistributionCode.StartsWith(DistributionCodes.ExcessContributionCurrentYear))
					return DistributionCodes.ExcessContributionCurrentYear;
				if(_DistributionCode.StartsWith(DistributionCodes.ExcessContributionPriorYear))
					return DistributionCodes.ExcessContributionPriorYear;
				if(_DistributionCode.StartsWith(DistributionCodes.Disability))
					return DistributionCodes.Disability;
				if(_DistributionCode.StartsWith(DistributionCodes.Death))
					return DistributionCodes.Death;
				if(_DistributionCode.StartsWith(DistributionCodes.ProhibitedTransaction))
					return DistributionCodes.ProhibitedTransaction;
				return _DistributionCode;
			}
			set {
				// Compares against the short form, so setting "1" while "1-Distribution" is stored
				// does nothing.
				if(DistributionCode == value)
					return;

				// Any input that starts with a code digit is rewritten to that code's full label,
				// so "5" becomes "5-Death" and "12" becomes "1-Distribution". Other input,
				// including null, is stored as given.
				if(value?.StartsWith(DistributionCodes.Distribution) == true)
					_DistributionCode = string.Format("{0}-Distribution", DistributionCodes.Distribution);
				else if(value?.StartsWith(DistributionCodes.ExcessContributionCurrentYear) == true)
					_DistributionCode = string.Format("{0}-Excess contrib. current yr", DistributionCodes.ExcessContributionCurrentYear);
				else if(value?.StartsWith(DistributionCodes.ExcessContributionPriorYear) == true)
					_DistributionCode = string.Format("{0}-Excess contrib. prior yr", DistributionCodes.ExcessContributionPriorYear);
				else if(value?.StartsWith(DistributionCodes.Disability) == true)
					_DistributionCode = string.Format("{0}-Disability", DistributionCodes.Disability);
				else if(value?.StartsWith(DistributionCodes.Death) == true)
					_DistributionCode = string.Format("{0}-Death", DistributionCodes.Death);
				else if(value?.StartsWith(DistributionCodes.ProhibitedTransaction) == true)
					_DistributionCode = string.Format("{0}-Prohibited transaction", DistributionCodes.ProhibitedTransaction);
				else
					_DistributionCode = value;
				OnPropertyChanged(nameof(DistributionCode));
			}
		}

		[MaxLength(1)]
		[Column("Transfer")]
		private string _Transfer {
			get { return _TransferValue; }
			set {
				if(_TransferValue == value)
					return;

				_TransferValue = value;
				OnPropertyChanged(nameof(Transfer));
				OnPropertyChanged(nameof(_Transfer));
			}
		}

		[NotMapped]
		[QuaveNix(ShortDescription = "Box 4: Trustee-to-trustee transfer")]
		public string Transfer {
			get { return _Transfer; }
			set {
				// The incoming value is compared with the stored value before it is converted by
				// ConvertValueToYesNo.
				if(Transfer == value)
					return;

				_Transfer = ConvertValueToYesNo(value);
				OnPropertyChanged(nameof(Transfer));
			}
		}

		/// <summary>
		/// Mapped directly with no wrapper. It takes one of the PrivateStates letters and defaults
		/// to "P".
		/// </summary>
		[MaxLength(1)]
		[QuaveNix(ShortDescription = "Box 5: Qualified tuition program")]
		public string PrivateState {
			get { return _PrivateState; }
			set {
				if(_PrivateState == value)
					return;

				_PrivateState = value;
				OnPropertyChanged(nameof(PrivateState));
			}
		}

		[MaxLength(1)]
		[Column("NotBene")]
		private string _NotBene {
			get { return _NotBeneValue; }
			set {
				if(_NotBeneValue == value)
					return;

				_NotBeneValue = value;
				OnPropertyChanged(nameof(NotBene));
				OnPropertyChanged(nameof(_NotBene));
			}
		}

		[QuaveNix(ShortDescription = "Box 6: Recipient is not the designated beneficiary")]
		[NotMapped]
		public string NotBene {
			get { return _NotBene; }
			set {
				if(NotBene == value)
					return;

				_NotBene = ConvertValueToYesNo(value);
				OnPropertyChanged(nameof(NotBene));
			}
		}

		/// <summary>
		/// New records start with PrivateState "P". Transfer and NotBene start as "N", after
		/// passing through their public setters.
		/// </summary>
		public Payee1099Q() {
			SetDefaultValues();
		}

		[NotMapped]
		public new static Fields Fields {
			get {
				if(fields == null)
					fields = GetFields(typeof(Payee1099Q));

				return fields;
			}
		}

		/// <summary>
		/// Slot positions match GetPaymentAmounts: slots 0 to 2 hold the three box descriptions and
		/// slots 3 to 15 are null. FMV has no slot.
		/// </summary>
		public static string[] GetPaymentAmountNames() {
			return new string[] {
				Fields[nameof(GrossDist)].ShortDescription,
				Fields[nameof(Earnings)].ShortDescription,
				Fields[nameof(Basis)].ShortDescription,
				null, null, null, null, null, null, null, null, null, null, null, null, null
			};
		}

		public decimal?[] GetPaymentAmounts() {
			return new decimal?[] {
				GrossDist, Earnings, Basis, null, null, null, null, null, null, null, null, null, null, null, null, null
			};
		}

		/// <summary>
		/// Returns null, the gross distribution from slot 0 and false.
		/// </summary>
		public Tuple<decimal?, decimal?, bool> Get1096Values() {
			var amounts = GetPaymentAmounts();
			return new Tuple<decimal?, decimal?, bool>(
				null,
				amounts[0],
				false
			);
		}

		/// <summary>
		/// The values are copied before this record's amounts are zeroed. With GrossDist 500 and
		/// Earnings null, the correction gets 500 and null, and this record ends with 0 and null.
		/// Only amounts that had a value are zeroed, and the code and flags on this record stay as
		/// they are.
		/// </summary>
		public Payee1099Q CreateSecondCorrection() {
			var correction = Utilities.CopyPayeeForSecondCorrection(this);

			correction.GrossDist = GrossDist;
			correction.Earnings = Earnings;
			correction.Basis = Basis;
			correction.FMV = FMV;
			// The getter returns the short code, and the correction's setter expands it back to
			// the long stored form.
			correction.DistributionCode = DistributionCode;
			correction.Transfer = Transfer;
			correction.PrivateState = PrivateState;
			correction.NotBene = NotBene;

			if(GrossDist.HasValue) GrossDist = 0;
			if(Earnings.HasValue) Earnings = 0;
			if(Basis.HasValue) Basis = 0;
			if(FMV.HasValue) FMV = 0;

			return correction;
		}

		/// <summary>
		/// The base defaults run first, then this type's defaults. Transfer and NotBene go through
		/// their public setters and so through ConvertValueToYesNo.
		/// </summary>
		public override void SetDefaultValues() {
			base.SetDefaultValues();

			PrivateState = PrivateStates.Private;
			Transfer = "N";
			NotBene = "N";
		}

		/// <summary>
		/// Earnings and FMV are not range-checked.
		/// </summary>
		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext) {
			if(ValueIsNegative(GrossDist))
				yield return new ValidationResult("Gross distributions must be a positive amount", new[] { nameof(GrossDist) });
			if(ValueIsNegative(Basis))
				yield return new ValidationResult("Basis must be a positive amount", new[] { nameof(Basis) });

			// The check uses the short code, so a stored "1-Distribution" passes as "1".
			// Unrecognised raw text such as "X" fails, and null or empty skips the check.
			if(!string.IsNullOrEmpty(DistributionCode) && !DistributionCodesList.Default.ContainsKey(DistributionCode))
				yield return new ValidationResult("Distribution code must be a valid value", new[] { nameof(DistributionCode) });
		}

		/// <summary>
		/// Maps each code to an upper-case label. Default is built without the blank entry.
		/// </summary>
		public class DistributionCodesList : Dictionary<string, string> {
			public static DistributionCodesList Default { get; } = new DistributionCodesList();

			public DistributionCodesList()
				: this(false) {
			}

			public DistributionCodesList(bool includeBlank) {
				// The blank key is added before the codes, so it comes first in enumeration order.
				if(includeBlank)
					this.Add(string.Empty, string.Empty);
				this[DistributionCodes.Distribution] = "DISTRIBUTION";
				this[DistributionCodes.ExcessContributionCurrentYear] = "EXCESS CONTRIB. CURRENT YR";
				this[DistributionCodes.ExcessContributionPriorYear] = "EXCESS CONTRIB. PRIOR YR";
				this[DistributionCodes.Disability] = "DISABILITY";
				this[DistributionCodes.Death] = "DEATH";
				this[DistributionCodes.ProhibitedTransaction] = "PROHIBITED TRANSACTION";
			}
		}

		/// <summary>
		/// Single-digit codes. Both DistributionCode accessors test prefixes in the order 1 to 6.
		/// </summary>
		public static class DistributionCodes {
			public const string Distribution = "1";
			public const string ExcessContributionCurrentYear = "2";
			public const string ExcessContributionPriorYear = "3";
			public const string Disability = "4";
			public const string Death = "5";
			public const string ProhibitedTransaction = "6";
		}

		// ReSharper disable once InconsistentNaming
		public static class PrivateStates {
			/// <summary>
			/// The value SetDefaultValues assigns to PrivateState, which holds one character.
			/// </summary>
			public const string Private = "P";
			public const string State = "S";
			public const string CoverdellESA = "C";
		}
	}
}

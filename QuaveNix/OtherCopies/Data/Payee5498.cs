/*
 * Holds one payee's Form 5498 boxes as a stored record. Amounts, dates and codes raise
 * OnPropertyChanged only when a value really changes. The Box 7 and Box 11 checkboxes and the Box
 * 14b code each pair a private mapped property, which holds the column, with a public unmapped one
 * that converts values on the way in. The constructor sets each checkbox to "N" through
 * SetDefaultValues. GetPaymentAmountNames and GetPaymentAmounts return parallel arrays that
 * Get1096Values reads by position, and CreateSecondCorrection copies the boxes into a new payee
 * before zeroing the amounts here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows.Markup;

namespace QuaveNix.Data
{
	/// <summary>
	/// A payee row in the 5498s table; Fields and the nested code classes are shared by every
	/// instance, while each box value belongs to one record.
	/// </summary>
	[Serializable]
	[Table(TableName)]
	public class Payee5498: Payee, IFIRESystemPayee<Payee5498>, IFIRESystemPayee
	{
        /// <summary>
        /// Passed to the Table attribute on the class, so records map to the 5498s table.
        /// </summary>
        public const string TableName = "5498s";

		public const string FileType = "5498";

        /// <summary>
        /// Cache behind the Fields property; it is null until the first read of Fields fills it,
        /// then it is shared by every Payee5498.
        /// </summary>
        protected static Fields fields;


        /// <summary>
        /// Box 1
        /// </summary>
        [Column("RegIra")]
		[QuaveNix(ShortDescription = "Box 1: IRA contributions")]
		public decimal? RegIRA
		{
			get => _RegIRA;
			set
			{
				// Nullable.Equals treats two nulls as equal and a null versus a value as
				// different, so clearing an already empty box or re-entering the same amount
				// raises no notification; every setter in this class keeps a guard like this.
				if(Nullable.Equals(_RegIRA, value))
					return;

				_RegIRA = value;
				OnPropertyChanged(nameof(RegIRA));
			}
		}
		private decimal? _RegIRA;


		/// <summary>
		/// Box 2
		/// </summary>
		[QuaveNix(ShortDescription = "Box 2: Rollover contributions")]
		public decimal? Rollover
		{
			get => _Rollover;
			set
			{
				if(Nullable.Equals(_Rollover, value))
					return;

				_Rollover = value;
				OnPropertyChanged(nameof(Rollover));
			}
		}
		private decimal? _Rollover;


		/// <summary>
		/// Box 3
		/// </summary>
		[QuaveNix(ShortDescription = "Box 3: Roth IRA conversion amount")]
		public decimal? RothConv
		{
			get => _RothConv;
			set
			{
				if(Nullable.Equals(_RothConv, value))
					return;

				_RothConv = value;
				OnPropertyChanged(nameof(RothConv));
			}
		}
		private decimal? _RothConv;


		/// <summary>
		/// Box 4
		/// </summary>
		[QuaveNix(ShortDescription = "Box 4: Recharacterized contributions")]
		public decimal? Rechar
		{
			get => _Recharacterized;
			set
			{
				if(Nullable.Equals(_Recharacterized, value))
					return;

				_Recharacterized = value;
				OnPropertyChanged(nameof(Rechar));
			}
		}
		private decimal? _Recharacterized;


		/// <summary>
		/// Box 5
		/// </summary>
		[QuaveNix(ShortDescription = "Box 5: Fair market value of account")]
		public decimal? FMV
		{
			get => _FMV;
			set
			{
				if(Nullable.Equals(_FMV, value))
					return;

				_FMV = value;
				OnPropertyChanged(nameof(FMV));
			}
		}
		private decimal? _FMV;


		/// <summary>
		/// Box 6
		/// </summary>
		[QuaveNix(ShortDescription = "Box 6: Life insurance cost")]
		public decimal? LifeIns
		{
			get => _LifeIns;
			set
			{
				if(Nullable.Equals(_LifeIns, value))
					return;

				_LifeIns = value;
				OnPropertyChanged(nameof(LifeIns));
			}
		}
		private decimal? _LifeIns;


		/// <summary>
		/// Box 7 - IRA
		/// </summary>
		[MaxLength(1)] //Y/N
		[Column("IRA")]
		private string _IRA
		{
			get => _IRACheckbox;
			set
			{
				// This private property is the mapped IRA column; it notifies both the public IRA
				// name and its own name, so bindings on either refresh when the stored letter
				// changes.
				if(String.Equals(_IRACheckbox, value, StringComparison.Ordinal))
					return;

				_IRACheckbox = value;
				OnPropertyChanged(nameof(IRA));
				OnPropertyChanged(nameof(_IRA));
			}
		}

		/// <summary>
		/// Box 7 - IRA
		/// </summary>
		[NotMapped]
		[QuaveNix(ShortDescription = "Box 7: IRA")]
		public string IRA
		{
			get
			{
				return _IRA;
			}
			set
			{
				// Compares the raw incoming value with the stored one; a value that differs here
				// but converts to the stored letter is then stopped by the private setter's own
				// ordinal check, so the column does not change.
				if(String.Equals(IRA, value, StringComparison.Ordinal))
					return;

				// Conversion happens only on this public path; anything written straight to _IRA
				// is stored as given.
				_IRA = ConvertValueToYesNo(value);
				OnPropertyChanged(nameof(IRA));
			}
		}
		private string _IRACheckbox;


		/// <summary>
		/// Box 7 - SEP
		/// </summary>
		[MaxLength(1)] //Y/N
		[Column("SEP")]
		private string _SEP
		{
			// Same pair layout as IRA: _SEP is the stored column and SEP converts incoming values
			// through ConvertValueToYesNo before storing them.
			get => _SEPCheckbox;
			set
			{
				if (String.Equals(_SEPCheckbox, value, StringComparison.Ordinal))
					return;

				_SEPCheckbox = value;
				OnPropertyChanged(nameof(SEP));
				OnPropertyChanged(nameof(_SEP));
			}
		}


		/// <summary>
		/// Box 7 - SEP
		/// </summary>
		[NotMapped]
		[QuaveNix(ShortDescription = "Box 7: SEP")]
		public string SEP
		{
			get => _SEP;
			set
			{
				if(String.Equals(SEP, value, StringComparison.Ordinal))
					return;

				_SEP = ConvertValueToYesNo(value);
				OnPropertyChanged(nameof(SEP));
			}
		}
		private string _SEPCheckbox;


		/// <summary>
		/// Box 7 - SIMPLE
		/// </summary>
		[MaxLength(1)] //Y/N
		[Column("SIMPLE")]
		private string _SIMPLE
		{
			get => _SIMPLECheckbox;
			set
			{
				if(String.Equals(_SIMPLECheckbox, value, StringComparison.Ordinal))
					return;

				_SIMPLECheckbox = value;
				OnPropertyChanged(nameof(SIMPLE));
				OnPropertyChanged(nameof(_SIMPLE));
			}
		}


		/// <summary>
		/// Box 7 - SIMPLE
		/// </summary>
		[NotMapped]
		[QuaveNix(ShortDescription = "Box 7: SIMPLE")]
		public string SIMPLE
		{
			get => _SIMPLE;
			set
			{
				if(String.Equals(SIMPLE, value, StringComparison.Ordinal))
					return;

				_SIMPLE = ConvertValueToYesNo(value);
				OnPropertyChanged(nameof(SIMPLE));
			}
		}
		private string _SIMPLECheckbox;


		/// <summary>
		/// Box 7 - Roth IRA
		/// </summary>
		[Column("cbRothIRA")]
		[MaxLength(1)] //Y/N
		private string _cbRothIRA
		{
			// The column is named cbRothIRA, unlike Box 10's RothIRA amount, which is a separate
			// decimal box.
			get => _cbRothIRACheckbox;
			set
			{
				if(String.Equals(_cbRothIRACheckbox, value, StringComparison.Ordinal))
					return;

				_cbRothIRACheckbox = value;
				OnPropertyChanged(nameof(cbRothIRA));
				OnPropertyChanged(nameof(_cbRothIRA));
			}
		}

		/// <summary>
		/// Box 7 - Roth IRA
		/// </summary>
		[NotMapped]
		[QuaveNix(ShortDescription = "Box 7: Roth IRA")]
		public string cbRothIRA
		{
			get => _cbRothIRA;
			set
			{
				if(String.Equals(cbRothIRA, value, StringComparison.Ordinal))
					return;

				_cbRothIRA = ConvertValueToYesNo(value);
				OnPropertyChanged(nameof(cbRothIRA));
			}
		}
		private string _cbRothIRACheckbox;


		/// <summary>
		/// Box 8
		/// </summary>
		[QuaveNix(ShortDescription = "Box 8: SEP contributions")]
		public decimal? SepContributions
		{
			get => _SepContributions;
			set
			{
				if(Nullable.Equals(_SepContributions, value))
					return;

				_SepContributions = value;
				OnPropertyChanged(nameof(SepContributions));
			}
		}
		private decimal? _SepContributions;


		/// <summary>
		/// Box 9
		/// </summary>
		[QuaveNix(ShortDescription = "Box 9: SIMPLE contributions")]
		public decimal? SimpleContributions
		{
			get => _SimpleContributions;
			set
			{
				if(Nullable.Equals(_SimpleContributions, value))
					return;

				_SimpleContributions = value;
				OnPropertyChanged(nameof(SimpleContributions));
			}
		}
		private decimal? _SimpleContributions;


		/// <summary>
		/// Box 10
		/// </summary>
		[QuaveNix(ShortDescription = "Box 10: Roth IRA contributions")]
		public decimal? RothIRA
		{
			get => _RothIRA;
			set
			{
				if(Nullable.Equals(_RothIRA, value))
					return;

				_RothIRA = value;
				OnPropertyChanged(nameof(RothIRA));
			}
		}
		private decimal? _RothIRA;


		/// <summary>
		/// Box 11
		/// </summary>
		[MaxLength(1)] //Y/N
		[Column("RMD")]
		private string _RMD
		{
			// Box 11 flag; nothing in this class ties it to the RMDDate and RMDAmt values in Box
			// 12.
			get => _RMDCheckbox;
			set
			{
				if(String.Equals(_RMDCheckbox, value, StringComparison.Ordinal))
					return;

				_RMDCheckbox = value;
				OnPropertyChanged(nameof(RMD));
				OnPropertyChanged(nameof(_RMD));
			}
		}

		/// <summary>
		/// Box 11
		/// </summary>
		[NotMapped]
		[QuaveNix(ShortDescription = "Box 11: RMD")]
		public string RMD
		{
			get => _RMD;
			set
			{
				if(String.Equals(RMD, value, StringComparison.Ordinal))
					return;

				_RMD = ConvertValueToYesNo(value);
				OnPropertyChanged(nameof(RMD));
			}
		}
		private string _RMDCheckbox;


		/// <summary>
		/// Box 12a
		/// </summary>
		[QuaveNix(ShortDescription = "Box 12a: RMD Date")]
		public DateTime? RMDDate
		{
			// DateTime equality compares ticks, so two dates that differ only in time of day still
			// count as a change and raise a notification.
			get => _RMDDate;
			set
			{
				if(Nullable.Equals(_RMDDate, value))
					return;

				_RMDDate = value;
				OnPropertyChanged(nameof(RMDDate));
			}
		}
		private DateTime? _RMDDate;


		/// <summary>
		/// Box 12b
		/// </summary>
		[QuaveNix(ShortDescription = "Box 12b: RMD Amount")]
		public decimal? RMDAmt
		{
			get => _RMDAmt;
			set
			{
				if(Nullable.Equals(_RMDAmt, value))
					return;

				_RMDAmt = value;
				OnPropertyChanged(nameof(RMDAmt));
			}
		}
		private decimal? _RMDAmt;


		/// <summary>
		/// Box 13a
		/// </summary>
		[QuaveNix(ShortDescription = "Box 13a: Postponed contribution")]
		public decimal? Postponed
		{
			get => _Postponed;
			set
			{
				if(Nullable.Equals(_Postponed, value))
					return;

				_Postponed = value;
				OnPropertyChanged(nameof(Postponed));
			}
		}
		private decimal? _Postponed;


		/// <summary>
		/// Box 13b
		/// </summary>
		[QuaveNix(ShortDescription = "Box 13b: Postponed year")]
		[MaxLength(4)]
		public string PostponedYear
		{
			// The setter itself checks neither length nor digits; the MaxLength attribute carries
			// the four-character limit.
			get => _PostponedYear;
			set
			{
				if(String.Equals(_PostponedYear, value, StringComparison.Ordinal))
					return;

				_PostponedYear = value;
				OnPropertyChanged(nameof(PostponedYear));
			}
		}
		private string _PostponedYear;


		/// <summary>
		/// Box 13c
		/// </summary>
		[QuaveNix(ShortDescription = "Box 13c: Postponed code")]
		[MaxLength(8)]
		public string PostponedCode
		{
			get => _PostponedCode;
			set
			{
				// Stored exactly as typed here; BeforeSave uppercases it when it appears in the
				// change list.
				if(String.Equals(_PostponedCode, value, StringComparison.Ordinal))
					return;

				_PostponedCode = value;
				OnPropertyChanged(nameof(PostponedCode));
			}
		}
		private string _PostponedCode;


		/// <summary>
		/// Box 14a
		/// </summary>
		[QuaveNix(ShortDescription = "Box 14a: Repayments")]
		public decimal? Repayment
		{
			get => _Repayment;
			set
			{
				if(Nullable.Equals(_Repayment, value))
					return;

				_Repayment = value;
				OnPropertyChanged(nameof(Repayment));
			}
		}
		private decimal? _Repayment;


		/// <summary>
		/// Box 14b
		/// </summary>
		[MaxLength(40)]
		[Column("RepaymentCode")]
		private string _RepaymentCode
		{
			// The column holds the code with its description, for example QR-Qualified Reservist,
			// which is why it allows 40 characters while RepaymentCode shows only the two-letter
			// code.
			get => _RepaymentCodeText;
			set
			{
				if(String.Equals(_RepaymentCodeText, value, StringComparison.Ordinal))
					return;

				_RepaymentCodeText = value;
				OnPropertyChanged(nameof(RepaymentCode));
				OnPropertyChanged(nameof(_RepaymentCode));
			}
		}
		private string _RepaymentCodeText;

		[QuaveNix(ShortDescription = "Box 14b: Repayment Code")]
		[NotMapped]
		public string RepaymentCode
		{
			get
			{
				// Null and empty pass straight through, so the StartsWith calls below never run on
				// null.
				if(String.IsNullOrEmpty(_RepaymentCode))
					return _RepaymentCode;

				//If the item's code starts with "QR" or "DD", convert it to one of the option codes
				if(_RepaymentCode.StartsWith(RepaymentCodes.QualifiedReservist))
					return RepaymentCodes.QualifiedReservist;

				// Any stored text beginning with DD, with or without its description, reads back
				// as just DD.
				if(_RepaymentCode.StartsWith(RepaymentCodes.FederalDesignatedDisaster))
					return RepaymentCodes.FederalDesignatedDisaster;

				//Otherwise just return the value
				return _RepaymentCode;
			}
			set
			{
				// Compares with the short form the getter returns, so setting QR while
				// QR-Qualified Reservist is stored returns early and leaves the column untouched.
				if(String.Equals(RepaymentCode, value, StringComparison.Ordinal))
					return;

				//If the new value starts with "QR" or "DD", store the code with its description
				if(value?.StartsWith(RepaymentCodes.QualifiedReservist) == true)
					_RepaymentCode = String.Format("{0}-Qualified Reservist", RepaymentCodes.QualifiedReservist);
				else if(value?.StartsWith(RepaymentCodes.FederalDesignatedDisaster) == true)
					_RepaymentCode = String.Format("{0}-Fed Designated Disaster", RepaymentCodes.FederalDesignatedDisaster);
				else
					_RepaymentCode = value;

				// Example: setting "QR" stores "QR-Qualified Reservist" and the getter then
				// returns "QR"; setting "XY" stores "XY" as is; setting null stores null, because
				// the null-conditional test yields null, not true. The private setter has already
				// raised both names when the column changed.
				OnPropertyChanged(nameof(RepaymentCode));
			}
		}


		/// <summary>
		/// Box 15a
		/// </summary>
		[QuaveNix(ShortDescription = "Box 15a: FMV of certain specified assets")]
		public decimal? FMVAssets
		{
			get => _FMVAssets;
			set
			{
				if(Nullable.Equals(_FMVAssets, value))
					return;

				_FMVAssets = value;
				OnPropertyChanged(nameof(FMVAssets));
			}
		}
		private decimal? _FMVAssets;


		/// <summary>
		/// Box 15b
		/// </summary>
		[QuaveNix(ShortDescription = "Box 15b: FMV assets code")]
		[MaxLength(40)]
		public string FMVAssetsCode
		{
			get => _FMVAssetsCode;
			set
			{
				// Free text up to the mapped 40 characters; BeforeSave uppercases it when it is
				// among the saved changes.
				if(String.Equals(_FMVAssetsCode, value, StringComparison.Ordinal))
					return;

				_FMVAssetsCode = value;
				OnPropertyChanged(nameof(FMVAssetsCode));
			}
		}
		private string _FMVAssetsCode;


		/// <summary>
		/// The base constructor runs first, then SetDefaultValues sets the five Y/N flags through
		/// the same conversion as user input.
		/// </summary>
		public Payee5498()
			: base()
		{
			SetDefaultValues();
		}

        [NotMapped]
        public static Fields Fields
        {
            get
            {
                // Built once by Item.GetFields for the Payee5498 type and reused afterwards;
                // entries are looked up by property name, as GetPaymentAmountNames does.
                if (fields == null) fields = Item.GetFields(typeof(Payee5498));
                return fields;
            }
        }



        //Helper methods for letterhead
        public static string[] GetPaymentAmountNames()
        {
            // Returns 16 labels whose positions match GetPaymentAmounts one for one, each the
            // ShortDescription that Fields holds for that property. The last three null slots
            // match the three null sum slots there. Reordering either array without the other
            // pairs labels with the wrong amounts.
            return new[]
				{
					//Payment amount boxes
					Fields[nameof(RegIRA)].ShortDescription,
					Fields[nameof(Rollover)].ShortDescription,
					Fields[nameof(RothConv)].ShortDescription,
					Fields[nameof(Rechar)].ShortDescription,
					Fields[nameof(FMV)].ShortDescription,
					Fields[nameof(LifeIns)].ShortDescription,

					//Assets as of the beginning of the new year
					Fields[nameof(FMVAssets)].ShortDescription,

					//Other boxes
					Fields[nameof(SepContributions)].ShortDescription,
					Fields[nameof(SimpleContributions)].ShortDescription,
					Fields[nameof(RothIRA)].ShortDescription,
					Fields[nameof(RMDAmt)].ShortDescription,
					Fields[nameof(Postponed)].ShortDescription,
					Fields[nameof(Repayment)].ShortDescription,

					//Our sums
					null,
					null,
					null
				};
        }
        /// <summary>
        /// Box 15a sits at index 6, ahead of boxes 8 through 14a, so indexes and box numbers do not
        /// line up: index 7 is Box 8 and index 12 is Box 14a. Box 7, Box 11, Box 12a and the code
        /// and year text have no slot because they are not amounts.
        /// </summary>
        public decimal?[] GetPaymentAmounts()
        {
            return new[]
				{
					//Payment amount boxes
					RegIRA,
					Rollover,
					RothConv,
					Rechar,
					FMV,
					LifeIns,

					//Assets as of the beginning of the new year
					FMVAssets,

					//Other boxes
					SepContributions,
					SimpleContributions,
					RothIRA,
					RMDAmt,
					Postponed,
					Repayment,

					//Our sums
					null, //totalPaymentAmounts
					null, //totalBox1
					null, //totalAllOtherBoxes
				};
        }
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            var amts = this.GetPaymentAmounts();

            var box1 = 0.0m; //no negatives allowed
            // Sums boxes 1-5 and 8-14a by array index, so the order in GetPaymentAmounts must not
            // change. Box 6 (index 5) and box 15a (index 6) are left out. A null box is left out
            // of the sum: RegIRA = 100 with Rollover = null yields 100.
            var box2 = Decimal.Add(amts[0], amts[1], amts[2], amts[3], amts[4], //boxes 1-5 on the form
                amts[7], amts[8], amts[9], amts[10], amts[11], amts[12]); //boxes 8-14a
            // The first total is always zero and the flag always false here; only the second value
            // depends on the boxes.
            return new Tuple<decimal?, decimal?, bool>(box1, box2, false);
        }
        public Payee5498 CreateSecondCorrection()
        {
            // The helper builds the new payee; the box values below are copied before the zeroing
            // further down, so the copy keeps the original amounts.
            var secondCorrectedPayee = Utilities.CopyPayeeForSecondCorrection<Payee5498>(this);

            //Copy all the other field values you care about
            secondCorrectedPayee.RegIRA = this.RegIRA;
            secondCorrectedPayee.Rollover = this.Rollover;
            secondCorrectedPayee.RothConv = this.RothConv;
            secondCorrectedPayee.Rechar = this.Rechar;
            secondCorrectedPayee.FMV = this.FMV;
            secondCorrectedPayee.LifeIns = this.LifeIns;
            // Flags go through the public setters and so through ConvertValueToYesNo again, which
            // leaves an already converted letter as stored or rewrites it only if the conversion
            // returns something different.
            secondCorrectedPayee.IRA = this.IRA;
            secondCorrectedPayee.SEP = this.SEP;
            secondCorrectedPayee.SIMPLE = this.SIMPLE;
            secondCorrectedPayee.cbRothIRA = this.cbRothIRA;
            secondCorrectedPayee.SepContributions = this.SepContributions;
            secondCorrectedPayee.SimpleContributions = this.SimpleContributions;
            secondCorrectedPayee.RothIRA = this.RothIRA;
            secondCorrectedPayee.RMD = this.RMD;
            secondCorrectedPayee.RMDDate = this.RMDDate;
            secondCorrectedPayee.RMDAmt = this.RMDAmt;
            secondCorrectedPayee.Postponed = this.Postponed;
            secondCorrectedPayee.PostponedYear = this.PostponedYear;
            secondCorrectedPayee.PostponedCode = this.PostponedCode;
            secondCorrectedPayee.Repayment = this.Repayment;
            // The getter yields the short code and the setter expands it again, so QR-Qualified
            // Reservist arrives on the copy as the same stored text.
            secondCorrectedPayee.RepaymentCode = this.RepaymentCode;
            secondCorrectedPayee.FMVAssets = this.FMVAssets;
            secondCorrectedPayee.FMVAssetsCode = this.FMVAssetsCode;

            //Zero the amounts in the original version of this Payee
            if(this.RegIRA != null)
                this.RegIRA = 0.0m;
            // Null boxes stay null rather than becoming zero. Example: RegIRA 250 and Rollover
            // null leave this payee with RegIRA 0 and Rollover null, while the copy holds 250 and
            // null. Flags, RMDDate and the code and year text are not reset.
            if(this.Rollover != null)
                this.Rollover = 0.0m;
            if(this.RothConv != null)
                this.RothConv = 0.0m;
            if(this.Rechar != null)
                this.Rechar = 0.0m;
            if(this.FMV != null)
                this.FMV = 0.0m;
            if(this.LifeIns != null)
                this.LifeIns = 0.0m;
            if(this.SepContributions != null)
                this.SepContributions = 0.0m;
            if(this.SimpleContributions != null)
                this.SimpleContributions = 0.0m;
            if(this.RothIRA != null)
                this.RothIRA = 0.0m;
            if(this.RMDAmt != null)
                this.RMDAmt = 0.0m;
            if(this.Postponed != null)
                this.Postponed = 0.0m;
            if(this.Repayment != null)
                this.Repayment = 0.0m;
            if(this.FMVAssets != null)
                this.FMVAssets = 0.0m;

            // Each zeroing goes through the setters, so this payee raises a notification for every
            // amount that was non-null and non-zero.
            return secondCorrectedPayee;
        }


        #region Options for the comboboxes
        /// <summary>
        /// Maps each repayment code to a display label; its keys are the same short codes
        /// RepaymentCode returns, so a selected key goes back through that property's expansion.
        /// </summary>
        public class RepaymentCodesList: Dictionary<string, string>
		{
			public RepaymentCodesList()
				: this(false)
			{
				return;
			}
			/// <summary>
			/// With includeBlank the empty key goes in first as an empty choice; the parameterless
			/// constructor passes false. Dictionary.Add throws on a repeated key, and the keys
			/// added here are distinct.
			/// </summary>
			public RepaymentCodesList(bool includeBlank)
			{
				if(includeBlank)
					this.Add(String.Empty, String.Empty);

				this.Add(RepaymentCodes.QualifiedReservist, "QUALIFIED RESERVIST");
				this.Add(RepaymentCodes.FederalDesignatedDisaster, "FED DESIGNATED DISASTER");
			}
		}
		#endregion
		#region Constants for building 1096 letterhead
        /// <summary>
        /// Two-letter values for Box 13c; the PostponedCode setter itself accepts any text.
        /// </summary>
        public static class PostponedContributionCodes
		{
			public const string FederallyDesignatedDisasterArea = "FD";
			public const string PublicLaw = "PL";
			public const string ExecutiveOrder = "EO";
			public const string Late = "SC";
		}
		public static class RepaymentCodes
		{
			/// <summary>
			/// RepaymentCode matches these by prefix with a case-sensitive, culture-aware
			/// StartsWith, so lowercase qr is stored unchanged instead of being expanded.
			/// </summary>
			public const string QualifiedReservist = "QR";
			public const string FederalDesignatedDisaster = "DD";
		}
        #endregion

        #region Validation
        /// <summary>
        /// As an iterator it runs only when enumerated; each of these seven amounts that
        /// ValueIsNegative reports gives its own result naming that property, so several failures
        /// can come back together.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			if(ValueIsNegative(this.RegIRA))
			   yield return new ValidationResult("Reg IRA contributions must be a positive amount", new[] { nameof(RegIRA) });

			if(ValueIsNegative(this.Rollover))
			   yield return new ValidationResult("Rollover contributions must be a positive amount", new[] { nameof(Rollover) });

			if(ValueIsNegative(this.RothConv))
			   yield return new ValidationResult("Roth conversion must be a positive amount", new[] { nameof(RothConv) });

			if(ValueIsNegative(this.Rechar))
			   yield return new ValidationResult("Recharacterized contributions must be a positive amount", new[] { nameof(Rechar) });

			if(ValueIsNegative(this.FMV))
			   yield return new ValidationResult("Fair market value must be a positive amount", new[] { nameof(FMV) });

			if(ValueIsNegative(this.LifeIns))
			   yield return new ValidationResult("Life ins costs must be a positive amount", new[] { nameof(LifeIns) });

			if(ValueIsNegative(this.RothIRA))
			   yield return new ValidationResult("Roth IRA contributions must be a positive amount", new[] { nameof(RothIRA) });
		}
		#endregion


		#region BeforeSave
		public override void BeforeSave(IEnumerable<ChangeItem> Changes)
		{
			// Base work runs first; then each change entry naming PostponedCode or FMVAssetsCode
			// uppercases that value, other entries are ignored and null stays null.
			base.BeforeSave(Changes);

			foreach(var change in Changes)
			{
				switch(change.PropertyName)
				{
					case nameof(PostponedCode):
						// ToUpper uses the current culture; assigning back goes through the
						// setter, which raises a notification only when the case actually changed.
						PostponedCode = PostponedCode?.ToUpper();
						break;

					case nameof(FMVAssetsCode):
						FMVAssetsCode = FMVAssetsCode?.ToUpper();
						break;
				}
			}
		}
		#endregion


		/// <summary>
		/// Base defaults run first; then each of the five Y/N flags is set to N through its public
		/// setter, so ConvertValueToYesNo shapes the stored value.
		/// </summary>
		public override void SetDefaultValues()
		{
			base.SetDefaultValues();

			this.RMD = "N";
			this.SEP = "N";
			this.IRA = "N";
			this.SIMPLE = "N";
			this.cbRothIRA = "N";
		}
		
	}
}

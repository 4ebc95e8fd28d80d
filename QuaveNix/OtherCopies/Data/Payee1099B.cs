/*
 * Defines the payee record for the 1099-B form kind, stored in the 1099Bs table, with one
 * change-notifying property per form box. Several boxes are stored through private mapped
 * properties, and each has a public unmapped twin that normalizes what callers set. Yes/no flags
 * pass through ConvertValueToYesNo, and the Form 8949 code is expanded to a labelled column value
 * and read back as its code letter. GetPaymentAmounts and GetPaymentAmountNames return
 * index-aligned arrays of amounts and box captions, which Get1096Values reads by position.
 * CreateSecondCorrection copies the record into a new payee and then zeroes the amounts left on
 * this one, while BeforeSave, SetDefaultValues and Validate2 hook into the base Payee lifecycle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace QuaveNix.Data
{
    /// <summary>
    /// Every box property follows one pattern: an equality check returns early so an unchanged
    /// assignment raises no notice, then the backing field is set and OnPropertyChanged is raised
    /// under the public name. MaxLength limits are attributes only; the shown setters do not
    /// shorten text, except the Form 8949 setter.
    /// </summary>
    [Serializable]
    [Table(TableName)]
    public class Payee1099B : Payee, IFIRESystemPayee<Payee1099B>, IFIRESystemPayee
    {
        /// <summary>
        /// Used by the Table attribute above, so it names the database table for this type; it must
        /// stay a compile-time constant to be valid inside an attribute.
        /// </summary>
        public const string TableName = "1099Bs";
        public const string FileType = "1099B";

        /// <summary>
        /// Up to 13 characters per MaxLength; BeforeSave uppercases it whenever a saved change
        /// names Cusip.
        /// </summary>
        [QuaveNix(ShortDescription = "CUSIP Number")]
        [MaxLength(13)]
        public string Cusip
        {
            get => _Cusip;
            set
            {
                if (string.Equals(_Cusip, value, StringComparison.Ordinal))
                    return;

                _Cusip = value;
                OnPropertyChanged("Cusip");
            }
        }

        /// <summary>
        /// This is the column actually persisted. It holds the long form of the code cut to 20
        /// characters, for example "A - SHORT-TERM TRANS". It raises change notices for both names
        /// so bindings on the public Form8949Code also refresh when this value is loaded or set
        /// directly.
        /// </summary>
        [MaxLength(20)]
        [Column("Form8949Code")]
        private string _Form8949Code
        {
            get => _Form8949code;
            set
            {
                if (string.Equals(_Form8949code, value, StringComparison.Ordinal))
                    return;

                // Writes the field _Form8949code (lowercase c). Writing _Form8949Code here instead
                // would call this same setter again without end.
                _Form8949code = value;
                OnPropertyChanged("Form8949Code");
                OnPropertyChanged("_Form8949Code");
            }
        }

        /// <summary>
        /// Unmapped view that callers and bindings use; it exposes only the code letter, while the
        /// mapped _Form8949Code holds the labelled text.
        /// </summary>
        [NotMapped()]
        [QuaveNix(ShortDescription = "Repayment Code")]
        public string Form8949Code
        {
            get
            {
                // Null and empty stored values are returned as they are.
                if (string.IsNullOrEmpty(_Form8949Code))
                    return _Form8949Code;
                // Each check asks whether the stored text begins with a code letter, so both "A"
                // and the stored label "A - SHORT-TERM TRANS" read back as "A". Any other text
                // starting with one of these letters is also reduced to that letter, and text
                // starting with none of them is returned whole.
                if (_Form8949Code.StartsWith(Form8949Codes.ShortTermTransReported))
                    return Form8949Codes.ShortTermTransReported;
                if (_Form8949Code.StartsWith(Form8949Codes.ShortTermTransNotReported))
                    return Form8949Codes.ShortTermTransNotReported;
                if (_Form8949Code.StartsWith(Form8949Codes.LongTermTransReported))
                    return Form8949Codes.LongTermTransReported;
                if (_Form8949Code.StartsWith(Form8949Codes.LongTermTransNotReported))
                    return Form8949Codes.LongTermTransNotReported;
                if (_Form8949Code.StartsWith(Form8949Codes.TransactionUndetermined))
                    return Form8949Codes.TransactionUndetermined;
                return _Form8949Code;
            }
            set
            {
                // Compares with the decoded letter, not the stored label, so assigning "A" while
                // "A - SHORT-TERM TRANS" is stored does nothing and raises no notice.
                if (string.Equals(Form8949Code, value, StringComparison.Ordinal))
                    return;

                // Only the leading characters are matched, so "B" or any text beginning with B
                // gets the B label. A null value makes the == true test false on every branch and
                // falls to the else, storing null. Example: "B" builds "B - SHORT-TERM TRANS NOT
                // REPORTED", 33 characters, which the cut below stores as "B - SHORT-TERM TRANS".
                if (value?.StartsWith(Form8949Codes.ShortTermTransReported) == true)
                    _Form8949Code = $"{Form8949Codes.ShortTermTransReported} - SHORT-TERM TRANS REPORTED";
                else if (value?.StartsWith(Form8949Codes.ShortTermTransNotReported) == true)
                    _Form8949Code = $"{Form8949Codes.ShortTermTransNotReported} - SHORT-TERM TRANS NOT REPORTED";
                else if (value?.StartsWith(Form8949Codes.LongTermTransReported) == true)
                    _Form8949Code = $"{Form8949Codes.LongTermTransReported} -  LONG-TERM TRANS REPORTED";
                else if (value?.StartsWith(Form8949Codes.LongTermTransNotReported) == true)
                    _Form8949Code = $"{Form8949Codes.LongTermTransNotReported} - LONG-TERM TRANS NOT REPORTED";
                else if (value?.StartsWith(Form8949Codes.TransactionUndetermined) == true)
                    _Form8949Code = $"{Form8949Codes.TransactionUndetermined} - TRANSACTION UNDETERMINED";
                else
                    _Form8949Code = value;
                // The column holds at most 20 characters, so stored labels are cut to 20; the cut
                // label still starts with its code letter.
                if (_Form8949Code?.Length > 20)
                    _Form8949Code = _Form8949Code.Substring(0, 20);

                OnPropertyChanged("Form8949Code");
            }
        }

        /// <summary>
        /// Single-letter codes that Form8949Code tests by prefix in the order A, B, D, E, X. A new
        /// code sharing a leading letter with an earlier one would always be caught by the earlier
        /// check.
        /// </summary>
        public static class Form8949Codes
        {
            /// <summary>
            /// A=Short-term transaction reported
            /// </summary>
            public const string ShortTermTransReported = "A";
            /// <summary>
            /// B=Short-term transaction NOT reported to the IRS
            /// </summary>
            public const string ShortTermTransNotReported = "B";
            /// <summary>
            /// D=Long-term transaction reported
            /// </summary>
            public const string LongTermTransReported = "D";
            /// <summary>
            /// E=Long-term transaction NOT reported to the IRS.
            /// </summary>
            public const string LongTermTransNotReported = "E";
            /// <summary>
            /// X=Transaction undetermined
            /// </summary>
            public const string TransactionUndetermined = "X";
        }
        /// <summary>
        /// Maps each code letter to a full description; the parameterless constructor builds it
        /// without the blank entry.
        /// </summary>
        public class Form8949CodesList : Dictionary<string, string>
        {
            public Form8949CodesList() : this(false)
            {
            }
            public Form8949CodesList(bool includeBlank)
            {
                // With includeBlank the empty key is added first as a no-code choice.
                // Dictionary.Add throws on a duplicate key, so every code letter must stay
                // distinct.
                if (includeBlank)
                    Add(string.Empty, string.Empty);
                Add(Form8949Codes.ShortTermTransReported, "SHORT-TERM TRANSACTION REPORTED");
                Add(Form8949Codes.ShortTermTransNotReported, "SHORT-TERM TRANSACTION NOT REPORTED");
                Add(Form8949Codes.LongTermTransReported, "LONG-TERM TRANSACTION REPORTED");
                Add(Form8949Codes.LongTermTransNotReported, "LONG-TERM TRANSACTION NOT REPORTED");
                Add(Form8949Codes.TransactionUndetermined, "TRANSACTION UNDETERMINED");
            }
        }

        /// <summary>
        /// Up to 40 characters per MaxLength; BeforeSave uppercases it when a saved change names
        /// Description.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 1a: Description of Property")]
        [MaxLength(40)]
        public string Description
        {
            get => _Description;
            set
            {
                if (string.Equals(_Description, value, StringComparison.Ordinal))
                    return;
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Nullable; Validate2 reports an error when it has no value.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 1b: Date acquired")]
        public DateTime? AcqDate
        {
            get => _AcqDate;
            set
            {
                if (_AcqDate == value)
                    return;
                _AcqDate = value;
                OnPropertyChanged("AcqDate");
            }
        }

        /// <summary>
        /// Nullable; Validate2 reports an error when it has no value.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 1c: Date sold or disposed")]
        public DateTime? SDate
        {
            get => _SDate;
            set
            {
                if (_SDate == value)
                    return;
                _SDate = value;
                OnPropertyChanged("SDate");
            }
        }

        /// <summary>
        /// proceeds
        /// </summary>
        [QuaveNix(ShortDescription = "Box 1d: Proceeds")]
        public decimal? Proceeds
        {
            // Sits at index 1 of GetPaymentAmounts and is one of the two amounts Get1096Values
            // passes to Decimal.Add.
            get => _Proceeds;
            set
            {
                // Lifted equality on decimal? is true when both are null or both hold equal
                // values, so a change from null to 0 still counts as a change.
                if (_Proceeds == value)
                    return;
                _Proceeds = value;
                OnPropertyChanged("Proceeds");
            }
        }

        /// <summary>
        /// for Box 1e
        /// </summary>
        [QuaveNix(ShortDescription = "Box 1e: Cost or other basis")]
        public decimal? CostBasis
        {
            // Sits at index 2 of GetPaymentAmounts.
            get => _CostBasis;
            set
            {
                if (_CostBasis == value)
                    return;
                _CostBasis = value;
                OnPropertyChanged("CostBasis");
            }
        }

        /// <summary>
        /// for box 1f: Accrued market discount
        /// </summary>
        [QuaveNix(ShortDescription = "Box 1f: Accrued market discount")]
        public decimal? MarketDiscount
        {
            // Backed by _MrktDiscount; sits at index 12 of GetPaymentAmounts.
            get => _MrktDiscount;
            set
            {
                if (_MrktDiscount == value)
                    return;
                _MrktDiscount = value;
                OnPropertyChanged("MarketDiscount");
            }
        }

        /// <summary>
        /// for box 1g: Wash sale loss disallowed
        /// </summary>
        [QuaveNix(ShortDescription = "Box 1g: Wash sale loss disallowed")]
        public decimal? LossDisallowed
        {
            // Backed by _LossAlwd; sits at index 4 of GetPaymentAmounts.
            get => _LossAlwd;
            set
            {
                if (_LossAlwd == value)
                    return;
                _LossAlwd = value;
                OnPropertyChanged("LossDisallowed");
            }
        }

        /// <summary>
        /// Mapped to the one-character ShortTerm column. Like _Form8949Code, it raises notices for
        /// both names so bindings on either refresh.
        /// </summary>
        [MaxLength(1)]
        [Column("ShortTerm")]
        private string _ShortTerm
        {
            get => _ShrtTrm;
            set
            {
                if (string.Equals(_ShrtTrm, value, StringComparison.Ordinal))
                    return;
                _ShrtTrm = value;
                OnPropertyChanged("ShortTerm");
                OnPropertyChanged("_ShortTerm");
            }
        }

        /// <summary>
        /// For Box 2 "Short-term gain or loss"
        /// </summary>
        [QuaveNix(ShortDescription = "Box 2: Short-term gain or loss")]
        [NotMapped()]
        public string ShortTerm
        {
            // Returns the stored text unchanged; only the setter normalizes.
            get => _ShortTerm;
            set
            {
                // This check compares the raw incoming value before conversion. A value that
                // differs only before ConvertValueToYesNo still reaches the private setter, which
                // returns early if the converted text equals what is stored.
                if (string.Equals(ShortTerm, value, StringComparison.Ordinal))
                    return;
                _ShortTerm = ConvertValueToYesNo(value);
                OnPropertyChanged("ShortTerm");
            }
        }

        /// <summary>
        /// Mapped to the one-character LongTerm column; it notifies under both names.
        /// </summary>
        [Column("LongTerm")]
        [MaxLength(1)]
        private string _LongTerm
        {
            get => _LongTrm;
            set
            {
                if (string.Equals(_LongTrm, value, StringComparison.Ordinal))
                    return;
                _LongTrm = value;
                OnPropertyChanged("LongTerm");
                OnPropertyChanged("_LongTerm");
            }
        }

        /// <summary>
        /// For Box 2 "Long-term gain or loss"
        /// </summary>
        [NotMapped()]
        [QuaveNix(ShortDescription = "Box 2: Long-term gain or loss")]
        public string LongTerm
        {
            // Validate2 rejects LongTerm and ShortTerm when both equal "Y".
            get => _LongTerm;
            set
            {
                if (string.Equals(LongTerm, value, StringComparison.Ordinal))
                    return;
                _LongTerm = ConvertValueToYesNo(value);
                OnPropertyChanged("LongTerm");
            }
        }

        /// <summary>
        /// Mapped to the one-character Ordinary column; it notifies under both names.
        /// </summary>
        [MaxLength(1)]
        [Column("Ordinary")]
        private string _Ordinary
        {
            get => _Ordnry;
            set
            {
                if (string.Equals(_Ordnry, value, StringComparison.Ordinal))
                    return;
                _Ordnry = value;
                OnPropertyChanged("Ordinary");
                OnPropertyChanged("_Ordinary");
            }
        }

        /// <summary>
        /// For Box 2 "Ordinary (Can only be used with Short-Term Gain or Loss or Long-Term Gain or Loss 
        /// </summary>
        [NotMapped()]
        [QuaveNix(ShortDescription = "Box 2: Ordinary")]
        public string Ordinary
        {
            // Validate2 accepts Ordinary "Y" only when ShortTerm or LongTerm is also "Y".
            get => _Ordinary;
            set
            {
                if (string.Equals(Ordinary, value, StringComparison.Ordinal))
                    return;
                _Ordinary = ConvertValueToYesNo(value);
                OnPropertyChanged("Ordinary");
            }
        }

        /// <summary>
        /// Mapped to the one-character Collectibles column; it notifies under both names.
        /// </summary>
        [MaxLength(1)]
        [Column("Collectibles")]
        private string _Collectibles
        {
            get => _Collectbls;
            set
            {
                if (string.Equals(_Collectbls, value, StringComparison.Ordinal))
                    return;
                _Collectbls = value;
                OnPropertyChanged("Collectibles");
                OnPropertyChanged("_Collectibles");
            }
        }

        /// <summary>
        /// For Box 3 "Proceeds from collectibles" (28% rate gain) 
        /// </summary>
        [QuaveNix(ShortDescription = "Box 3: Proceeds from collectibles")]
        [NotMapped()]
        public string Collectibles
        {
            get => _Collectibles;
            set
            {
                if (string.Equals(Collectibles, value, StringComparison.Ordinal))
                    return;
                _Collectibles = ConvertValueToYesNo(value);
                OnPropertyChanged("Collectibles");
            }
        }

        //Box 3 - QOF
        [MaxLength(1)]
        [Column("QOF")]
        private string _QOF
        {
            // The backing field is _QOF_, with a trailing underscore, and is separate from this
            // mapped property _QOF.
            get => _QOF_;
            set
            {
                if (string.Equals(_QOF_, value, StringComparison.Ordinal))
                    return;
                _QOF_ = value;
                OnPropertyChanged("QOF");
                OnPropertyChanged("_QOF");
            }
        }

        [NotMapped()]
        [QuaveNix(ShortDescription = "Box 3: Proceeds from QOF")]
        public string QOF
        {
            // Same yes/no pattern as the other flags: the getter returns stored text, and the
            // setter converts before storing.
            get => _QOF;
            set
            {
                if (string.Equals(QOF, value, StringComparison.Ordinal))
                    return;
                _QOF = ConvertValueToYesNo(value);
                OnPropertyChanged("QOF");
            }
        }

        /// <summary>
        /// Sits at index 3 of GetPaymentAmounts and becomes the first item of Get1096Values.
        /// Validate2 checks it with ValueIsNegative.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 4: Federal Income tax withheld")]
        public decimal? FedTax
        {
            get => _FedTax;
            set
            {
                if (_FedTax == value)
                    return;
                _FedTax = value;
                OnPropertyChanged("FedTax");
            }
        }

        /// <summary>
        /// Backed by _NoncvrdSc and mapped to the NonCovered column.
        /// </summary>
        [Column("NonCovered")]
        [MaxLength(1)]
        private string _NonCovered
        {
            get => _NoncvrdSc;
            set
            {
                if (string.Equals(_NoncvrdSc, value, StringComparison.Ordinal))
                    return;
                _NoncvrdSc = value;
                OnPropertyChanged("NonCovered");
                OnPropertyChanged("_NonCovered");
            }
        }

        /// <summary>
        /// For Box 5 "Noncovered security" 
        /// </summary>
        [NotMapped()]
        [QuaveNix(ShortDescription = "Box 5: Noncovered security")]
        public string NonCovered
        {
            get => _NonCovered;
            set
            {
                if (string.Equals(NonCovered, value, StringComparison.Ordinal))
                    return;
                _NonCovered = ConvertValueToYesNo(value);
                OnPropertyChanged("NonCovered");

            }
        }

        /// <summary>
        /// Stored as given, with no yes/no conversion. Validate2 allows null or empty; otherwise
        /// the value must be a key of GrossProceedsIndicatorsList.Default, which is "1" or "2".
        /// </summary>
        [QuaveNix(ShortDescription = "Box 6: Gross proceeds/Net Proceeds")]
        [MaxLength(1)]
        public string GpInd
        {
            get => _GpInd;
            set
            {
                if (string.Equals(_GpInd, value, StringComparison.Ordinal))
                    return;
                _GpInd = value;
                OnPropertyChanged("GpInd");
            }
        }

        /// <summary>
        /// Backed by _Loss and mapped to the NoLoss column.
        /// </summary>
        [Column("NoLoss")]
        [MaxLength(1)]
        private string _NoLoss
        {
            get => _Loss;
            set
            {
                if (string.Equals(_Loss, value, StringComparison.Ordinal))
                    return;
                _Loss = value;
                OnPropertyChanged("NoLoss");
                OnPropertyChanged("_NoLoss");
            }
        }

        [NotMapped()]
        [QuaveNix(ShortDescription = "Box 7: Loss is not allowed based on amount in 1d")]
        public string NoLoss
        {
            get => _NoLoss;
            set
            {
                if (string.Equals(NoLoss, value, StringComparison.Ordinal))
                    return;
                _NoLoss = ConvertValueToYesNo(value);
                OnPropertyChanged("NoLoss");
            }
        }

        [QuaveNix(ShortDescription = "Box 8: Profit/loss realized on closed contracts")]
        public decimal? Prof
        {
            // Sits at index 8 of GetPaymentAmounts.
            get => _Prof;
            set
            {
                if (_Prof == value)
                    return;
                _Prof = value;
                OnPropertyChanged("Prof");
            }
        }

        [QuaveNix(ShortDescription = "Box 9: Unrealized profit or (loss) on open contracts Prior Year")]
        public decimal? LastUnProf
        {
            // Sits at index 9 of GetPaymentAmounts.
            get => _LastUnProf;
            set
            {
                if (_LastUnProf == value)
                    return;
                _LastUnProf = value;
                OnPropertyChanged("LastUnProf");
            }
        }

        [QuaveNix(ShortDescription = "Box 10: Unrealized profit or (loss) on open contracts Current Year")]
        public decimal? ThisUnProf
        {
            // Sits at index 10 of GetPaymentAmounts.
            get => _ThisUnProf;
            set
            {
                if (_ThisUnProf == value)
                    return;
                _ThisUnProf = value;
                OnPropertyChanged("ThisUnProf");
            }
        }

        [QuaveNix(ShortDescription = "Box 11: Aggregate profit or (loss) on contracts")]
        public decimal? AggProf
        {
            // Sits at index 11 of GetPaymentAmounts.
            get => _AggProf;
            set
            {
                if (_AggProf == value)
                    return;
                _AggProf = value;
                OnPropertyChanged("AggProf");
            }
        }

        [MaxLength(1)]
        [Column("BasisToIRS")]
        private string _BasisToIRS
        {
            // Backed by _BasisRptdToIRS and mapped to the BasisToIRS column.
            get => _BasisRptdToIRS;
            set
            {
                if (string.Equals(_BasisRptdToIRS, value, StringComparison.Ordinal))
                    return;
                _BasisRptdToIRS = value;
                OnPropertyChanged("BasisToIRS");
                OnPropertyChanged("_BasisToIRS");
            }
        }

        [NotMapped()]
        [QuaveNix(ShortDescription = "Box 12: Basis reported to IRS")]
        public string BasisToIRS
        {
            get => _BasisToIRS;
            set
            {
                if (string.Equals(BasisToIRS, value, StringComparison.Ordinal))
                    return;

                _BasisToIRS = ConvertValueToYesNo(value);
                OnPropertyChanged("BasisToIRS");
            }
        }

        [QuaveNix(ShortDescription = "Box 13: Bartering")]
        public decimal? Barter
        {
            // Sits at index 6 of GetPaymentAmounts and is the second amount Get1096Values passes
            // to Decimal.Add. Validate2 checks it with ValueIsNegative.
            get => _Barter;
            set
            {
                if (_Barter == value)
                    return;
                _Barter = value;
                OnPropertyChanged("Barter");
            }
        }


        [QuaveNix(ShortDescription = "Box 14: State 1")]
        [MaxLength(2)]
        public string St1
        {
            // Two-character state; Validate2 compares St1 with St2 ignoring case.
            get => _St1;
            set
            {
                if (string.Equals(_St1, value, StringComparison.Ordinal))
                    return;
                _St1 = value;
                OnPropertyChanged("St1");
            }
        }

        [QuaveNix(ShortDescription = "Box 16: State tax 1")]
        public decimal? StTax1
        {
            // Not part of GetPaymentAmounts; CreateSecondCorrection zeroes it when it has a value.
            get => _StTax1;
            set
            {
                if (_StTax1 == value)
                    return;
                _StTax1 = value;
                OnPropertyChanged("StTax1");
            }
        }

        //Box 14 state 2
        [QuaveNix(ShortDescription = "Box 14: State 2")]
        [MaxLength(2)]
        public string St2
        {
            // Second state slot; Validate2 can reject it together with StTax2 under combined
            // filing.
            get => _St2;
            set
            {
                if (string.Equals(_St2, value, StringComparison.Ordinal))
                    return;
                _St2 = value;
                OnPropertyChanged("St2");
            }
        }

        //Box 16 state tax 2
        [QuaveNix(ShortDescription = "Box 16: State tax 2")]
        public decimal? StTax2
        {
            // Not part of GetPaymentAmounts; CreateSecondCorrection zeroes it when it has a value.
            get => _StTax2;
            set
            {
                if (_StTax2 == value)
                    return;
                _StTax2 = value;
                OnPropertyChanged("StTax2");
            }
        }

        #region members

        /// <summary>
        /// Several fields are named differently from their properties, such as _LossAlwd for
        /// LossDisallowed and _Loss for NoLoss, so match them through the getters, not by name.
        /// </summary>
        private string _Cusip;
        private string _Form8949code;
        private string _Description;
        private DateTime? _AcqDate;
        private DateTime? _SDate;
        private decimal? _Proceeds;
        private decimal? _CostBasis;
        private decimal? _MrktDiscount;
        private decimal? _LossAlwd;
        private string _ShrtTrm;
        private string _LongTrm;
        private string _Ordnry;
        private string _Collectbls;
        private string _QOF_;
        private decimal? _FedTax;
        private string _NoncvrdSc;
        private string _GpInd;
        private string _Loss;
        private decimal? _Prof;
        private decimal? _LastUnProf;
        private decimal? _ThisUnProf;
        private decimal? _AggProf;
        private string _BasisRptdToIRS;
        private decimal? _Barter;
        private string _St1;
        private decimal? _StTax1;
        private string _St2;
        private decimal? _StTax2;

        #endregion

        #region Class Methods

        /// <summary>
        /// Returns 16 captions whose positions match GetPaymentAmounts entry for entry; index 0 and
        /// the slots with no amount are null. Each caption is the ShortDescription from the
        /// property's QuaveNix attribute, read through the lazily built Fields table.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            // Each Fields lookup requires a property of that name carrying the QuaveNix attribute.
            // Renaming a property means updating its key here.
            return new string[] {
                null,
                Fields["Proceeds"].ShortDescription, //postion 1
                Fields["CostBasis"].ShortDescription,
                Fields["FedTax"].ShortDescription,
                Fields["LossDisallowed"].ShortDescription,
                null,
                Fields["Barter"].ShortDescription,
                null,
                Fields["Prof"].ShortDescription,
                Fields["LastUnProf"].ShortDescription,
                Fields["ThisUnProf"].ShortDescription,
                Fields["AggProf"].ShortDescription,
                Fields["MarketDiscount"].ShortDescription,
                null,
                null,
                null
            };

        }
        // get Each Payment Amounts as an array of nullable decimals 
        public decimal?[] GetPaymentAmounts()
        {
            // Index 0 is null, so amounts begin at position 1: 1 Proceeds, 2 CostBasis, 3 FedTax,
            // 4 LossDisallowed, 6 Barter, 8 to 11 Prof through AggProf, 12 MarketDiscount. The
            // layout must stay aligned with GetPaymentAmountNames and with the fixed indexes 1, 3
            // and 6 read by Get1096Values.
            return new decimal?[] {
                null,
                Proceeds,
                CostBasis,
                FedTax,
                LossDisallowed,
                null,
                Barter,
                null,
                Prof,
                LastUnProf,
                ThisUnProf,
                AggProf,
                MarketDiscount,
                null,
                null,
                null
            };
        }

        /// <summary>
        /// Reads amounts by position from GetPaymentAmounts: the first item is FedTax (index 3),
        /// and the second is Decimal.Add over Proceeds (index 1) and Barter (index 6). The third
        /// item is always false, because tmpStatesExist is never changed.
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            decimal?[] tmpPaymentAmounts = GetPaymentAmounts();
            bool tmpStatesExist = false;
            return new Tuple<decimal?, decimal?, bool>(tmpPaymentAmounts[3], Decimal.Add(new decimal?[] { tmpPaymentAmounts[1], tmpPaymentAmounts[6] }), tmpStatesExist);
        }

        public Payee1099B CreateSecondCorrection()
        {

            // Utilities.CopyPayeeForSecondCorrection creates the new payee; the lines that follow
            // then copy every 1099-B box onto it.
            Payee1099B r = Utilities.CopyPayeeForSecondCorrection<Payee1099B>(this);

            //tab 3 
            r.Cusip = Cusip;
            // Copies through the public setter, which rebuilds the stored label from the letter;
            // for example, "A" is stored again as "A - SHORT-TERM TRANS".
            r.Form8949Code = Form8949Code;
            r.Description = Description;
            r.AcqDate = AcqDate;
            r.SDate = SDate;
            r.Proceeds = Proceeds;
            r.CostBasis = CostBasis;
            r.MarketDiscount = MarketDiscount;
            r.LossDisallowed = LossDisallowed;
            // The flags also go through public setters, so each copied value passes through
            // ConvertValueToYesNo on the new record.
            r.ShortTerm = ShortTerm;
            r.LongTerm = LongTerm;
            r.Ordinary = Ordinary;
            r.BasisToIRS = BasisToIRS;
            r.FedTax = FedTax;
            r.NonCovered = NonCovered;
            r.GpInd = GpInd;
            r.NoLoss = NoLoss;

            //tab 4 - not common columns - for form 6781
            r.Prof = Prof;
            r.LastUnProf = LastUnProf;
            r.ThisUnProf = ThisUnProf;
            r.AggProf = AggProf;
            //tab 5 - once again, not columns for other forms
            r.Collectibles = Collectibles;
            r.QOF = QOF;
            r.Barter = Barter;
            r.St1 = St1;
            r.StTax1 = StTax1;
            r.St2 = St2;
            r.StTax2 = StTax2;

            //zero out all the numbers
            if (Proceeds.HasValue)
                Proceeds = 0.0M;
            if (CostBasis.HasValue)
                CostBasis = 0.0M;
            if (MarketDiscount.HasValue)
                MarketDiscount = 0.0M;
            if (LossDisallowed.HasValue)
                LossDisallowed = 0.0M;
            if (FedTax.HasValue)
                FedTax = 0.0M;
            if (Prof.HasValue)
                Prof = 0.0M;
            if (LastUnProf.HasValue)
                LastUnProf = 0.0M;
            if (ThisUnProf.HasValue)
                ThisUnProf = 0.0M;
            if (AggProf.HasValue)
                AggProf = 0.0M;
            if (Barter.HasValue)
                Barter = 0.0M;
            if (StTax1.HasValue)
                StTax1 = 0.0M;
            if (StTax2.HasValue)
                StTax2 = 0.0M;
            // The caller receives the copy, but this record has also been changed in place by the
            // zeroing above.
            return r;

        }

        #endregion

        static Payee1099B()
        {
        }

        /// <summary>
        /// base() runs first. SetDefaultValues then assigns "N" through the public setter of each
        /// of the eight yes/no flags, so a new record does not start with them null.
        /// </summary>
        public Payee1099B() : base()
        {
            SetDefaultValues();
        }

        public class GrossProceedsIndicatorsList : Dictionary<string, string>
        {
            /// <summary>
            /// Shared instance built without the blank entry. Validate2 tests GpInd against its
            /// keys, so any entry added to this dictionary at runtime would become an accepted
            /// GpInd.
            /// </summary>
            public static GrossProceedsIndicatorsList Default { get; } = new GrossProceedsIndicatorsList();
            public GrossProceedsIndicatorsList() : this(false)
            {

            }
            public GrossProceedsIndicatorsList(bool includeBlank)
            {
                if (includeBlank)
                    Add(string.Empty, string.Empty);
                // Dictionary.Add throws on a duplicate key, so the two indicator constants must
                // stay distinct.
                Add(GrossProceedsIndicators.GrossProceeds, "GROSS PROCEEDS");
                Add(GrossProceedsIndicators.GrossProceedsLessCommissions, "NET PROCEEDS");
            }
        }

        public static class GrossProceedsIndicators
        {
            /// <summary>
            /// 1=Gross Proceeds
            /// </summary>
            public const string GrossProceeds = "1";
            /// <summary>
            /// 2=Gross Proceeds less commissions
            /// </summary>
            public const string GrossProceedsLessCommissions = "2";
        }

        public static class Covereds
        {
            /// <summary>
            /// 1=Noncovered security/basis NOT reported to the IRS
            /// </summary>
            public const string NoncoveredSecurityBasisNotReportedToTheIRS = "1";
            /// <summary>
            /// 2=Noncovered security/basis reported to the IRS
            /// </summary>
            public const string NoncoveredSecurityBasisReportedToTheIRS = "2";

        }

        /// <summary>
        /// Calls the base first, then uppercases Cusip and Description for each change record
        /// naming them; the null-conditional keeps a null value null. ToUpper uses the current
        /// culture. The public setters raise a notice only when the text actually changes.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);
            foreach (ChangeItem change in Changes)
                switch (change.PropertyName)
                {
                    case "Cusip": Cusip = Cusip?.ToUpper(); break;
                    case "Description": Description = Description?.ToUpper(); break;
                }
        }

        public override void SetDefaultValues()
        {
            // The base defaults are applied before the eight flags are set here.
            base.SetDefaultValues();
            ShortTerm = "N";
            LongTerm = "N";
            Ordinary = "N";
            BasisToIRS = "N";
            NonCovered = "N";
            NoLoss = "N";
            Collectibles = "N";
            QOF = "N";
        }

        /// <summary>
        /// Yields every failing check instead of stopping at the first, and tags each result with
        /// the member names it concerns.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (!SDate.HasValue)
                yield return new ValidationResult("Date of sale must be a valid date", new[] { "SDate" });
            if (!AcqDate.HasValue)
                yield return new ValidationResult("Date of acquisition must be a valid date", new[] { nameof(AcqDate) });
            // An empty or null GpInd passes, because Default holds no blank key.
            if (!string.IsNullOrEmpty(GpInd) && !GrossProceedsIndicatorsList.Default.ContainsKey(GpInd))
                yield return new ValidationResult("Proceeds must be a valid value", new[] { nameof(GpInd) });
            if (ValueIsNegative(Barter))
                yield return new ValidationResult("Bartering must be a positive amount", new[] { nameof(Barter) });
            if (ValueIsNegative(FedTax))
                yield return new ValidationResult("Federal income tax withheld must be a positive amount", new[] { nameof(FedTax) });
            // Because of the else, the Ordinary check runs only when ShortTerm and LongTerm are
            // not both "Y", so a record with all three set to "Y" gets just the first message.
            // Example: ShortTerm "N", LongTerm "N", Ordinary "Y" fails the second check.
            if (ShortTerm == "Y" && LongTerm == "Y")
                yield return new ValidationResult("Select either Short Term or Long Term", new[] { nameof(ShortTerm), nameof(LongTerm) });
            else if (Ordinary == "Y" && !(ShortTerm == "Y") && !(LongTerm == "Y"))
                yield return new ValidationResult("Select Ordinary only with either Short Term or Long Term", new[] { nameof(Ordinary) });
            // Applies only when the payer uses combined federal/state filing; a null Payer makes
            // the comparison false and skips it. Two different states, compared ignoring case,
            // that both appear among the values of Utilities.GetIRSStateCodes are rejected. Equal
            // states, or a state outside that set, pass.
            if (Payer?.FedStateFiling == "Y" && !string.Equals(St1, St2, StringComparison.CurrentCultureIgnoreCase)
                && Utilities.GetIRSStateCodes().ContainsValue(St1) && Utilities.GetIRSStateCodes().ContainsValue(St2))
                yield return new ValidationResult($"{St1} and {St2} can't be on the same form when using Combined Federal/State Filing", new[] { nameof(St2), nameof(StTax2) });
        }
        /// <summary>
        /// Built by Item.GetFields on first read and then cached in the static fields, so all
        /// instances share one table looked up by property name. GetPaymentAmountNames depends on
        /// it.
        /// </summary>
        [NotMapped()]
        public static Fields Fields { get { if (fields == null) fields = Item.GetFields(typeof(Payee1099B)); return fields; } }
        /// <summary>
        /// Backing cache for Fields; it stays null until the first read.
        /// </summary>
        protected static Fields fields;
    }
}

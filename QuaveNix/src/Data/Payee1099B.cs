/*
 * Holds one persisted 1099-B payee record, mapped by Entity Framework attributes to its own table,
 * with each form box kept as a change-notifying property. Several yes/no and code boxes live in
 * private column-mapped properties and are exposed through unmapped public wrappers that normalize
 * input before storing. Nested dictionaries and constant classes supply the allowed Form 8949 and
 * gross-proceeds codes. The rest of the class exports the amounts in three shapes (fixed-position
 * arrays, a 1096 tuple and a labeled Amount stream), builds a plain copy and a zeroed correction
 * copy, normalizes text before save, and checks cross-field rules in Validate2.
 */
using AsyncAwaitBestPractices;
using QuaveNix.Printing;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;

namespace QuaveNix.Data
{
    /// <summary>
    /// Id, ParentId, Corrected, EfileStatus, EfileDescription and Payer are used below but are not
    /// declared in this class; they are inherited.
    /// </summary>
    [Serializable]
    [Table(TableName)]
    public class Payee1099B : Payee, IFIRESystemPayee<Payee1099B>
    {
        /// <summary>
        /// The Table attribute above reads this constant, so changing it changes the mapped table
        /// name.
        /// </summary>
        public const string TableName = "1099Bs";
        public const string FileType = "1099B";

        /// <summary>
        /// New instances start with the eight yes/no boxes set to No; an object initializer runs
        /// after this and can override them.
        /// </summary>
        public Payee1099B()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Shared by all instances; it is filled on the first read of Fields and reused afterwards.
        /// </summary>
        protected static Fields? fields = null;

        /// <summary>
        /// Callers below index this by property-name strings such as "Proceeds", so those strings
        /// must match the property names.
        /// </summary>
        [NotMapped]
        public static Fields Fields => fields ?? (fields = Item.GetFields(typeof(Payee1099B)));

        /// <summary>
        /// Maps each Form 8949 code to a display label; with includeBlank an empty key and empty
        /// label are added first, giving a no-selection entry, while the parameterless constructor
        /// omits it.
        /// </summary>
        public class Form8949CodesList : Dictionary<string, string>
        {
            public Form8949CodesList() : this(false) { }
            public Form8949CodesList(bool includeBlank) : base()
            {
                if (includeBlank) Add(string.Empty, string.Empty);
                Add(Payee1099B.Form8949Codes.ShortTermTransReported, "SHORT-TERM TRANSACTION REPORTED");
                Add(Payee1099B.Form8949Codes.ShortTermTransNotReported, "SHORT-TERM TRANSACTION NOT REPORTED");
                Add(Payee1099B.Form8949Codes.LongTermTransReported, "LONG-TERM TRANSACTION REPORTED");
                Add(Payee1099B.Form8949Codes.LongTermTransNotReported, "LONG-TERM TRANSACTION NOT REPORTED");
                Add(Payee1099B.Form8949Codes.TransactionUndetermined, "TRANSACTION UNDETERMINED");
            }
        }
        public class GrossProceedsIndicatorsList : Dictionary<string, string>
        {

            public GrossProceedsIndicatorsList() : this(false) { }
            public GrossProceedsIndicatorsList(bool includeBlank) : base()
            {
                if (includeBlank) Add(string.Empty, string.Empty);
                Add(Payee1099B.GrossProceedsIndicators.GrossProceeds, "GROSS PROCEEDS");
                Add(Payee1099B.GrossProceedsIndicators.GrossProceedsLessCommissions, "NET PROCEEDS");
            }
            /// <summary>
            /// Built without the blank entry, so Validate2's ContainsKey check accepts only "1" and
            /// "2"; an empty GpInd is allowed there by a separate IsNullOrEmpty test.
            /// </summary>
            public static GrossProceedsIndicatorsList Default { get; } = new GrossProceedsIndicatorsList();
        }

        /// <summary>
        /// The Form8949Code getter returns the first of these that the stored text starts with, so
        /// they must stay distinct, and none may be a prefix of another.
        /// </summary>
        public static class Form8949Codes
        {
            public const string ShortTermTransReported = "A";
            public const string ShortTermTransNotReported = "B";
            public const string LongTermTransReported = "D";
            public const string LongTermTransNotReported = "E";
            public const string TransactionUndetermined = "X";
        }
        public static class Covereds
        {
            public const string NoncoveredSecurityBasisNotReportedToTheIRS = "1";
            public const string NoncoveredSecurityBasisReportedToTheIRS = "2";
        }
        public static class GrossProceedsIndicators
        {
            public const string GrossProceeds = "1";
            public const string GrossProceedsLessCommissions = "2";
        }

        private string? cusip;
        /// <summary>
        /// Stored as entered; BeforeSave uppercases it when Cusip is among the saved changes. The
        /// 13-character limit comes only from the annotation, not from this setter.
        /// </summary>
        [MaxLength(13), QuaveNixAttribute(ShortDescription = "CUSIP Number")]
        public string? Cusip
        {
            get => cusip;
            set
            {
                // Equal values return early, so no change notification fires; every setter in this
                // class uses the same guard.
                if (string.Equals(cusip, value)) return;
                cusip = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the long label form, such as "A - SHORT-TERM TRANS"; this private property is the
        /// mapped Form8949Code column, while the public property of that name is unmapped.
        /// </summary>
        private string? form8949Code;
        [MaxLength(20), Column("Form8949Code")]
        private string? _Form8949Code
        {
            get => form8949Code;
            set
            {
                if (string.Equals(_Form8949Code, value)) return;
                form8949Code = value;
                // Raises both names so anything bound to the public short code re-reads it when
                // the stored label changes.
                OnPropertyChanged(nameof(Form8949Code));
                OnPropertyChanged(nameof(_Form8949Code));
            }
        }
        [NotMapped, QuaveNixAttribute(ShortDescription = "Repayment Code")]
        public string? Form8949Code
        {
            // Reduces the stored label to its code by prefix, checking A, B, D, E, then X: "A -
            // SHORT-TERM TRANS" yields "A". Null or empty text comes back unchanged, and text that
            // starts with none of the codes is returned whole.
            get { if (string.IsNullOrEmpty(_Form8949Code)) return _Form8949Code; if (_Form8949Code.StartsWith(Payee1099B.Form8949Codes.ShortTermTransReported)) return Payee1099B.Form8949Codes.ShortTermTransReported; if (_Form8949Code.StartsWith(Payee1099B.Form8949Codes.ShortTermTransNotReported)) return Payee1099B.Form8949Codes.ShortTermTransNotReported; if (_Form8949Code.StartsWith(Payee1099B.Form8949Codes.LongTermTransReported)) return Payee1099B.Form8949Codes.LongTermTransReported; if (_Form8949Code.StartsWith(Payee1099B.Form8949Codes.LongTermTransNotReported)) return Payee1099B.Form8949Codes.LongTermTransNotReported; if (_Form8949Code.StartsWith(Payee1099B.Form8949Codes.TransactionUndetermined)) return Payee1099B.Form8949Codes.TransactionUndetermined; return _Form8949Code; }
            set
            {
                // Compares the incoming value with the short code, so assigning "A" while the A
                // label is stored does nothing.
                if (string.Equals(Form8949Code, value)) return;
                // Any value that begins with a known code letter is replaced by that code's full
                // label, so "A" and "ABC" both store the A label. Other values, including empty,
                // are stored as given, and null stays null.
                if (value?.StartsWith(Payee1099B.Form8949Codes.ShortTermTransReported) == true) _Form8949Code = "A - SHORT-TERM TRANS REPORTED"; else if (value?.StartsWith(Payee1099B.Form8949Codes.ShortTermTransNotReported) == true) _Form8949Code = "B - SHORT-TERM TRANS NOT REPORTED"; else if (value?.StartsWith(Payee1099B.Form8949Codes.LongTermTransReported) == true) _Form8949Code = "D -  LONG-TERM TRANS REPORTED"; else if (value?.StartsWith(Payee1099B.Form8949Codes.LongTermTransNotReported) == true) _Form8949Code = "E - LONG-TERM TRANS NOT REPORTED"; else if (value?.StartsWith(Payee1099B.Form8949Codes.TransactionUndetermined) == true) _Form8949Code = "X - TRANSACTION UNDETERMINED"; else _Form8949Code = value;
                // Cuts the label to the 20-character column limit. Example: "B - SHORT-TERM TRANS
                // NOT REPORTED" (33 characters) becomes "B - SHORT-TERM TRANS", which the getter
                // still reads back as "B".
                if (_Form8949Code?.Length > 20) _Form8949Code = _Form8949Code.Substring(0, 20);
                OnPropertyChanged();
            }
        }

        private string? description;
        /// <summary>
        /// BeforeSave turns line breaks into spaces and uppercases this. The 40-character limit is
        /// not enforced by the setter.
        /// </summary>
        [MaxLength(40), QuaveNixAttribute(ShortDescription = "Box 1a: Description of Property")]
        public string? Description
        {
            get => description;
            set
            {
                if (string.Equals(description, value)) return;
                description = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Validate2 requires this date and SDate; a null value fails validation rather than
        /// throwing here.
        /// </summary>
        private DateTime? acqDate;
        [QuaveNixAttribute(ShortDescription = "Box 1b: Date acquired")]
        public DateTime? AcqDate
        {
            get => acqDate;
            set
            {
                // Equals on the two nullable values treats null-to-null as no change.
                if (Equals(acqDate, value)) return;
                acqDate = value;
                OnPropertyChanged();
            }
        }

        private DateTime? sDate;
        [QuaveNixAttribute(ShortDescription = "Box 1c: Date sold or disposed")]
        public DateTime? SDate
        {
            get => sDate;
            set
            {
                if (Equals(sDate, value)) return;
                sDate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null means the amount is not reported; CreateSecondCorrection uses null to decide which
        /// amounts stay unassigned and which are zeroed.
        /// </summary>
        private decimal? proceeds;
        [QuaveNixAttribute(ShortDescription = "Box 1d: Proceeds")]
        public decimal? Proceeds
        {
            get => proceeds;
            set
            {
                if (Equals(proceeds, value)) return;
                proceeds = value;
                OnPropertyChanged();
            }
        }

        private decimal? costBasis;
        [QuaveNixAttribute(ShortDescription = "Box 1e: Cost or other basis")]
        public decimal? CostBasis
        {
            get => costBasis;
            set
            {
                if (Equals(costBasis, value)) return;
                costBasis = value;
                OnPropertyChanged();
            }
        }

        private decimal? marketDiscount;
        [QuaveNixAttribute(ShortDescription = "Box 1f: Accrued market discount")]
        public decimal? MarketDiscount
        {
            get => marketDiscount;
            set
            {
                if (Equals(marketDiscount, value)) return;
                marketDiscount = value;
                OnPropertyChanged();
            }
        }

        private decimal? lossDisallowed;
        [QuaveNixAttribute(ShortDescription = "Box 1g: Wash sale loss disallowed")]
        public decimal? LossDisallowed
        {
            get => lossDisallowed;
            set
            {
                if (Equals(lossDisallowed, value)) return;
                lossDisallowed = value;
                OnPropertyChanged();
            }
        }

        private string? shortTerm;
        /// <summary>
        /// Only this private one-character column is persisted; the public ShortTerm wrapper is
        /// unmapped, and the same split is used for the other flags below.
        /// </summary>
        [MaxLength(1), Column("ShortTerm")]
        private string? _ShortTerm
        {
            get => shortTerm;
            set
            {
                if (string.Equals(shortTerm, value)) return;
                shortTerm = value;
                OnPropertyChanged(nameof(ShortTerm));
                OnPropertyChanged(nameof(_ShortTerm));
            }
        }
        [NotMapped, QuaveNixAttribute(ShortDescription = "Box 2: Short-term gain or loss")]
        public string? ShortTerm
        {
            get => _ShortTerm;
            set
            {
                // Compares the raw incoming value before conversion, so a value that converts to
                // the flag already stored still gets past this check and raises notifications.
                if (string.Equals(ShortTerm, value)) return;
                // ConvertValueToYesNo normalizes the input before it reaches the one-character
                // column.
                _ShortTerm = ConvertValueToYesNo(value);
                // Validate2 checks ShortTerm, LongTerm and Ordinary together, so each of their
                // setters also raises change events for the other two.
                OnPropertyChanged(nameof(LongTerm));
                OnPropertyChanged(nameof(Ordinary));
                OnPropertyChanged();
            }
        }

        private string? longTerm;
        [MaxLength(1), Column("LongTerm")]
        private string? _LongTerm
        {
            get => longTerm;
            set
            {
                if (string.Equals(longTerm, value)) return;
                longTerm = value;
                OnPropertyChanged(nameof(LongTerm));
                OnPropertyChanged(nameof(_LongTerm));
            }
        }
        [NotMapped, QuaveNixAttribute(ShortDescription = "Box 2: Long-term gain or loss")]
        public string? LongTerm
        {
            get => _LongTerm;
            set
            {
                if (string.Equals(LongTerm, value)) return;
                _LongTerm = ConvertValueToYesNo(value);
                OnPropertyChanged(nameof(ShortTerm));
                OnPropertyChanged(nameof(Ordinary));
                OnPropertyChanged();
            }
        }

        private string? ordinary;
        [MaxLength(1), Column("Ordinary")]
        private string? _Ordinary
        {
            get => ordinary;
            set
            {
                if (string.Equals(ordinary, value)) return;
                ordinary = value;
                OnPropertyChanged(nameof(Ordinary));
                OnPropertyChanged(nameof(_Ordinary));
            }

        }
        /// <summary>
        /// Validate2 accepts Ordinary as Yes only when ShortTerm or LongTerm is also Yes.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 2: Ordinary"), NotMapped]
        public string? Ordinary
        {
            get => _Ordinary;
            set
            {
                if (string.Equals(Ordinary, value)) return;
                _Ordinary = ConvertValueToYesNo(value);
                OnPropertyChanged(nameof(ShortTerm));
                OnPropertyChanged(nameof(LongTerm));
                OnPropertyChanged();
            }
        }

        private string? collectibles;
        [MaxLength(1), Column("Collectibles")]
        private string? _Collectibles
        {
            get => collectibles;
            set
            {
                if (string.Equals(collectibles, value)) return;
                collectibles = value;
                OnPropertyChanged(nameof(Collectibles));
                OnPropertyChanged(nameof(_Collectibles));
            }
        }
        /// <summary>
        /// Unlike the Box 2 flags, Collectibles and QOF raise change events only for themselves.
        /// </summary>
        [NotMapped, QuaveNixAttribute(ShortDescription = "Box 3: Proceeds from collectibles")]
        public string? Collectibles
        {
            get => _Collectibles;
            set
            {
                if (string.Equals(Collectibles, value)) return;
                _Collectibles = ConvertValueToYesNo(value);
                OnPropertyChanged();
            }
        }

        private string? qof;
        [MaxLength(1), Column("QOF")]
        private string? _QOF
        {
            get => qof;
            set
            {
                if (string.Equals(qof, value)) return;
                qof = value;
                OnPropertyChanged(nameof(QOF));
                OnPropertyChanged(nameof(_QOF));
            }
        }
        [NotMapped, QuaveNixAttribute(ShortDescription = "Box 3: Proceeds from QOF")]
        public string? QOF
        {
            get => _QOF;
            set
            {
                if (string.Equals(QOF, value)) return;
                _QOF = ConvertValueToYesNo(value);
                OnPropertyChanged();
            }
        }

        private decimal? fedTax;
        /// <summary>
        /// Validate2 rejects a negative value; this is also the first value in the Get1096Values
        /// tuple.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 4: Federal Income tax withheld")]
        public decimal? FedTax
        {
            get => fedTax;
            set
            {
                if (Equals(fedTax, value)) return;
                fedTax = value;
                OnPropertyChanged();
            }
        }

        private string? nonCovered;
        [MaxLength(1), Column("NonCovered")]
        private string? _NonCovered
        {
            get => nonCovered;
            set
            {
                if (string.Equals(nonCovered, value)) return;
                nonCovered = value;
                OnPropertyChanged(nameof(NonCovered));
                OnPropertyChanged(nameof(_NonCovered));
            }
        }
        [QuaveNixAttribute(ShortDescription = "Box 5: Noncovered security"), NotMapped]
        public string? NonCovered
        {
            get => _NonCovered;
            set
            {
                if (string.Equals(NonCovered, value)) return;
                _NonCovered = ConvertValueToYesNo(value);
                OnPropertyChanged();
            }
        }

        private string? gpInd;
        /// <summary>
        /// Stored without conversion; Validate2 accepts null, empty, or a key of
        /// GrossProceedsIndicatorsList.Default.
        /// </summary>
        [MaxLength(1), QuaveNixAttribute(ShortDescription = "Box 6: Gross proceeds/Net Proceeds")]
        public string? GpInd
        {
            get => gpInd;
            set
            {
                if (string.Equals(gpInd, value)) return;
                gpInd = value;
                OnPropertyChanged();
            }
        }

        private string? noLoss;
        [MaxLength(1), Column("NoLoss")]
        private string? _NoLoss
        {
            get => noLoss;
            set
            {
                if (string.Equals(noLoss, value)) return;
                noLoss = value;
                OnPropertyChanged(nameof(NoLoss));
                OnPropertyChanged(nameof(_NoLoss));
            }
        }
        [QuaveNixAttribute(ShortDescription = "Box 7: Loss is not allowed based on amount in 1d"), NotMapped]
        public string? NoLoss
        {
            get => _NoLoss;
            set
            {
                if (string.Equals(NoLoss, value)) return;
                _NoLoss = ConvertValueToYesNo(value);
                OnPropertyChanged();
            }
        }

        private decimal? prof;
        [QuaveNixAttribute(ShortDescription = "Box 8: Profit/loss realized on closed contracts")]
        public decimal? Prof
        {
            get => prof;
            set
            {
                if (Equals(prof, value)) return;
                prof = value;
                OnPropertyChanged();
            }
        }

        private decimal? lastUnProf;
        [QuaveNixAttribute(ShortDescription = "Box 9: Unrealized profit or (loss) on open contracts Prior Year")]
        public decimal? LastUnProf
        {
            get => lastUnProf;
            set
            {
                if (Equals(lastUnProf, value)) return;
                lastUnProf = value;
                OnPropertyChanged();
            }
        }

        private decimal? thisUnProf;
        [QuaveNixAttribute(ShortDescription = "Box 10: Unrealized profit or (loss) on open contracts Current Year")]
        public decimal? ThisUnProf
        {
            get => thisUnProf;
            set
            {
                if (Equals(thisUnProf, value)) return;
                thisUnProf = value;
                OnPropertyChanged();
            }
        }

        private decimal? aggProf;
        [QuaveNixAttribute(ShortDescription = "Box 11: Aggregate profit or (loss) on contracts")]
        public decimal? AggProf
        {
            get => aggProf;
            set
            {
                if (Equals(aggProf, value)) return;
                aggProf = value;
                OnPropertyChanged();
            }
        }

        private string? basisToIRS;
        [MaxLength(1), Column("BasisToIRS")]
        private string? _BasisToIRS
        {
            get => basisToIRS;
            set
            {
                if (string.Equals(basisToIRS, value)) return;
                basisToIRS = value;
                OnPropertyChanged(nameof(BasisToIRS));
                OnPropertyChanged(nameof(_BasisToIRS));
            }
        }
        [NotMapped, QuaveNixAttribute(ShortDescription = "Box 12: Basis reported to IRS")]
        public string? BasisToIRS
        {
            get => _BasisToIRS;
            set
            {
                if (string.Equals(BasisToIRS, value)) return;
                _BasisToIRS = ConvertValueToYesNo(value);
                OnPropertyChanged();
            }
        }

        private decimal? barter;
        /// <summary>
        /// Validate2 rejects a negative value; Get1096Values combines it with Proceeds.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 13: Bartering")]
        public decimal? Barter
        {
            get => barter;
            set
            {
                if (Equals(barter, value)) return;
                barter = value;
                OnPropertyChanged();
            }
        }

        private string? st1;
        /// <summary>
        /// GetAmounts looks this code up in StatesList.Default for a display name, and Validate2
        /// checks it against Utilities.GetIRSStateCodes() when the payer uses combined filing.
        /// </summary>
        [MaxLength(2), QuaveNixAttribute(ShortDescription = "Box 14: State 1")]
        public string? St1
        {
            get => st1;
            set
            {
                if (string.Equals(st1, value)) return;
                st1 = value;
                OnPropertyChanged();
            }
        }

        private decimal? stTax1;
        [QuaveNixAttribute(ShortDescription = "Box 16: State tax 1")]
        public decimal? StTax1
        {
            get => stTax1;
            set
            {
                if (Equals(stTax1, value)) return;
                stTax1 = value;
                OnPropertyChanged();
            }
        }

        private string? st2;
        [MaxLength(2), QuaveNixAttribute(ShortDescription = "Box 14: State 2")]
        public string? St2
        {
            get => st2;
            set
            {
                if (string.Equals(st2, value)) return;
                st2 = value;
                OnPropertyChanged();
            }
        }

        private decimal? stTax2;
        [QuaveNixAttribute(ShortDescription = "Box 16: State tax 2")]
        public decimal? StTax2
        {
            get => stTax2;
            set
            {
                if (Equals(stTax2, value)) return;
                stTax2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns 18 labels aligned by position with GetPaymentAmounts: 1 Proceeds, 2 CostBasis, 3
        /// FedTax, 4 LossDisallowed, 6 Barter, 8 to 11 the contract amounts, 12 MarketDiscount, and
        /// null at 0, 5, 7 and 13 to 17. Edit both arrays together so the positions stay matched.
        /// </summary>
        public static string?[] GetPaymentAmountNames() => [null, Fields["Proceeds"].ShortDescription, Fields["CostBasis"].ShortDescription,
                                                            Fields["FedTax"].ShortDescription, Fields["LossDisallowed"].ShortDescription, null,
                                                            Fields["Barter"].ShortDescription, null, Fields["Prof"].ShortDescription,
                                                            Fields["LastUnProf"].ShortDescription, Fields["ThisUnProf"].ShortDescription,
                                                            Fields["AggProf"].ShortDescription, Fields["MarketDiscount"].ShortDescription, null, null, null, null, null];
        /// <summary>
        /// Builds a new array from the current values on each call; null marks an unused position
        /// as well as an unreported amount.
        /// </summary>
        public decimal?[] GetPaymentAmounts() => [null, Proceeds, CostBasis, FedTax, LossDisallowed, null, Barter, null, Prof, LastUnProf,
                                                   ThisUnProf, AggProf, MarketDiscount, null, null, null, null, null];
        /// <summary>
        /// Item1 is position 3 (FedTax), Item2 passes positions 1 and 6 (Proceeds and Barter) to
        /// Decimal.Add, and Item3 is always false. The null-forgiving operator on Item1 has no
        /// runtime effect, so a null FedTax still comes through as null.
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            var amounts = GetPaymentAmounts();
            return new Tuple<decimal?, decimal?, bool>(amounts[3]!, Decimal.Add(new decimal?[] { amounts[1], amounts[6] }), false);
        }
        /// <summary>
        /// Descriptive fields, dates, flags and state codes are copied as they are, and every
        /// amount that has a value is set to 0. Example: Proceeds 2500 and CostBasis null give
        /// Proceeds 0, with CostBasis left as Copy&lt;Payee1099B&gt; produced it.
        /// </summary>
        public Payee1099B CreateSecondCorrection()
        {
            var result = this.Copy<Payee1099B>();
            result.Corrected = "Y";
            result.Cusip = Cusip;
            // Passes the short code; the setter expands it back to the full label before storing.
            result.Form8949Code = Form8949Code;
            result.Description = Description;
            result.AcqDate = AcqDate;
            result.SDate = SDate;
            if (Proceeds != null) result.Proceeds = 0;
            if (CostBasis != null) result.CostBasis = 0;
            if (MarketDiscount != null) result.MarketDiscount = 0;
            if (LossDisallowed != null) result.LossDisallowed = 0;
            result.ShortTerm = ShortTerm;
            result.LongTerm = LongTerm;
            result.Ordinary = Ordinary;
            result.BasisToIRS = BasisToIRS;
            if (FedTax != null) result.FedTax = 0;
            result.NonCovered = NonCovered;
            result.GpInd = GpInd;
            result.NoLoss = NoLoss;
            if (Prof != null) result.Prof = 0;
            if (LastUnProf != null) result.LastUnProf = 0;
            if (ThisUnProf != null) result.ThisUnProf = 0;
            if (AggProf != null) result.AggProf = 0;
            result.Collectibles = Collectibles;
            result.QOF = QOF;
            if (Barter != null) result.Barter = 0;
            result.St1 = St1;
            if (StTax1 != null) result.StTax1 = 0;
            result.St2 = St2;
            if (StTax2 != null) result.StTax2 = 0;
            return result;
        }

        /// <summary>
        /// Runs the base logic first, then normalizes only properties named in Changes. Example:
        /// Description "Apple\r\nInc" becomes "APPLE  INC", because each line-break character turns
        /// into its own space. A property listed twice is normalized twice with the same result.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);
            foreach (var c in Changes)
                switch (c.PropertyName)
                {
                    case "Cusip":
                        Cusip = Cusip?.ToUpper();
                        break;
                    case "Description":
                        Description = Description?.Replace("\n", " ").Replace("\r", " ").ToUpper();
                        break;
                }
        }

        /// <summary>
        /// The constructor calls this. Going through the public setters sends each default through
        /// ConvertValueToYesNo and raises change events.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            ShortTerm = YesNo.No;
            LongTerm = YesNo.No;
            Ordinary = YesNo.No;
            BasisToIRS = YesNo.No;
            NonCovered = YesNo.No;
            NoLoss = YesNo.No;
            Collectibles = YesNo.No;
            QOF = YesNo.No;
        }

        /// <summary>
        /// Yields lazily, so values are read when the sequence is enumerated, not when the method
        /// is called. Letters A to J tag the federal amounts. Each state tax yields a general entry
        /// coded L-1 and, when its state code is set, a second entry that names the state and has
        /// an M code.
        /// </summary>
        public override IEnumerable<Amount> GetAmounts()
        {
            var f = Fields; var states = StatesList.Default;
            yield return new Amount("Proceeds", f["Proceeds"].ShortDescription, Proceeds, "A");
            yield return new Amount("CostBasis", f["CostBasis"].ShortDescription, CostBasis, "B");
            yield return new Amount("MarketDiscount", f["MarketDiscount"].ShortDescription, MarketDiscount, "C");
            yield return new Amount("LossDisallowed", f["LossDisallowed"].ShortDescription, LossDisallowed, "D");
            yield return new Amount("FedTax", f["FedTax"].ShortDescription, FedTax, "E");
            yield return new Amount("Prof", f["Prof"].ShortDescription, Prof, "F");
            yield return new Amount("LastUnProf", f["LastUnProf"].ShortDescription, LastUnProf, "G");
            yield return new Amount("ThisUnProf", f["ThisUnProf"].ShortDescription, ThisUnProf, "H");
            yield return new Amount("AggProf", f["AggProf"].ShortDescription, AggProf, "I");
            yield return new Amount("Barter", f["Barter"].ShortDescription, Barter, "J");
            // TrimEnd strips trailing '1' and space characters, so "Box 16: State tax 1" becomes
            // "Box 16: State tax"; a null description becomes empty.
            yield return new Amount("StTax1", f["StTax1"].ShortDescription?.TrimEnd(['1', ' ']) ?? "", StTax1, "L-1");
            // Uses the StatesList.Default value when St1 is a key there and the raw code
            // otherwise. Example: St1 "ZZ", if not in the list, gives the label "Box 16: State tax
            // - ZZ" and the code "M-ZZ-1".
            if (!string.IsNullOrEmpty(St1)) yield return new Amount("StTax1", f["StTax1"].ShortDescription?.TrimEnd(['1', ' ']) + " - " + (states.ContainsKey(St1) ? states[St1] : St1), StTax1, "M-" + (states.ContainsKey(St1) ? states[St1] : St1) + "-1");
            // Trims trailing '2' and spaces instead, so "Box 16: State tax 2" becomes "Box 16:
            // State tax".
            yield return new Amount("StTax2", f["StTax2"].ShortDescription?.TrimEnd(['2', ' ']) ?? "", StTax2, "L-1");
            if (!string.IsNullOrEmpty(St2)) yield return new Amount("StTax2", f["StTax2"].ShortDescription?.TrimEnd(['2', ' ']) + " - " + (states.ContainsKey(St2) ? states[St2] : St2), StTax2, "M-" + (states.ContainsKey(St2) ? states[St2] : St2) + "-1");
        }

        /// <summary>
        /// Each read queries Context.Payee1099Bs again, with no caching, and returns the first
        /// record whose Id equals ParentId; a blank or whitespace ParentId returns null without a
        /// query.
        /// </summary>
        [NotMapped]
        public virtual Payee1099B? Parent
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ParentId)) return Context.Payee1099Bs.FirstOrDefault(p => p.Id == ParentId);
                else return null;
            }
        }

        /// <summary>
        /// Hides the base Copy with a version that also copies every 1099-B field unchanged,
        /// amounts included; unlike CreateSecondCorrection, it does not assign Corrected.
        /// </summary>
        public new Payee1099B Copy()
        {
            var result = this.Copy<Payee1099B>();
            result.Cusip = Cusip;
            result.Form8949Code = Form8949Code;
            result.Description = Description;
            result.AcqDate = AcqDate;
            result.SDate = SDate;
            result.Proceeds = Proceeds;
            result.CostBasis = CostBasis;
            result.MarketDiscount = MarketDiscount;
            result.LossDisallowed = LossDisallowed;
            result.ShortTerm = ShortTerm;
            result.LongTerm = LongTerm;
            result.Ordinary = Ordinary;
            result.BasisToIRS = BasisToIRS;
            result.FedTax = FedTax;
            result.NonCovered = NonCovered;
            result.GpInd = GpInd;
            result.NoLoss = NoLoss;
            result.Prof = Prof;
            result.LastUnProf = LastUnProf;
            result.ThisUnProf = ThisUnProf;
            result.AggProf = AggProf;
            result.Collectibles = Collectibles;
            result.QOF = QOF;
            result.Barter = Barter;
            result.St1 = St1;
            result.StTax1 = StTax1;
            result.St2 = St2;
            result.StTax2 = StTax2;
            return result;
        }
        /// <summary>
        /// Yields each failure lazily with the member names it concerns. Because of the else
        /// branch, a record with both ShortTerm and LongTerm set gets only the first of those two
        /// messages.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (!SDate.HasValue) yield return new ValidationResult("Date of sale must be a valid date", new string[] { nameof(SDate) });
            if (!AcqDate.HasValue) yield return new ValidationResult("Date of acquisition must be a valid date", new string[] { nameof(AcqDate) });
            if (!string.IsNullOrEmpty(GpInd) && !GrossProceedsIndicatorsList.Default.ContainsKey(GpInd)) yield return new ValidationResult("Proceeds must be a valid value", new string[] { nameof(GpInd) });
            if (ValueIsNegative(Barter))
                yield return new ValidationResult("Bartering must be a positive amount", new string[] { nameof(Barter) });
            if (ValueIsNegative(FedTax))
                yield return new ValidationResult("Federal income tax withheld must be a positive amount", new string[] { nameof(FedTax) });
            if (ShortTerm == YesNo.Yes && LongTerm == YesNo.Yes)
                yield return new ValidationResult("Select either Short Term or Long Term", new string[] { nameof(ShortTerm), nameof(LongTerm) });
            else if (Ordinary == YesNo.Yes && ShortTerm != YesNo.Yes && LongTerm != YesNo.Yes)
                yield return new ValidationResult("Select Ordinary only with either Short Term or Long Term", new string[] { nameof(Ordinary), nameof(ShortTerm), nameof(LongTerm) });
            // Reports an error only when the payer uses combined federal/state filing, the two
            // codes differ ignoring case, and both are values in Utilities.GetIRSStateCodes().
            // Equal codes, two nulls, or a code outside that set all pass.
            if (Payer?.FedStateFiling == YesNo.Yes && !string.Equals(St1, St2, StringComparison.CurrentCultureIgnoreCase)
                && Utilities.GetIRSStateCodes().ContainsValue(St1) && Utilities.GetIRSStateCodes().ContainsValue(St2))
                yield return new ValidationResult(St1 + " and " + St2 + " can't be on the same form when using Combined Federal/State Filing", new string[] { nameof(St2), nameof(StTax2) });
            // Any e-file message stored on the record is reported as an error against EfileStatus.
            if (!string.IsNullOrWhiteSpace(EfileDescription))
                yield return new ValidationResult(EfileDescription, [nameof(EfileStatus)]);
            // When IRIS validation is on, a correction not yet Filed is rejected unless its parent
            // was filed through IRIS. A missing parent counts as not IRIS, because a null result
            // is not equal to true. Reading Parent here runs a database query.
            if (Globals.ValidateForIRIS && Corrected != "N" && EfileStatus != "Filed" && Parent?.InterfaceIdIsIris != true)
                yield return new ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", [nameof(Corrected)]);
        }
    }
}

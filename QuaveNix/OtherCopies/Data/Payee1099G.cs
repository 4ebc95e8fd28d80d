/*
 * Holds one payee record of form type 1099G, with its box amounts, state codes, year code and
 * trade flag. Each property raises change notification only when its value really changes. Two
 * helpers expose the amounts and their labels as parallel 16-slot arrays, and a third pulls one of
 * those slots for the 1096 totals. It can also split a record into a copy for a second correction,
 * and it adds form-specific checks to validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    [Serializable]
    [Table("1099Gs")]
    public class Payee1099G : Payee, IFIRESystemPayee<Payee1099G>
    {
        public const string TableName = "1099Gs";
        public const string FileType = "1099G";

        /// <summary>
        /// Cache for the reflected field metadata, filled on first use of Fields and then shared by
        /// every instance.
        /// </summary>
        protected static Fields fields;

        #region Properties

        private decimal? unComp;
        [QuaveNix(ShortDescription = "Box 1: Unemployment compensation")]
        public decimal? UnComp { get { return unComp; } set { if (unComp == value) return; unComp = value; OnPropertyChanged("UnComp"); } }

        private decimal? stRef;
        [QuaveNix(ShortDescription = "Box 2: State/local income tax refunds, credits, offsets")]
        public decimal? StRef { get { return stRef; } set { if (stRef == value) return; stRef = value; OnPropertyChanged("StRef"); } }

        private string yearCode;
        [MaxLength(4)]
        [QuaveNix(ShortDescription = "Box 3: Box 2 amount is for tax year")]
        public string YearCode { get { return yearCode; } set { if (string.Equals(yearCode, value, StringComparison.Ordinal)) return; yearCode = value; OnPropertyChanged("YearCode"); } }

        private decimal? fedTax;
        [QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
        public decimal? FedTax { get { return fedTax; } set { if (fedTax == value) return; fedTax = value; OnPropertyChanged("FedTax"); } }

        private decimal? rtaaPmts;
        [QuaveNix(ShortDescription = "Box 5: RTAA payments")]
        [Column("AtaaPmts")]
        public decimal? RtaaPmts { get { return rtaaPmts; } set { if (rtaaPmts == value) return; rtaaPmts = value; OnPropertyChanged("RtaaPmts"); } }

        private decimal? grants;
        [QuaveNix(ShortDescription = "Box 6: Taxable grants")]
        public decimal? Grants { get { return grants; } set { if (grants == value) return; grants = value; OnPropertyChanged("Grants"); } }

        private decimal? agPmts;
        [QuaveNix(ShortDescription = "Box 7: Agriculture payments")]
        public decimal? AgPmts { get { return agPmts; } set { if (agPmts == value) return; agPmts = value; OnPropertyChanged("AgPmts"); } }

        private string trade;
        [MaxLength(1)]
        [Column("Trade")]
        private string _Trade { get { return trade; } set { if (string.Equals(trade, value, StringComparison.Ordinal)) return; trade = value; OnPropertyChanged("Trade"); OnPropertyChanged("_Trade"); } }

        [NotMapped]
        [QuaveNix(ShortDescription = "Box 8: Box 2 is trade/business income")]
        public string Trade { get {
            // The equality check uses the raw incoming value, before conversion. The store then
            // goes through _Trade, so its notifications also fire along with the one below.
            return _Trade; } set { if (string.Equals(Trade,value,StringComparison.Ordinal)) return; 
                 // Only the value from ConvertValueToYesNo is persisted, not the text the caller
                 // passed in.
                 _Trade = ConvertValueToYesNo(value); OnPropertyChanged("Trade"); } }

        private decimal? gain;
        [QuaveNix(ShortDescription = "Box 9: Market gain")]
        public decimal? Gain { get { return gain; } set { if (gain == value) return; gain = value; OnPropertyChanged("Gain"); } }

        private string st1;
        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 10a: State 1")]
        public string St1 { get { return st1; } set { if (string.Equals(st1, value, StringComparison.Ordinal)) return; st1 = value; OnPropertyChanged("St1"); } }

        private decimal? stTax1;
        [QuaveNix(ShortDescription = "Box 11: State income tax withheld 1")]
        public decimal? StTax1 { get { return stTax1; } set { if (stTax1 == value) return; stTax1 = value; OnPropertyChanged("StTax1"); } }

        private string st2;
        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 10a: State 2")]
        public string St2 { get { return st2; } set { if (string.Equals(st2, value, StringComparison.Ordinal)) return; st2 = value; OnPropertyChanged("St2"); } }

        private decimal? stTax2;
        [QuaveNix(ShortDescription = "Box 11: State income tax withheld 2")]
        public decimal? StTax2 { get { return stTax2; } set { if (stTax2 == value) return; stTax2 = value; OnPropertyChanged("StTax2"); } }


        [NotMapped]
        public static new Fields Fields => fields ?? (fields = QuaveNix.Data.Item.GetFields(typeof(Payee1099G)));


        #endregion

        /// <summary>
        /// Defaults are applied on construction, so a new record starts with Trade set to "N".
        /// </summary>
        public Payee1099G() { SetDefaultValues(); }

        public static string[] GetPaymentAmountNames()
        {
            // Slot order must match GetPaymentAmounts index for index. Index 0 is UnComp, 1 is
            // StRef, 3 is FedTax, 4 is RtaaPmts, 5 is Grants, 6 is AgPmts and 8 is Gain. Slots 2,
            // 7 and 9 to 15 are null placeholders, for 16 entries in all.
            return new[] { Fields["UnComp"].ShortDescription,
               Fields["StRef"].ShortDescription,
               default(string),
               Fields["FedTax"].ShortDescription,
               Fields["RtaaPmts"].ShortDescription,
               Fields["Grants"].ShortDescription,
               Fields["AgPmts"].ShortDescription,
               default(string),
               Fields["Gain"].ShortDescription,
               default(string),
               default(string),
               default(string),
               default(string),
               default(string),
               default(string),
               default(string)};
        }

        public decimal?[] GetPaymentAmounts()
        {
            // Same 16-slot layout as GetPaymentAmountNames. Inserting or moving an entry shifts
            // every later index, including the [3] read by Get1096Values.
            return new decimal?[] { UnComp,
                StRef,
                default(decimal?),
                FedTax,
                RtaaPmts,
                Grants,
                AgPmts,
                default(decimal?),
                Gain,
                default(decimal?),
                default(decimal?),
                default(decimal?),
                default(decimal?),
                default(decimal?),
                default(decimal?),
                default(decimal?)
            };

        }

        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            // Item1 is slot 3, which is FedTax, so a record with FedTax 150 gives (150, 0, false).
            // A null FedTax gives null.
            return new Tuple<decimal?, decimal?, bool>(GetPaymentAmounts()[3], 0, false);
        }

        public Payee1099G CreateSecondCorrection()
        {
            // The copy must be taken before the zeroing below, because it reads the same
            // properties that are then reset.
            var returnVal = Utilities.CopyPayeeForSecondCorrection<Payee1099G>(this);
            returnVal.AgPmts = AgPmts;
            returnVal.UnComp = UnComp;
            returnVal.RtaaPmts = RtaaPmts;
            returnVal.FedTax = FedTax;
            returnVal.Gain = Gain;
            returnVal.Grants = Grants;
            returnVal.StRef = StRef;
            returnVal.St1 = St1;
            returnVal.StTax1 = StTax1;
            returnVal.St2 = St2;
            returnVal.StTax2 = StTax2;
            returnVal.Trade = Trade;
            returnVal.YearCode = YearCode;
            // After copying, each amount on this record that had a value is set to 0, while null
            // amounts stay null. For example, Gain 200 leaves the copy at 200 and this record at
            // 0. St1, St2, Trade and YearCode are not reset.
            if (AgPmts.HasValue) AgPmts = 0;
            if (RtaaPmts.HasValue) RtaaPmts = 0;
            if (FedTax.HasValue) FedTax = 0;
            if (Gain.HasValue) Gain = 0;
            if (Grants.HasValue) Grants = 0;
            if (StRef.HasValue) StRef = 0;
            if (StTax1.HasValue)StTax1 = 0;
            if (StTax2.HasValue)StTax2 = 0;
            if (UnComp.HasValue) UnComp = 0;
            return returnVal;
        }

        public override void SetDefaultValues()
        {
            // The base defaults run first, so Trade = "N" wins over anything the base sets.
            base.SetDefaultValues();
            Trade = "N";
        }

        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            // Each check yields its own result, so one call can report several errors. Null
            // amounts pass, since only negative values are flagged. RtaaPmts and StTax2 have no
            // sign check here.
            if (ValueIsNegative(UnComp)) yield return new ValidationResult("Unemployment compensation must be a positive amount", new[] { "UnComp" });
            if (ValueIsNegative(StRef)) yield return new ValidationResult("State/local income tax refunds... must be a positive amount", new[] { "StRef" });
            if (ValueIsNegative(FedTax)) yield return new ValidationResult("Federal income tax withheld must be a positive amount", new[] { "FedTax" });
            if (ValueIsNegative(Grants)) yield return new ValidationResult("Taxable grants must be a positive amount", new[] { "Grants" });
            if (ValueIsNegative(AgPmts)) yield return new ValidationResult("Ag Payments must be a positive amount", new[] { "AgPmts" });
            if (ValueIsNegative(Gain)) yield return new ValidationResult("Market Gain must be a positive amount", new[] { "Gain" });
            if (ValueIsNegative(StTax1)) yield return new ValidationResult("State Tax must be a positive amount", new[] { "StTax1" });
            // A null or empty year passes. Otherwise length is the only test, so any four
            // characters are accepted.
            if (!String.IsNullOrEmpty(YearCode) && YearCode.Length != 4) yield return new ValidationResult("Tax year must be in YYYY format", new[] { "YearCode" });
            // The error fires only when the payer's FedStateFiling is "Y", the two states differ
            // ignoring case, and both appear among the values from GetIRSStateCodes. If either
            // state is null or not in that set, no error is raised. The error is attached to St2
            // and StTax2.
            if (Payer?.FedStateFiling == "Y" && !string.Equals(St1, St2, StringComparison.CurrentCultureIgnoreCase)
                && Utilities.GetIRSStateCodes().ContainsValue(St1) && Utilities.GetIRSStateCodes().ContainsValue(St2))
                yield return new ValidationResult($"{St1} and {St2} can't be on the same form when using Combined Federal/State Filing", new[] { "St2","StTax2"});
        }
    }
}

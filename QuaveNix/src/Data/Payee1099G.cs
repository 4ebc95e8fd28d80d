/*
 * Models one 1099-G payee record, stored in the "1099Gs" table, holding nullable box amounts, two
 * state codes with their withheld tax, a tax-year code and a Y/N trade flag. Each property setter
 * returns early when the new value equals the current one and otherwise calls OnPropertyChanged.
 * The Trade flag goes through a private mapped property and a public unmapped one that normalizes
 * input. Amounts are read out three ways: an 18-slot array whose positions match
 * GetPaymentAmountNames, a 1096 tuple built from slot 3, and a labeled Amount sequence with extra
 * per-state entries. Copy and CreateSecondCorrection build new records from this one, and
 * Validate2 yields per-field errors, including combined federal/state and IRIS correction checks.
 */
using QuaveNix.Printing;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Windows.Media.Animation;

namespace QuaveNix.Data
{
    [Serializable]
    [Table("1099Gs")]
    public class Payee1099G : Payee, IFIRESystemPayee<Payee1099G>, IFIRESystemPayee
    {
        /// <summary>
        /// Same string as the Table attribute on the class.
        /// </summary>
        public const string TableName = "1099Gs";
        public const string FileType = "1099G";
        #region backing fields
        private decimal? unComp;
        private decimal? stRef;
        private string yearCode;
        private decimal? fedTax;
        private decimal? rtaaPmts;
        private decimal? grants;
        private decimal? agPmts;
        private string trade;
        private decimal? gain;
        private string st1;
        private decimal? stTax1;
        private string st2;
        private decimal? stTax2;
        /// <summary>
        /// Cache for the Fields property, shared by every instance and filled on first read.
        /// </summary>
        protected static Fields fields;
        #endregion

        #region Properties
        [QuaveNix(ShortDescription = "Box 1: Unemployment compensation")]
        public decimal? UnComp { get { return this.unComp; } set { if (this.unComp == value) return; this.unComp = value; OnPropertyChanged(); } }
        [QuaveNix(ShortDescription = "Box 2: State/local income tax refunds, credits, offsets")]
        public decimal? StRef { get { return this.stRef; } set { if (this.stRef == value) return; this.stRef = value; OnPropertyChanged(); } }
        [MaxLength(4)]
        [QuaveNix(ShortDescription = "Box 3: Box 2 amount is for tax year")]
        public string YearCode { get { return this.yearCode; } set { if (this.yearCode == value) return; this.yearCode = value; OnPropertyChanged(); } }
        [QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
        public decimal? FedTax { get { return this.fedTax; } set { if (this.fedTax == value) return; this.fedTax = value; OnPropertyChanged(); } }
        [QuaveNix(ShortDescription = "Box 5: RTAA payments")]
        [Column("AtaaPmts")]
        public decimal? RtaaPmts { get { return this.rtaaPmts; } set { if (this.rtaaPmts == value) return; this.rtaaPmts = value; OnPropertyChanged(); } }
        [QuaveNix(ShortDescription = "Box 6: Taxable grants")]
        public decimal? Grants { get { return this.grants; } set { if (this.grants == value) return; this.grants = value; OnPropertyChanged(); } }
        [QuaveNix(ShortDescription = "Box 7: Agriculture payments")]
        public decimal? AgPmts { get { return this.agPmts; } set { if (this.agPmts == value) return; this.agPmts = value; OnPropertyChanged(); } }
        /// <summary>
        /// Mapped to the "Trade" column while staying private; it raises notifications for both
        /// Trade and _Trade so anything bound to the public Trade refreshes when the stored value
        /// changes.
        /// </summary>
        [MaxLength(1)]
        [Column("Trade")]
        private string _Trade { get { return this.trade; } set { if (this.trade == value) return; this.trade = value; OnPropertyChanged(nameof(Trade)); OnPropertyChanged(nameof(_Trade)); } }
        /// <summary>
        /// Not mapped; every write passes through ConvertValueToYesNo before reaching _Trade, so
        /// the stored column only ever receives converted values.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 8: Box 2 is trade/business income")]
        public string Trade { get { return this._Trade; } set { if (this.Trade == value) return; _Trade = ConvertValueToYesNo(value); OnPropertyChanged(); } }
        [QuaveNix(ShortDescription = "Box 9: Market gain")]
        public decimal? Gain { get { return this.gain; } set { if (this.gain == value) return; this.gain = value; OnPropertyChanged(); } }
        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 10a: State 1")]
        public string St1 { get { return this.st1; } set { if (this.st1 == value) return; this.st1 = value; OnPropertyChanged(); } }
        [QuaveNix(ShortDescription = "Box 11: State income tax withheld 1")]
        public decimal? StTax1 { get { return this.stTax1; } set { if (this.stTax1 == value) return; this.stTax1 = value; OnPropertyChanged(); } }
        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 10a: State 2")]
        public string St2 { get { return this.st2; } set { if (this.st2 == value) return; this.st2 = value; OnPropertyChanged(); } }
        [QuaveNix(ShortDescription = "Box 11: State income tax withheld 2")]
        public decimal? StTax2 { get { return this.stTax2; } set { if (this.stTax2 == value) return; this.stTax2 = value; OnPropertyChanged(); } }

        #endregion

        #region Constructors
        public Payee1099G() : base()
        {
            // A new record starts with the base defaults and then Trade = "N".
            this.SetDefaultValues();
        }
        #endregion
        #region static elements

        /// <summary>
        /// Hides the base Fields with metadata built from Payee1099G, computed once by GetFields
        /// and then served from the static cache.
        /// </summary>
        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                if (fields == null)
                {
                    fields = GetFields(typeof(Payee1099G));
                }
                return fields;
            }
        }
        #endregion
        #region Get payer amounts



        #region IPayee
        /// <summary>
        /// Returns 18 entries whose positions line up with GetPaymentAmounts. Slot 0 is UnComp, 1
        /// StRef, 3 FedTax, 4 RtaaPmts, 5 Grants, 6 AgPmts and 8 Gain. Slots 2, 7 and 9 to 17 are
        /// null, so callers that index both arrays together stay aligned.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new string[] { Fields["UnComp"].ShortDescription, Fields["StRef"].ShortDescription, null, Fields["FedTax"].ShortDescription, Fields["RtaaPmts"].ShortDescription, Fields["Grants"].ShortDescription, Fields["AgPmts"].ShortDescription, null, Fields["Gain"].ShortDescription, null, null, null, null, null, null, null, null, null };
        }

        /// <summary>
        /// Reordering or inserting an entry here shifts slot 3, which Get1096Values reads, and
        /// breaks the pairing with GetPaymentAmountNames.
        /// </summary>
        public decimal?[] GetPaymentAmounts()
        {
            return new decimal?[] { this.UnComp, this.StRef, null, this.FedTax, this.RtaaPmts, this.Grants, this.AgPmts, null, this.Gain, null, null, null, null, null, null, null, null, null };
        }

        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            // Slot 3 is FedTax, so the first item is federal tax withheld; the second item is a
            // fixed 0 and the third a fixed false.
            return new Tuple<decimal?, decimal?, bool>(this.GetPaymentAmounts()[3], 0, false);
        }

        /// <summary>
        /// Builds a corrected record marked Corrected = "Y" in which each amount that holds a value
        /// here is set to 0, while state codes, Trade and YearCode are carried over explicitly. For
        /// example, FedTax 150 becomes 0 on the new record, while a null StTax2 is left as
        /// Copy&lt;Payee1099G&gt; produced it.
        /// </summary>
        public Payee1099G CreateSecondCorrection()
        {
            var newPayee = this.Copy<Payee1099G>();
            newPayee.Corrected = "Y";
            if (AgPmts != null) newPayee.AgPmts = 0;
            if (RtaaPmts != null) newPayee.RtaaPmts = 0;
            if (FedTax != null) newPayee.FedTax = 0;
            if (Gain != null) newPayee.Gain = 0;
            if (Grants != null) newPayee.Grants = 0;
            if (StRef != null) newPayee.StRef = 0;
            newPayee.St1 = St1;
            if (StTax1 != null) newPayee.StTax1 = 0;
            newPayee.St2 = St2;
            if (StTax2 != null) newPayee.StTax2 = 0;
            newPayee.Trade = Trade;
            newPayee.YearCode = YearCode;
            if (UnComp != null) newPayee.UnComp = 0;
            return newPayee;
        }
        #endregion
        public override void SetDefaultValues()
        {
            // Base defaults run first, so this Trade value is applied after them.
            base.SetDefaultValues();
            // Goes through the public setter, so "N" also passes through ConvertValueToYesNo.
            Trade = "N";
        }
        /// <summary>
        /// Yields lazily, in the order boxes 1, 2, 4, 5, 6, 7 and 9 with codes A to G, then the
        /// state tax entries.
        /// </summary>
        public override IEnumerable<Amount> GetAmounts()
        {
            var fields = Fields;
            // StatesList.Default is read once and reused for both state lookups.
            var stateslist = StatesList.Default;

            yield return new Amount("UnComp", fields["UnComp"].ShortDescription, UnComp, "A");
            yield return new Amount("StRef", fields["StRef"].ShortDescription, StRef, "B");
            yield return new Amount("FedTax", fields["FedTax"].ShortDescription, FedTax, "C");
            yield return new Amount("RtaaPmts", fields["RtaaPmts"].ShortDescription, RtaaPmts, "D");
            yield return new Amount("Grants", fields["Grants"].ShortDescription, Grants, "E");
            yield return new Amount("AgPmts", fields["AgPmts"].ShortDescription, AgPmts, "F");
            yield return new Amount("Gain", fields["Gain"].ShortDescription, Gain, "G");
            // TrimEnd removes trailing '1' and space characters, turning "Box 11: State income tax
            // withheld 1" into "Box 11: State income tax withheld". This entry is yielded whether
            // or not St1 is set.
            yield return new Amount("StTax1", fields["StTax1"].ShortDescription.TrimEnd(new char[] { '1', ' ' }) ?? "", StTax1, "O-1");
            if (!string.IsNullOrEmpty(St1))
            {
                // A state code missing from the list is used as its own name, so an unknown code
                // such as "XY" yields the label suffix " - XY" and the code "O-XY".
                var stateName = stateslist.ContainsKey(St1) ? stateslist[St1] : St1;
                // A second StTax1 entry with the state name appended is added only when St1 is
                // set.
                yield return new Amount("StTax1", fields["StTax1"].ShortDescription.TrimEnd(new char[] { '1', ' ' }) + " - " + stateName, StTax1, "O-" + stateName);
            }
            // Trimming '2' and space turns the box 11 label for the second state into the same
            // text as the first state's label.
            yield return new Amount("StTax2", fields["StTax2"].ShortDescription.TrimEnd(new char[] { '2', ' ' }) ?? "", StTax2, "O-1");
            if (!string.IsNullOrEmpty(St2))
            {
                var stateName = stateslist.ContainsKey(St2) ? stateslist[St2] : St2;
                // Emitted only when St2 is set, with the same name fallback as the first state.
                yield return new Amount("StTax2", fields["StTax2"].ShortDescription.TrimEnd(new char[] { '2', ' ' }) + " - " + stateName, StTax2, "O-" + stateName);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Not mapped and not cached: each read runs the query against Context again, and the
        /// result is null when ParentId is null, empty or whitespace, or when no record has that
        /// Id.
        /// </summary>
        [NotMapped]
        public virtual Payee1099G Parent
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.ParentId))
                {
                    return this.Context.Payee1099Gs.Where(p => p.Id == this.ParentId).FirstOrDefault();
                }
                return null;
            }
        }

        /// <summary>
        /// Starts from the generic Copy&lt;Payee1099G&gt;() and then assigns each listed 1099-G
        /// field explicitly from this record.
        /// </summary>
        public Payee1099G Copy()
        {
            var copy = this.Copy<Payee1099G>();
            copy.AgPmts = this.AgPmts;
            copy.RtaaPmts = this.RtaaPmts;
            copy.FedTax = this.FedTax;
            copy.Gain = this.Gain;
            copy.Grants = this.Grants;
            copy.StRef = this.StRef;
            copy.St1 = this.St1;
            copy.StTax1 = this.StTax1;
            copy.St2 = this.St2;
            copy.StTax2 = this.StTax2;
            copy.Trade = this.Trade;
            copy.YearCode = this.YearCode;
            return copy;
        }
        #endregion
        #region IValidatableObject
        /// <summary>
        /// Yields one result per failing rule, in order, each naming the member it concerns so the
        /// message can be attached to that field.
        /// </summary>
        public override IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate2(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            if (ValueIsNegative(UnComp))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Unemployment compensation must be a positive amount", new string[] { "UnComp" });
            }
            if (ValueIsNegative(StRef))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("State/local income tax refunds... must be a positive amount", new string[] { "StRef" });
            }
            if (ValueIsNegative(FedTax))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Federal income tax withheld must be a positive amount", new string[] { "FedTax" });
            }
            if (ValueIsNegative(Grants))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Taxable grants must be a positive amount", new string[] { "Grants" });
            }
            if (ValueIsNegative(AgPmts))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Ag Payments must be a positive amount", new string[] { "AgPmts" });
            }
            if (ValueIsNegative(Gain))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Market Gain must be a positive amount", new string[] { "Gain" });
            }
            if (ValueIsNegative(StTax1))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("State Tax must be a positive amount", new string[] { "StTax1" });
            }
            // An empty or null YearCode passes; only length is checked, so "12345" fails while
            // "ABCD" passes.
            if (!string.IsNullOrEmpty(this.YearCode) && this.YearCode.Length != 4)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Tax year must be in YYYY format", new string[] { "YearCode" });
            }
            // Applies only when the payer's FedStateFiling is "Y" and both states appear among the
            // IRS state code values. The codes are compared ignoring case, so St1 and St2 that
            // differ only by case pass.
            if (Payer?.FedStateFiling == "Y" && !string.Equals(this.St1, this.St2, StringComparison.CurrentCultureIgnoreCase) && Utilities.GetIRSStateCodes().ContainsValue(St1) && Utilities.GetIRSStateCodes().ContainsValue(St2))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult($"{St1} and {St2} can't be on the same form when using Combined Federal/State Filing", new string[] { nameof(St2), nameof(StTax2) });
            }
            // Any non-blank EfileDescription is reported as an error against EfileStatus.
            if (!string.IsNullOrWhiteSpace(EfileDescription))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult(EfileDescription, new string[] { "EfileStatus" });
            }
            // Runs only for records whose Corrected flag is not "N" and whose EfileStatus is not
            // "Filed".
            if (Globals.ValidateForIRIS && this.Corrected != "N" && this.EfileStatus != "Filed")
            {
                // A missing parent also fails this test, because Parent?.InterfaceIdIsIris is then
                // null, which is not true.
                if (Parent?.InterfaceIdIsIris != true)
                {
                    yield return new System.ComponentModel.DataAnnotations.ValidationResult($"This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", new string[] { nameof(Corrected) });
                }

            }
        }
        #endregion
    }
}

/*
 * Holds one payee row of the 5498s table: nullable box amounts, Y/N check boxes, codes and a date,
 * each setter raising a property change only when the value differs. Each check box is a pair: a
 * public NotMapped property that stores input converted by ConvertValueToYesNo, and a private
 * one-character mapped property. Printing and totals read the amounts three ways: parallel 18-slot
 * name and value arrays, a 1096 total over part of those slots, and a lettered Amount sequence.
 * Copy duplicates every box, CreateSecondCorrection zeroes the amounts that were set, BeforeSave
 * upper-cases two codes, and Validate2 flags negative amounts.
 */
namespace QuaveNix.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using QuaveNix.Printing;
    using JetEntityFrameworkProvider;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Serializable()]
    [Table("5498s")]
    public class Payee5498 : Payee, IFIRESystemPayee<Payee5498>
    {
        // Data declarations
        public const string TableName = "5498s";
        public const string FileType = "5498";
        /// <summary>
        /// Per-type cache of this class's field metadata, hiding the base class's cache; it is
        /// filled on the first read of Fields.
        /// </summary>
        protected static new Fields fields;

        /// <summary>
        /// The ShortDescription text of each box is what GetPaymentAmountNames and GetAmounts read
        /// back through Fields; the Column attribute maps RegIRA to the column spelled RegIra.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 1: IRA contributions")]
        [Column(@"RegIra")]
        public decimal? RegIRA { get { return regIra; } set { if (Equals(regIra, value)) return; regIra = value; OnPropertyChanged(nameof(RegIRA)); } }
        private decimal? regIra;

        [QuaveNix(ShortDescription = "Box 2: Rollover contributions")]
        public decimal? Rollover { get { return rollover; } set { if (Equals(rollover, value)) return; rollover = value; OnPropertyChanged(nameof(Rollover)); } }
        private decimal? rollover;
        
        [QuaveNix(ShortDescription = "Box 3: Roth IRA conversion amount")]
        public decimal? RothConv { get { return rothConv; } set { if (Equals(rothConv, value)) return; rothConv = value; OnPropertyChanged(nameof(RothConv)); } }
        private decimal? rothConv;
        
        [QuaveNix(ShortDescription = "Box 4: Recharacterized contributions")]
        public decimal? Rechar { get { return rechar; } set { if (Equals(rechar, value)) return; rechar = value; OnPropertyChanged(nameof(Rechar)); } }
        private decimal? rechar;
        
        [QuaveNix(ShortDescription = "Box 5: Fair market value of account")]
        public decimal? FMV { get { return fmv; } set { if (Equals(fmv, value)) return; fmv = value; OnPropertyChanged(nameof(FMV)); } }
        private decimal? fmv;

        [QuaveNix(ShortDescription = "Box 6: Life insurance cost")]
        public decimal? LifeIns { get { return lifeIns; } set { if (Equals(lifeIns, value)) return; lifeIns = value; OnPropertyChanged(nameof(LifeIns)); } }
        private decimal? lifeIns;
        
        /// <summary>
        /// NotMapped: only _IRA below reaches the database. The setter compares the incoming value
        /// with the stored one, then writes ConvertValueToYesNo(value) through _IRA, so the stored
        /// form is always the converted one; SEP, SIMPLE, cbRothIRA and RMD follow the same
        /// pattern.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 7: IRA")]
        [NotMapped]
        public string IRA { get { return _IRA; } set { if (IRA == value) return; _IRA = ConvertValueToYesNo(value); OnPropertyChanged(nameof(IRA)); } }
        /// <summary>
        /// The mapped column, limited to one character; its setter raises the change for both IRA
        /// and _IRA, so bindings to either name refresh when the stored value changes.
        /// </summary>
        [MaxLength(1)]
        [Column(@"IRA")]
        private string _IRA { get { return ira; } set { if (ira == value) return; ira = value; OnPropertyChanged(nameof(IRA)); OnPropertyChanged(nameof(_IRA)); } }
        
        private string ira;
        
        /// <summary>
        /// Same public/private pair as IRA, stored in the SEP column.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 7: SEP")]
        [NotMapped]
        public string SEP { get { return _SEP; } set { if (SEP == value) return; _SEP = ConvertValueToYesNo(value); OnPropertyChanged(nameof(SEP)); } }
        [MaxLength(1)]
        [Column(@"SEP")]
        private string _SEP { get { return sep; } set { if (sep == value) return; sep = value; OnPropertyChanged(nameof(SEP)); OnPropertyChanged(nameof(_SEP)); } }
        
        private string sep;
        
        /// <summary>
        /// Same public/private pair as IRA, stored in the SIMPLE column.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 7: SIMPLE")]
        [NotMapped]
        public string SIMPLE { get { return _SIMPLE; } set { if (SIMPLE == value) return; _SIMPLE = ConvertValueToYesNo(value); OnPropertyChanged(nameof(SIMPLE)); } }
        [MaxLength(1)]
        [Column(@"SIMPLE")]
        private string _SIMPLE { get { return simple; } set { if (simple == value) return; simple = value; OnPropertyChanged(nameof(SIMPLE)); OnPropertyChanged(nameof(_SIMPLE)); } }
        
        private string simple;
        
        /// <summary>
        /// The Box 7 Roth IRA check box, stored in column cbRothIRA through the field
        /// rothIraChecked; not to be confused with the RothIRA amount of Box 10.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 7: Roth IRA")]
        [NotMapped]
        public string cbRothIRA { get { return _cbRothIRA; } set { if (cbRothIRA == value) return; _cbRothIRA = ConvertValueToYesNo(value); OnPropertyChanged(nameof(cbRothIRA)); } }
        [MaxLength(1)]
        [Column(@"cbRothIRA")]
        private string _cbRothIRA { get { return rothIraChecked; } set { if (rothIraChecked == value) return; rothIraChecked = value; OnPropertyChanged(nameof(cbRothIRA)); OnPropertyChanged(nameof(_cbRothIRA)); } }
        
        private string rothIraChecked;
        
        [QuaveNix(ShortDescription = "Box 8: SEP contributions")]
        public decimal? SepContributions { get { return sepContributions; } set { if (Equals(sepContributions, value)) return; sepContributions = value; OnPropertyChanged(nameof(SepContributions)); } }
        private decimal? sepContributions;

        [QuaveNix(ShortDescription = "Box 9: SIMPLE contributions")]
        public decimal? SimpleContributions { get { return simpleContributions; } set { if (Equals(simpleContributions, value)) return; simpleContributions = value; OnPropertyChanged(nameof(SimpleContributions)); } }
        private decimal? simpleContributions;

        /// <summary>
        /// The Box 10 amount; the Box 7 check box of the same name is cbRothIRA.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 10: Roth IRA contributions")]
        public decimal? RothIRA { get { return rothIra; } set { if (Equals(rothIra, value)) return; rothIra = value; OnPropertyChanged(nameof(RothIRA)); } }
        private decimal? rothIra;
        
        /// <summary>
        /// Same public/private pair as IRA, stored in the RMD column.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 11: RMD")]
        [NotMapped]
        public string RMD { get { return _RMD; } set { if (RMD == value) return; _RMD = ConvertValueToYesNo(value); OnPropertyChanged(nameof(RMD)); } }
        [MaxLength(1)]
        [Column(@"RMD")]
        private string _RMD { get { return rmd; } set { if (rmd == value) return; rmd = value; OnPropertyChanged(nameof(RMD)); OnPropertyChanged(nameof(_RMD)); } }
        
        private string rmd;
        
        /// <summary>
        /// Copied unchanged by both Copy and CreateSecondCorrection.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 12a: RMD Date")]
        public DateTime? RMDDate { get { return rmdDate; } set { if (Equals(rmdDate, value)) return; rmdDate = value; OnPropertyChanged(nameof(RMDDate)); } }
        private DateTime? rmdDate;
        
        [QuaveNix(ShortDescription = "Box 12b: RMD Amount")]
        public decimal? RMDAmt { get { return rmdAmt; } set { if (Equals(rmdAmt, value)) return; rmdAmt = value; OnPropertyChanged(nameof(RMDAmt)); } }
        private decimal? rmdAmt;

		[QuaveNix(ShortDescription = "Box 13a: Postponed contribution")]
        public decimal? Postponed { get { return postponed; } set { if (Equals(postponed, value)) return; postponed = value; OnPropertyChanged(nameof(Postponed)); } }
        private decimal? postponed;
        
        /// <summary>
        /// At most four characters; copied unchanged into a second correction.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 13b: Postponed year")]
        [MaxLength(4)]
        public string PostponedYear { get { return postponedYear; } set { if (postponedYear == value) return; postponedYear = value; OnPropertyChanged(nameof(PostponedYear)); } }
        private string postponedYear;
        
        /// <summary>
        /// Upper-cased by BeforeSave when it is among the changes; the listed values are the keys
        /// of PostponedContributionCodesList.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 13c: Postponed code")]
        [MaxLength(8)]
        public string PostponedCode { get { return postponedCode; } set { if (postponedCode == value) return; postponedCode = value; OnPropertyChanged(nameof(PostponedCode)); } }
        private string postponedCode;

		[QuaveNix(ShortDescription = "Box 14a: Repayments")]
        public decimal? Repayment { get { return repayment; } set { if (Equals(repayment, value)) return; repayment = value; OnPropertyChanged(nameof(Repayment)); } }
        private decimal? repayment;
        
        /// <summary>
        /// Reads a stored value starting with DD or QR as just those two letters, and anything
        /// else, including null or empty, as stored. Writes expand a value starting with DD to
        /// "DD-Fed Designated Disaster" and one starting with QR to "QR-Qualified Reservist"; other
        /// values are stored as given. E.g. setting "DD" stores the long form and reads back "DD";
        /// setting "BA" stores and reads "BA". The equality test compares with the short form the
        /// getter returns.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 14b: Repayment Code")]
        [NotMapped]
        public string RepaymentCode { get { if (string.IsNullOrEmpty(_RepaymentCode)) return _RepaymentCode; else if (_RepaymentCode.StartsWith("DD")) return "DD"; else if (_RepaymentCode.StartsWith("QR")) return "QR"; else return _RepaymentCode; } set { if (Equals(RepaymentCode, value)) return; if (value?.StartsWith("DD") == true) _RepaymentCode = "DD-Fed Designated Disaster"; else if (value?.StartsWith("QR") == true) _RepaymentCode = "QR-Qualified Reservist"; else _RepaymentCode = value; OnPropertyChanged(nameof(RepaymentCode)); } }
        /// <summary>
        /// The mapped column, wide enough for the 26-character long forms the public setter writes.
        /// </summary>
        [MaxLength(40)]
        [Column(@"RepaymentCode")]
        private string _RepaymentCode { get { return repaymentCode; } set { if (repaymentCode == value) return; repaymentCode = value; OnPropertyChanged(nameof(RepaymentCode)); OnPropertyChanged(nameof(_RepaymentCode)); } }
        private string repaymentCode;

		/// <summary>
		/// Slot 6 of GetPaymentAmounts but left out of the Get1096Values total.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 15a: FMV of certain specified assets")]
        public decimal? FMVAssets { get { return fmvAssets; } set { if (Equals(fmvAssets, value)) return; fmvAssets = value; OnPropertyChanged(nameof(FMVAssets)); } }
        private decimal? fmvAssets;
        
        /// <summary>
        /// Upper-cased by BeforeSave when it is among the changes.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 15b: FMV assets code")]
        [MaxLength(40)]
        public string FMVAssetsCode { get { return fmvAssetsCode; } set { if (fmvAssetsCode == value) return; fmvAssetsCode = value; OnPropertyChanged(nameof(FMVAssetsCode)); } }
        private string fmvAssetsCode;

        // Constructors

        public Payee5498()
        {
            // Calls the override below, so each new payee starts with its five check boxes at "N".
            this.SetDefaultValues();
        }

        // Properties

        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                // The first read builds the metadata with Item.GetFields and keeps it in the
                // static cache; later reads return that same object.
                if (fields == null) fields = Item.GetFields(typeof (Payee5498));
                return fields;
            }
        }

        /// <summary>
        /// Eighteen slots that line up index by index with GetPaymentAmounts: 13 box descriptions,
        /// then five nulls for unused slots. The keys are property names as strings, so renaming a
        /// box property means changing them here too. FMVAssets sits in slot 6, out of box order,
        /// to match the value array.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new[]
                {
                    Fields["RegIRA"].ShortDescription,
                    Fields["Rollover"].ShortDescription,
                    Fields["RothConv"].ShortDescription,
                    Fields["Rechar"].ShortDescription,
                    Fields["FMV"].ShortDescription,
                    Fields["LifeIns"].ShortDescription,
                    Fields["FMVAssets"].ShortDescription,
                    Fields["SepContributions"].ShortDescription,
                    Fields["SimpleContributions"].ShortDescription,
                    Fields["RothIRA"].ShortDescription,
                    Fields["RMDAmt"].ShortDescription,
                    Fields["Postponed"].ShortDescription,
                    Fields["Repayment"].ShortDescription,
                    null,
                    null,
                    null,
                    null,
                    null,
                };
        }

        /// <summary>
        /// Slots 0–12 hold RegIRA, Rollover, RothConv, Rechar, FMV, LifeIns, FMVAssets,
        /// SepContributions, SimpleContributions, RothIRA, RMDAmt, Postponed and Repayment; slots
        /// 13–17 are always null. Get1096Values picks slots by these indexes, so reordering breaks
        /// its total.
        /// </summary>
        public decimal?[] GetPaymentAmounts()
        {
            return new[]
                {
                    RegIRA,
                    Rollover,
                    RothConv,
                    Rechar,
                    FMV,
                    LifeIns,
                    FMVAssets,
                    SepContributions,
                    SimpleContributions,
                    RothIRA,
                    RMDAmt,
                    Postponed,
                    Repayment,
                    null,
                    null,
                    null,
                    null,
                    null,
                };
        }

        /// <summary>
        /// The first and third items are always 0 and false here; only the middle item varies with
        /// the payee's amounts.
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            var s = GetPaymentAmounts();
            // Adds slots 0–4 and 7–12, skipping LifeIns (5) and FMVAssets (6). E.g. RegIRA 1000,
            // FMV 5000, LifeIns 20 and every other amount 0 give a total of 6000.
            return new Tuple<decimal?, decimal?, bool>(0m, QuaveNix.Decimal.Add(s[0], s[1], s[2], s[3], s[4], s[7], s[8], s[9], s[10], s[11], s[12]), false); 
        }

		/// <summary>
		/// Builds the second-correction copy: marked corrected, each amount that had a value set to
		/// 0 while empty ones stay null, and check boxes, date and codes carried over.
		/// </summary>
		public Payee5498 CreateSecondCorrection()
		{
			var result = this.Copy<Payee5498>();
			// Marks the copy as a correction.
			result.Corrected = "Y";

			//Only clear the value if there is a data so the modified flag doesn't get set when there is no value.
			if (this.RegIRA != null) result.RegIRA = 0m;
			if (this.Rollover != null) result.Rollover = 0m;
			if (this.RothConv != null) result.RothConv = 0m;
			if (this.Rechar != null) result.Rechar = 0m;
			if (this.FMV != null) result.FMV = 0m;
			if (this.LifeIns != null) result.LifeIns = 0m;


			// The check boxes go through the public setters, so they are stored in the converted
			// Y/N form.
			result.IRA = this.IRA;
			result.SEP = this.SEP;
			result.SIMPLE = this.SIMPLE;
			result.cbRothIRA = this.cbRothIRA;



			if (this.SepContributions != null) result.SepContributions = 0m;
			if (this.SimpleContributions != null) result.SimpleContributions = 0m;
			if (this.RothIRA != null) result.RothIRA = 0m;

			result.RMD = this.RMD;
			result.RMDDate = this.RMDDate;

			if (this.RMDAmt != null) result.RMDAmt = 0m;
			if (this.Postponed != null) result.Postponed = 0m;
			result.PostponedYear = this.PostponedYear;
			result.PostponedCode = this.PostponedCode;

			if (this.Repayment != null) result.Repayment = 0m;
			// The getter returns the short form and the setter expands DD and QR again, so the
			// stored long form survives the copy.
			result.RepaymentCode = this.RepaymentCode;

			if (this.FMVAssets != null) result.FMVAssets = 0m;
			result.FMVAssetsCode = this.FMVAssetsCode;


			return result;
		}

        /// <summary>
        /// Runs the base save step first, then upper-cases PostponedCode and FMVAssetsCode when
        /// they are among the changed properties; a null code stays null, e.g. "fd" becomes "FD".
        /// Every other change is passed over.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);
            foreach (var change in Changes)
            {
                switch (change.PropertyName)
                {
                    case nameof(PostponedCode):
                        PostponedCode = PostponedCode?.ToUpper();
                        break;
                    case nameof(FMVAssetsCode):
                        FMVAssetsCode = FMVAssetsCode?.ToUpper(); 
                        break;
                    default:
                        continue;
                }
            }
        }

        /// <summary>
        /// Base defaults first, then all five check boxes set to "N" through their public setters.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();

            RMD = "N";
            SEP = "N";
            IRA = "N";
            SIMPLE = "N";
            cbRothIRA = "N";
        }
        
        /// <summary>
        /// Yields the 13 amounts in box order, each with its property name, description, value and
        /// a letter A–M; unlike the arrays above, FMVAssets comes last here with M. Being an
        /// iterator, it reads the values only when enumerated.
        /// </summary>
        public override IEnumerable<Amount> GetAmounts()
        {
            var f = Fields;

            yield return new Amount(nameof(this.RegIRA), f[nameof(this.RegIRA)].ShortDescription, this.RegIRA, "A");
            yield return new Amount(nameof(this.Rollover), f[nameof(this.Rollover)].ShortDescription, this.Rollover, "B");
            yield return new Amount(nameof(this.RothConv), f[nameof(this.RothConv)].ShortDescription, this.RothConv, "C");
            yield return new Amount(nameof(this.Rechar), f[nameof(this.Rechar)].ShortDescription, this.Rechar, "D");
            yield return new Amount(nameof(this.FMV), f[nameof(this.FMV)].ShortDescription, this.FMV, "E");
            yield return new Amount(nameof(this.LifeIns), f[nameof(this.LifeIns)].ShortDescription, this.LifeIns, "F");
            yield return new Amount(nameof(this.SepContributions), f[nameof(this.SepContributions)].ShortDescription, this.SepContributions, "G");
            yield return new Amount(nameof(this.SimpleContributions), f[nameof(this.SimpleContributions)].ShortDescription, this.SimpleContributions, "H");
            yield return new Amount(nameof(this.RothIRA), f[nameof(this.RothIRA)].ShortDescription, this.RothIRA, "I");
            yield return new Amount(nameof(this.RMDAmt), f[nameof(this.RMDAmt)].ShortDescription, this.RMDAmt, "J");
            yield return new Amount(nameof(this.Postponed), f[nameof(this.Postponed)].ShortDescription, this.Postponed, "K");
            yield return new Amount(nameof(this.Repayment), f[nameof(this.Repayment)].ShortDescription, this.Repayment, "L");
            yield return new Amount(nameof(this.FMVAssets), f[nameof(this.FMVAssets)].ShortDescription, this.FMVAssets, "M");
        }

        /// <summary>
        /// NotMapped and uncached: each read with a non-blank ParentId runs a new query on
        /// Context.Payee5498s and returns the first payee whose Id matches, or null; a blank or
        /// whitespace ParentId gives null with no query.
        /// </summary>
        [NotMapped]
        public virtual Payee5498 Parent
        {
            get
            {
                return !string.IsNullOrWhiteSpace(ParentId)
                    ? Context.Payee5498s.FirstOrDefault(p => p.Id == ParentId)
                    : null;
            }
        }

        /// <summary>
        /// Hides the base Copy; after Copy&lt;Payee5498&gt; it assigns every box from this payee,
        /// so, unlike CreateSecondCorrection, the copy keeps the same amounts.
        /// </summary>
        public new Payee5498 Copy()
        {
            var newPayment = this.Copy<Payee5498>();
            newPayment.RegIRA = this.RegIRA;
            newPayment.Rollover = this.Rollover;
            newPayment.RothConv = this.RothConv;
            newPayment.Rechar = this.Rechar;
            newPayment.FMV = this.FMV;
            newPayment.LifeIns = this.LifeIns;
            newPayment.IRA = this.IRA;
            newPayment.SEP = this.SEP;
            newPayment.SIMPLE = this.SIMPLE;
            newPayment.cbRothIRA = this.cbRothIRA;
            newPayment.SepContributions = this.SepContributions;
            newPayment.SimpleContributions = this.SimpleContributions;
            newPayment.RothIRA = this.RothIRA;
            newPayment.RMD = this.RMD;
            newPayment.RMDDate = this.RMDDate;
            newPayment.RMDAmt = this.RMDAmt;
            newPayment.Postponed = this.Postponed;
            newPayment.PostponedYear = this.PostponedYear;
            newPayment.PostponedCode = this.PostponedCode;
            newPayment.Repayment = this.Repayment;
            // Round-trips through the short form; DD and QR are expanded again on the copy.
            newPayment.RepaymentCode = this.RepaymentCode;
            newPayment.FMVAssets = this.FMVAssets;
            newPayment.FMVAssetsCode = this.FMVAssetsCode;
        	return newPayment;
        }

        /// <summary>
        /// Yields one result per negative amount, checked on seven boxes only: RegIRA, Rollover,
        /// RothConv, Rechar, FMV, LifeIns and RothIRA. Each result names its property, so the
        /// message can be tied to that field.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (ValueIsNegative(this.RegIRA))
                yield return new ValidationResult("Reg IRA contributions must be a positive amount", new[] { nameof(this.RegIRA) });
            if (ValueIsNegative(this.Rollover))
                yield return new ValidationResult("Rollover contributions must be a positive amount", new[] { nameof(this.Rollover) });
            if (ValueIsNegative(this.RothConv))
                yield return new ValidationResult("Roth conversion must be a positive amount", new[] { nameof(this.RothConv) });
            if (ValueIsNegative(this.Rechar))
                yield return new ValidationResult("Recharacterized contributions must be a positive amount", new[] { nameof(this.Rechar) });
            if (ValueIsNegative(this.FMV))
                yield return new ValidationResult("Fair market value must be a positive amount", new[] { nameof(this.FMV) });
            if (ValueIsNegative(this.LifeIns))
                yield return new ValidationResult("Life ins costs must be a positive amount", new[] { nameof(this.LifeIns) });
            if (ValueIsNegative(this.RothIRA))
                yield return new ValidationResult("Roth IRA contributions must be a positive amount", new[] { nameof(this.RothIRA) });
        }

        /// <summary>
        /// The same five codes are the keys of PostponedContributionCodesList.
        /// </summary>
        public static class PostponedContributionCodes
        {
            public const string FederallyDesignatedDisasterArea = "FD";
            public const string PublicLaw = "PL";
            public const string ExecutiveOrder = "EO";
            public const string Rollovers = "PO";
            public const string Late = "SC";
        }

        /// <summary>
        /// The same six codes are the keys of RepaymentCodesList; DD and QR are the prefixes the
        /// RepaymentCode setter expands.
        /// </summary>
        public static class RepaymentCodes
        {
            public const string QualifiedBirthOrAdoption = "BA";
            public const string FederalDesignatedDisaster = "DD";
            public const string QualifiedReservist = "QR";
            public const string EmergencyExpense = "EP";
            public const string DomesticAbuse = "DA";
            public const string TerminallyIll = "TI";
        }

        /// <summary>
        /// Maps each postponed-contribution code to an empty description.
        /// </summary>
        public class PostponedContributionCodesList : Dictionary<string, string>
        {
            /// <summary>
            /// One shared instance with no blank entry.
            /// </summary>
            public static PostponedContributionCodesList Default { get; } = new PostponedContributionCodesList();

            public PostponedContributionCodesList()
                : this(false)
            {
            }

            /// <summary>
            /// With includeBlank an empty key comes first, letting a list offer "no code";
            /// Dictionary.Add throws on a duplicate key, so each code appears once.
            /// </summary>
            public PostponedContributionCodesList(bool includeBlank)
            {
                if (includeBlank) Add(string.Empty, string.Empty);
                Add("EO", "");
                Add("FD", "");
                Add("SC", "");
                Add("PO", "");
                Add("PL", "");
            }
        }

        /// <summary>
        /// Maps each repayment code to its upper-case description; it has no shared Default
        /// instance.
        /// </summary>
        public class RepaymentCodesList : Dictionary<string, string>
        {
            public RepaymentCodesList()
                : this(false)
            {
            }

            /// <summary>
            /// With includeBlank an empty key and description come first, letting a list offer "no
            /// code".
            /// </summary>
            public RepaymentCodesList(bool includeBlank)
            {
                if (includeBlank) Add(string.Empty, string.Empty);
                Add("BA", "QUALIFIED BIRTH OR ADOPTION");
                Add("DD", "FED DESIGNATED DISASTER");
                Add("QR", "QUALIFIED RESERVIST");
                Add("EP", "EMERGENCY PERSONAL EXPENSE");
                Add("DA", "DOMESTIC ABUSE");
                Add("TI", "TERMINALLY ILL");
            }
        }
    }
}

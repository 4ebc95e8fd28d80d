/*
 * Holds one payee's 1099-R amounts, codes and state/local entries as change-notifying properties,
 * along with the per-form logic this class overrides or exposes. Every setter returns early when
 * the value is already stored, so no event fires for a repeated assignment. Three yes/no flags are
 * stored through private mapped shadow properties, and their public NotMapped properties route
 * input through ConvertValueToYesNo. GetPaymentAmounts lays amounts into a fixed 16-slot array
 * whose positions match GetPaymentAmountNames, and Get1096Values reads back from that array.
 * CreateSecondCorrection copies every field into a new payee before zeroing this one's amounts,
 * BeforeSave uppercases edited codes, and Validate2 yields one result per failing rule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    /// <summary>
    /// Mapped to the 1099Rs table, and implements IFIRESystemPayee with itself as the type
    /// argument, so CreateSecondCorrection returns this same type.
    /// </summary>
    [Serializable]
    [Table("1099Rs")]
    public class Payee1099R : Payee, IFIRESystemPayee<Payee1099R>
    {
        /// <summary>
        /// Same text the Table attribute above uses; if the table is renamed, both must be changed
        /// together.
        /// </summary>
        public const string TableName = "1099Rs";
        public const string FileType = "1099R";
        /// <summary>
        /// Backing cache for the Fields property, shared by all instances of this class; it stays
        /// null until Fields is first read.
        /// </summary>
        protected static Fields fields;

        /// <summary>
        /// Amount setters compare with Nullable.Equals. Null to null, or an equal amount, returns
        /// early without an event, while null to 0 counts as a change and raises one. GDist fills
        /// slot 0 of GetPaymentAmounts, and slot 9 as well when IraSep is "Y".
        /// </summary>
        [QuaveNix(ShortDescription = "Box 1: Gross Distribution")]
        public decimal? GDist
        {
            get { return _GDist; }
            set
            {
                if (Nullable.Equals(_GDist, value)) return;
                _GDist = value;
                OnPropertyChanged("GDist");
            }
        }
        private decimal? _GDist;

        [QuaveNix(ShortDescription = "Box 2a: Taxable Amount")]
        public decimal? TaxAmt
        {
            get { return _TaxAmt; }
            set
            {
                if (Nullable.Equals(_TaxAmt, value)) return;
                _TaxAmt = value;
                OnPropertyChanged("TaxAmt");
            }
        }
        private decimal? _TaxAmt;

        /// <summary>
        /// Persisted side of the box 2b flag: the Column attribute maps this private property to
        /// the TaNotDet column, while the public TaNotDet is NotMapped. It raises change events
        /// under both names, so listeners bound to either the public or the mapped name see the
        /// update.
        /// </summary>
        [Column("TaNotDet")]
        [MaxLength(1)]
        private string _TaNotDet
        {
            get { return __TaNotDet; }
            set
            {
                if (string.Equals(__TaNotDet, value, StringComparison.Ordinal)) return;
                __TaNotDet = value;
                OnPropertyChanged("TaNotDet");
                OnPropertyChanged("_TaNotDet");
            }
        }
        private string __TaNotDet;
        /// <summary>
        /// The early return compares the raw input with the stored value, so only differing input
        /// is passed through ConvertValueToYesNo. The converted value then goes to the mapped
        /// setter, whose own ordinal check decides whether anything is actually stored.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 2b: Taxable amount not determined")]
        public string TaNotDet
        {
            get { return _TaNotDet; }
            set
            {
                if (string.Equals(TaNotDet, value, StringComparison.Ordinal)) return;
                _TaNotDet = ConvertValueToYesNo(value);
                OnPropertyChanged("TaNotDet");
            }
        }

        /// <summary>
        /// Same shadow pattern as _TaNotDet, mapping the total distribution flag to the TotDist
        /// column and raising events under both names.
        /// </summary>
        [Column("TotDist")]
        [MaxLength(1)]
        private string _TotDist
        {
            get { return __TotDist; }
            set
            {
                if (string.Equals(__TotDist, value, StringComparison.Ordinal)) return;
                __TotDist = value;
                OnPropertyChanged("TotDist");
                OnPropertyChanged("_TotDist");
            }
        }
        private string __TotDist;
        /// <summary>
        /// Public face of the total distribution flag; input that differs from the stored value is
        /// converted by ConvertValueToYesNo before it reaches _TotDist.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 2b: Total distribution")]
        [NotMapped]
        public string TotDist
        {
            get { return _TotDist; }
            set
            {
                if (string.Equals(TotDist, value, StringComparison.Ordinal)) return;
                _TotDist = ConvertValueToYesNo(value);
                OnPropertyChanged("TotDist");
            }
        }

        [QuaveNix(ShortDescription = "Box 3: Capital gain (included in box 2a)")]
        public decimal? CapGain
        {
            get { return _CapGain; }
            set
            {
                if (Nullable.Equals(_CapGain, value)) return;
                _CapGain = value;
                OnPropertyChanged("CapGain");
            }
        }
        private decimal? _CapGain;

        /// <summary>
        /// FedTax fills slot 3 of GetPaymentAmounts, and Get1096Values takes the first item of its
        /// tuple from that slot.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
        public decimal? FedTax
        {
            get { return _FedTax; }
            set
            {
                if (Nullable.Equals(_FedTax, value)) return;
                _FedTax = value;
                OnPropertyChanged("FedTax");
            }
        }
        private decimal? _FedTax;

        [QuaveNix(ShortDescription = "Box 5: Employee contributions / Designated Roth contributions or insurance premiums")]
        public decimal? EEContrib
        {
            get { return _EEContrib; }
            set
            {
                if (Nullable.Equals(_EEContrib, value)) return;
                _EEContrib = value;
                OnPropertyChanged("EEContrib");
            }
        }
        private decimal? _EEContrib;

        [QuaveNix(ShortDescription = "Box 6: Net unrealized appreciation in employer's securities")]
        public decimal? ErSec
        {
            get { return _ErSec; }
            set
            {
                if (Nullable.Equals(_ErSec, value)) return;
                _ErSec = value;
                OnPropertyChanged("ErSec");
            }
        }
        private decimal? _ErSec;

        /// <summary>
        /// Up to two characters. BeforeSave uppercases it whenever it appears among the changes,
        /// and Validate2 rejects null, empty or whitespace-only values.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 7: Distribution code(s)")]
        [MaxLength(2)]
        public string Category
        {
            get { return _Category; }
            set
            {
                if (string.Equals(_Category, value, StringComparison.Ordinal)) return;
                _Category = value;
                OnPropertyChanged("Category");
            }
        }
        private string _Category;

        /// <summary>
        /// Stored as up to four characters of text; no format check is applied to it in this class.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 11: 1st year of desig Roth contrib")]
        [MaxLength(4)]
        public string RothYear
        {
            get { return _RothYear; }
            set
            {
                if (string.Equals(_RothYear, value, StringComparison.Ordinal)) return;
                _RothYear = value;
                OnPropertyChanged("RothYear");
            }
        }
        private string _RothYear;

        /// <summary>
        /// Mapped side of the IRA/SEP/SIMPLE flag. GetPaymentAmounts compares the public IraSep
        /// with "Y" by exact string equality, so this stored value decides whether GDist is also
        /// placed in slot 9.
        /// </summary>
        [Column("IraSep")]
        [MaxLength(1)]
        private string _IraSep
        {
            get { return __IraSep; }
            set
            {
                if (string.Equals(__IraSep, value, StringComparison.Ordinal)) return;
                __IraSep = value;
                OnPropertyChanged("IraSep");
                OnPropertyChanged("_IraSep");
            }
        }
        private string __IraSep;
        /// <summary>
        /// Public face of the IRA/SEP/SIMPLE flag; differing input is converted by
        /// ConvertValueToYesNo and then stored through _IraSep.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 7: IRA/SEP/SIMPLE")]
        public string IraSep
        {
            get { return _IraSep; }
            set
            {
                if (string.Equals(IraSep, value, StringComparison.Ordinal)) return;
                _IraSep = ConvertValueToYesNo(value);
                OnPropertyChanged("IraSep");
            }
        }

        [QuaveNix(ShortDescription = "Box 8: Other Amount")]
        public decimal? OtherAmt
        {
            get { return _OtherAmt; }
            set
            {
                if (Nullable.Equals(_OtherAmt, value)) return;
                _OtherAmt = value;
                OnPropertyChanged("OtherAmt");
            }
        }
        private decimal? _OtherAmt;

        /// <summary>
        /// OtherPerc and Perc are doubles, not decimals. Validate2 limits both to 0 through 99
        /// inclusive when they are set, and CreateSecondCorrection resets them to 0 rather than to
        /// default(decimal).
        /// </summary>
        [QuaveNix(ShortDescription = "Box 8: Other Percentage")]
        public double? OtherPerc
        {
            get { return _OtherPerc; }
            set
            {
                if (Nullable.Equals(_OtherPerc, value)) return;
                _OtherPerc = value;
                OnPropertyChanged("OtherPerc");
            }
        }
        private double? _OtherPerc;

        [QuaveNix(ShortDescription = "Box 9a: Your percentage of total distribution")]
        public double? Perc
        {
            get { return _Perc; }
            set
            {
                if (Nullable.Equals(_Perc, value)) return;
                _Perc = value;
                OnPropertyChanged("Perc");
            }
        }
        private double? _Perc;

        [QuaveNix(ShortDescription = "Box 9b: Total employee contributions")]
        public decimal? TotalEmpContrib
        {
            get { return _TotalEmpContrib; }
            set
            {
                if (Nullable.Equals(_TotalEmpContrib, value)) return;
                _TotalEmpContrib = value;
                OnPropertyChanged("TotalEmpContrib");
            }
        }
        private decimal? _TotalEmpContrib;

        [QuaveNix(ShortDescription = "Box 10: Amount allocated to IRR within 5 years")]
        public decimal? Irr
        {
            get { return _Irr; }
            set
            {
                if (Nullable.Equals(_Irr, value)) return;
                _Irr = value;
                OnPropertyChanged("Irr");
            }
        }
        private decimal? _Irr;

        /// <summary>
        /// The only field that CreateSecondCorrection clears to null on the original instance
        /// instead of zeroing.
        /// </summary>
        [QuaveNix(ShortDescription = "Date of payment")]
        public DateTime? DateOfPayment
        {
            get { return _DateOfPayment; }
            set
            {
                if (Nullable.Equals(_DateOfPayment, value)) return;
                _DateOfPayment = value;
                OnPropertyChanged("DateOfPayment");
            }
        }
        private DateTime? _DateOfPayment;

        /// <summary>
        /// State code of up to two characters. It is uppercased in BeforeSave and compared with St2
        /// in Validate2's combined filing rule.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 13: State 1")]
        [MaxLength(2)]
        public string St1
        {
            get { return _St1; }
            set
            {
                if (string.Equals(_St1, value, StringComparison.Ordinal)) return;
                _St1 = value;
                OnPropertyChanged("St1");
            }
        }
        private string _St1;

        /// <summary>
        /// First state distribution; it is not part of the payment array and is only zeroed on the
        /// original when a second correction is created.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 14: State distribution 1")]
        public decimal? StDist1
        {
            get { return _StDist1; }
            set
            {
                if (Nullable.Equals(_StDist1, value)) return;
                _StDist1 = value;
                OnPropertyChanged("StDist1");
            }
        }
        private decimal? _StDist1;

        [QuaveNix(ShortDescription = "Box 12: State tax withheld 1")]
        public decimal? StTax1
        {
            get { return _StTax1; }
            set
            {
                if (Nullable.Equals(_StTax1, value)) return;
                _StTax1 = value;
                OnPropertyChanged("StTax1");
            }
        }
        private decimal? _StTax1;

        /// <summary>
        /// Locality name of up to eleven characters, uppercased by BeforeSave when changed.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 16: Name of locality 1")]
        [MaxLength(11)]
        public string Local1
        {
            get { return _Local1; }
            set
            {
                if (string.Equals(_Local1, value, StringComparison.Ordinal)) return;
                _Local1 = value;
                OnPropertyChanged("Local1");
            }
        }
        private string _Local1;

        [QuaveNix(ShortDescription = "Box 17: Local distribution 1")]
        public decimal? LocalDist1
        {
            get { return _LocalDist1; }
            set
            {
                if (Nullable.Equals(_LocalDist1, value)) return;
                _LocalDist1 = value;
                OnPropertyChanged("LocalDist1");
            }
        }
        private decimal? _LocalDist1;

        [QuaveNix(ShortDescription = "Box 15: Local tax withheld 1")]
        public decimal? LocalTax1
        {
            get { return _LocalTax1; }
            set
            {
                if (Nullable.Equals(_LocalTax1, value)) return;
                _LocalTax1 = value;
                OnPropertyChanged("LocalTax1");
            }
        }
        private decimal? _LocalTax1;

        /// <summary>
        /// When combined federal/state filing is on, Validate2 rejects a St2 that is a different
        /// listed IRS state code from St1. That result flags the whole second state and local
        /// group.
        /// </summary>
        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 13: State 2")]
        public string St2
        {
            get { return _St2; }
            set
            {
                if (string.Equals(_St2, value, StringComparison.Ordinal)) return;
                _St2 = value;
                OnPropertyChanged("St2");
            }
        }
        private string _St2;

        [QuaveNix(ShortDescription = "Box 14: State distribution 2")]
        public decimal? StDist2
        {
            get { return _StDist2; }
            set
            {
                if (Nullable.Equals(_StDist2, value)) return;
                _StDist2 = value;
                OnPropertyChanged("StDist2");
            }
        }
        private decimal? _StDist2;

        /// <summary>
        /// Second state tax withheld; like the other state and local amounts, it stays out of
        /// GetPaymentAmounts.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 12: State tax withheld 2")]
        public decimal? StTax2
        {
            get { return _StTax2; }
            set
            {
                if (Nullable.Equals(_StTax2, value)) return;
                _StTax2 = value;
                OnPropertyChanged("StTax2");
            }
        }
        private decimal? _StTax2;

        [QuaveNix(ShortDescription = "Box 16: Name of locality 2")]
        [MaxLength(11)]
        public string Local2
        {
            get { return _Local2; }
            set
            {
                if (string.Equals(_Local2, value, StringComparison.Ordinal)) return;
                _Local2 = value;
                OnPropertyChanged("Local2");
            }
        }
        private string _Local2;

        [QuaveNix(ShortDescription = "Box 17: Local distribution 2")]
        public decimal? LocalDist2
        {
            get { return _LocalDist2; }
            set
            {
                if (Nullable.Equals(_LocalDist2, value)) return;
                _LocalDist2 = value;
                OnPropertyChanged("LocalDist2");
            }
        }
        private decimal? _LocalDist2;

        [QuaveNix(ShortDescription = "Box 15: Local tax withheld 2")]
        public decimal? LocalTax2
        {
            get { return _LocalTax2; }
            set
            {
                if (Nullable.Equals(_LocalTax2, value)) return;
                _LocalTax2 = value;
                OnPropertyChanged("LocalTax2");
            }
        }
        private decimal? _LocalTax2;

        /// <summary>
        /// Applies the defaults, so a new payee starts with all three flags set to "N" through
        /// their converting setters.
        /// </summary>
        public Payee1099R()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Built by Item.GetFields on the first read and reused afterwards. GetPaymentAmountNames
        /// looks entries up by property name, so each key used there names a property of this
        /// class.
        /// </summary>
        [NotMapped]
        public static Fields Fields
        {
            get
            {
                if (fields == null) fields = Item.GetFields(typeof(Payee1099R));
                return fields;
            }
        }

        /// <summary>
        /// Labels aligned index for index with GetPaymentAmounts. Slot 9 reuses the gross
        /// distribution label because that slot holds GDist for IRA/SEP/SIMPLE forms. The null
        /// entries (6 and 11 to 15) match slots that GetPaymentAmounts never fills.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new[]
                {
                    Fields["GDist"].ShortDescription,
                    Fields["TaxAmt"].ShortDescription,
                    Fields["CapGain"].ShortDescription,
                    Fields["FedTax"].ShortDescription,
                    Fields["EEContrib"].ShortDescription,
                    Fields["ErSec"].ShortDescription,
                    null,
                    Fields["OtherAmt"].ShortDescription,
                    Fields["TotalEmpContrib"].ShortDescription,
                    Fields["GDist"].ShortDescription,
                    Fields["Irr"].ShortDescription,
                    null,
                    null,
                    null,
                    null,
                    null
                };
        }

        /// <summary>
        /// Returns 16 amounts, with unassigned slots left null. Example: GDist 5000 with IraSep "Y"
        /// gives values[0] = 5000 and values[9] = 5000; with IraSep "N", slot 9 stays null. Any
        /// reordering here needs the same change in GetPaymentAmountNames.
        /// </summary>
        public decimal?[] GetPaymentAmounts()
        {
            var values = new decimal?[16];
            values[0] = GDist;
            values[1] = TaxAmt;
            values[2] = CapGain;
            values[3] = FedTax;
            values[4] = EEContrib;
            values[5] = ErSec;
            values[7] = OtherAmt;
            values[8] = TotalEmpContrib;
            if (IraSep == "Y")
            {
                values[9] = GDist;
            }
            values[10] = Irr;

            return values;
        }

        /// <summary>
        /// Takes FedTax from slot 3 and GDist from slot 0 of the payment array, and always passes
        /// false as the third item. Example: FedTax 200 and GDist 5000 give (200, 5000, false).
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            decimal?[] values = GetPaymentAmounts();
            return new Tuple<decimal?, decimal?, bool>(values[3], values[0], false);
        }

        /// <summary>
        /// Builds the second record of a correction pair. Utilities.CopyPayeeForSecondCorrection
        /// creates the new payee, and every form field is copied onto it. Only after that are this
        /// instance's amounts reset, so the copy keeps the real figures.
        /// </summary>
        public Payee1099R CreateSecondCorrection()
        {
            Payee1099R second = Utilities.CopyPayeeForSecondCorrection(this);
            second.GDist = GDist;
            second.TaxAmt = TaxAmt;
            second.TaNotDet = TaNotDet;
            second.TotDist = TotDist;
            second.CapGain = CapGain;
            second.FedTax = FedTax;
            second.EEContrib = EEContrib;
            second.ErSec = ErSec;
            second.Category = Category;
            second.RothYear = RothYear;
            second.IraSep = IraSep;
            second.OtherAmt = OtherAmt;
            second.OtherPerc = OtherPerc;
            second.Perc = Perc;
            second.TotalEmpContrib = TotalEmpContrib;
            second.Irr = Irr;
            second.DateOfPayment = DateOfPayment;
            second.St1 = St1;
            second.StDist1 = StDist1;
            second.StTax1 = StTax1;
            second.Local1 = Local1;
            second.LocalDist1 = LocalDist1;
            second.LocalTax1 = LocalTax1;
            second.St2 = St2;
            second.StDist2 = StDist2;
            second.StTax2 = StTax2;
            second.Local2 = Local2;
            second.LocalDist2 = LocalDist2;
            second.LocalTax2 = LocalTax2;

            // Each amount that has a value is set to zero, while amounts that were null stay null,
            // so an empty box does not turn into 0. Text fields, codes and flags are left
            // unchanged on this instance. Example: GDist 5000 and CapGain null leave GDist 0 and
            // CapGain null here, while second holds 5000 and null.
            if (GDist.HasValue)
            {
                GDist = default(decimal);
            }
            if (TaxAmt.HasValue)
            {
                TaxAmt = default(decimal);
            }
            if (CapGain.HasValue)
            {
                CapGain = default(decimal);
            }
            if (FedTax.HasValue)
            {
                FedTax = default(decimal);
            }
            if (EEContrib.HasValue)
            {
                EEContrib = default(decimal);
            }
            if (ErSec.HasValue)
            {
                ErSec = default(decimal);
            }
            if (OtherAmt.HasValue)
            {
                OtherAmt = default(decimal);
            }
            if (OtherPerc.HasValue)
            {
                OtherPerc = 0;
            }
            if (Perc.HasValue)
            {
                Perc = 0;
            }
            if (TotalEmpContrib.HasValue)
            {
                TotalEmpContrib = default(decimal);
            }
            if (Irr.HasValue)
            {
                Irr = default(decimal);
            }
            // The payment date is cleared to null rather than reset to a default date.
            if(DateOfPayment.HasValue)
            {
                DateOfPayment = null;
            }
            if (StDist1.HasValue)
            {
                StDist1 = default(decimal);
            }
            if (StTax1.HasValue)
            {
                StTax1 = default(decimal);
            }
            if (LocalDist1.HasValue)
            {
                LocalDist1 = default(decimal);
            }
            if (LocalTax1.HasValue)
            {
                LocalTax1 = default(decimal);
            }
            if (StDist2.HasValue)
            {
                StDist2 = default(decimal);
            }
            if (StTax2.HasValue)
            {
                StTax2 = default(decimal);
            }
            if (LocalDist2.HasValue)
            {
                LocalDist2 = default(decimal);
            }
            if (LocalTax2.HasValue)
            {
                LocalTax2 = default(decimal);
            }

            // The original, now holding zeroed amounts, and the returned copy, holding the
            // figures, together form the pair.
            return second;
        }

        /// <summary>
        /// Runs the base logic first. Then, for each change whose property is one of the five code
        /// fields, it rewrites that field in upper case using the current culture, and null stays
        /// null. Reassigning through the setter raises an event only if the case actually changed:
        /// "ny" becomes "NY", while "NY" returns early.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);
            // One field can be uppercased more than once if it appears in several change items;
            // the repeat finds the value unchanged and returns early.
            foreach (var change in Changes)
            {
                switch (change.PropertyName)
                {
                    case "Category":
                        Category = Category == null ? null : Category.ToUpper();
                        break;
                    case "Local1":
                        Local1 = Local1 == null ? null : Local1.ToUpper();
                        break;
                    case "Local2":
                        Local2 = Local2 == null ? null : Local2.ToUpper();
                        break;
                    case "St1":
                        St1 = St1 == null ? null : St1.ToUpper();
                        break;
                    case "St2":
                        St2 = St2 == null ? null : St2.ToUpper();
                        break;
                }
            }
        }

        /// <summary>
        /// Base defaults come first, then the three flags are set through their public setters.
        /// This way the values pass through ConvertValueToYesNo before reaching the mapped columns.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            TaNotDet = "N";
            TotDist = "N";
            IraSep = "N";
        }

        /// <summary>
        /// Lazily yields one result per failing rule, each naming the property or properties at
        /// fault. Every rule is checked independently, so one form can produce several results.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (ValueIsNegative(GDist))
            {
                yield return new ValidationResult("Gross distribution must be a positive amount", new[] { "GDist" });
            }
            if (ValueIsNegative(TaxAmt))
            {
                yield return new ValidationResult("Taxable amount must be a positive amount", new[] { "TaxAmt" });
            }
            if (ValueIsNegative(CapGain))
            {
                yield return new ValidationResult("Cap gains amount must be a positive amount", new[] { "CapGain" });
            }
            if (ValueIsNegative(FedTax))
            {
                yield return new ValidationResult("Federal income tax withheld must be a positive amount", new[] { "FedTax" });
            }
            if (ValueIsNegative(EEContrib))
            {
                yield return new ValidationResult("Empl contrib... must be a positive amount", new[] { "EEContrib" });
            }
            if (ValueIsNegative(ErSec))
            {
                yield return new ValidationResult("Unrealized appr in emp securities must be a positive amount", new[] { "ErSec" });
            }
            if (ValueIsNegative(OtherAmt))
            {
                yield return new ValidationResult("Other amount must be a positive amount", new[] { "OtherAmt" });
            }
            if (ValueIsNegative(TotalEmpContrib))
            {
                yield return new ValidationResult("Total employee contribution must be a positive amount", new[] { "TotalEmpContrib" });
            }
            // Lifted comparisons against null yield false, so an unset percentage passes. The
            // range is 0 to 99 inclusive, so 99.5 or -1 fails.
            if (OtherPerc < 0 || OtherPerc > 99)
            {
                yield return new ValidationResult("Other % must be between 0 and 99", new[] { "OtherPerc" });
            }
            if (Perc < 0 || Perc > 99)
            {
                yield return new ValidationResult("Other % must be between 0 and 99", new[] { "Perc" });
            }
            // The distribution code is the only field this method requires to be present.
            if (string.IsNullOrWhiteSpace(Category))
            {
                yield return new ValidationResult("Distribution code is required", new[] { "Category" });
            }
            // Applies only when the payer uses combined federal/state filing. Two state entries
            // that differ ignoring case, and that are both values in the IRS state code map,
            // cannot share one form. If either entry is not among the map's values, the rule does
            // not fire.
            if (Payer.FedStateFiling == "Y" &&
                !string.Equals(St1, St2, StringComparison.CurrentCultureIgnoreCase) &&
                Utilities.GetIRSStateCodes().ContainsValue(St1) && 
                Utilities.GetIRSStateCodes().ContainsValue(St2))
            {
                yield return new ValidationResult(string.Format("{0} and {1} can't be on the same form when using Combined Federal/State Filing", St1, St2), new[] { "St2", "StDist2", "StTax2", "Local2", "LocalDist2", "LocalTax2" });
            }
        }
    }
}

/*
 * Stores one 1099-OID payee record in the "1099OIDs" table: nullable box amounts, two state slots
 * and a description, whose setters raise a change notification only when the value actually
 * differs. The amounts are exposed in three shapes: a fixed 18-slot array with a matching array of
 * labels, 1096 totals taken from slot positions in that array, and a lettered Amount sequence that
 * adds per-state rows. Field metadata is built on first use and cached in a static shared by every
 * instance. The rest prepares corrections and copies, uppercases the description before saving,
 * and yields validation errors.
 */
using QuaveNix.Printing;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace QuaveNix.Data
{
    [Serializable, Table("1099OIDs")]
    public class Payee1099OID : Payee, IFIRESystemPayee<Payee1099OID>, IFIRESystemPayee
    {
        private decimal? _OIssue;

        [QuaveNix(ShortDescription = "Box 1: Original issue discount")]
        public decimal? OIssue
        {
            get => _OIssue;
            // Each setter compares before assigning, so writing the same value raises no
            // notification.
            set { if (_OIssue != value) { _OIssue = value; OnPropertyChanged(nameof(OIssue)); } }
        }

        private decimal? _OInt;
        [QuaveNix(ShortDescription = "Box 2:  Other periodic interest")]
        public decimal? OInt
        {
            get { return _OInt; }
            // From here on the notified name is a string literal, so renaming a property also
            // means editing its literal, or listeners will get a name that no longer exists.
            set { if (_OInt != value) { _OInt = value; OnPropertyChanged("OInt"); } }
        }

        private decimal? _Penalty;
        [QuaveNix(ShortDescription = "Box 3: Early withdrawal penalty")]
        public decimal? Penalty
        {
            get { return _Penalty; }
            set { if (_Penalty != value) { _Penalty = value; OnPropertyChanged("Penalty"); } }
        }

        private decimal? _FedTax;
        [QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
        public decimal? FedTax
        {
            get { return _FedTax; }
            set { if (_FedTax != value) { _FedTax = value; OnPropertyChanged("FedTax"); } }
        }

        private decimal? _MarketDiscount;
        [QuaveNix(ShortDescription = "Box 5: Market discount")]
        public decimal? MarketDiscount
        {
            get { return _MarketDiscount; }
            set { if (_MarketDiscount != value) { _MarketDiscount = value; OnPropertyChanged("MarketDiscount"); } }
        }

        private decimal? _AcquisitionPrem;
        [QuaveNix(ShortDescription = "Box 6:  Acquisition premium")]
        public decimal? AcquisitionPrem
        {
            get { return _AcquisitionPrem; }
            set { if (_AcquisitionPrem != value) { _AcquisitionPrem = value; OnPropertyChanged("AcquisitionPrem"); } }
        }

        private decimal? _Orig;
        [QuaveNix(ShortDescription = "Box 8: Original issue discount on US Treasury obligations")]
        public decimal? Orig
        {
            get { return _Orig; }
            set { if (_Orig != value) { _Orig = value; OnPropertyChanged("Orig"); } }
        }

        private decimal? _InvExp;
        [QuaveNix(ShortDescription = "Box 9: Investment expenses")]
        public decimal? InvExp
        {
            get { return _InvExp; }
            set { if (_InvExp != value) { _InvExp = value; OnPropertyChanged("InvExp"); } }
        }

        private decimal? _BondPremium;
        [QuaveNix(ShortDescription = "Box 10: Bond premium")]
        public decimal? BondPremium
        {
            get { return _BondPremium; }
            set { if (_BondPremium != value) { _BondPremium = value; OnPropertyChanged("BondPremium"); } }
        }

        private decimal? _TaxExempt;
        [QuaveNix(ShortDescription = "Box 11: Tax-Exempt OID")]
        public decimal? TaxExempt
        {
            get { return _TaxExempt; }
            set { if (_TaxExempt != value) { _TaxExempt = value; OnPropertyChanged("TaxExempt"); } }
        }

        private string _St1;
        [MaxLength(2), QuaveNix(ShortDescription = "Box 12: State 1")]
        public string St1
        {
            get { return _St1; }
            set { if (_St1 != value) { _St1 = value; OnPropertyChanged("St1"); } }
        }

        private decimal? _StTax1;
        [QuaveNix(ShortDescription = "Box 14: State tax withheld 1")]
        public decimal? StTax1
        {
            get { return _StTax1; }
            set { if (_StTax1 != value) { _StTax1 = value; OnPropertyChanged("StTax1"); } }
        }

        private string _St2;
        [QuaveNix(ShortDescription = "Box 12: State 2"), MaxLength(2)]
        public string St2
        {
            get { return _St2; }
            set { if (_St2 != value) { _St2 = value; OnPropertyChanged("St2"); } }
        }

        private decimal? _StTax2;
        [QuaveNix(ShortDescription = "Box 14: State tax withheld 2")]
        public decimal? StTax2
        {
            get { return _StTax2; }
            set { if (_StTax2 != value) { _StTax2 = value; OnPropertyChanged("StTax2"); } }
        }

        /// <summary>
        /// The positions in this array must match GetPaymentAmounts slot for slot: 18 entries, with
        /// null at slots 7, 8 and 12 through 17. Labels are looked up by property name, so renaming
        /// a property breaks the lookup.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new string[] {
                Fields["OIssue"].ShortDescription,
                Fields["OInt"].ShortDescription,
                Fields["Penalty"].ShortDescription,
                Fields["FedTax"].ShortDescription,
                Fields["BondPremium"].ShortDescription,
                Fields["Orig"].ShortDescription,
                Fields["InvExp"].ShortDescription,
                null,
                null,
                Fields["MarketDiscount"].ShortDescription,
                Fields["AcquisitionPrem"].ShortDescription,
                Fields["TaxExempt"].ShortDescription,
                null,
                null,
                null,
                null,
                null,
                null
            };
        }

        /// <summary>
        /// The slot order (BondPremium at 4, MarketDiscount at 9) differs from the box order, and
        /// Get1096Values reads slots by index, so moving an entry changes which boxes are totalled.
        /// </summary>
        public decimal?[] GetPaymentAmounts()
        {
            var a = this;
            return new decimal?[]
            {
                a.OIssue,
                a.OInt,
                a.Penalty,
                a.FedTax,
                a.BondPremium,
                a.Orig,
                a.InvExp,
                null,
                null,
                a.MarketDiscount,
                a.AcquisitionPrem,
                a.TaxExempt,
                null,
                null,
                null,
                null,
                null,
                null
            };
        }

        /// <summary>Record B</summary>
        /// <returns>Tuple(Record A Value, Record B Value, Valid Edit) Is Valid Edit is true if the Edit is considered valid</returns>
        public new Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            // The first value is slot 3 (FedTax). The second sums slots 0, 1, 5, 9 and 10 (OIssue,
            // OInt, Orig, MarketDiscount, AcquisitionPrem), so 100 + 20 + 0 + 5 + 3 gives 128. The
            // third value is always false here.
            var a = GetPaymentAmounts();
            return new Tuple<decimal?, decimal?, bool>(a[3], Decimal.Add(new decimal?[] { a[0], a[1], a[5], a[9], a[10] }), false);
        }

        [NotMapped]
        public static Fields Fields
        {
            get
            {
                // The first access builds the metadata through Item.GetFields, and later accesses
                // return the cached static.
                if (fields == null)
                {
                    fields = Item.GetFields(typeof(Payee1099OID));
                }
                return fields;
            }
        }

        public new Payee1099OID CreateSecondCorrection()
        {
            // After the base copy the record is marked corrected, and every amount that had a
            // value is set to zero, so 150.00 becomes 0. An amount that was null on this record is
            // not set by this method.
            Payee1099OID a = Copy<Payee1099OID>();
            a.Corrected = "Y";
            if (OIssue.HasValue)
            {
                a.OIssue = 0;
            }
            if (OInt.HasValue)
            {
                a.OInt = 0;
            }
            if (Penalty.HasValue)
            {
                a.Penalty = 0;
            }
            if (FedTax.HasValue)
            {
                a.FedTax = 0;
            }
            if (MarketDiscount.HasValue)
            {
                a.MarketDiscount = 0;
            }
            if (AcquisitionPrem.HasValue)
            {
                a.AcquisitionPrem = 0;
            }
            if (Orig.HasValue)
            {
                a.Orig = 0;
            }
            if (InvExp.HasValue)
            {
                a.InvExp = 0;
            }
            if (BondPremium.HasValue)
            {
                a.BondPremium = 0;
            }
            if (TaxExempt.HasValue)
            {
                a.TaxExempt = 0;
            }
            // The state codes and the description are carried over unchanged, so the zeroed
            // correction still names the same states and description.
            a.St1 = St1;
            if (StTax1.HasValue)
            {
                a.StTax1 = 0;
            }
            a.St2 = St2;
            if (StTax2.HasValue)
            {
                a.StTax2 = 0;
            }
            a.Description = Description;
            return a;
        }

        private string _Description;
        [QuaveNix(ShortDescription = "Box 7: Description"), MaxLength(40)]
        public string Description
        {
            get { return _Description; }
            set { if (_Description != value) { _Description = value; OnPropertyChanged("Description"); } }
        }

        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            // Base handling runs first. Then each change whose name is "Description" uppercases
            // the value; a null description stays null.
            base.BeforeSave(Changes);
            foreach (ChangeItem ch in Changes)
            {
                switch (ch.PropertyName)
                {
                    case "Description":
                        // This assignment goes through the setter, so it raises a notification
                        // only if uppercasing changed the text.
                        Description = Description?.ToUpper();
                        break;
                }
            }
        }

        /// <summary>
        /// Yields lazily. Amounts come in box order with letter codes A to J, which is a different
        /// order from the payment-amount array.
        /// </summary>
        public override IEnumerable<Amount> GetAmounts()
        {
            Fields fs = Fields;
            yield return new Amount("OIssue", fs["OIssue"].ShortDescription, OIssue, "A");
            yield return new Amount("OInt", fs["OInt"].ShortDescription, OInt, "B");
            yield return new Amount("Penalty", fs["Penalty"].ShortDescription, Penalty, "C");
            yield return new Amount("FedTax", fs["FedTax"].ShortDescription, FedTax, "D");
            yield return new Amount("MarketDiscount", fs["MarketDiscount"].ShortDescription, MarketDiscount, "E");
            yield return new Amount("AcquisitionPrem", fs["AcquisitionPrem"].ShortDescription, AcquisitionPrem, "F");
            yield return new Amount("Orig", fs["Orig"].ShortDescription, Orig, "G");
            yield return new Amount("InvExp", fs["InvExp"].ShortDescription, InvExp, "H");
            yield return new Amount("BondPremium", fs["BondPremium"].ShortDescription, BondPremium, "I");
            yield return new Amount("TaxExempt", fs["TaxExempt"].ShortDescription, TaxExempt, "J");
            // TrimEnd removes trailing '1' and space characters from the label, so "Box 14: State
            // tax withheld 1" becomes "Box 14: State tax withheld". This unlabelled row is yielded
            // whether or not a state is set.
            yield return new Amount("StTax1", fs["StTax1"].ShortDescription.TrimEnd(new char[] { '1', ' ' }), StTax1, "O-1");
            var sl = StatesList.Default;
            if (!string.IsNullOrEmpty(St1))
            {
                // A second row is added only when St1 is non-empty. Its label and code use the
                // StatesList.Default entry for the code, or the raw code if the list has no such
                // key, e.g. "O-" + st + "-1".
                var st = sl.ContainsKey(St1) ? sl[St1] : St1;
                yield return new Amount("StTax1", fs["StTax1"].ShortDescription.TrimEnd(new char[] { '1', ' ' }) + " - " + st, StTax1, "O-" + st + "-1");
            }
            // The same pattern for the second slot, trimming '2' and spaces instead of '1'.
            yield return new Amount("StTax2", fs["StTax2"].ShortDescription.TrimEnd(new char[] { '2', ' ' }), StTax2, "O-2");
            if (!string.IsNullOrEmpty(St2))
            {
                var st = sl.ContainsKey(St2) ? sl[St2] : St2;
                yield return new Amount("StTax2", fs["StTax2"].ShortDescription.TrimEnd(new char[] { '2', ' ' }) + " - " + st, StTax2, "O-" + st + "-2");
            }
        }

        /// <summary>
        /// Returns null when ParentId is blank. Otherwise it runs a query against Context on every
        /// access, with no caching.
        /// </summary>
        [NotMapped] public virtual Payee1099OID Parent => string.IsNullOrWhiteSpace(ParentId) ? null : Context.Payee1099OIDs.FirstOrDefault(p => p.Id == ParentId);

        public Payee1099OID Copy()
        {
            // After the base copy, every property declared in this class is assigned explicitly,
            // keeping the values as they are (unlike CreateSecondCorrection, which zeroes them).
            Payee1099OID i = Copy<Payee1099OID>();
            i.OIssue = OIssue;
            i.OInt = OInt;
            i.Penalty = Penalty;
            i.FedTax = FedTax;
            i.MarketDiscount = MarketDiscount;
            i.AcquisitionPrem = AcquisitionPrem;
            i.Orig = Orig;
            i.InvExp = InvExp;
            i.BondPremium = BondPremium;
            i.TaxExempt = TaxExempt;
            i.St1 = St1;
            i.StTax1 = StTax1;
            i.St2 = St2;
            i.StTax2 = StTax2;
            i.Description = Description;
            return i;
        }

        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            // The negative-amount check covers only OIssue, OInt, Penalty, FedTax, InvExp and
            // BondPremium. MarketDiscount, AcquisitionPrem, Orig, TaxExempt and the state amounts
            // are not checked here.
            if (ValueIsNegative(OIssue))
                yield return new ValidationResult("Original issue must be a positive amount", new string[] { "OIssue" });
            if (ValueIsNegative(OInt))
                yield return new ValidationResult("Other interest must be a positive amount", new string[] { "OInt" });
            if (ValueIsNegative(Penalty))
                yield return new ValidationResult("Penalty must be a positive amount", new string[] { "Penalty" });
            if (ValueIsNegative(FedTax))
                yield return new ValidationResult("Federal tax withheld must be a positive amount", new string[] { "FedTax" });
            if (ValueIsNegative(InvExp))
                yield return new ValidationResult("Investment expense must be a positive amount", new string[] { "InvExp" });
            if (ValueIsNegative(BondPremium))
                yield return new ValidationResult("Bond Premium must be a positive amount", new string[] { "BondPremium" });
            // A description that is null, empty or only whitespace is reported as missing.
            if (string.IsNullOrWhiteSpace(Description))
                yield return new ValidationResult("Description is a required value", new string[] { "Description" });
            // The error is raised only when the payer uses combined federal/state filing, the two
            // codes differ ignoring case, and both appear as values in the IRS state-code map. For
            // example, "CA" and "NY" would both have to be found there. The error is attached to
            // St2 and StTax2.
            if ((Payer?.FedStateFiling == "Y") && !string.Equals(St1, St2, StringComparison.CurrentCultureIgnoreCase) && Utilities.GetIRSStateCodes().ContainsValue(St1) && Utilities.GetIRSStateCodes().ContainsValue(St2))
                yield return new ValidationResult(St1 + " and " + St2 + " can't be on the same form when using Combined Federal/State Filing", new string[] { "St2", "StTax2" });
            // Any non-blank e-file description is passed through as an error on EfileStatus.
            if (!string.IsNullOrWhiteSpace(EfileDescription))
                yield return new ValidationResult(EfileDescription, new string[] { "EfileStatus" });
            if (Globals.ValidateForIRIS)
            {
                // This check applies only under IRIS validation, and only to a record that is
                // corrected (anything other than "N") and not yet filed.
                if (Corrected != "N" && EfileStatus != "Filed")
                {
                    // A missing parent also makes this condition true, so a correction with no
                    // resolvable original is reported as well.
                    if (Parent?.InterfaceIdIsIris != true)
                        yield return new ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", new string[] { "Corrected" });
                }
            }
        }

        // Constants
        public const string TableName = "1099OIDs";
        public const string FileType = "1099OID";

        /// <summary>
        /// The static backing for Fields; it stays null until the first call to the getter.
        /// </summary>
        protected static Fields fields;
    }
}

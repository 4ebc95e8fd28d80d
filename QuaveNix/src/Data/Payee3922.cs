/*
 * Models one 3922 payee record whose eight boxes are nullable properties that raise a change
 * notice only when their value really changes. Box descriptions come from a cached Fields table
 * keyed by property name, and the payment-name and payment-amount arrays are built so that index i
 * in one labels index i in the other. Get1096Values totals slots taken from the amount array.
 * GetAmounts, Copy and CreateSecondCorrection build per-box views or copies of the record, and
 * Validate2 reports each negative amount under its property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using QuaveNix.Printing;

namespace QuaveNix.Data {
    [Serializable]
    [Table("3922s")]
    public class Payee3922 : Payee, IFIRESystemPayee<Payee3922> {
        #region TableName FileType Fields
        //Table name
        public const string TableName = "3922s";
        //1096 File Type
        public const string FileType = "3922";

        /// <summary>
        /// The property names the field lookups and amounts use.
        /// </summary>
        private static class _
        {
            /// <summary>
            /// nameof keeps these strings equal to the property names, so renaming a property also
            /// updates the Fields keys and the validation member names that use them.
            /// </summary>
            public const string FMVExercised = nameof(Payee3922.FMVExercised);
            public const string FMVGranted = nameof(Payee3922.FMVGranted);
            public const string PriceExercised = nameof(Payee3922.PriceExercised);
            public const string PriceGrantedDate = nameof(Payee3922.PriceGrantedDate);
            public const string Shares = nameof(Payee3922.Shares);
        }
        //List of known fields for the table and their configuration
        protected static Fields fields;
        #endregion

        #region Columns


        [QuaveNixAttribute(ShortDescription = "Box 1: Date option granted")]
        public DateTime? DateGranted {
            get { return dateGranted; }
            set {
                // An equal value returns early, so OnPropertyChanged is raised only on a real
                // change; Nullable.Equals treats two nulls as equal. Every box below follows the
                // same pattern.
                if (Nullable.Equals(dateGranted, value)) return;
                dateGranted = value;
                OnPropertyChanged("DateGranted");
            }
        }
        private DateTime? dateGranted;

        [QuaveNixAttribute(ShortDescription = "Box 2: Date option exercised")]
        public DateTime? DateExercised {
            get { return dateExercised; }
            set {
                if (Nullable.Equals(dateExercised, value)) return;
                dateExercised = value;
                OnPropertyChanged("DateExercised");
            }
        }
        private DateTime? dateExercised;

        [QuaveNixAttribute(ShortDescription = "Box 3: Fair market value on grant date")]
        public decimal? FMVGranted {
            get { return fmvGranted; }
            set {
                if (Nullable.Equals(fmvGranted, value)) return;
                fmvGranted = value;
                OnPropertyChanged("FMVGranted");
            }
        }
        private decimal? fmvGranted;

        [QuaveNixAttribute(ShortDescription = "Box 4: Fair market value on exercise date")]
        public decimal? FMVExercised {
            get { return fmvExercised; }
            set {
                if (Nullable.Equals(fmvExercised, value)) return;
                fmvExercised = value;
                OnPropertyChanged("FMVExercised");
            }
        }
        private decimal? fmvExercised;

        [QuaveNixAttribute(ShortDescription = "Box 5: Exercise price paid per share")]
        public decimal? PriceExercised {
            get { return priceExercised; }
            set {
                if (Nullable.Equals(priceExercised, value)) return;
                priceExercised = value;
                OnPropertyChanged("PriceExercised");
            }
        }
        private decimal? priceExercised;

        [QuaveNixAttribute(ShortDescription = "Box 6: No of shares transferred")]
        public double? Shares {
            get { return shares; }
            set {
                if (Nullable.Equals(shares, value)) return;
                shares = value;
                OnPropertyChanged("Shares");
            }
        }
        private double? shares;

        [QuaveNixAttribute(ShortDescription = "Box 7: Date legal title transferred")]
        public DateTime? DateTransferred {
            get { return dateTransferred; }
            set {
                if (Nullable.Equals(dateTransferred, value)) return;
                dateTransferred = value;
                OnPropertyChanged("DateTransferred");
            }
        }
        private DateTime? dateTransferred;

        [QuaveNixAttribute(ShortDescription = "Box 8: Exercise price per share on option date")]
        public double? PriceGrantedDate {
            get { return priceGrantedDate; }
            set {
                if (Nullable.Equals(priceGrantedDate, value)) return;
                priceGrantedDate = value;
                OnPropertyChanged("PriceGrantedDate");
            }
        }
        private double? priceGrantedDate;

        #endregion

        #region IRecipient Members

        [NotMapped]
        public static Fields Fields {
            // The table is built on first read and reused afterwards; the lists below look up its
            // ShortDescription values by property name.
            get {
                if (fields == null)
                    fields = GetFields(typeof(Payee3922));
                return fields;
            }
        }

        public static string[] GetPaymentAmountNames() {
            // Slots 2, 3, 4 and 7 label boxes 3, 4, 5 and 8 and line up with GetPaymentAmounts
            // index for index; the other 14 of the 18 slots are null.
            return new string[] { null, null, Fields[_.FMVGranted].ShortDescription, Fields[_.FMVExercised].ShortDescription,
                Fields[_.PriceExercised].ShortDescription, null, null, Fields[_.PriceGrantedDate].ShortDescription,
                null, null, null, null, null, null, null, null, null, null }; // 10 - 18
        }

        public decimal?[] GetPaymentAmounts() {
            // For a double? argument Convert.ToDecimal takes its object overload, so a null box 8
            // comes out as 0 rather than null, and a double outside decimal's range throws.
            return new decimal?[] { null, null, FMVGranted, FMVExercised, PriceExercised, null, null, Convert.ToDecimal(PriceGrantedDate),
                null, null, null, null, null, null, null, null, null, null }; // 10 - 18
        }

        /// <summary>
        /// Get value to display on 1099 forms.
        /// </summary>
        /// <returns>Item1 is sales amount. Item2 is header amount.</returns>
        public Tuple<decimal?, decimal?, bool> Get1096Values() {
            // Item1 is 0 and Item3 is false for every record of this form; only Item2 depends on
            // the box values.
            var values = GetPaymentAmounts();
            // Boxes 3, 4 and 5 are added and an empty box is left out; for example 10 + 12 + 8
            // gives 30, and 10 + null + 8 gives 18. Box 8 is not part of the total.
            return new Tuple<decimal?, decimal?, bool>(0, Decimal.Add(values[2], values[3], values[4]), false);
        }

        /// <summary>
        /// Builds a copy flagged Corrected = "Y" in which every box that holds a value is set to 0
        /// and the three dates are carried over. For example, an FMVGranted of 12.5 becomes 0,
        /// while a null box is not assigned and stays as Copy&lt;Payee3922&gt;() left it.
        /// </summary>
        public Payee3922 CreateSecondCorrection() {
            Payee3922 p = Copy<Payee3922>();
            p.Corrected = "Y";
            p.DateGranted = DateGranted;
            p.DateExercised = DateExercised;
            if (FMVGranted != null)
                p.FMVGranted = 0;
            if (FMVExercised != null)
                p.FMVExercised = 0;
            if (PriceExercised != null)
                p.PriceExercised = 0;
            if (Shares != null)
                p.Shares = 0;
            p.DateTransferred = DateTransferred;
            if (PriceGrantedDate != null)
                p.PriceGrantedDate = 0;
            return p;
        }

        public override IEnumerable<Amount> GetAmounts() {
            Fields fields = Fields;
            // Each Amount pairs a property name, its box description, its value and a letter code,
            // with A to D given in box order; Shares is left out. The iterator is lazy, so Fields
            // is only read once enumeration starts.
            yield return new Amount(_.FMVGranted, fields[_.FMVGranted].ShortDescription, FMVGranted, "A");
            yield return new Amount(_.FMVExercised, fields[_.FMVExercised].ShortDescription, FMVExercised, "B");
            yield return new Amount(_.PriceExercised, fields[_.PriceExercised].ShortDescription, PriceExercised, "C");
            decimal? v = null;
            // If the conversion throws, for example on NaN, the catch leaves v null. A null
            // PriceGrantedDate still becomes 0 through the object overload.
            try {
                v = Convert.ToDecimal(PriceGrantedDate);
            } catch { }
            yield return new Amount(_.PriceGrantedDate, fields[_.PriceGrantedDate].ShortDescription, v, "D");
        }

        [NotMapped]
        public virtual Payee3922 Parent {
            get {
                // A blank or whitespace ParentId gives null without a query; otherwise the first
                // Payee3922 in Context with that Id is returned, or null if none matches.
                if (!string.IsNullOrWhiteSpace(ParentId))
                    return Context.Payee3922s.FirstOrDefault(p => p.Id == ParentId);
                return null;
            }
        }

        /// <summary>
        /// Unlike CreateSecondCorrection, every box keeps its value here and Corrected is not set.
        /// </summary>
        public Payee3922 Copy() {
            Payee3922 p = Copy<Payee3922>();
            p.DateGranted = DateGranted;
            p.DateExercised = DateExercised;
            p.FMVGranted = FMVGranted;
            p.FMVExercised = FMVExercised;
            p.PriceExercised = PriceExercised;
            p.Shares = Shares;
            p.DateTransferred = DateTransferred;
            p.PriceGrantedDate = PriceGrantedDate;
            return p;
        }

        /// <summary>
        /// The checks run in box order and each negative value yields its own result naming its
        /// property, so a record with two negative boxes produces two results.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext) {
            if (ValueIsNegative(FMVGranted))
                yield return new ValidationResult(
                    "FMV when granted must be a positive amount",
                    new string[] { _.FMVGranted });

            if (ValueIsNegative(FMVExercised))
                yield return new ValidationResult(
                    "FMV when exercised must be a positive amount",
                    new string[] { _.FMVExercised });

            if (ValueIsNegative(PriceExercised))
                yield return new ValidationResult(
                    "Price exercised must be a positive amount",
                    new string[] { _.PriceExercised });

            if (ValueIsNegative(Shares))
                yield return new ValidationResult(
                    "Shares must be a positive amount",
                    new string[] { _.Shares });

            if (ValueIsNegative(PriceGrantedDate))
                yield return new ValidationResult(
                    "Price on granted date must be a positive amount",
                    new string[] { _.PriceGrantedDate });
        }
        #endregion


    }
}

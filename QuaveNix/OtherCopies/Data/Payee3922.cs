/*
 * Holds one Form 3922 payee record: grant, exercise and transfer dates, two fair market values,
 * two prices and a share count, each raising a change notification when its value changes.
 * GetPaymentAmountNames and GetPaymentAmounts build matching 16-slot arrays in which index = box
 * number − 1. Boxes 3, 4, 5 and 8 are filled; the dates and Shares are left null. Get1096Values
 * passes slots 2–4 on, so box 8 is not included. CreateSecondCorrection copies the values into a
 * new payee and zeroes this instance's numeric boxes. Validate2 runs only negative-value checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    [Serializable]
    [Table(TableName)]
    public class Payee3922 : Payee, IFIRESystemPayee<Payee3922>
    {
        /// <summary>
        /// Used by the [Table] attribute to pick the mapped table name.
        /// </summary>
        public const string TableName = "3922s";
        public const string FileType = "3922";

        #region Fields
        /// <summary>
        /// Stays null until the Fields getter first builds it, then serves every later lookup.
        /// </summary>
        protected static Fields fields;

        [QuaveNixAttribute(ShortDescription = "Box 1: Date option granted")]
        public DateTime? DateGranted
        {
            get { return dateGranted; }
            set
            {
                // Lifted nullable comparison: same value, or null over null, returns early without
                // a notification.
                if (dateGranted == value)
                    return;

                dateGranted = value;
                OnPropertyChanged("DateGranted");
            }
        }
        private DateTime? dateGranted;

        [QuaveNixAttribute(ShortDescription = "Box 2: Date option exercised")]
        public DateTime? DateExercised
        {
            get { return dateExercised; }
            set
            {
                if (dateExercised == value)
                    return;

                dateExercised = value;
                OnPropertyChanged("DateExercised");
            }
        }
        private DateTime? dateExercised;


        [QuaveNixAttribute(ShortDescription = "Box 3: Fair market value on grant date")]
        public decimal? FMVGranted
        {
            get { return fmvGranted; }
            set
            {
                if (fmvGranted == value)
                    return;

                fmvGranted = value;
                OnPropertyChanged("FMVGranted");
            }
        }
        private decimal? fmvGranted;

        [QuaveNixAttribute(ShortDescription = "Box 4: Fair market value on exercise date")]
        public decimal? FMVExercised
        {
            get { return fmvExercised; }
            set
            {
                if (fmvExercised == value)
                    return;

                fmvExercised = value;
                OnPropertyChanged("FMVExercised");
            }
        }
        private decimal? fmvExercised;

        [QuaveNixAttribute(ShortDescription = "Box 5: Exercise price paid per share")]
        public decimal? PriceExercised
        {
            get { return priceExercised; }
            set
            {
                if (priceExercised == value)
                    return;

                priceExercised = value;
                OnPropertyChanged("PriceExercised");
            }
        }
        private decimal? priceExercised;


        [QuaveNixAttribute(ShortDescription = "Box 6: No of shares transferred")]
        public double? Shares
        {
            get { return shares; }
            set
            {
                if (shares == value)
                    return;

                shares = value;
                OnPropertyChanged("Shares");
            }
        }
        private double? shares;


        [QuaveNixAttribute(ShortDescription = "Box 7: Date legal title transferred")]
        public DateTime? DateTransferred
        {
            get { return dateTransferred; }
            set
            {
                if (dateTransferred == value)
                    return;

                dateTransferred = value;
                OnPropertyChanged("DateTransferred");
            }
        }
        private DateTime? dateTransferred;

        /// <summary>
        /// Stored as double, unlike the decimal price boxes, so GetPaymentAmounts has to convert
        /// it.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 8: Exercise price per share on option date")]
        public double? PriceGrantedDate
        {
            get { return priceGrantedDate; }
            set
            {
                if (priceGrantedDate == value)
                    return;

                priceGrantedDate = value;
                OnPropertyChanged("PriceGrantedDate");
            }
        }
        private double? priceGrantedDate;

        /// <summary>
        /// Hides the base Fields with this type's metadata, computed once on first access.
        /// </summary>
        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                if (fields == null)
                    fields = Item.GetFields(typeof(Payee3922));
                return fields;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Returns the names given to the extra amounts.
        /// </summary>
        /// <returns></returns>
        public static string[] GetPaymentAmountNames()
        {
            // Names sit at indexes 2, 3, 4 and 7 (boxes 3, 4, 5 and 8). Box 6 (Shares) and box 7
            // (a date) are null. The order must stay aligned with GetPaymentAmounts.
            return new string[] {
                null, // Box1,
                null, // Box2,
                Fields["FMVGranted"].ShortDescription, // box 3
                Fields["FMVExercised"].ShortDescription, // Box 4 
                Fields["PriceExercised"].ShortDescription, // Box 5 
                null, // Box6
                null, // box 7
                Fields["PriceGrantedDate"].ShortDescription, // Box 8
                null, null, null, null, null, null, null, null // rest of the boxes don't exist
            };
        }

        /// <summary>
        /// Returns the values given to each amount in the same order of the above names.
        /// </summary>
        /// <returns></returns>
        public decimal?[] GetPaymentAmounts()
        {
            // Convert.ToDecimal with a double? argument binds to the object overload. An unset
            // PriceGrantedDate therefore gives 0m in slot 7 rather than null, while 3.25 gives
            // 3.25m.
            return new decimal?[] {
                default(decimal?), // Box1,
                default(decimal?), // Box2,
                FMVGranted, // box 3
                FMVExercised, // Box 4 
                PriceExercised, // Box 5 
                default(decimal?), // Box6
                default(decimal?), // box 7 
                Convert.ToDecimal(PriceGrantedDate), // Box 8
                default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?) // rest of the boxes don't exist
            };
        }

        /// <summary>
        /// If the payment is to be included in the 1096 form, then will return the two amounts that that form requires.
        /// The third item of the tuple is the magnetic media flag.
        /// If it does not go to the form, then both items of the tuple is null.
        /// </summary>
        /// <returns>A tuple with 2 amounts</returns>
        public new Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            // Passes only indexes 2, 3 and 4 (boxes 3–5) to Decimal.Add as the second tuple item.
            // Box 8 is not passed, the first item is default(decimal), which is 0, and the flag is
            // false.
            var values = GetPaymentAmounts();

            // specific rules
            return new Tuple<decimal?, decimal?, bool>(default(decimal), Decimal.Add(new decimal?[] { values[2], values[3], values[4] }), false);
        }

        /// <summary>
        /// p gets all eight box values first, and only after that are this instance's numeric boxes
        /// reset. Reversing the order would copy zeros. The three dates are not touched on either
        /// object.
        /// </summary>
        public Payee3922 CreateSecondCorrection()
        {
            // copy over the header details
            var p = Utilities.CopyPayeeForSecondCorrection(this);

            p.DateGranted = this.DateGranted;
            p.DateExercised = this.DateExercised;
            p.FMVGranted = this.FMVGranted;
            p.FMVExercised = this.FMVExercised;
            p.PriceExercised = this.PriceExercised;
            p.Shares = this.Shares;
            p.DateTransferred = this.DateTransferred;
            p.PriceGrantedDate = this.PriceGrantedDate;

            // Only boxes holding a value are zeroed; null boxes stay null. For example, FMVGranted
            // 40 becomes 0 here while p keeps 40.
            if (FMVGranted.HasValue)
                FMVGranted = 0;
            if (FMVExercised.HasValue)
                FMVExercised = 0;
            if (PriceExercised.HasValue)
                PriceExercised = 0;
            if (Shares.HasValue)
                Shares = 0;
            if (PriceGrantedDate.HasValue)
                PriceGrantedDate = 0;

            // return the new object
            return p;
        }

        /// <summary>
        /// Lazily yields one result per negative numeric box, tagged with the property name. Only
        /// the five numeric fields are checked; dates and their presence are not.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (ValueIsNegative(this.FMVGranted))
                yield return new ValidationResult("FMV when granted must be a positive amount", new string[] { "FMVGranted" });
            if (ValueIsNegative(this.FMVExercised))
                yield return new ValidationResult("FMV when exercised must be a positive amount", new string[] { "FMVExercised" });
            if (ValueIsNegative(this.PriceExercised))
                yield return new ValidationResult("Price exercised must be a positive amount", new string[] { "PriceExercised" });
            if (ValueIsNegative(this.Shares))
                yield return new ValidationResult("Shares must be a positive amount", new string[] { "Shares" });
            if (ValueIsNegative(this.PriceGrantedDate))
                yield return new ValidationResult("Price on granted date must be a positive amount", new string[] { "PriceGrantedDate" });
        }

        #endregion
    }
}

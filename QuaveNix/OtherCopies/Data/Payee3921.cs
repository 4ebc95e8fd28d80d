/*
 * Holds one Form 3921 payee record: two option dates, the exercise price and fair market value per
 * share, the share count and a corporation description, each raising a change notification when
 * its value actually changes. GetPaymentAmountNames and GetPaymentAmounts return matching 16-slot
 * arrays in which slot index = box number − 1. Get1096Values reads only slots 2 and 3 of the
 * amount array. CreateSecondCorrection hands back a copy of the box values and zeroes the numeric
 * boxes on this instance. BeforeSave upper-cases Description after the base class runs, and
 * Validate2 yields one result per failed check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    [Serializable]
    [Table(TableName)]
    public class Payee3921 : Payee, IFIRESystemPayee<Payee3921>
    {
        /// <summary>
        /// Feeds the [Table] attribute, so changing this string changes the table the class maps
        /// to.
        /// </summary>
        public const string TableName = "3921s";
        public const string FileType = "3921";

        #region Fields
        /// <summary>
        /// Holds the metadata from the Fields getter; it stays null until that getter first runs
        /// and is then reused.
        /// </summary>
        protected static Fields fields;

        [QuaveNixAttribute(ShortDescription = "Box 1: Date option granted")]
        public DateTime? DateGranted
        {
            get { return dateGranted; }
            set
            {
                // Nullable == is lifted, so assigning null over null, or the same date again,
                // returns here and raises no notification.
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

        [QuaveNixAttribute(ShortDescription = "Box 3: Exercise price per share")]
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


        [QuaveNixAttribute(ShortDescription = "Box 4: Fair market value per share on exercise date")]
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



        [QuaveNixAttribute(ShortDescription = "Box 5: No of shares transferred")]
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


        /// <summary>
        /// Caps the stored description at 100 characters.
        /// </summary>
        [MaxLength(100)]
        [QuaveNixAttribute(ShortDescription = "Box 6: Name, address, and EIN of corp stock")]
        public string Description
        {
            get { return description; }
            set
            {
                // string.Equals is ordinal and case-sensitive, so a change that only alters case
                // still counts as a change and notifies.
                if (string.Equals(description, value))
                    return;

                description = value;
                OnPropertyChanged("Description");
            }
        }
        private string description;



        /// <summary>
        /// Hides the base Fields with metadata read from this type, built on first access and
        /// cached in the static field.
        /// </summary>
        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                if (fields == null)
                    fields = Item.GetFields(typeof(Payee3921));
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
            // Sixteen slots, one per box position; only index 2 (box 3) and index 3 (box 4) carry
            // names. The order must match GetPaymentAmounts slot for slot.
            return new string[] {
                null, // Box1,
                null, // Box2,
                Fields["PriceExercised"].ShortDescription, // box 3
                Fields["FMVExercised"].ShortDescription, // Box 4 
                null, null, null, null, null, null, null, null, null, null, null, null // rest of the boxes don't exist
            };
        }

        /// <summary>
        /// Returns the values given to each amount in the same order of the above names.
        /// </summary>
        /// <returns></returns>
        public decimal?[] GetPaymentAmounts()
        {
            // Box 5 (Shares) is a double and is not placed here, so slot 4 stays null like the
            // other unused slots.
            return new decimal?[] {
                default(decimal?), // Box1,
                default(decimal?), // Box2,
                PriceExercised, // box 3
                FMVExercised, // Box 4 
                default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?) // rest of the boxes don't exist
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
            // The first tuple item is default(decimal), which becomes 0, not null. The second item
            // passes boxes 3 and 4 (indexes 2 and 3) to Decimal.Add. The magnetic media flag is
            // always false.
            var values = GetPaymentAmounts();
            // specific rules
            return new Tuple<decimal?, decimal?, bool>(default(decimal), Decimal.Add(new decimal?[] { values[2], values[3] }), false);
        }

        /// <summary>
        /// p receives all six box values, then this instance's numeric boxes that hold a value are
        /// set to 0. For example, PriceExercised 12.50 leaves p at 12.50 and this at 0. Dates and
        /// Description stay as they were on both objects.
        /// </summary>
        public Payee3921 CreateSecondCorrection()
        {
            // copy over the header details
            var p = Utilities.CopyPayeeForSecondCorrection(this);

            p.DateGranted = this.DateGranted;
            p.DateExercised = this.DateExercised;
            p.PriceExercised = this.PriceExercised;
            p.FMVExercised = this.FMVExercised;
            p.Shares = this.Shares;
            p.Description = this.Description;

            // The HasValue test keeps an empty box null instead of turning it into 0.
            if (PriceExercised.HasValue)
                PriceExercised = 0;

            if (FMVExercised.HasValue)
                FMVExercised = 0;

            if (Shares.HasValue)
                Shares = 0;

            // return the new object
            return p;
        }

        /// <summary>
        /// The base class runs first, then each change entry for Description upper-cases it. The ?.
        /// keeps null as null. A duplicate entry only upper-cases an already upper-case value
        /// again.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);

            foreach (var ch in Changes)
            {
                switch (ch.PropertyName)
                {
                    case "Description":
                        this.Description = this.Description?.ToUpper();
                        break;
                }
            }
        }

        /// <summary>
        /// An iterator: results are produced lazily as the caller enumerates, and every failed
        /// check yields its own result. Both dates are required. The three numbers are only checked
        /// through ValueIsNegative. Each result names its property so it can be tied to that
        /// member.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (!this.DateGranted.HasValue)
                yield return new ValidationResult("Date option granted must be a valid date", new string[] { "DateGranted" });
            if (!this.DateExercised.HasValue)
                yield return new ValidationResult("Date option exercised must be a valid date", new string[] { "DateExercised" });

            if (ValueIsNegative(this.PriceExercised))
                yield return new ValidationResult("Price exercised  must be a positive amount", new string[] { "PriceExercised" });

            if (ValueIsNegative(this.FMVExercised))
                yield return new ValidationResult("Full market value price must be a positive amount", new string[] { "FMVExercised" });

            if (ValueIsNegative(this.Shares))
                yield return new ValidationResult("Number of shares must be a positive amount", new string[] { "Shares" });
        }

        #endregion
    }
}

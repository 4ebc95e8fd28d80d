using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    /// <summary>
    /// Record for a 5498-ESA return: only boxes 1 and 2 exist, and both are amounts.
    /// </summary>
    [Serializable]
    [Table(TableName)]
    public class Payee5498ESA : Payee, IFIRESystemPayee<Payee5498ESA>
    {
        public const string TableName = "5498ESAs";
        public const string FileType = "5498ESA";

        #region Fields
        protected static Fields fields;

        [QuaveNixAttribute(ShortDescription = "Box 1: Coverdell ESA contributions")]
        public decimal? CoverdellESA
        {
            get { return coverdellESA; }
            set
            {
                if (coverdellESA == value)
                    return;

                coverdellESA = value;
                OnPropertyChanged("CoverdellESA");
            }
        }
        private decimal? coverdellESA;

        [QuaveNixAttribute(ShortDescription = "Box 2: Rollover contributions")]
        public decimal? Rollover
        {
            get { return rollover; }
            set
            {
                if (rollover == value)
                    return;

                rollover = value;
                OnPropertyChanged("Rollover");
            }
        }
        private decimal? rollover;

        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                if (fields == null)
                    fields = Item.GetFields(typeof(Payee5498ESA));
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
            // Box 1 and box 2 take indexes 0 and 1, followed by fourteen empty slots to fill the
            // sixteen positions.
            return new string[] {
				Fields["CoverdellESA"].ShortDescription, // Box1,
                Fields["Rollover"].ShortDescription, // Box2,
                null, null, null, null, null, null, null, null, null, null, null, null, null, null // rest of the boxes don't exist
            };
        }

        /// <summary>
        /// Returns the values given to each amount in the same order of the above names.
        /// </summary>
        /// <returns></returns>
        public decimal?[] GetPaymentAmounts()
        {
            // Same order as the names list; both arrays must keep sixteen entries so that indexes
            // line up.
            return new decimal?[] {
                CoverdellESA, // Box1,
                Rollover, // Box2,

                default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?), default(decimal?) // rest of the boxes don't exist
            };
        }

        /// <summary>
        /// If the payment is to be included in the 1096 form, then will return the two amounts that that form requires.
        /// The third item of the tuple is the magnetic media flag.
        /// If it does not go to the form, then both items of the tuple is null.
        /// </summary>
        /// <returns></returns>
        public new Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            // The first item is null here instead of zero as in the 3921 and 3922 records; the
            // second sums boxes 1 and 2, e.g. 2,000 + 500 gives 2,500.
            var values = GetPaymentAmounts();

            // specific rules
            return new Tuple<decimal?, decimal?, bool>(default(decimal?), Decimal.Add(new decimal?[] { values[0], values[1] }), false);
        }

        /// <summary>
        /// The copy takes the current contributions, and this record has only its filled amounts
        /// set back to 0.
        /// </summary>
        public Payee5498ESA CreateSecondCorrection()
        {
            // copy over the header details
            var p = Utilities.CopyPayeeForSecondCorrection(this);

            p.CoverdellESA = CoverdellESA;
            p.Rollover = Rollover;

            if (CoverdellESA.HasValue)
                CoverdellESA = 0;
            if (Rollover.HasValue)
                Rollover = 0;

            // return the new object
            return p;
        }

        /// <summary>
        /// Returns null instead of an empty sequence, so a caller that enumerates the result must
        /// allow for null.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            return null;
        }

        #endregion

    }
}

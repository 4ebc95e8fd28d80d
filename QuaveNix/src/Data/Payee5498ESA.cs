/*
 * Models one 5498-ESA payee record with two nullable contribution amounts, boxes 1 and 2, each
 * raising a change notice only when its value changes. The cached Fields table supplies the box
 * descriptions, and the name and amount arrays hold the two boxes in slots 0 and 1, lined up index
 * for index. Get1096Values totals those two slots. Copy, CreateSecondCorrection and GetAmounts
 * carry, zero or list the same two values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using QuaveNix.Printing;

namespace QuaveNix.Data {
    [Serializable]
    [Table("5498ESAs")]
    public class Payee5498ESA : Payee, IFIRESystemPayee<Payee5498ESA> {
        #region TableName FileType Fields
        //Table name
        public const string TableName = "5498ESAs";
        //1096 File Type
        public const string FileType = "5498ESA";

        /// <summary>
        /// The property names the field lookups and amounts use.
        /// </summary>
        private static class _
        {
            public const string CoverdellESA = nameof(Payee5498ESA.CoverdellESA);
            public const string Rollover = nameof(Payee5498ESA.Rollover);
        }
        //List of known fields for the table and their configuration
        protected static Fields fields;
        #endregion

        #region Columns


        [QuaveNixAttribute(ShortDescription = "Box 1: Coverdell ESA contributions")]
        public decimal? CoverdellESA {
            get { return coverdellESA; }
            set {
                // Returning early on an equal value keeps OnPropertyChanged from firing when
                // nothing changed; Rollover below works the same way.
                if (Nullable.Equals(coverdellESA, value)) return;
                coverdellESA = value;
                OnPropertyChanged("CoverdellESA");
            }
        }
        private decimal? coverdellESA;

        [QuaveNixAttribute(ShortDescription = "Box 2: Rollover contributions")]
        public decimal? Rollover {
            get { return rollover; }
            set {
                if (Nullable.Equals(rollover, value)) return;
                rollover = value;
                OnPropertyChanged("Rollover");
            }
        }
        private decimal? rollover;

        #endregion

        #region IRecipient Members

        [NotMapped]
        public static Fields Fields {
            get {
                // The table is built on first read and then reused for every later lookup by
                // property name.
                if (fields == null)
                    fields = GetFields(typeof(Payee5498ESA));
                return fields;
            }
        }

        public static string[] GetPaymentAmountNames() {
            // Slots 0 and 1 label boxes 1 and 2 and match GetPaymentAmounts index for index; the
            // remaining 16 of the 18 slots are null.
            return new string[] { Fields[_.CoverdellESA].ShortDescription, Fields[_.Rollover].ShortDescription, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null }; // 10 - 18
        }

        public decimal?[] GetPaymentAmounts() {
            return new decimal?[] { CoverdellESA, Rollover, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null }; // 10 - 18
        }

        /// <summary>
        /// Get value to display on 1099 forms.
        /// </summary>
        /// <returns>Item1 is sales amount. Item2 is header amount.</returns>
        public Tuple<decimal?, decimal?, bool> Get1096Values() {
            var values = GetPaymentAmounts();
            // Item1 is null here, unlike the other forms, which pass 0. The header total is null
            // only if both boxes are null; for example 2000 + null gives 2000, and 2000 + 500 gives
            // 2500.
            return new Tuple<decimal?, decimal?, bool>(null, Decimal.Add(values[0], values[1]), false);
        }

        /// <summary>
        /// Each box that has a value is zeroed in a copy flagged Corrected = "Y". For example, a
        /// CoverdellESA of 2000 becomes 0, while a null Rollover is not assigned.
        /// </summary>
        public Payee5498ESA CreateSecondCorrection() {
            Payee5498ESA p = Copy<Payee5498ESA>();
            p.Corrected = "Y";
            if (CoverdellESA != null)
                p.CoverdellESA = 0;
            if (Rollover != null)
                p.Rollover = 0;
            return p;
        }

        public override IEnumerable<Amount> GetAmounts() {
            Fields fields = Fields;
            // Boxes 1 and 2 get the letter codes A and B, in that order.
            yield return new Amount(_.CoverdellESA, fields[_.CoverdellESA].ShortDescription, CoverdellESA, "A");
            yield return new Amount(_.Rollover, fields[_.Rollover].ShortDescription, Rollover, "B");
        }

        [NotMapped]
        public virtual Payee5498ESA Parent {
            get {
                // A blank ParentId returns null without a query; otherwise the result is the first
                // record in Context.Payee5498ESAs with that Id, or null if there is none.
                if (!string.IsNullOrWhiteSpace(ParentId))
                    return Context.Payee5498ESAs.FirstOrDefault(p => p.Id == ParentId);
                return null;
            }
        }

        public Payee5498ESA Copy() {
            Payee5498ESA p = Copy<Payee5498ESA>();
            p.CoverdellESA = CoverdellESA;
            p.Rollover = Rollover;
            return p;
        }

        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext) {
            // No checks run for this form; the method returns null rather than an empty sequence.
            return null;
        }
        #endregion


    }
}

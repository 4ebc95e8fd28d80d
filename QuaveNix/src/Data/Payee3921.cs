/*
 * Models one Form 3921 payee record stored in the "3921s" table. It adds grant and exercise dates,
 * the per-share exercise price and fair market value, a share count and a stock description to the
 * base Payee. Setters skip unchanged values and raise PropertyChanged. The two per-share prices
 * fill slots 2 and 3 of the 18-slot amount arrays and feed the 1096 total. Shares is a double and
 * is kept out of those arrays, but CreateSecondCorrection, Copy and Validate2 still handle it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using QuaveNix.Printing;

namespace QuaveNix.Data
{
    [Serializable]
    [Table("3921s")]
    public class Payee3921 : Payee, IFIRESystemPayee<Payee3921>
    {
        public const string TableName = "3921s";

        public const string FileType = "3921";

        /// <summary>
        /// Per-type metadata cache that is lazily filled by Fields and shared across instances.
        /// </summary>
        protected static Fields fields;

        [QuaveNix(ShortDescription = "Box 1: Date option granted")]
        public DateTime? DateGranted
        {
            get
            {
                return this.dateGranted;
            }
            set
            {
                if (Nullable.Equals<DateTime>(this.dateGranted, value))
                {
                    return;
                }
                this.dateGranted = value;
                this.OnPropertyChanged("DateGranted");
            }
        }

        private DateTime? dateGranted;

        [QuaveNix(ShortDescription = "Box 2: Date option exercised")]
        public DateTime? DateExercised
        {
            get
            {
                return this.dateExercised;
            }
            set
            {
                if (Nullable.Equals<DateTime>(this.dateExercised, value))
                {
                    return;
                }
                this.dateExercised = value;
                this.OnPropertyChanged("DateExercised");
            }
        }

        private DateTime? dateExercised;

        [QuaveNix(ShortDescription = "Box 3: Exercise price per share")]
        public decimal? PriceExercised
        {
            get
            {
                return this.priceExercised;
            }
            set
            {
                if (Nullable.Equals<decimal>(this.priceExercised, value))
                {
                    return;
                }
                this.priceExercised = value;
                this.OnPropertyChanged("PriceExercised");
            }
        }

        private decimal? priceExercised;

        [QuaveNix(ShortDescription = "Box 4: Fair market value per share on exercise date")]
        public decimal? FMVExercised
        {
            get
            {
                return this.fmvExercised;
            }
            set
            {
                if (Nullable.Equals<decimal>(this.fmvExercised, value))
                {
                    return;
                }
                this.fmvExercised = value;
                this.OnPropertyChanged("FMVExercised");
            }
        }

        private decimal? fmvExercised;

        [QuaveNix(ShortDescription = "Box 5: No of shares transferred")]
        public double? Shares
        {
            get
            {
                return this.shares;
            }
            set
            {
                if (Nullable.Equals<double>(this.shares, value))
                {
                    return;
                }
                this.shares = value;
                this.OnPropertyChanged("Shares");
            }
        }

        private double? shares;

        [MaxLength(100)]
        [QuaveNix(ShortDescription = "Box 6: Name, address, and EIN of corp stock")]
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                // Ordinal comparison, so a change of letter case alone counts as a change;
                // BeforeSave later upper-cases it.
                if (string.Equals(this.description, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                this.description = value;
                this.OnPropertyChanged("Description");
            }
        }

        private string description;

        /// <summary>
        /// Adds no setup of its own; there are no flag defaults to apply, unlike the 1099-S record.
        /// </summary>
        public Payee3921()
        {
        }

        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                if (Payee3921.fields == null)
                {
                    Payee3921.fields = Item.GetFields(typeof(Payee3921));
                }
                return Payee3921.fields;
            }
        }

        /// <summary>
        /// Labels occupy indexes 2 and 3 and match the values at the same indexes in
        /// GetPaymentAmounts; the other 16 slots are null.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            Fields fields = Payee3921.Fields;
            return new string[]
            {
                null,
                null,
                fields["PriceExercised"].ShortDescription,
                fields["FMVExercised"].ShortDescription,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null
            };
        }

        /// <summary>
        /// Yields the exercise price as code "A" and the fair market value as code "B"; Shares is
        /// not reported here.
        /// </summary>
        public override IEnumerable<Amount> GetAmounts()
        {
            Fields fields = Payee3921.Fields;
            yield return new Amount("PriceExercised", fields["PriceExercised"].ShortDescription, this.PriceExercised, "A");
            yield return new Amount("FMVExercised", fields["FMVExercised"].ShortDescription, this.FMVExercised, "B");
            yield break;
        }

        public decimal?[] GetPaymentAmounts()
        {
            return new decimal?[]
            {
                null,
                null,
                this.PriceExercised,
                this.FMVExercised,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null
            };
        }

        /// <summary>
        /// The second item is the LINQ Sum over slots 2 and 3, which skips nulls and gives 0 when
        /// both are null. For example, price 10.50 and fair market value 42.00 give (0, 52.50,
        /// false); with nothing entered it is 0, not null.
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            decimal?[] paymentAmounts = this.GetPaymentAmounts();
            return new Tuple<decimal?, decimal?, bool>(0m, new decimal?[] { paymentAmounts[2], paymentAmounts[3] }.Sum(), false);
        }

        /// <summary>
        /// The corrected copy keeps both dates and the description, marks Corrected "Y", and zeroes
        /// each of price, fair market value and shares that is non-null on the source.
        /// </summary>
        public Payee3921 CreateSecondCorrection()
        {
            Payee3921 payee = this.Copy<Payee3921>();
            payee.Corrected = "Y";
            payee.DateGranted = this.DateGranted;
            payee.DateExercised = this.DateExercised;
            if (this.PriceExercised != null)
            {
                payee.PriceExercised = 0m;
            }
            if (this.FMVExercised != null)
            {
                payee.FMVExercised = 0m;
            }
            if (this.Shares != null)
            {
                payee.Shares = 0.0;
            }
            payee.Description = this.Description;
            return payee;
        }

        /// <summary>
        /// After the base hook, Description is upper-cased only when it appears in the change list;
        /// a null description stays null.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);
            foreach (ChangeItem changeItem in Changes)
            {
                if (changeItem.PropertyName == "Description")
                {
                    this.Description = ((this.Description != null) ? this.Description.ToUpper() : null);
                }
            }
        }

        /// <summary>
        /// Reads the record named by ParentId from Context.Payee3921s on every access, and returns
        /// null for a blank ParentId or no match.
        /// </summary>
        [NotMapped]
        public virtual Payee3921 Parent
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.ParentId))
                {
                    return this.Context.Payee3921s.FirstOrDefault((Payee3921 p) => p.Id == this.ParentId);
                }
                return null;
            }
        }

        /// <summary>
        /// A plain duplicate: amounts and shares keep their values, and Corrected is left as the
        /// base copy produced it.
        /// </summary>
        public Payee3921 Copy()
        {
            Payee3921 payee = this.Copy<Payee3921>();
            payee.DateGranted = this.DateGranted;
            payee.DateExercised = this.DateExercised;
            payee.PriceExercised = this.PriceExercised;
            payee.FMVExercised = this.FMVExercised;
            payee.Shares = this.Shares;
            payee.Description = this.Description;
            return payee;
        }

        /// <summary>
        /// Requires both dates and rejects negative price, fair market value or share count. Each
        /// failure is yielded separately with its member name. Unlike the 1099-S rules, there are
        /// no required-text, efile-description or IRIS checks here.
        /// </summary>
        public override IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate2(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            if (!this.DateGranted.HasValue)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Date option granted must be a valid date", new string[]
                {
                    "DateGranted"
                });
            }
            if (!this.DateExercised.HasValue)
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Date option exercised must be a valid date", new string[]
                {
                    "DateExercised"
                });
            }
            if (Payee.ValueIsNegative(this.PriceExercised))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Price exercised  must be a positive amount", new string[]
                {
                    "PriceExercised"
                });
            }
            if (Payee.ValueIsNegative(this.FMVExercised))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Full market value price must be a positive amount", new string[]
                {
                    "FMVExercised"
                });
            }
            // Shares is a double here, so this call passes a nullable double, unlike the decimal
            // amounts above.
            if (Payee.ValueIsNegative(this.Shares))
            {
                yield return new System.ComponentModel.DataAnnotations.ValidationResult("Number of shares must be a positive amount", new string[]
                {
                    "Shares"
                });
            }
            yield break;
        }
    }
}

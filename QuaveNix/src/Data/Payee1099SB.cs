/*
 * Models one payee record of the 1099SB file type, with two money boxes and an issuer name. Each
 * setter raises a notification only on a real change. Amount arrays, printing amounts and summary
 * totals read the same two money properties, with descriptions from a lazily filled Fields cache.
 * BeforeSave upper-cases the issuer name. Validate2 checks signs and, for corrections under IRIS
 * validation, the filing system of the parent found through Context.
 */
namespace QuaveNix.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq; 
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Serializable]
    [TableAttribute(TableName)]
    public class Payee1099SB : Payee, IFIRESystemPayee<Payee1099SB>
    {
        public const string TableName = "1099SBs";
        public const string FileType = "1099SB";

        private decimal? investment;
        [QuaveNix(ShortDescription = "Box 1: Investment in contract")]
        public decimal? Investment
        {
            get { return investment; }
            set
            {
                if (investment != value)
                {
                    investment = value;
                    OnPropertyChanged(nameof(Investment));
                }
            }
        }

        private decimal? surrenderAmt;
        [QuaveNix(ShortDescription = "Box 2: Surrender amount")]
        public decimal? SurrenderAmt
        {
            get { return surrenderAmt; }
            set
            {
                if (surrenderAmt != value)
                {
                    surrenderAmt = value;
                    OnPropertyChanged(nameof(SurrenderAmt));
                }
            }
        }

        private string issuersName;
        /// <summary>
        /// The 39-character limit is declared by the attribute only; the setter stores any length
        /// it is given.
        /// </summary>
        [MaxLength(39)]
        [QuaveNix(ShortDescription = "Issuer's information")]
        public string IssuersName
        {
            get { return issuersName; }
            set
            {
                if (issuersName != value)
                {
                    issuersName = value;
                    OnPropertyChanged(nameof(IssuersName));
                }
            }
        }


        public Payee1099SB()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Cache for Fields, separate from the one in Payee1099SA, filled by GetFields for this
        /// type on first read.
        /// </summary>
        protected static Fields fields;
        [NotMapped]
        public static Fields Fields
        {
            get
            {
                if (fields == null)
                    fields = GetFields(typeof(Payee1099SB));
                return fields;
            }
        }

        /// <summary>
        /// Returns 18 slots aligned by index with GetPaymentAmounts: slot 0 is the investment, slot
        /// 1 the surrender amount, and the rest null.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new string[] { Fields["Investment"].ShortDescription, Fields["SurrenderAmt"].ShortDescription, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
        }

        public decimal?[] GetPaymentAmounts()
        {
            return new decimal?[] { Investment, SurrenderAmt, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
        }

        /// <summary>
        /// Summary totals use the sum of the investment in contract and the surrender amount, slots 0
        /// and 1, as the total amount; the other two tuple values are fixed at 0 and false.
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            var amounts = GetPaymentAmounts();
            return new Tuple<decimal?, decimal?, bool>(0, QuaveNix.Decimal.Add(amounts[0], amounts[1]), false);
        }

        /// <summary>
        /// This method creates a clone of an existing payee for the purpose of making a second correction
        /// </summary>
        public Payee1099SB CreateSecondCorrection()
        {
            // Set amounts become 0.00 and null ones stay as Copy<Payee1099SB> produced them; the
            // issuer name is carried over unchanged.
            var result = Copy<Payee1099SB>();
            result.Corrected = "Y";
            if (Investment != null)
                result.Investment = 0.00M;
            if (SurrenderAmt != null)
                result.SurrenderAmt = 0.00M;
            result.IssuersName = IssuersName;
            return result;
        }

        /// <summary>
        /// Adds no defaults of its own, so the constructor's call applies only the base defaults.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
        }

        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);
            // Upper-cases only when the change list names IssuersName, so "issuer one" becomes
            // "ISSUER ONE" and null stays null. The assignment goes through the setter and raises
            // a notification during saving.
            foreach (var change in Changes)
            {
                if (change.PropertyName == nameof(IssuersName))
                    IssuersName = IssuersName?.ToUpper();
            }
        }

        /// <summary>
        /// Lazy sequence of the two money boxes, tagged "A" and "B", built only when enumerated.
        /// </summary>
        public override IEnumerable<Printing.Amount> GetAmounts()
        {
            var fields = Fields;
            yield return new Printing.Amount(nameof(Investment), fields[nameof(Investment)].ShortDescription, Investment, "A");
            yield return new Printing.Amount(nameof(SurrenderAmt), fields[nameof(SurrenderAmt)].ShortDescription, SurrenderAmt, "B");
        }

        [NotMapped]
        public virtual Payee1099SB Parent
        {
            get
            {
                // Each read queries Context.Payee1099SBs by ParentId; a blank ParentId or no match
                // gives null.
                if (!string.IsNullOrWhiteSpace(ParentId))
                    return Context.Payee1099SBs.FirstOrDefault(p => p.Id == ParentId);
                return null;
            }
        }

        /// <summary>
        /// Copies the amounts and issuer name as they are, without zeroing them or marking a
        /// correction.
        /// </summary>
        public Payee1099SB Copy()
        {
            var result = Copy<Payee1099SB>();
            result.Investment = Investment;
            result.SurrenderAmt = SurrenderAmt;
            result.IssuersName = IssuersName;

            return result;
        }

        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            // Unlike Payee1099SA there is no code check; only signs, the filing message and the
            // IRIS correction rule apply.
            if (ValueIsNegative(Investment))
                yield return new ValidationResult("Investment amount must be a positive amount", new[] { nameof(Investment) });
            if (ValueIsNegative(SurrenderAmt))
                yield return new ValidationResult("Surrender Amount must be a positive amount", new[] { nameof(SurrenderAmt) });

            if (!string.IsNullOrWhiteSpace(EfileDescription))
                yield return new ValidationResult(EfileDescription, new[] { nameof(EfileStatus) });
            // An unfiled correction under IRIS validation needs a parent marked as IRIS; a missing
            // parent fails as well.
            if (Globals.ValidateForIRIS && Corrected != "N" && EfileStatus != "Filed")
            {
                if (Parent?.InterfaceIdIsIris != true)
                    yield return new ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", new[] { nameof(Corrected) });
            }
        }
    }
}

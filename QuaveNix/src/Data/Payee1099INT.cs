/*
 * Holds the amounts and text entries of one 1099-INT payee record, which the Table attribute maps
 * to the 1099INTs table. Each setter calls OnPropertyChanged only when it receives a different
 * value. GetPaymentAmounts and GetPaymentAmountNames return parallel sixteen-slot arrays with null
 * placeholders where a slot holds text rather than money, and Get1096Values reads those slots by
 * fixed index. CreateSecondCorrection copies every box into a new record and then zeroes the
 * amounts on this one. BeforeSave uppercases the CUSIP and foreign-country text named in the
 * change set, and Validate2 reports negative amounts and a conflicting pair of states under
 * combined filing.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections;
using System.Linq;

namespace QuaveNix.Data
{
    [Serializable]
    [Table(TableName)]
    public class Payee1099INT : Payee, IFIRESystemPayee<Payee1099INT>
    {
        /// <summary>
        /// The Table attribute on the class reads this constant, so changing it changes the mapped
        /// table name.
        /// </summary>
        public const string TableName = "1099INTs";
        public const string FileType = "1099INT";

        /// <summary>
        /// Cache behind the Fields property. It stays null until the first read of Fields fills it
        /// from GetFields, and it is then shared by every instance of this class.
        /// </summary>
        protected static Fields fields;

        /// <summary>
        /// Null means no amount was entered, which is kept apart from 0: CreateSecondCorrection
        /// zeroes only boxes that hold a value, and the lifted comparisons treat null as equal only
        /// to null.
        /// </summary>
        private decimal? sl;

        [QuaveNix(ShortDescription = "Box 1: Interest income")]
        public decimal? SL
        {
            get { return this.sl; }
            set
            {
                // Lifted decimal? equality ignores scale, so assigning 5.00 over a stored 5.0
                // keeps the old value and raises no notification; assigning null over null does
                // the same.
                if (this.sl == value)
                    return;
                this.sl = value;
                this.OnPropertyChanged("SL");
            }
        }

        private decimal? penalty;

        [QuaveNix(ShortDescription = "Box 2: Early withdrawal penalty")]
        public decimal? Penalty
        {
            get { return this.penalty; }
            set
            {
                if (this.penalty == value)
                    return;
                this.penalty = value;
                this.OnPropertyChanged("Penalty");
            }
        }

        private decimal? bonds;

        [QuaveNix(ShortDescription = "Box 3:  Interest on U.S. Savings Bonds and Treas. obligations")]
        public decimal? Bonds
        {
            get { return this.bonds; }
            set
            {
                if (this.bonds == value)
                    return;
                this.bonds = value;
                this.OnPropertyChanged("Bonds");
            }
        }

        private decimal? fedTax;

        [QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
        public decimal? FedTax
        {
            get { return this.fedTax; }
            set
            {
                if (this.fedTax == value)
                    return;
                this.fedTax = value;
                this.OnPropertyChanged("FedTax");
            }
        }

        private decimal? invExp;

        [QuaveNix(ShortDescription = "Box 5: Investment expenses")]
        public decimal? InvExp
        {
            get { return this.invExp; }
            set
            {
                if (this.invExp == value)
                    return;
                this.invExp = value;
                this.OnPropertyChanged("InvExp");
            }
        }

        private decimal? foreignTax;

        [QuaveNix(ShortDescription = "Box 6: Foreign tax paid")]
        public decimal? ForeignTax
        {
            get { return this.foreignTax; }
            set
            {
                if (this.foreignTax == value)
                    return;
                this.foreignTax = value;
                this.OnPropertyChanged("ForeignTax");
            }
        }

        private string foreignCountry;

        /// <summary>
        /// MaxLength caps this text at 12 characters, and BeforeSave uppercases it when the change
        /// set names it.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 7: Foreign country or U.S. possession")]
        [MaxLength(12)]
        public string ForeignCountry
        {
            get { return this.foreignCountry; }
            set
            {
                // Plain string equality is ordinal and case-sensitive, so a change of letter case
                // alone is stored and notified.
                if (this.foreignCountry == value)
                    return;
                this.foreignCountry = value;
                this.OnPropertyChanged("ForeignCountry");
            }
        }

        private decimal? taxExemptInt;

        [QuaveNix(ShortDescription = "Box 8: Tax-exempt interest")]
        public decimal? TaxExemptInt
        {
            get { return this.taxExemptInt; }
            set
            {
                if (this.taxExemptInt == value)
                    return;
                this.taxExemptInt = value;
                this.OnPropertyChanged("TaxExemptInt");
            }
        }

        private decimal? bondInt;

        [QuaveNix(ShortDescription = "Box 9: Specified private activity bond interest")]
        public decimal? BondInt
        {
            get { return this.bondInt; }
            set
            {
                if (this.bondInt == value)
                    return;
                this.bondInt = value;
                this.OnPropertyChanged("BondInt");
            }
        }

        private decimal? marketDiscount;

        [QuaveNix(ShortDescription = "Box 10: Market discount")]
        public decimal? MarketDiscount
        {
            get { return this.marketDiscount; }
            set
            {
                if (this.marketDiscount == value)
                    return;
                this.marketDiscount = value;
                this.OnPropertyChanged("MarketDiscount");
            }
        }

        private decimal? bondPremium;

        [QuaveNix(ShortDescription = "Box 11: Bond premium")]
        public decimal? BondPremium
        {
            get { return this.bondPremium; }
            set
            {
                if (this.bondPremium == value)
                    return;
                this.bondPremium = value;
                this.OnPropertyChanged("BondPremium");
            }
        }

        private decimal? bondTreasury;

        [QuaveNix(ShortDescription = "Box 12: Bond premium on Treasury obligations")]
        public decimal? BondTreasury
        {
            get { return this.bondTreasury; }
            set
            {
                if (this.bondTreasury == value)
                    return;
                this.bondTreasury = value;
                this.OnPropertyChanged("BondTreasury");
            }
        }

        private decimal? bondTaxExempt;

        [QuaveNix(ShortDescription = "Box 13: Bond premium on tax-exempt bond")]
        public decimal? BondTaxExempt
        {
            get { return this.bondTaxExempt; }
            set
            {
                if (this.bondTaxExempt == value)
                    return;
                this.bondTaxExempt = value;
                this.OnPropertyChanged("BondTaxExempt");
            }
        }

        private string cusip;

        /// <summary>
        /// MaxLength caps the CUSIP at 13 characters, and BeforeSave uppercases it when the change
        /// set names it.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 14: Tax-exempt and tax credit bond CUSIP no.")]
        [MaxLength(13)]
        public string Cusip
        {
            get { return this.cusip; }
            set
            {
                if (this.cusip == value)
                    return;
                this.cusip = value;
                this.OnPropertyChanged("Cusip");
            }
        }

        private string st1;

        /// <summary>
        /// A two-character state code that Validate2 checks against GetIRSStateCodes; St2 and
        /// StTax2 form a second state entry that carries the same box labels.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 15: State")]
        [MaxLength(2)]
        public string St1
        {
            get { return this.st1; }
            set
            {
                // The ordinal comparison behaves like the == used by the other string setters, so
                // changing "ny" to "NY" counts as a change.
                if (string.Equals(this.st1, value, StringComparison.Ordinal))
                    return;
                this.st1 = value;
                this.OnPropertyChanged("St1");
            }
        }

        private decimal? stTax1;

        [QuaveNix(ShortDescription = "Box 17: State tax withheld")]
        public decimal? StTax1
        {
            get { return this.stTax1; }
            set
            {
                if (this.stTax1 == value)
                    return;
                this.stTax1 = value;
                this.OnPropertyChanged("StTax1");
            }
        }

        private string st2;

        [QuaveNix(ShortDescription = "Box 15: State")]
        [MaxLength(2)]
        public string St2
        {
            get { return this.st2; }
            set
            {
                if (string.Equals(this.st2, value, StringComparison.Ordinal))
                    return;
                this.st2 = value;
                this.OnPropertyChanged("St2");
            }
        }

        private decimal? stTax2;

        [QuaveNix(ShortDescription = "Box 17: State tax withheld")]
        public decimal? StTax2
        {
            get { return this.stTax2; }
            set
            {
                if (this.stTax2 == value)
                    return;
                this.stTax2 = value;
                this.OnPropertyChanged("StTax2");
            }
        }

        /// <summary>
        /// Being static and declared new, it hides the base class's Fields, and NotMapped keeps it
        /// out of the table mapping.
        /// </summary>
        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                // The first access calls GetFields for this type and stores the result, and later
                // reads return the stored object.
                if (fields == null)
                    fields = GetFields(typeof(Payee1099INT));
                return fields;
            }
        }

        public static string[] GetPaymentAmountNames()
        {
            // Each slot lines up with the same index in GetPaymentAmounts. Slots 6, 11, 14 and 15
            // are null because the foreign country, the CUSIP and the two states are text, not
            // amounts. Each lookup uses the property name as its key, so renaming a property means
            // renaming its key here too.
            return new[] 
            { 
                Fields["SL"].ShortDescription, 
                Fields["Penalty"].ShortDescription, 
                Fields["Bonds"].ShortDescription, 
                Fields["FedTax"].ShortDescription, 
                Fields["InvExp"].ShortDescription, 
                Fields["ForeignTax"].ShortDescription, 
                null, //Foreign country
                Fields["TaxExemptInt"].ShortDescription, 
                Fields["BondInt"].ShortDescription, 
                Fields["MarketDiscount"].ShortDescription,
                Fields["BondPremium"].ShortDescription, 
                null,//Cusip
                Fields["BondTaxExempt"].ShortDescription, 
                Fields["BondTreasury"].ShortDescription, 
                null,//st1
                null//st2
            };
        }

        public decimal?[] GetPaymentAmounts()
        {
            // Slots 12 and 13 hold BondTaxExempt and then BondTreasury, which is not box order,
            // and Get1096Values depends on these exact positions. StTax1 and StTax2 have no slot.
            return new[]
            {
                SL,
                Penalty,
                Bonds,
                FedTax,
                InvExp,
                ForeignTax,
                null,
                TaxExemptInt,
                BondInt,
                MarketDiscount,
                BondPremium,
                null,
                BondTaxExempt,
                BondTreasury,
                null,
                null,
            };

        }

        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            // By position, slot 3 is FedTax, and slots 0, 2, 7, 9, 10 and 13 are SL, Bonds,
            // TaxExemptInt, MarketDiscount, BondPremium and BondTreasury.
            decimal?[] paymentAmounts = this.GetPaymentAmounts();
            // The tuple holds FedTax, the value Decimal.Add returns for those six amounts, and a
            // constant false. Penalty, InvExp, ForeignTax, BondInt and BondTaxExempt play no part
            // in the second item.
            return new Tuple<decimal?, decimal?, bool>
            (
                paymentAmounts[3],
                Decimal.Add(new decimal?[] { paymentAmounts[0], paymentAmounts[2], paymentAmounts[7], paymentAmounts[9], paymentAmounts[10], paymentAmounts[13] }),
                false
            );
        }

        /// <summary>
        /// Delegates to the generic Copy with this class as the type argument, so callers get a
        /// typed Payee1099INT back.
        /// </summary>
        public Payee1099INT Copy() => this.Copy<Payee1099INT>();

        public Payee1099INT CreateSecondCorrection()
        {
            // copyTo comes from Utilities.CopyPayeeForSecondCorrection, and all eighteen box
            // properties are then set on it through their setters.
            Payee1099INT copyTo = Utilities.CopyPayeeForSecondCorrection(this);
            copyTo.SL = this.SL;
            copyTo.Penalty = this.Penalty;
            copyTo.Bonds = this.Bonds;
            copyTo.FedTax = this.FedTax;
            copyTo.InvExp = this.InvExp;
            copyTo.ForeignTax = this.ForeignTax;
            copyTo.ForeignCountry = this.ForeignCountry;
            copyTo.TaxExemptInt = this.TaxExemptInt;
            copyTo.BondInt = this.BondInt;
            copyTo.MarketDiscount = this.MarketDiscount;
            copyTo.BondPremium = this.BondPremium;
            copyTo.BondTreasury = this.BondTreasury;
            copyTo.BondTaxExempt = this.BondTaxExempt;
            copyTo.Cusip = this.Cusip;
            copyTo.St1 = this.St1;
            copyTo.StTax1 = this.StTax1;
            copyTo.St2 = this.St2;
            // Every value is copied before the clearing below, because that clearing overwrites
            // this record's own amounts.
            copyTo.StTax2 = this.StTax2;
            //Clear the fields
            if (this.SL.HasValue)
                this.SL = 0;
            // Only amounts that hold a value become 0, so a null box stays null on both records.
            // For example, an SL of 125.50 leaves 125.50 on the copy and 0 here. ForeignCountry,
            // Cusip, St1 and St2 keep their text on both records.
            if (this.Penalty.HasValue)
                this.Penalty = 0;
            if (this.Bonds.HasValue)
                this.Bonds = 0;
            if (this.FedTax.HasValue)
                this.FedTax = 0;
            if (this.InvExp.HasValue)
                this.InvExp = 0;
            if (this.ForeignTax.HasValue)
                this.ForeignTax = 0;
            if (this.TaxExemptInt.HasValue)
                this.TaxExemptInt = 0;
            if (this.BondInt.HasValue)
                this.BondInt = 0;
            if (this.MarketDiscount.HasValue)
                this.MarketDiscount = 0;
            if (this.BondPremium.HasValue)
                this.BondPremium = 0;
            if (this.BondTreasury.HasValue)
                this.BondTreasury = 0;
            if (this.BondTaxExempt.HasValue)
                this.BondTaxExempt = 0;
            if (this.StTax1.HasValue)
                this.StTax1 = 0;
            if (this.StTax2.HasValue)
                this.StTax2 = 0;
            // The returned copy carries the earlier amounts, while this record now holds zeros
            // wherever an amount had been entered.
            return copyTo;
        }

        /// <summary>
        /// Uppercases the CUSIP and the foreign country before saving.
        /// </summary>
        /// <param name="Changes">
        /// Changes have not been saved
        /// </param>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            // The base handling runs first, and only then does this class adjust its own text
            // fields.
            base.BeforeSave(Changes);

            // Only properties named in Changes are uppercased, so text not reported as changed
            // keeps its case. A repeated entry for the same property finds the value already
            // uppercase, and the setter returns early without notifying.
            foreach (var change in Changes)
            {
                switch (change.PropertyName)
                {
                    case "Cusip":
                        // ToUpper uses the current culture, and the null-conditional leaves a null
                        // CUSIP null.
                        Cusip = this.Cusip?.ToUpper();
                        break;
                    case "ForeignCountry":
                        ForeignCountry = this.ForeignCountry?.ToUpper();
                        break;
                }
            }

        }


        /// <summary>
        /// As a lazy iterator, no check runs until the caller enumerates the results. Each failed
        /// check yields its own result naming its property, so three negative amounts give three
        /// results.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            // ValueIsNegative judges each amount in turn. StTax1, StTax2 and the text fields get
            // no amount check here.
            if (ValueIsNegative(this.SL))
                yield return new ValidationResult("Interest income must be a positive amount", new string[] { "SL" });

            if (ValueIsNegative(this.Penalty))
                yield return new ValidationResult("Penalty must be a positive amount", new[] { "Penalty" });

            if (ValueIsNegative(this.Bonds))
                yield return new ValidationResult("Interest on US savings bonds must be a positive amount", new string[] { "Bonds" });
            
            if (ValueIsNegative(this.FedTax))
                yield return new ValidationResult("Federal income tax withheld must be a positive amount", new[] { "FedTax" });

            if (ValueIsNegative(this.InvExp))
                yield return new ValidationResult("Investment Expense must be a positive amount", new string[] { "InvExp" });
            
            if (ValueIsNegative(this.ForeignTax))
                yield return new ValidationResult("Foreign tax must be a positive amount", new[] { "ForeignTax" });
            
            if (ValueIsNegative(this.TaxExemptInt))
                yield return new ValidationResult("Tax Exempt Int must be a positive amount", new[] { "TaxExemptInt" });
            
            if (ValueIsNegative(this.BondInt))
                yield return new ValidationResult("Bond Int must be a positive amount", new[] { "BondInt" });

            if (ValueIsNegative(this.MarketDiscount))
                yield return new ValidationResult("Market Discount must be a positive amount", new[] { "MarketDiscount" });
            
            if (ValueIsNegative(this.BondPremium))
                yield return new ValidationResult("Bond Premium must be a positive amount", new[] { "BondPremium" });

            if (ValueIsNegative(this.BondTreasury))
                yield return new ValidationResult("Bond Treasury must be a positive amount", new[] { "BondTreasury" });

            if (ValueIsNegative(this.BondTaxExempt))
                yield return new ValidationResult("Bond Premium Tax Exempt must be a positive amount", new[] { "BondTaxExempt" });

            // Applies only when the payer's FedStateFiling is exactly "Y", the two states differ
            // ignoring case, and both appear among the values GetIRSStateCodes returns. A missing
            // Payer makes the first test false and skips the check. For example, listed codes "CA"
            // and "NY" yield the error, while "ny" and "NY" count as the same state and yield
            // nothing.
            if (this.Payer?.FedStateFiling == "Y"
                && !string.Equals(this.St1, this.St2, StringComparison.CurrentCultureIgnoreCase)
                && Utilities.GetIRSStateCodes().ContainsValue(this.St1) && Utilities.GetIRSStateCodes().ContainsValue(this.St2)
            )
            {
                // The result names St2 and StTax2 as its members, so the second state entry
                // carries the error rather than St1.
                yield return new ValidationResult(
                    $"{this.St1} and {this.St2} can't be on the same form when using Combined Federal/State Filing",
                    new[] {nameof(this.St2), nameof(this.StTax2)});
            }

        }


        /// <summary>
        /// The record this one corrects (ParentId), or null.
        /// </summary>
        [NotMapped]
        public virtual Payee1099INT Parent => string.IsNullOrWhiteSpace(ParentId) ? null : Context.Payee1099INTs.FirstOrDefault(p => p.Id == ParentId);
    }
}

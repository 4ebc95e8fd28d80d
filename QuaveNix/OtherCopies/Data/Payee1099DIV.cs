/*
 * Holds one payee's 1099-DIV amounts as an entity mapped to the 1099DIVs table. Each box is a
 * nullable property that raises a change notice only when its value actually changes. The static
 * Fields map, built once from the class's attributes, supplies the box labels that
 * GetPaymentAmountNames pairs by position with the values from GetPaymentAmounts. Get1096Values
 * reads those values back by PaymentAmounts1099DIV index to total income and withholding.
 * Validate2 flags negative amounts and a state pair that combined federal/state filing can't
 * carry, and CreateSecondCorrection copies the record into a new payee and then zeroes the amounts
 * left on this one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    /// <summary>
    /// The Table attribute and the TableName constant are separate literals with the same text, so
    /// a change to one has to be made in the other as well.
    /// </summary>
    [Serializable]
    [Table("1099DIVs")]
    public class Payee1099DIV : Payee, IFIRESystemPayee<Payee1099DIV>, IFIRESystemPayee
    {
        #region Construction and setup

        public const string TableName = "1099DIVs";
        public const string FileType = "1099DIV";

        /// <summary>
        /// Cache for the Fields property, shared by every instance of this class; it stays null
        /// until Fields is first read.
        /// </summary>
        protected static Fields fields;

        #endregion

        #region Fields

        /// <summary>
        /// The ShortDescription on each box attribute is the label that GetPaymentAmountNames
        /// returns, looked up through Fields by the property's name.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 1a: Total ordinary dividends")]
        public decimal? ODiv
        {
            get { return odiv; }
            set
            {
                // Equal values return early, so setting a box to its current value, including null
                // to null, raises no change notice.
                if (odiv == value)
                    return;

                odiv = value;
                // The name passed here is a literal string, so renaming the property means
                // changing it too, along with the matching key in the Fields lookups in
                // GetPaymentAmountNames.
                OnPropertyChanged("ODiv");
            }
        }
        /// <summary>
        /// GetPaymentAmounts reads this backing field directly rather than going through the
        /// property.
        /// </summary>
        private decimal? odiv;

        [QuaveNix(ShortDescription = "Box 1b: Qualified dividends")]
        public decimal? QualDiv
        {
            get { return qualdiv; }
            set
            {
                if (qualdiv == value)
                    return;

                qualdiv = value;
                OnPropertyChanged("QualDiv");
            }
        }
        private decimal? qualdiv;

        [QuaveNix(ShortDescription = "Box 2a: Total capital gain dist")]
        public decimal? TotalCapGain
        {
            get { return totalcapgain; }
            set
            {
                if (totalcapgain == value)
                    return;

                totalcapgain = value;
                OnPropertyChanged("TotalCapGain");
            }
        }
        private decimal? totalcapgain;

        [QuaveNix(ShortDescription = "Box 2d: Collectibles (28%) gain")]
        public decimal? RateGain
        {
            get { return rate_gain; }
            set
            {
                if (rate_gain == value)
                    return;

                rate_gain = value;
                OnPropertyChanged("RateGain");
            }
        }
        private decimal? rate_gain;

        [QuaveNix(ShortDescription = "Box 2b: Unrecap. Sec. 1250 gain")]
        public decimal? UnRecap
        {
            get { return unrecap; }
            set
            {
                if (unrecap == value)
                    return;

                unrecap = value;
                OnPropertyChanged("UnRecap");
            }
        }
        private decimal? unrecap;

        [QuaveNix(ShortDescription = "Box 2c: Section 1202 gain")]
        public decimal? Sect1202
        {
            get { return sect1202; }
            set
            {
                if (sect1202 == value)
                    return;

                sect1202 = value;
                OnPropertyChanged("Sect1202");
            }
        }
        private decimal? sect1202;

        [QuaveNix(ShortDescription = "Box 3: Nondividend distributions")]
        public decimal? NonTaxDist
        {
            get { return nontaxdist; }
            set
            {
                if (nontaxdist == value)
                    return;

                nontaxdist = value;
                OnPropertyChanged("NonTaxDist");
            }
        }
        private decimal? nontaxdist;

        [QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
        public decimal? FedTax
        {
            get { return fedtax; }
            set
            {
                if (fedtax == value)
                    return;

                fedtax = value;
                OnPropertyChanged("FedTax");
            }
        }
        private decimal? fedtax;

        [QuaveNix(ShortDescription = "Box 5: Section 199A dividends")]
        public decimal? REITDiv
        {
            get { return reitdiv; }
            set
            {
                if (reitdiv == value)
                    return;

                reitdiv = value;
                OnPropertyChanged("REITDiv");
            }
        }
        private decimal? reitdiv;

        [QuaveNix(ShortDescription = "Box 6: Investment expenses")]
        public decimal? InvExp
        {
            get { return invexp; }
            set
            {
                if (invexp == value)
                    return;

                invexp = value;
                OnPropertyChanged("InvExp");
            }
        }
        private decimal? invexp;

        [QuaveNix(ShortDescription = "Box 7: Foreign tax paid")]
        public decimal? ForeignTax
        {
            get { return foreigntax; }
            set
            {
                if (foreigntax == value)
                    return;

                foreigntax = value;
                OnPropertyChanged("ForeignTax");
            }
        }
        private decimal? foreigntax;

        /// <summary>
        /// MaxLength caps the country text at 12 characters. Unlike the amount boxes,
        /// ForeignCountry is not part of the payment amount arrays and is not validated.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 8: Foreign country")]
        [MaxLength(12)]
        public string ForeignCountry
        {
            get { return foreigncountry; }
            set
            {
                if (foreigncountry == value)
                    return;

                foreigncountry = value;
                OnPropertyChanged("ForeignCountry");
            }
        }
        private string foreigncountry;

        [QuaveNix(ShortDescription = "Box 9: Cash liquidation distributions")]
        public decimal? CashLiq
        {
            get { return cashliq; }
            set
            {
                if (cashliq == value)
                    return;

                cashliq = value;
                OnPropertyChanged("CashLiq");
            }
        }
        private decimal? cashliq;

        [QuaveNix(ShortDescription = "Box 10: Noncash liquidation distributions")]
        public decimal? NonCashLiq
        {
            get { return noncashliq; }
            set
            {
                if (noncashliq == value)
                    return;

                noncashliq = value;
                OnPropertyChanged("NonCashLiq");
            }
        }
        private decimal? noncashliq;

        /// <summary>
        /// The Column attribute maps this property to a column named ExamptInt, so the property
        /// name and the stored column name differ and must be kept as they are unless the table
        /// changes with them.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 11: Exempt-interest dividends")]
        [Column("ExamptInt")]
        public decimal? ExemptInt
        {
            get { return exemptint; }
            set
            {
                if (exemptint == value)
                    return;

                exemptint = value;
                OnPropertyChanged("ExemptInt");
            }
        }
        private decimal? exemptint;

        [QuaveNix(ShortDescription = "Box 12: Specified private activity bond interest dividend")]
        public decimal? BondInt
        {
            get { return bondint; }
            set
            {
                if (bondint == value)
                    return;

                bondint = value;
                OnPropertyChanged("BondInt");
            }
        }
        private decimal? bondint;

        /// <summary>
        /// Both state entries carry the Box 13 label and both tax entries the Box 15 label, so the
        /// labels can't tell the pairs apart: St1 goes with StTax1 and St2 with StTax2.
        /// MaxLength(2) holds a two-letter code.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 13: State 1")]
        [MaxLength(2)]
        public string St1
        {
            get { return st1; }
            set
            {
                if (st1 == value)
                    return;

                st1 = value;
                OnPropertyChanged("St1");
            }
        }
        private string st1;

        [QuaveNix(ShortDescription = "Box 15: State tax withheld 1")]
        public decimal? StTax1
        {
            get { return sttax1; }
            set
            {
                if (sttax1 == value)
                    return;

                sttax1 = value;
                OnPropertyChanged("StTax1");
            }
        }
        private decimal? sttax1;

        [QuaveNix(ShortDescription = "Box 13: State 2")]
        [MaxLength(2)]
        public string St2
        {
            get { return st2; }
            set
            {
                if (st2 == value)
                    return;

                st2 = value;
                OnPropertyChanged("St2");
            }
        }
        private string st2;

        [QuaveNix(ShortDescription = "Box 15: State tax withheld 2")]
        public decimal? StTax2
        {
            get { return sttax2; }
            set
            {
                if (sttax2 == value)
                    return;

                sttax2 = value;
                OnPropertyChanged("StTax2");
            }
        }
        private decimal? sttax2;

        #endregion

        #region Methods
   
        /// <summary>
        /// NotMapped keeps this static member from being treated as a column. The new keyword hides
        /// the base class's Fields, so lookups made through this type get the 1099-DIV map.
        /// </summary>
        [NotMapped]
        new public static Fields Fields
        {
            get
            {
                // The first read calls Item.GetFields for this type, and every later read returns
                // the same cached map.
                if (fields == null)
                    fields = Item.GetFields(typeof(Payee1099DIV));

                return fields;
            }
        }

        /// <summary>
        /// Returns 16 labels in exactly the order GetPaymentAmounts returns values, so entry i
        /// labels amount i, and index 3 holds null in both arrays. The order is not the declaration
        /// order: REITDiv sits at index 4, ahead of UnRecap, Sect1202 and RateGain. Get1096Values
        /// indexes the value array through PaymentAmounts1099DIV, so adding or moving a box means
        /// changing both arrays and those indices together.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new string[]
            {
                Fields["ODiv"].ShortDescription,
                Fields["QualDiv"].ShortDescription,
                Fields["TotalCapGain"].ShortDescription,
                null,
                Fields["REITDiv"].ShortDescription,
                Fields["UnRecap"].ShortDescription,
                Fields["Sect1202"].ShortDescription,
                Fields["RateGain"].ShortDescription,
                Fields["NonTaxDist"].ShortDescription,
                Fields["FedTax"].ShortDescription,
                Fields["InvExp"].ShortDescription,
                Fields["ForeignTax"].ShortDescription,
                Fields["CashLiq"].ShortDescription,
                Fields["NonCashLiq"].ShortDescription,
                Fields["ExemptInt"].ShortDescription,
                Fields["BondInt"].ShortDescription
            };
        }
        /// <summary>
        /// A box that was never set comes back as null in its slot. Example: with ODiv 100 and
        /// FedTax 10 and nothing else set, the array holds 100 at index 0, 10 at index 9, and null
        /// everywhere else.
        /// </summary>
        public decimal?[] GetPaymentAmounts()
        {
            return new decimal?[]
            {
                odiv,
                qualdiv,
                totalcapgain,
                null,
                reitdiv,
                unrecap,
                sect1202,
                rate_gain,
                nontaxdist,
                fedtax,
                invexp,
                foreigntax,
                cashliq,
                noncashliq,
                exemptint,
                bondint
            };
        }
        /// <summary>
        /// Because this method hides the base one with new, a call made through a Payee-typed
        /// reference runs the base version, not this one. Income is the Decimal.Add total of six
        /// boxes: ordinary dividends, total capital gain, nondividend distributions, cash
        /// liquidation, noncash liquidation and exempt-interest dividends. Qualified dividends and
        /// the Box 2 subparts are left out of it.
        /// </summary>
        public new Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            // Works from the positional array, so the sums below depend on the
            // PaymentAmounts1099DIV values matching the slot order built by GetPaymentAmounts.
            var payment_amounts = GetPaymentAmounts();

            decimal?
            income = Decimal.Add(new decimal?[]
            {
                payment_amounts[(int)PaymentAmounts1099DIV.ODiv],
                payment_amounts[(int)PaymentAmounts1099DIV.TotalCapGain],
                payment_amounts[(int)PaymentAmounts1099DIV.NonTaxDist],
                payment_amounts[(int)PaymentAmounts1099DIV.CashLiq],
                payment_amounts[(int)PaymentAmounts1099DIV.NonCashLiq],
                payment_amounts[(int)PaymentAmounts1099DIV.ExemptInt]
            }),

            withholding = payment_amounts[(int)PaymentAmounts1099DIV.FedTax];

            // The tuple puts withholding first and income second, the reverse of the order they
            // are computed in. Its third item is always false from this method.
            return new Tuple<decimal?, decimal?, bool>(withholding, income, false);
        }
        /// <summary>
        /// Yields one result per negative amount, each tied to its own member name so the error
        /// shows against that field. TotalCapGain, REITDiv, StTax1, StTax2 and ForeignCountry get
        /// no sign check here.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            // Each check stands on its own, so a record with several negative boxes yields several
            // results, in this order.
            if (ValueIsNegative(ODiv))
                yield return new ValidationResult("Total ordinary dividend must be a positive amount", new string[] { "ODiv" });
            if (ValueIsNegative(QualDiv))
                yield return new ValidationResult("Qualified dividend must be a positive amount", new string[] { "QualDiv" });
            if (ValueIsNegative(NonTaxDist))
                yield return new ValidationResult("Nondividend distribution must be a positive amount", new string[] { "NonTaxDist" });
            if (ValueIsNegative(UnRecap))
                yield return new ValidationResult("Unrecap section 1250 gain must be a positive amount", new string[] { "UnRecap" });
            if (ValueIsNegative(Sect1202))
                yield return new ValidationResult("Section 1202 gain must be a positive amount", new string[] { "Sect1202" });
            if (ValueIsNegative(RateGain))
                yield return new ValidationResult("28% Rate Gain must be a positive amount", new string[] { "RateGain" });
            if (ValueIsNegative(InvExp))
                yield return new ValidationResult("Investment expense must be a positive amount", new string[] { "InvExp" });
            if (ValueIsNegative(FedTax))
                yield return new ValidationResult("Federal income tax withheld must be a positive amount", new string[] { "FedTax" });
            if (ValueIsNegative(ForeignTax))
                yield return new ValidationResult("Foreign tax must be a positive amount", new string[] { "ForeignTax" });
            if (ValueIsNegative(CashLiq))
                yield return new ValidationResult("Cash liquidation must be a positive amount", new string[] { "CashLiq" });
            if (ValueIsNegative(NonCashLiq))
                yield return new ValidationResult("Noncash liquidation must be a positive amount", new string[] { "NonCashLiq" });
            if (ValueIsNegative(ExemptInt))
                yield return new ValidationResult("Exempt interest must be a positive amount", new string[] { "ExemptInt" });
            if (ValueIsNegative(BondInt))
                yield return new ValidationResult("Bond interest must be a positive amount", new string[] { "BondInt" });
            // When the payer uses combined federal/state filing, two different recognized state
            // codes on one form are an error. If Payer is null, the ?. operator yields null, which
            // doesn't equal "Y", so the check is skipped. Example: St1 "AZ" and St2 "az" compare
            // equal ignoring case and pass, while two distinct codes that both appear among the
            // GetIRSStateCodes values fail.
            if (Payer?.FedStateFiling == "Y" &&
                !string.Equals(St1, St2, StringComparison.CurrentCultureIgnoreCase) &&
                Utilities.GetIRSStateCodes().ContainsValue(St1) &&
                Utilities.GetIRSStateCodes().ContainsValue(St2))
            {
                // The result is tied to St2 and StTax2, which points the user at the second state
                // pair rather than the first.
                yield return new ValidationResult(string.Format("{0} and {1} can't be on the same form when using Combined Federal/State Filing", St1, St2), new string[] { "St2", "StTax2" });
            }
        }
        /// <summary>
        /// Builds a second correction: the returned copy carries the current amounts and state
        /// entries, and this record is left with its amounts zeroed.
        /// </summary>
        public Payee1099DIV CreateSecondCorrection()
        {
            // The helper creates the new payee, and every box value is then assigned below, so the
            // copy holds the amounts whatever the helper sets. ForeignCountry is not assigned
            // here, so the copy holds whatever value the helper gives it.
            Payee1099DIV p = Utilities.CopyPayeeForSecondCorrection<Payee1099DIV>(this);
            p.ODiv          = ODiv;
            p.QualDiv       = QualDiv;
            p.TotalCapGain  = TotalCapGain;
            p.RateGain      = RateGain;
            p.UnRecap       = UnRecap;
            p.Sect1202      = Sect1202;
            p.NonTaxDist    = NonTaxDist;
            p.REITDiv       = REITDiv;
            p.FedTax        = FedTax;
            p.InvExp        = InvExp;
            p.ForeignTax    = ForeignTax;
            p.CashLiq       = CashLiq;
            p.NonCashLiq    = NonCashLiq;
            p.ExemptInt     = ExemptInt;
            p.BondInt       = BondInt;
            p.St1           = St1;
            p.StTax1        = StTax1;
            p.St2           = St2;
            p.StTax2        = StTax2;

            // Zeroing runs only after all copying is done, so the copy keeps the original figures.
            // Only boxes that have a value become 0; null boxes stay null, and St1 and St2 are
            // kept. Going through the setters raises a change notice for each box whose value
            // moves to 0. Example: with ODiv 250 and QualDiv null, p.ODiv is 250, this record's
            // ODiv becomes 0, and its QualDiv stays null.
            if (ODiv.HasValue)
                ODiv = 0.0M;
            if (QualDiv.HasValue)
                QualDiv = 0.0M;
            if (TotalCapGain.HasValue)
                TotalCapGain = 0.0M;

            if (RateGain.HasValue)
                RateGain = 0.0M;
            if (UnRecap.HasValue)
                UnRecap = 0.0M;
            if (Sect1202.HasValue)
                Sect1202 = 0.0M;

            if (NonTaxDist.HasValue)
                NonTaxDist = 0.0M;
            if (REITDiv.HasValue)
                REITDiv = 0.0M;
            if (FedTax.HasValue)
                FedTax = 0.0M;
            if (InvExp.HasValue)
                InvExp = 0.0M;
            if (ForeignTax.HasValue)
                ForeignTax = 0.0M;

            if (CashLiq.HasValue)
                CashLiq = 0.0M;
            if (NonCashLiq.HasValue)
                NonCashLiq = 0.0M;
            if (ExemptInt.HasValue)
                ExemptInt = 0.0M;
            if (BondInt.HasValue)
                BondInt = 0.0M;
            if (StTax1.HasValue)
                StTax1 = 0.0M;
            if (StTax2.HasValue)
                StTax2 = 0.0M;

            return p;
        }
        #endregion
    }
}

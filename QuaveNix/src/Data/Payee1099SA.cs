/*
 * Models one payee record of the 1099SA file type, with three money boxes, a distribution code and
 * three single-character flags. Each setter raises property-change notifications only when the
 * value actually changes. The code and the flags each pair a mapped private column property with a
 * public unmapped property that normalizes input before storing it. Amount arrays, printing
 * amounts and summary values all read the same money properties, with descriptions from the static
 * Fields cache. Validate2 checks signs and the code against DistributionCodesList.Default. For
 * corrections under IRIS validation, it also checks the filing system of the parent record found
 * through Context.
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
    public class Payee1099SA : Payee, IFIRESystemPayee<Payee1099SA>
    {
        public const string TableName = "1099SAs";
        public const string FileType = "1099SA";
        /// <summary>
        /// Each code is a distinct single digit, so none is a prefix of another and the StartsWith
        /// checks in DistCode match at most one of them.
        /// </summary>
        public static class DistributionCodes
        {
            public static string NormalDistribution = "1";
            public static string ExcessContribution = "2";
            public static string Disability = "3";
            public static string DeathDistribution = "4";
            public static string ProhibitedTransaction = "5";
            public static string DeathDistributionToNonSpouse = "6";
        }

        /// <summary>
        /// Maps each distribution code to its upper-case label; the keys of Default are the codes
        /// Validate2 accepts.
        /// </summary>
        public class DistributionCodesList : Dictionary<string, string>
        {
            public DistributionCodesList()
                : this(false)
            {
            }

            /// <summary>
            /// With includeBlank, the empty string is added first with an empty label so a blank
            /// choice exists. Default is built without it, which is why Validate2 rejects an empty
            /// DistCode.
            /// </summary>
            public DistributionCodesList(bool includeBlank)
            {
                if (includeBlank)
                    this.Add(string.Empty, string.Empty);
                this.Add(DistributionCodes.NormalDistribution, "NORMAL DISTRIBUTION");
                this.Add(DistributionCodes.ExcessContribution, "EXCESS CONTRIBUTION");
                this.Add(DistributionCodes.Disability, "DISABILITY");
                this.Add(DistributionCodes.DeathDistribution, "DEATH DISTRIBUTION");
                this.Add(DistributionCodes.ProhibitedTransaction, "PROHIBITED TRANSACTION");
                this.Add(DistributionCodes.DeathDistributionToNonSpouse, "DEATH DISTRIBUTION TO NON SPOUSE");
            }

            public static DistributionCodesList Default { get; } = new DistributionCodesList();
        }

        private decimal? grossDistribution;
        [QuaveNix(ShortDescription = "Box 1: Gross distribution")]
        public decimal? GrossDistribution
        {
            get { return grossDistribution; }
            set
            {
                // Skips assignment and notification when the value is unchanged, so listeners hear
                // only real changes; every setter in the class uses the same guard.
                if (grossDistribution != value)
                {
                    grossDistribution = value;
                    OnPropertyChanged(nameof(GrossDistribution));
                }
            }
        }

        private decimal? earnings;
        [QuaveNix(ShortDescription = "Box 2: Earnings on excess contributions")]
        public decimal? Earnings
        {
            get { return earnings; }
            set
            {
                if (earnings != value)
                {
                    earnings = value;
                    OnPropertyChanged(nameof(Earnings));
                }
            }
        }

        /// <summary>
        /// The backing column holds the code plus a short label, up to 20 characters, for example
        /// "1-Normal distr.".
        /// </summary>
        private string distCode;
        [MaxLength(20)]
        [Column("DistCode")]
        private string _DistCode
        {
            get { return distCode; }
            set
            {
                if (distCode != value)
                {
                    distCode = value;
                    // Raises both names because the public DistCode is derived from this column.
                    OnPropertyChanged(nameof(DistCode));
                    OnPropertyChanged(nameof(_DistCode));
                }
            }
        }
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 3: Distribution code")]
        public string DistCode
        {
            get
            {
                // Null or empty is passed straight through, so an unset code reads as null or "".
                if (string.IsNullOrEmpty(_DistCode))
                    return _DistCode;
                // Reduces the stored text to its leading code, so "4-Death distr." reads as "4".
                // Text starting with no code, such as "X", is returned unchanged, while any text
                // starting with a digit from 1 to 6, such as "12", reads as that first digit.
                if (_DistCode.StartsWith(DistributionCodes.NormalDistribution))
                    return DistributionCodes.NormalDistribution;
                if (_DistCode.StartsWith(DistributionCodes.ExcessContribution))
                    return DistributionCodes.ExcessContribution;
                if (_DistCode.StartsWith(DistributionCodes.Disability))
                    return DistributionCodes.Disability;
                if (_DistCode.StartsWith(DistributionCodes.DeathDistribution))
                    return DistributionCodes.DeathDistribution;
                if (_DistCode.StartsWith(DistributionCodes.ProhibitedTransaction))
                    return DistributionCodes.ProhibitedTransaction;
                if (_DistCode.StartsWith(DistributionCodes.DeathDistributionToNonSpouse))
                    return DistributionCodes.DeathDistributionToNonSpouse;
                return _DistCode;
            }
            set
            {
                // Compares with the normalized code, so setting "1" while the column holds
                // "1-Normal distr." changes nothing.
                if (DistCode != value)
                {
                    // A value starting with a known code is replaced by that code plus its fixed
                    // label; anything else, null included, is stored as given.
                    if (value?.StartsWith(DistributionCodes.NormalDistribution) == true)
                        _DistCode = DistributionCodes.NormalDistribution + "-Normal distr.";
                    else if (value?.StartsWith(DistributionCodes.ExcessContribution) == true)
                        _DistCode = DistributionCodes.ExcessContribution + "-Excess contrib.";
                    else if (value?.StartsWith(DistributionCodes.Disability) == true)
                        _DistCode = DistributionCodes.Disability + "-Disability";
                    else if (value?.StartsWith(DistributionCodes.DeathDistribution) == true)
                        _DistCode = DistributionCodes.DeathDistribution + "-Death distr.";
                    else if (value?.StartsWith(DistributionCodes.ProhibitedTransaction) == true)
                        _DistCode = DistributionCodes.ProhibitedTransaction + "-Prohibited trans.";
                    else if (value?.StartsWith(DistributionCodes.DeathDistributionToNonSpouse) == true)
                        _DistCode = DistributionCodes.DeathDistributionToNonSpouse + "-Death distr. to nonspouse";
                    else
                        _DistCode = value;
                    // Caps the column at its 20-character limit. For example, "6-Death distr. to
                    // nonspouse" has 27 characters and is stored as "6-Death distr. to no", which
                    // still reads back as "6".
                    if (_DistCode?.Length > 20)
                        _DistCode = _DistCode.Substring(0, 20);
                    OnPropertyChanged(nameof(DistCode));
                }
            }
        }

        private decimal? fmv;
        [QuaveNix(ShortDescription = "Box 4: FMV on date of death")]
        public decimal? FMV
        {
            get { return fmv; }
            set
            {
                if (fmv != value)
                {
                    fmv = value;
                    OnPropertyChanged(nameof(FMV));
                }
            }
        }

        private string hsa;
        /// <summary>
        /// One-character mapped column behind HSA; a change here notifies both names.
        /// </summary>
        [Column("HSA")]
        [MaxLength(1)]
        private string _HSA
        {
            get { return hsa; }
            set
            {
                if (hsa != value)
                {
                    hsa = value;
                    OnPropertyChanged(nameof(HSA));
                    OnPropertyChanged(nameof(_HSA));
                }
            }
        }
        [QuaveNix(ShortDescription = "Box 5: HSA")]
        [NotMapped]
        public string HSA
        {
            get { return _HSA; }
            set
            {
                // The guard compares the raw input with the stored value, but what is stored is
                // the result of ConvertValueToYesNo, not the input itself; Archer and Medi follow
                // the same pattern.
                if (HSA != value)
                {
                    _HSA = ConvertValueToYesNo(value);
                    OnPropertyChanged(nameof(HSA));
                }
            }
        }

        private string archer;
        [Column("Archer")]
        [MaxLength(1)]
        private string _Archer
        {
            get { return archer; }
            set
            {
                if (archer != value)
                {
                    archer = value;
                    OnPropertyChanged(nameof(Archer));
                    OnPropertyChanged(nameof(_Archer));
                }
            }
        }
        [QuaveNix(ShortDescription = "Box 5: Archer MSA")]
        [NotMapped]
        public string Archer
        {
            get { return _Archer; }
            set
            {
                if (Archer != value)
                {
                    _Archer = ConvertValueToYesNo(value);
                    OnPropertyChanged(nameof(Archer));
                }
            }
        }

        private string medi;
        [Column("Medi")]
        [MaxLength(1)]
        private string _Medi
        {
            get { return medi; }
            set
            {
                if (medi != value)
                {
                    medi = value;
                    OnPropertyChanged(nameof(Medi));
                    OnPropertyChanged(nameof(_Medi));
                }
            }
        }
        [QuaveNix(ShortDescription = "Box 5: MA MSA")]
        [NotMapped]
        public string Medi
        {
            get { return _Medi; }
            set
            {
                if (Medi != value)
                {
                    _Medi = ConvertValueToYesNo(value);
                    OnPropertyChanged(nameof(Medi));
                }
            }
        }


        /// <summary>
        /// Applies defaults at construction, including "N" for the three flags set in the override
        /// below.
        /// </summary>
        public Payee1099SA()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Cache for the Fields property: null until the first read, then holding the result of
        /// GetFields for this type.
        /// </summary>
        protected static Fields fields;

        [NotMapped]
        public static Fields Fields
        {
            get
            {
                if (fields == null)
                    fields = GetFields(typeof(Payee1099SA));
                return fields;
            }
        }

        /// <summary>
        /// Returns 18 slots aligned by index with GetPaymentAmounts: slot 0 is the gross
        /// distribution, slot 1 earnings, slot 3 FMV, and the rest null. Both arrays must keep the
        /// same order.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new string[] { Fields["GrossDistribution"].ShortDescription, Fields["Earnings"].ShortDescription, null, Fields["FMV"].ShortDescription, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
        }

        public decimal?[] GetPaymentAmounts()
        {
            return new decimal?[] { GrossDistribution, Earnings, null, FMV, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
        }

        /// <summary>
        /// Totals use slot 0, the gross distribution, as the amount; earnings and FMV are not
        /// included, and the other tuple values are fixed at 0 and false.
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            var amounts = GetPaymentAmounts();
            return new Tuple<decimal?, decimal?, bool>(0, amounts[0], false);
        }

        /// <summary>
        /// This method creates a clone of an existing payee for the purpose of making a second correction
        /// </summary>
        public Payee1099SA CreateSecondCorrection()
        {
            // Amounts that were set become 0.00, and null ones are left as Copy<Payee1099SA>
            // produced them. For example, a gross of 500.00 with no earnings gives a correction
            // with a gross of 0.00. The code and flags are carried over through their public
            // setters.
            var result = Copy<Payee1099SA>();
            result.Corrected = "Y";
            if (GrossDistribution != null)
                result.GrossDistribution = 0.00M;
            if (Earnings != null)
                result.Earnings = 0.00M;
            result.DistCode = DistCode;
            if (FMV != null)
                result.FMV = 0.00M;
            result.HSA = HSA;
            result.Archer = Archer;
            result.Medi = Medi;
            return result;
        }

        public override void SetDefaultValues()
        {
            // The flags go through the public setters, so "N" passes through ConvertValueToYesNo
            // like any other input.
            base.SetDefaultValues();
            HSA = "N";
            Archer = "N";
            Medi = "N";
        }

        /// <summary>
        /// Lazy sequence of the three money boxes in printing order, tagged "A", "B" and "C";
        /// nothing is built until a caller enumerates it.
        /// </summary>
        public override IEnumerable<Printing.Amount> GetAmounts()
        {
            var fields = Fields;
            yield return new Printing.Amount(nameof(GrossDistribution), fields[nameof(GrossDistribution)].ShortDescription, GrossDistribution, "A");
            yield return new Printing.Amount(nameof(Earnings), fields[nameof(Earnings)].ShortDescription, Earnings, "B");
            yield return new Printing.Amount(nameof(FMV), fields[nameof(FMV)].ShortDescription, FMV, "C");
        }

        [NotMapped]
        public virtual Payee1099SA Parent
        {
            get
            {
                // Each read runs a lookup in Context.Payee1099SAs by ParentId; a blank ParentId or
                // no matching row gives null.
                if (!string.IsNullOrWhiteSpace(ParentId))
                    return Context.Payee1099SAs.FirstOrDefault(p => p.Id == ParentId);
                return null;
            }
        }

        /// <summary>
        /// Keeps every amount as it is; unlike CreateSecondCorrection, it neither zeroes amounts
        /// nor sets Corrected.
        /// </summary>
        public Payee1099SA Copy()
        {
            var result = Copy<Payee1099SA>();
            result.GrossDistribution = GrossDistribution;
            result.Earnings = Earnings;
            result.DistCode = DistCode;
            result.FMV = FMV;
            result.HSA = HSA;
            result.Archer = Archer;
            result.Medi = Medi;

            return result;
        }

        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            // Results are yielded lazily, so a caller that enumerates them all sees every failing
            // rule, in this order.
            if (ValueIsNegative(GrossDistribution))
                yield return new ValidationResult("Gross distribution must be a positive amount", new[] { nameof(GrossDistribution) });
            if (ValueIsNegative(Earnings))
                yield return new ValidationResult("Earnings of excess contributions must be a positive amount", new[] { nameof(Earnings) });

            // Null fails explicitly and "" fails because Default has no blank key; text such as
            // "X", which the getter passes through unchanged, also fails here.
            if (DistCode == null || !DistributionCodesList.Default.ContainsKey(DistCode))
                yield return new ValidationResult("Distribution code must have a valid value", new[] { nameof(DistCode) });

            // Any filing message is surfaced as an error against EfileStatus.
            if (!string.IsNullOrWhiteSpace(EfileDescription))
                yield return new ValidationResult(EfileDescription, new[] { nameof(EfileStatus) });
            // Applies only to unfiled corrections while IRIS validation is on; the error is raised
            // when there is no parent record as well as when the parent is not marked as IRIS.
            if (Globals.ValidateForIRIS && Corrected != "N" && EfileStatus != "Filed")
            {
                if (Parent?.InterfaceIdIsIris != true)
                    yield return new ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", new[] { nameof(Corrected) });
            }
        }
    }
}

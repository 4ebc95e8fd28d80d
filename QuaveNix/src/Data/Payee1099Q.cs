/*
 * Holds one Form 1099-Q payee record, mapped to the "1099Qs" table, with three nullable box
 * amounts, a fair market value and several coded string boxes. Each setter raises a
 * property-changed notification only when the value actually changes. The distribution code is
 * stored as a digit plus description but read back as the bare digit, so callers and validation
 * see "1" to "6" while the column keeps the longer text. The amount arrays, the 1096 tuple and
 * GetAmounts expose only boxes 1 to 3, in that order. Validate2 checks signs, the code, e-file
 * status and whether a correction may go through IRIS.
 */
namespace QuaveNix.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;

    using QuaveNix;
    using QuaveNix.Printing;

    [Serializable]
    [Table(TableName)]
    public class Payee1099Q : Payee, IFIRESystemPayee<Payee1099Q>
    {
        #region Constants

        public const string TableName = "1099Qs";
        public const string FileType = "1099Q";

        #endregion

        #region Fields

        /// <summary>
        /// Lazily built cache of field metadata for this type, shared by every instance; it stays
        /// null until the static Fields getter is first read.
        /// </summary>
        protected static Fields fields = null;

        /// <summary>
        /// Backing fields for the boxes; null means the box is blank, which is distinct from zero
        /// in CreateSecondCorrection.
        /// </summary>
        decimal? grossDist = null;
        decimal? earnings = null;
        decimal? basis = null;
        decimal? fmv = null;
        string distributionCode = null;
        string transfer = null;
        string privateState = null;
        string notBene = null;

        #endregion

        #region Properties

        [QuaveNixAttribute(ShortDescription = "Box 1: Gross distibution")]
        public decimal? GrossDist
        {
            get
            {
                return grossDist;
            }
            set
            {
                // Nullable comparison treats null and 0 as different, so clearing a zero amount to
                // null still raises the notification.
                if (grossDist != value)
                {
                    grossDist = value;
                    OnPropertyChanged(nameof(GrossDist));
                }
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 2: Earnings")]
        public decimal? Earnings
        {
            get
            {
                return earnings;
            }
            set
            {
                if (earnings != value)
                {
                    earnings = value;
                    OnPropertyChanged(nameof(Earnings));
                }
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 3: Basis")]
        public decimal? Basis
        {
            get
            {
                return basis;
            }
            set
            {
                if (basis != value)
                {
                    basis = value;
                    OnPropertyChanged(nameof(Basis));
                }
            }
        }

        [QuaveNixAttribute(ShortDescription = "Fair market value")]
        public decimal? FMV
        {
            get
            {
                return fmv;
            }
            set
            {
                if (fmv != value)
                {
                    fmv = value;
                    OnPropertyChanged(nameof(FMV));
                }
            }
        }


        /// <summary>
        /// Private property that Entity Framework maps to the column named DistributionCode and
        /// that holds the full stored text. It raises both names so bindings on the public,
        /// unmapped property refresh whenever the stored text changes.
        /// </summary>
        [Column(nameof(DistributionCode))]
        [MaxLength(40)]
        string _DistributionCode
        {
            get
            {
                return distributionCode;
            }
            set
            {
                if (distributionCode != value)
                {
                    distributionCode = value;
                    OnPropertyChanged(nameof(DistributionCode));
                    OnPropertyChanged(nameof(_DistributionCode));
                }
            }
        }

        [QuaveNixAttribute(ShortDescription = "Distribution code")]
        [NotMapped]
        public string DistributionCode
        {
            get
            {
                // Null or empty is returned unchanged. For example, stored "3-Excess contrib.
                // prior yr" reads as "3", while an unrecognized stored "X" reads as "X" and is
                // later rejected by Validate2.
                if (string.IsNullOrEmpty(_DistributionCode)) return _DistributionCode;

                // IRS.gov began to lengthen the description (to 40 chars) and move it to the top of the box.
                // But the IRIS System says it will only accept the first character.
                if (_DistributionCode.StartsWith("1")) return "1";
                if (_DistributionCode.StartsWith("2")) return "2";
                if (_DistributionCode.StartsWith("3")) return "3";
                if (_DistributionCode.StartsWith("4")) return "4";
                if (_DistributionCode.StartsWith("5")) return "5";
                if (_DistributionCode.StartsWith("6")) return "6";
                else return _DistributionCode;
            }
            set
            {
                // The comparison is against the shortened value, so setting "2" when "2-Excess
                // contrib. current yr" is stored does nothing. Setting "2abc" passes this test but
                // writes the same long text, so only the notification below fires.
                if (DistributionCode != value)
                {
                    // IRS.gov began to lengthen the description (to 40 chars) and move it to the top of the box.
                    // But the IRIS System says it will only accept the first character.
                    if (value?.StartsWith("1") == true) _DistributionCode = DistributionCodes.Distribution + "-Distribution";
                    else if (value?.StartsWith("2") == true) _DistributionCode = DistributionCodes.ExcessContributionCurrentYear + "-Excess contrib. current yr";
                    else if (value?.StartsWith("3") == true) _DistributionCode = DistributionCodes.ExcessContributionPriorYear + "-Excess contrib. prior yr";
                    else if (value?.StartsWith("4") == true) _DistributionCode = DistributionCodes.Disability + "-Disability";
                    else if (value?.StartsWith("5") == true) _DistributionCode = DistributionCodes.Death + "-Death";
                    else if (value?.StartsWith("6") == true) _DistributionCode = DistributionCodes.ProhibitedTransaction + "-Prohibited transaction";
                    else _DistributionCode = value;

                    // This can fire a second time after the private setter has already raised the
                    // same name.
                    OnPropertyChanged(nameof(DistributionCode));
                }
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 4: Type of transfer")]
        [MaxLength(1)]
        public string Transfer
        {
            get
            {
                return transfer;
            }
            set
            {
                if (transfer != value)
                {
                    transfer = value;
                    OnPropertyChanged(nameof(Transfer));
                }
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 5: Distribution from")]
        [MaxLength(1)]
        public string PrivateState
        {
            get
            {
                return privateState;
            }
            set
            {
                if (privateState != value)
                {
                    privateState = value;
                    OnPropertyChanged(nameof(PrivateState));
                }
            }
        }

        /// <summary>
        /// Same split as the distribution code: a private mapped property holding the stored value,
        /// and a public unmapped wrapper.
        /// </summary>
        [Column(nameof(NotBene))]
        [MaxLength(1)]
        string _NotBene
        {
            get
            {
                return notBene;
            }
            set
            {
                if (notBene != value)
                {
                    notBene = value;
                    OnPropertyChanged(nameof(NotBene));
                    OnPropertyChanged(nameof(_NotBene));
                }
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 6: Recipient is not the designated beneficiary")]
        [NotMapped]
        public string NotBene
        {
            get
            {
                return _NotBene;
            }
            set
            {
                // The comparison uses the incoming value before ConvertValueToYesNo runs. A value
                // that converts to what is already stored still gets through, and the private
                // setter then skips the change.
                if (NotBene != value)
                {
                    _NotBene = ConvertValueToYesNo(value);
                    OnPropertyChanged(nameof(NotBene));
                }
            }
        }

        #endregion

        #region Constructors/Destructors

        public Payee1099Q() : base()
        {
            // Defaults go through the public setters: program "1" (private), transfer "N" and
            // not-beneficiary "N".
            SetDefaultValues();
        }

        #endregion

        #region Methods

        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                if (fields == null)
                {
                    fields = Item.GetFields(typeof(Payee1099Q));
                }

                return fields;
            }
        }

        /// <summary>
        /// Returns an 18-slot array whose positions line up with GetPaymentAmounts; only the first
        /// three slots are named, and the rest stay null.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new string[]
            {
                Fields[nameof(GrossDist)].ShortDescription,
                Fields[nameof(Earnings)].ShortDescription,
                Fields[nameof(Basis)].ShortDescription,
                null, null, null, null, null, null, null, null, null, null, null, null, null, null, null
            };
        }

        public decimal?[] GetPaymentAmounts()
        {
            return new decimal?[] { GrossDist, Earnings, Basis, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
        }

        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            var g = GetPaymentAmounts();
            // The first item is always null, the second is box 1 gross distribution taken from
            // slot 0, and the flag is always false.
            return new Tuple<decimal?, decimal?, bool>(null, g[0], false);
        }

        public Payee1099Q CreateSecondCorrection()
        {
            // Builds a correction that zeroes every amount that had a value and leaves blank ones
            // null. For example, GrossDist 1500 with Earnings null gives 0 and null. The coded
            // boxes are then reassigned from this record, whatever Copy<T> produced.
            var c = Copy<Payee1099Q>();
            c.Corrected = "Y";
            if (GrossDist.HasValue) c.GrossDist = 0;
            if (Earnings.HasValue) c.Earnings = 0;
            if (Basis.HasValue) c.Basis = 0;
            if (FMV.HasValue) c.FMV = 0;
            c.DistributionCode = DistributionCode;
            c.Transfer = Transfer;
            c.PrivateState = PrivateState;
            c.NotBene = NotBene;
            return c;
        }

        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            // Assigning through the properties means NotBene passes through ConvertValueToYesNo
            // and listeners are notified.
            this.PrivateState = Payee1099Q.PrivateStates.Private;
            this.Transfer = "N";
            this.NotBene = "N";
        }

        /// <summary>
        /// Yields lazily, with letter codes A, B and C for boxes 1 to 3; FMV is not included.
        /// </summary>
        public override IEnumerable<Amount> GetAmounts()
        {
            Fields fields = Fields;

            yield return new Amount(nameof(GrossDist), fields[nameof(GrossDist)].ShortDescription, GrossDist, "A");
            yield return new Amount(nameof(Earnings), fields[nameof(Earnings)].ShortDescription, Earnings, "B");
            yield return new Amount(nameof(Basis), fields[nameof(Basis)].ShortDescription, Basis, "C");
        }

        [NotMapped]
        public virtual new Payee1099Q Parent
        {
            get
            {
                // Each read runs a new query against Context, and a blank or whitespace ParentId
                // yields null without querying.
                if (!string.IsNullOrWhiteSpace(ParentId))
                {
                    return Context.Payee1099Qs.FirstOrDefault(p => p.Id == ParentId);
                }

                return null;
            }
        }

        /// <summary>
        /// Hides the base Copy. Every box is assigned explicitly after the generic copy.
        /// DistributionCode goes through the setter, so stored "1-Distribution" is read as "1" and
        /// rebuilt as "1-Distribution", while a nonstandard "X" is copied as is.
        /// </summary>
        public new Payee1099Q Copy()
        {
            var copy = this.Copy<Payee1099Q>();
            copy.GrossDist = GrossDist;
            copy.Earnings = Earnings;
            copy.Basis = Basis;
            copy.FMV = FMV;
            copy.DistributionCode = DistributionCode;
            copy.Transfer = Transfer;
            copy.PrivateState = PrivateState;
            copy.NotBene = NotBene;
            return copy;
        }

        #endregion

        #region Validation

        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (ValueIsNegative(GrossDist))
            {
                yield return new ValidationResult("Gross distributions must be a positive amount", nameof(GrossDist).ToSingleEnumerable());
            }

            if (ValueIsNegative(Basis))
            {
                yield return new ValidationResult("Basis must be a positive amount", nameof(Basis).ToSingleEnumerable());
            }

            // Validation checks the shortened getter value, so stored long texts match the keys
            // "1" to "6". An empty code skips the check, because the Default list holds no blank
            // key.
            if (!string.IsNullOrEmpty(this.DistributionCode))
            {
                if (!DistributionCodesList.Default.ContainsKey(this.DistributionCode))
                {
                    yield return new ValidationResult("Distribution code must be a valid value", nameof(DistributionCode).ToSingleEnumerable());
                }
            }

            // Any non-blank e-file description is reported as an error against the EfileStatus
            // member.
            if (!string.IsNullOrWhiteSpace(EfileDescription))
            {
                yield return new ValidationResult(EfileDescription, nameof(EfileStatus).ToSingleEnumerable());
            }

            // When IRIS validation is on, any Corrected value other than "N" on an unfiled record
            // requires the parent to be an IRIS filing. A missing parent also fails, since null
            // does not equal true.
            if (Globals.ValidateForIRIS && Corrected != "N" && EfileStatus != "Filed")
            {
                if (Parent?.InterfaceIdIsIris != true)
                {
                    yield return new ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", nameof(Corrected).ToSingleEnumerable());
                }
            }
        }

        #endregion

        #region Support Classes

        /// <summary>
        /// Maps each distribution code to an uppercase description for pick lists. includeBlank
        /// puts an empty entry first. The shared Default instance is built without it and is the
        /// one Validate2 uses.
        /// </summary>
        public class DistributionCodesList : Dictionary<String, String>
        {
            public static DistributionCodesList Default { get; } = new DistributionCodesList();

            public DistributionCodesList() : this(false)
            {
            }

            public DistributionCodesList(bool includeBlank)
            {
                if (includeBlank)
                {
                    this.Add(string.Empty, string.Empty);
                }
                this.Add("1", "DISTRIBUTION");
                this.Add("2", "EXCESS CONTRIB. CURRENT YR");
                this.Add("3", "EXCESS CONTRIB. PRIOR YR");
                this.Add("4", "DISABILITY");
                this.Add("5", "DEATH");
                this.Add("6", "PROHIBITED TRANSACTION");
            }
        }

        /// <summary>
        /// Box 4 transfer types keyed by digit, with the same optional leading blank entry.
        /// </summary>
        public class TypeOfTransfersList : Dictionary<String, String>
        {
            public static TypeOfTransfersList Default { get; } = new TypeOfTransfersList();

            public TypeOfTransfersList() : this(false)
            {
            }

            public TypeOfTransfersList(bool includeBlank)
            {
                if (includeBlank)
                {
                    this.Add(string.Empty, string.Empty);
                }
                this.Add("1", "TRUSTEE-TO-TRUSTEE");
                this.Add("2", "QTP TO ROTH IRA");
            }
        }

        /// <summary>
        /// Box 5 program types; the keys match the PrivateStates constants below.
        /// </summary>
        public class TypeOfTuitionPaymentList : Dictionary<String, String>
        {
            public static TypeOfTuitionPaymentList Default { get; } = new TypeOfTuitionPaymentList();

            public TypeOfTuitionPaymentList() : this(false)
            {
            }

            public TypeOfTuitionPaymentList(bool includeBlank)
            {
                if (includeBlank)
                {
                    this.Add(string.Empty, string.Empty);
                }
                this.Add("1", "PRIVATE QTP");
                this.Add("2", "STATE QTP");
                this.Add("3", "COVERDELL ESA");
            }
        }

        #endregion

        /// <summary>
        /// The digits the DistributionCode setter prefixes to each stored description.
        /// </summary>
        public static class DistributionCodes
        {
            public const string Distribution = "1";
            public const string ExcessContributionCurrentYear = "2";
            public const string ExcessContributionPriorYear = "3";
            public const string Disability = "4";
            public const string Death = "5";
            public const string ProhibitedTransaction = "6";
        }

        /// <summary>
        /// Box 5 values; SetDefaultValues starts every new record at Private.
        /// </summary>
        public static class PrivateStates
        {
            public const string Private = "1";
            public const string State = "2";
            public const string CoverdellESA = "3";
        }

        /// <summary>
        /// Box 4 transfer codes, matching the keys of TypeOfTransfersList.
        /// </summary>
        public static class TypeOfTransfers
        {
            public const string TrusteeToTrustee = "1";
            public const string QtdToRoth = "2";
        }
    }
}

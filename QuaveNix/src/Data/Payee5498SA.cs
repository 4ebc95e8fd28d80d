/*
 * Models one 5498-SA payee record: five nullable amounts for boxes 1 to 5 and three one-letter box
 * 6 flags. Each flag is stored through a private property mapped to its own one-character column.
 * The public, unmapped property passes its input through ConvertValueToYesNo before storing it.
 * The constructor sets all three flags to "N" through SetDefaultValues. The payment arrays,
 * GetAmounts and Validate2 cover only the five amounts, and Get1096Values reports box 1 alone as
 * the header amount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using QuaveNix.Printing;

namespace QuaveNix.Data {
    [Serializable]
    [Table("5498SAs")]
    public class Payee5498SA : Payee, IFIRESystemPayee<Payee5498SA> {
        #region TableName FileType Fields
        //Table name
        public const string TableName = "5498SAs";
        //1096 File Type
        public const string FileType = "5498SA";

        /// <summary>
        /// The property names the field lookups and amounts use.
        /// </summary>
        private static class _
        {
            /// <summary>
            /// nameof keeps these keys in step with the property names that Fields and the
            /// validation results use.
            /// </summary>
            public const string EmployeeMSA = nameof(Payee5498SA.EmployeeMSA);
            public const string FMV = nameof(Payee5498SA.FMV);
            public const string MSARollover = nameof(Payee5498SA.MSARollover);
            public const string TotalMSALastYr = nameof(Payee5498SA.TotalMSALastYr);
            public const string TotalMSAThisYr = nameof(Payee5498SA.TotalMSAThisYr);
        }
        //List of known fields for the table and their configuration
        protected static Fields fields;
        #endregion

        #region Columns


        [QuaveNixAttribute(ShortDescription = "Box 1: Employee Archer MSA contributions")]
        public decimal? EmployeeMSA {
            get { return employeeMSA; }
            set {
                // An equal value returns early, so a change notice is raised only when the amount
                // really changes; boxes 2 to 5 follow the same pattern.
                if (Nullable.Equals(employeeMSA, value)) return;
                employeeMSA = value;
                OnPropertyChanged("EmployeeMSA");
            }
        }
        private decimal? employeeMSA;

        [QuaveNixAttribute(ShortDescription = "Box 2: Total contributions last year")]
        public decimal? TotalMSALastYr {
            get { return totalMSALastYr; }
            set {
                if (Nullable.Equals(totalMSALastYr, value)) return;
                totalMSALastYr = value;
                OnPropertyChanged("TotalMSALastYr");
            }
        }
        private decimal? totalMSALastYr;

        [QuaveNixAttribute(ShortDescription = "Box 3: Total contributions this year")]
        public decimal? TotalMSAThisYr {
            get { return totalMSAThisYr; }
            set {
                if (Nullable.Equals(totalMSAThisYr, value)) return;
                totalMSAThisYr = value;
                OnPropertyChanged("TotalMSAThisYr");
            }
        }
        private decimal? totalMSAThisYr;

        [QuaveNixAttribute(ShortDescription = "Box 4: Rollover contributions")]
        public decimal? MSARollover {
            get { return msaRollover; }
            set {
                if (Nullable.Equals(msaRollover, value)) return;
                msaRollover = value;
                OnPropertyChanged("MSARollover");
            }
        }
        private decimal? msaRollover;

        [QuaveNixAttribute(ShortDescription = "Box 5: Fair market value ")]
        public decimal? FMV {
            get { return fmv; }
            set {
                if (Nullable.Equals(fmv, value)) return;
                fmv = value;
                OnPropertyChanged("FMV");
            }
        }
        private decimal? fmv;

        /// <summary>
        /// This private property is the mapped one and holds at most one character in the HSA
        /// column; callers set the public HSA below.
        /// </summary>
        [MaxLength(1)]
        [Column("HSA")]
        private string _HSA {
            get { return hsa; }
            set {
                // The ordinal comparison treats "n" and "N" as different. A real change raises
                // notices for both HSA and _HSA, so bindings to either name refresh.
                if (string.Equals(hsa, value, StringComparison.Ordinal)) return;
                hsa = value;
                OnPropertyChanged("HSA");
                OnPropertyChanged("_HSA");
            }
        }
        private string hsa;

        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 6: HSA")]
        public string HSA {
            get { return _HSA; }
            set {
                // The check compares the raw input, before conversion, with the stored text. An
                // input that differs but converts to the stored value therefore still reaches
                // _HSA, whose own check then skips the store.
                if (string.Equals(HSA, value, StringComparison.Ordinal)) return;
                _HSA = ConvertValueToYesNo(value);
                // On a real change HSA is announced twice: once by _HSA and once here.
                OnPropertyChanged("HSA");
            }
        }

        /// <summary>
        /// Archer and Medi below repeat the HSA arrangement: a private one-character mapped column
        /// and a public unmapped property that converts its input.
        /// </summary>
        [Column("Archer")]
        [MaxLength(1)]
        private string _Archer {
            get { return archer; }
            set {
                if (string.Equals(archer, value, StringComparison.Ordinal)) return;
                archer = value;
                OnPropertyChanged("Archer");
                OnPropertyChanged("_Archer");
            }
        }
        private string archer;
        [QuaveNixAttribute(ShortDescription = "Box 6: Archer")]
        [NotMapped]
        public string Archer {
            get { return _Archer; }
            set {
                if (string.Equals(Archer, value, StringComparison.Ordinal)) return;
                _Archer = ConvertValueToYesNo(value);
                OnPropertyChanged("Archer");
            }
        }

        [MaxLength(1)]
        [Column("Medi")]
        private string _Medi {
            get { return medi; }
            set {
                if (string.Equals(medi, value, StringComparison.Ordinal)) return;
                medi = value;
                OnPropertyChanged("Medi");
                OnPropertyChanged("_Medi");
            }
        }
        private string medi;

        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 6: Medi")]
        public string Medi {
            get { return _Medi; }
            set {
                if (string.Equals(Medi, value, StringComparison.Ordinal)) return;
                _Medi = ConvertValueToYesNo(value);
                OnPropertyChanged("Medi");
            }
        }
        #endregion

        public Payee5498SA() {
            // Running the defaults in the constructor means a new record starts with all three box
            // 6 flags at "N".
            SetDefaultValues();
        }

        #region IRecipient Members

        [NotMapped]
        public static Fields Fields {
            get {
                // The table is built once on first read and reused for all the name-keyed lookups
                // below.
                if (fields == null)
                    fields = GetFields(typeof(Payee5498SA));
                return fields;
            }
        }

        public static string[] GetPaymentAmountNames() {
            // Slots 0 to 4 label boxes 1 to 5 and line up with GetPaymentAmounts index for index.
            // The box 6 flags have no slot, and the other 13 of the 18 slots are null.
            return new string[] { Fields[_.EmployeeMSA].ShortDescription, Fields[_.TotalMSALastYr].ShortDescription,
                Fields[_.TotalMSAThisYr].ShortDescription, Fields[_.MSARollover].ShortDescription, Fields[_.FMV].ShortDescription,
                null, null, null, null, null, null, null, null, null, null, null, null, null }; // 10 - 18
        }

        public decimal?[] GetPaymentAmounts() {
            return new decimal?[] { EmployeeMSA, TotalMSALastYr, TotalMSAThisYr, MSARollover, FMV, null, null, null, null, null,
                null, null, null, null, null, null, null, null }; // 10 - 18
        }

        /// <summary>
        /// Get value to display on 1099 forms.
        /// </summary>
        /// <returns>Item1 is sales amount. Item2 is header amount.</returns>
        public Tuple<decimal?, decimal?, bool> Get1096Values() {
            var values = GetPaymentAmounts();
            // Item2 is box 1 alone, not a total: an EmployeeMSA of 3000 gives 3000 whatever boxes
            // 2 to 5 hold, and a null box 1 gives null. Item1 is 0 and Item3 is false.
            return new Tuple<decimal?, decimal?, bool>(0, values[0], false);
        }

        /// <summary>
        /// Every box from 1 to 5 that has a value becomes 0 in a copy flagged Corrected = "Y"; for
        /// example, an FMV of 1500 becomes 0, while a null FMV is not assigned. The box 6 flags
        /// pass through their converting setters.
        /// </summary>
        public Payee5498SA CreateSecondCorrection() {
            Payee5498SA p = Copy<Payee5498SA>();
            p.Corrected = "Y";
            if (EmployeeMSA != null)
                p.EmployeeMSA = 0;
            if (TotalMSALastYr != null)
                p.TotalMSALastYr = 0;
            if (TotalMSAThisYr != null)
                p.TotalMSAThisYr = 0;
            if (MSARollover != null)
                p.MSARollover = 0;
            if (FMV != null)
                p.FMV = 0;
            p.HSA = HSA;
            p.Archer = Archer;
            p.Medi = Medi;
            return p;
        }

        public override void SetDefaultValues() {
            // The base defaults run first, so the three flags end as "N" whatever the base step
            // sets.
            base.SetDefaultValues();

            HSA = "N";
            Archer = "N";
            Medi = "N";
        }

        public override IEnumerable<Amount> GetAmounts() {
            Fields fields = Fields;
            // Boxes 1 to 5 get the letter codes A to E in order; the box 6 flags are not amounts
            // and are left out.
            yield return new Amount(_.EmployeeMSA, fields[_.EmployeeMSA].ShortDescription, EmployeeMSA, "A");
            yield return new Amount(_.TotalMSALastYr, fields[_.TotalMSALastYr].ShortDescription, TotalMSALastYr, "B");
            yield return new Amount(_.TotalMSAThisYr, fields[_.TotalMSAThisYr].ShortDescription, TotalMSAThisYr, "C");
            yield return new Amount(_.MSARollover, fields[_.MSARollover].ShortDescription, MSARollover, "D");
            yield return new Amount(_.FMV, fields[_.FMV].ShortDescription, FMV, "E");
        }

        [NotMapped]
        public virtual Payee5498SA Parent {
            get {
                // A blank ParentId returns null without a query; otherwise the result is the first
                // record in Context.Payee5498SAs with a matching Id, or null if there is none.
                if (!string.IsNullOrWhiteSpace(ParentId))
                    return Context.Payee5498SAs.FirstOrDefault(p => p.Id == ParentId);
                return null;
            }
        }

        public Payee5498SA Copy() {
            // Unlike CreateSecondCorrection, the amounts keep their values here and Corrected is
            // not set.
            Payee5498SA p = Copy<Payee5498SA>();
            p.EmployeeMSA = EmployeeMSA;
            p.TotalMSALastYr = TotalMSALastYr;
            p.TotalMSAThisYr = TotalMSAThisYr;
            p.MSARollover = MSARollover;
            p.FMV = FMV;
            p.HSA = HSA;
            p.Archer = Archer;
            p.Medi = Medi;
            return p;
        }

        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext) {
            // Each negative amount yields its own result tagged with its property name, checked in
            // box order from 1 to 5; the flags are not checked.
            if (ValueIsNegative(EmployeeMSA))
                yield return new ValidationResult(
                    string.Format("Employee MSA contributions made in {0}/{1} for {2} must be a positive amount", Utilities.CurrentYear, Utilities.CurrentYear + 1, Utilities.CurrentYear),
                    new string[] { _.EmployeeMSA });

            // The year text comes from Utilities.CurrentYear at validation time. With a current
            // year Y, the box 1 message reads "made in Y/Y+1 for Y" and the box 3 message reads
            // "made in Y+1 for Y".
            if (ValueIsNegative(TotalMSALastYr))
                yield return new ValidationResult(
                    string.Format("Total MSA contributions made in {0} must be a positive amount", Utilities.CurrentYear),
                    new string[] { _.TotalMSALastYr });

            if (ValueIsNegative(TotalMSAThisYr))
                yield return new ValidationResult(
                    string.Format("Total MSA contributions made in {0} for {1} must be a positive amount", Utilities.CurrentYear + 1, Utilities.CurrentYear),
                    new string[] { _.TotalMSAThisYr });

            if (ValueIsNegative(MSARollover))
                yield return new ValidationResult(
                    "MSA rollover contributions(not included above) must be a positive amount",
                    new string[] { _.MSARollover });

            if (ValueIsNegative(FMV))
                yield return new ValidationResult(
                    "Fair market value of account must be a positive amount",
                    new string[] { _.FMV });
        }

        #endregion


    }
}

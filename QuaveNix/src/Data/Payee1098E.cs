/*
 * Holds one payee record for the 1098E form: a student loan interest amount and one yes/no flag,
 * each raising a change notification when its value changes. The flag is split in two: the public
 * LoanOrig converts input through ConvertValueToYesNo, and the private _LoanOrig is the mapped
 * one-character column. The amount reaches other code through an 18-slot array at index 0, through
 * Get1096Values and through GetAmounts, while Copy, CreateSecondCorrection and Validate2 build
 * copies and check the amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data {
    [Serializable]
    [Table("1098Es")]
    public class Payee1098E : Payee, IFIRESystemPayee<Payee1098E> {
        public const string TableName = "1098Es";
        public const string FileType = "1098E";

        private decimal? studentLoanInt;
        private string loanOrig;

        public Payee1098E() {
            SetDefaultValues();
        }

        #region Fields

        protected static Fields fields;

        [NotMapped]
        public static Fields Fields {
            get {
                if (fields == null) {
                    fields = GetFields(typeof(Payee1098E));
                }

                return fields;
            }
        }
        #endregion

        #region Properties

        [QuaveNix(ShortDescription = "Box 1: Student loan interest ")]
        public decimal? StudentLoanInt
        {
            get { return studentLoanInt; }
            set
            {
                if (studentLoanInt != value) {
                    studentLoanInt = value;
                    OnPropertyChanged();
                }
            }
        }

        [NotMapped]
        [QuaveNix(ShortDescription = "Box 2: Box 1 does not include loan origination fees")]
        public string LoanOrig
        {
            get { return _LoanOrig; }
            set
            {
                if (LoanOrig != value) {
                    _LoanOrig = ConvertValueToYesNo(value);
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Raises notifications under LoanOrig and under its own name, so bindings to the public
        /// property update when the stored flag changes.
        /// </summary>
        [Column("LoanOrig")]
        [MaxLength(1)]
        private string _LoanOrig
        { 
            get { return loanOrig; }
            set
            {
                if (loanOrig != value) {
                    loanOrig = value;
                    OnPropertyChanged("LoanOrig");
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// Only index 0 is filled, which pairs the StudentLoanInt label with the amount at index 0
        /// of GetPaymentAmounts.
        /// </summary>
        public static string[] GetPaymentAmountNames() {
            return new string[] { Fields["StudentLoanInt"].ShortDescription, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
        }

        public decimal?[] GetPaymentAmounts() {
            return new decimal?[] { StudentLoanInt, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
        }

        public Tuple<decimal?, decimal?, bool> Get1096Values() {
            var amounts = GetPaymentAmounts();

            // Returns (0, StudentLoanInt, false); with interest 850.25 the tuple is (0, 850.25,
            // false).
            return new Tuple<decimal?, decimal?, bool>(0, amounts[0], false);
        }

        /// <summary>
        /// Beyond Copy&lt;Payee1098E&gt;(), this copies only the flag. Interest that has a value
        /// becomes 0 on the copy, and null interest is not assigned here.
        /// </summary>
        public Payee1098E CreateSecondCorrection() {
            var copy = Copy<Payee1098E>();

            copy.Corrected = "Y";
            if (StudentLoanInt.HasValue) copy.StudentLoanInt = 0;
            copy.LoanOrig = LoanOrig;

            return copy;
        }

        /// <summary>
        /// The constructor calls this, so a new record starts with LoanOrig set to "N".
        /// </summary>
        public override void SetDefaultValues() {
            base.SetDefaultValues();

            LoanOrig = "N";
        }

        public override IEnumerable<Printing.Amount> GetAmounts() {
            var fields = Fields;
            yield return new Printing.Amount("StudentLoanInt", fields["StudentLoanInt"].ShortDescription, StudentLoanInt, "A");
        }

        /// <summary>
        /// Queries Context.Payee1098Es on every read; a blank ParentId or an Id with no match gives
        /// null.
        /// </summary>
        [NotMapped]
        public virtual Payee1098E Parent
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ParentId)) {
                    return Context.Payee1098Es.FirstOrDefault(p => p.Id == ParentId);
                } else {
                    return null;
                }
            }
        }

        public Payee1098E Copy() {
            var copy = Copy<Payee1098E>();

            copy.StudentLoanInt = StudentLoanInt;
            copy.LoanOrig = LoanOrig;

            return copy;
        }

        /// <summary>
        /// Null and zero interest pass, and only a value that ValueIsNegative flags yields an
        /// error.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext) {            
            if (ValueIsNegative(StudentLoanInt)) {
                yield return new ValidationResult("Student loan interest must be a positive amount", new[] { "StudentLoanInt" });
            }
        }
    }
}

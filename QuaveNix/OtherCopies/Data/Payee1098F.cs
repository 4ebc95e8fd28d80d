/*
 * Holds one payee's eight box values for the "1098F" file type, raising a property-changed
 * notification only when a value actually differs. Before saving, the four text boxes that appear
 * in the change list are upper-cased, and validation checks each character of Code against the
 * letters in CodesList. The three amounts are placed at the front of fixed sixteen-slot arrays,
 * matched by a parallel array of box descriptions. CreateSecondCorrection copies the box values
 * into a new payee and then zeroes the amounts on this one.
 */
using QuaveNix.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    [Serializable]
    [Table(TableName)]
    public class Payee1098F : Payee, IFIRESystemPayee<Payee1098F>
    {
        public const string TableName = "1098Fs";
        public const string FileType = "1098F";

        /// <summary>
        /// Field metadata cache, shared by all instances and filled the first time Fields is read.
        /// </summary>
        protected static Fields fields;

        public Payee1098F()
        {
            // SetDefaultValues here only defers to the base class.
            SetDefaultValues();
        }

        [NotMapped]
        public static Fields Fields => fields ?? (fields = GetFields(typeof(Payee1098F)));

        /// <summary>
        /// Each listed change to a text box is re-assigned upper-cased through its setter, so "abc"
        /// becomes "ABC" and raises a new change notification. A null value stays null, and a
        /// repeated entry does nothing because the value is already upper case.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            // The base handling runs before the upper-casing below.
            base.BeforeSave(Changes);

            foreach (var change in Changes)
            {
                switch (change.PropertyName)
                {
                    case nameof(CaseNum):
                        CaseNum = CaseNum?.ToUpper();
                        break;

                    case nameof(Code):
                        Code = Code?.ToUpper();
                        break;

                    case nameof(Jurisdiction):
                        Jurisdiction = Jurisdiction?.ToUpper();
                        break;

                    case nameof(MatterDesc):
                        MatterDesc = MatterDesc?.ToUpper();
                        break;
                }
            }
        }

        #region Private variables
        private decimal? _b_RequiredAmt;                //Box 1
        private decimal? _b_RestitutionAmt;             //Box 2
        private decimal? _b_ComplianceAmt;              //Box 3
        private DateTime? _b_OrderDate;                 //Box 4
        private string _b_Jurisdiction;                 //Box 5
        private string _b_CaseNum;                      //Box 6
        private string _b_MatterDesc;                   //Box 7
        private string _b_Code;                         //Box 8
        #endregion

        #region Public properties
        [QuaveNix(ShortDescription = "Box 1: Total amount required to be paid")]
        public decimal? RequiredAmt
        {
            // Nullable.Equals treats two nulls as equal, so assigning null to a null amount raises
            // no notification.
            get { return _b_RequiredAmt; } set { var self = this; if (Nullable.Equals(_b_RequiredAmt, value)) return; _b_RequiredAmt = value; self.OnPropertyChanged(nameof(RequiredAmt)); }
        }

        [QuaveNix(ShortDescription = "Box 2: Restitution/remediation amount")]
        public decimal? RestitutionAmt
        {
            get { return _b_RestitutionAmt; } set { var self = this; if (Nullable.Equals(_b_RestitutionAmt, value)) return; _b_RestitutionAmt = value; self.OnPropertyChanged(nameof(RestitutionAmt)); }
        }

        [QuaveNix(ShortDescription = "Box 3: Compliance amount")]
        public decimal? ComplianceAmt
        {
            get { return _b_ComplianceAmt; } set { var self = this; if (Nullable.Equals(_b_ComplianceAmt, value)) return; _b_ComplianceAmt = value; self.OnPropertyChanged(nameof(ComplianceAmt)); }
        }

        [QuaveNix(ShortDescription = "Box 4: Date of order/agreement")]
        public DateTime? OrderDate
        {
            get { return _b_OrderDate; } set { var self = this; if (Nullable.Equals(_b_OrderDate, value)) return; _b_OrderDate = value; self.OnPropertyChanged(nameof(OrderDate)); }
        }

        [MaxLength(40)]
        [QuaveNix(ShortDescription = "Box 5: Jurisdiction")]
        public string Jurisdiction
        {
            // The comparison is ordinal, so a change only in letter case, such as "ny" to "NY",
            // counts as a change, which the upper-casing in BeforeSave depends on.
            get { return _b_Jurisdiction; } set { var self = this; if (string.Equals(_b_Jurisdiction, value, StringComparison.Ordinal)) return; _b_Jurisdiction = value; self.OnPropertyChanged(nameof(Jurisdiction)); }
        }

        [QuaveNix(ShortDescription = "Box 6: Case Number")]
        [MaxLength(40)]
        public string CaseNum
        {
            get { return _b_CaseNum; } set { var self = this; if (string.Equals(_b_CaseNum, value, StringComparison.Ordinal)) return; _b_CaseNum = value; self.OnPropertyChanged(nameof(CaseNum)); }
        }

        [MaxLength(40)]
        [QuaveNix(ShortDescription = "Box 7: Description of matter")]
        public string MatterDesc
        {
            get { return _b_MatterDesc; } set { var self = this; if (string.Equals(_b_MatterDesc, value, StringComparison.Ordinal)) return; _b_MatterDesc = value; self.OnPropertyChanged(nameof(MatterDesc)); }
        }

        [MaxLength(40)]
        [QuaveNix(ShortDescription = "Box 8: Code")]
        public string Code
        {
            get { return _b_Code; }
            set { var self = this; if (string.Equals(_b_Code, value, StringComparison.Ordinal)) return; _b_Code = value; self.OnPropertyChanged(nameof(Code)); }
        }

        #endregion

        /// <summary>
        /// Each code is a single letter, and Code may hold several of them, each checked on its own
        /// in Validate2.
        /// </summary>
        public static class Codes
        {
            public const string MultiplePayments = "A";
            public const string MultiplePayers = "B";
            public const string MultiplePayees = "C";
            public const string PropertyRequired = "D";
            public const string PaymentToThirdParty = "E";
            public const string PaidInFull = "F";
            public const string NoPayment = "G";
            public const string DeferredProsecution = "H";
        }

        /// <summary>
        /// Maps each code letter to its display text; includeBlank puts an empty key ahead of the
        /// real codes.
        /// </summary>
        public class CodesList : Dictionary<string, string>
        {
            /// <summary>
            /// Default has no blank entry, which does not matter to Validate2 because it only looks
            /// up single characters.
            /// </summary>
            public static CodesList Default { get; } = new CodesList();

            public CodesList() : this(false)
            {
            }

            public CodesList(bool includeBlank)
            {
                if (includeBlank)
                    Add(string.Empty, string.Empty);
                Add(Codes.MultiplePayments, "MULTIPLE PAYMENTS");
                Add(Codes.MultiplePayers, "MULTIPLE PAYERS/DEFENDANTS");
                Add(Codes.MultiplePayees, "MULTIPLE PAYEES");
                Add(Codes.PropertyRequired, "PROPERTY REQUIRED ....");
                Add(Codes.PaymentToThirdParty, "PAYMENT TO 3RD PARTY");
                Add(Codes.PaidInFull, "PAID IN FULL");
                Add(Codes.NoPayment, "NO PAYMENT");
                Add(Codes.DeferredProsecution, "DEFERRED PROSECUTION");
            }
        }

        /// <summary>
        /// Slots 0 to 2 hold the descriptions of boxes 1 to 3, and the other thirteen slots are
        /// null, so the indexes line up with GetPaymentAmounts.
        /// </summary>
        public static string[] GetPaymentAmountNames() =>
            new string[]
            {
                Fields[nameof(RequiredAmt)].ShortDescription, Fields[nameof(RestitutionAmt)].ShortDescription, Fields[nameof(ComplianceAmt)].ShortDescription,
                null, null, null, null, null, null, null, null, null, null, null, null, null,
            };

        /// <summary>
        /// Uses the same sixteen positions as GetPaymentAmountNames, with null for the slots this
        /// form does not use.
        /// </summary>
        public decimal?[] GetPaymentAmounts()
        {
            return new decimal?[]
            {
                RequiredAmt, RestitutionAmt, ComplianceAmt,
                null, null, null , null , null , null , null , null , null , null , null , null , null,
            };
        }

        /// <summary>
        /// The first item is always 0, the second is the box 1 amount and the third is always
        /// false, so RequiredAmt 500 gives (0, 500, false).
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            decimal?[] amts = GetPaymentAmounts();
            return new Tuple<decimal?, decimal?, bool>(
                0m,
                amts[0],
                false);
        }

        /// <summary>
        /// Example: with RequiredAmt 100 and RestitutionAmt null, the new payee gets 100 and null,
        /// and this payee is left with 0 and null.
        /// </summary>
        public Payee1098F CreateSecondCorrection()
        {
            var payee2 = Utilities.CopyPayeeForSecondCorrection<Payee1098F>(this);
            payee2.RequiredAmt = RequiredAmt;
            payee2.RestitutionAmt = RestitutionAmt;
            payee2.ComplianceAmt = ComplianceAmt;
            payee2.OrderDate = OrderDate;
            payee2.Jurisdiction = Jurisdiction;
            payee2.CaseNum = CaseNum;
            payee2.MatterDesc = MatterDesc;
            payee2.Code = Code;
            // Zeroing comes after the copy so the new payee keeps the real amounts; null amounts
            // stay null instead of becoming 0.
            if (RequiredAmt != null)
                RequiredAmt = 0;
            if (RestitutionAmt != null)
                RestitutionAmt = 0;
            if (ComplianceAmt != null)
                ComplianceAmt = 0;
            return payee2;
        }

        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
        }

        /// <summary>
        /// A null or empty Code yields no result. For "AX", "A" passes and "X" fails, giving one
        /// message. A lower-case "a" also fails, because the keys are upper case and upper-casing
        /// happens only in BeforeSave.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            foreach (var c in Code ?? string.Empty)
            {
                if (!CodesList.Default.ContainsKey(c.ToString()))
                {
                    var codes = string.Empty;
                    foreach(var cl in CodesList.Default)
                        codes += $"{Environment.NewLine}{cl.Key}-{cl.Value}";
                    yield return new ValidationResult("Allowable values are:" + codes,
                        new[] { nameof(Code)});
                    // Stops after the first bad character, so several bad letters still produce
                    // only one result.
                    break;
                }
            }
        }
    }
}

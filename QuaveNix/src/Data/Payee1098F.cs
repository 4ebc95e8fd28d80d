/*
 * Holds one payee record for the 1098F file type: four nullable amount boxes, an order date and
 * four text boxes of at most 40 characters, each setter raising a property-change notice only when
 * the value really changes. The static Fields map is built once from the class's attributes and
 * supplies the box descriptions used by GetAmounts and GetPaymentAmountNames. Before saving,
 * changed text boxes are upper-cased, and Validate2 checks that every character of Code is a key
 * of CodesList. CreateSecondCorrection builds on Copy to produce a corrected record whose amounts
 * are zeroed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Xml.Serialization;
using System.Xml.XPath;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Linq.Expressions;
using System.Collections;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using QuaveNix.Printing;

namespace QuaveNix.Data
{
    [Serializable]
    [Table(Payee1098F.TableName)]
    public class Payee1098F : Payee, IFIRESystemPayee<Payee1098F>, IFIRESystemPayee
    {
        #region Fields

        private decimal? requiredAmt;
        [QuaveNixAttribute(ShortDescription = "Box 1: Total amount required to be paid")]
        public decimal? RequiredAmt
        {
            get { return requiredAmt; }
            // The early return stops OnPropertyChanged from firing when the same value is assigned
            // again, including null over null. Every other box setter below follows the same
            // pattern.
            set { if (requiredAmt == value) return; requiredAmt = value; OnPropertyChanged("RequiredAmt"); }
        }
        private decimal? violationAmt;
        [QuaveNixAttribute(ShortDescription = "Box 2: Amount to be paid for violation")]
        public decimal? ViolationAmt
        {
            get { return violationAmt; }
            set { if (violationAmt == value) return; violationAmt = value; OnPropertyChanged("ViolationAmt"); }
        }
        private decimal? restitutionAmt;
        [QuaveNixAttribute(ShortDescription = "Box 3: Restitution/remediation amount")]
        public decimal? RestitutionAmt
        {
            get { return restitutionAmt; }
            set { if (restitutionAmt == value) return; restitutionAmt = value; OnPropertyChanged("RestitutionAmt"); }
        }
        private decimal? complianceAmt;
        [QuaveNixAttribute(ShortDescription = "Box 4: Compliance amount")]
        public decimal? ComplianceAmt
        {
            get { return complianceAmt; }
            set { if (complianceAmt == value) return; complianceAmt = value; OnPropertyChanged("ComplianceAmt"); }
        }
        private DateTime? orderDate;
        [QuaveNixAttribute(ShortDescription = "Box 5: Date of order/agreement")]
        public DateTime? OrderDate
        {
            get { return orderDate; }
            set { if (orderDate == value) return; orderDate = value; OnPropertyChanged("OrderDate"); }
        }
        private string jurisdiction;
        [MaxLength(40)]
        [QuaveNixAttribute(ShortDescription = "Box 6: Court or entity")]
        public string Jurisdiction
        {
            get { return jurisdiction; }
            set { if (jurisdiction == value) return; jurisdiction = value; OnPropertyChanged("Jurisdiction"); }
        }
        private string caseNum;
        [QuaveNixAttribute(ShortDescription = "Box 7: Case Number")]
        [MaxLength(40)]
        public string CaseNum
        {
            get { return caseNum; }
            set { if (caseNum == value) return; caseNum = value; OnPropertyChanged("CaseNum"); }
        }
        private string matterDesc;
        [QuaveNixAttribute(ShortDescription = "Box 8: Case name or name of parties")]
        [MaxLength(40)]
        public string MatterDesc
        {
            get { return matterDesc; }
            set { if (matterDesc == value) return; matterDesc = value; OnPropertyChanged("MatterDesc"); }
        }
        private string cnm;
        [QuaveNixAttribute(ShortDescription = "Box 9: Code")]
        [MaxLength(40)]
        public string Code
        {
            get { return cnm; }
            set { if (cnm == value) return; cnm = value; OnPropertyChanged("Code"); }
        }

        #endregion

        #region Constructor

        public Payee1098F()
        {
            SetDefaultValues();
        }

        #endregion

        #region choices

        /// <summary>
        /// Maps each Code letter to its display text. Validate2 reads these pairs to decide which
        /// letters are allowed and to build its error message.
        /// </summary>
        public class CodesList : Dictionary<string, string>
        {
            /// <summary>
            /// A shared instance without the blank entry. Validate2 tests every Code character
            /// against it.
            /// </summary>
            public static CodesList Default { get; } = new CodesList();

            public CodesList() : this(false) { }
            public CodesList(bool includeBlank)
            {
                // When asked for, an empty key is added so that a blank choice exists alongside
                // the five codes. Dictionary.Add throws on a duplicate key, so the keys must stay
                // distinct.
                if (includeBlank) Add(string.Empty, string.Empty);
                Add(Codes.MultiplePayments, "MULTIPLE PAYMENTS");
                Add(Codes.MultiplePayers, "MULTIPLE PAYERS/DEFENDANTS");
                Add(Codes.MultiplePayees, "MULTIPLE PAYEES");
                Add(Codes.PropertyRequired, "PROPERTY REQUIRED ....");
                Add(Codes.PaymentNotIdentified, "PAYMNET NOT IDENTIFIED");
            }
        }        
        /// <summary>
        /// Each constant is one letter because Validate2 checks Code one character at a time. A
        /// longer key could never match a single character.
        /// </summary>
        public static class Codes
        {
            public const string MultiplePayments = "A";
            public const string MultiplePayers = "B";
            public const string MultiplePayees = "C";
            public const string PropertyRequired = "D";
            public const string PaymentNotIdentified = "E";
        }

        #endregion

        #region Data Base Schema

        public const string TableName = "1098Fs";
        public const string FileType = "1098F";

        protected static Fields fields;
        [NotMapped]
        public static Fields Fields
        {
            get
            {
                // Built on first access and then reused by every instance, so later changes to the
                // class's attributes are not picked up while the program runs.
                if (fields == null) fields = Item.GetFields(typeof(Payee1098F));
                return fields;
            }
        }

        /// <summary>
        /// Runs the base logic first, then upper-cases only the text boxes named in Changes. A null
        /// value stays null because of the ?. call.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);
            foreach (var val in Changes)
            {
                switch (val.PropertyName)
                {
                    // Assigning the upper-cased value goes through the setter, so a notice is
                    // raised only when upper-casing actually changed the text, for example "ab12"
                    // becoming "AB12".
                    case nameof(CaseNum): CaseNum = CaseNum?.ToUpper(); break;
                    case nameof(Code): Code = Code?.ToUpper(); break;
                    case nameof(Jurisdiction): Jurisdiction = Jurisdiction?.ToUpper(); break;
                    case nameof(MatterDesc): MatterDesc = MatterDesc?.ToUpper(); break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns 18 slots that line up index by index with GetPaymentAmounts: 0 is RequiredAmt, 1
        /// is RestitutionAmt, 2 is ComplianceAmt, and the remaining 15 are null.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new[]{ Fields[nameof(RequiredAmt)].ShortDescription,Fields[nameof(RestitutionAmt)].ShortDescription,
              Fields[nameof(ComplianceAmt)].ShortDescription,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null};
        }

        public decimal?[] GetPaymentAmounts()
        {
            // Uses the same 18-slot layout as GetPaymentAmountNames, so a caller can pair names[i]
            // with amounts[i].
            return new decimal?[] { RequiredAmt,RestitutionAmt,ComplianceAmt,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null};
        }
        
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            var vals = GetPaymentAmounts();
            // The first item is always 0 and the third always false. The second is slot 0 of
            // GetPaymentAmounts, so RequiredAmt 250 gives (0, 250, false), and a null RequiredAmt
            // gives (0, null, false).
            return new Tuple<decimal?, decimal?, bool>(0, vals[0], false);
        }

        #region Corrections

        /// <summary>
        /// Starts from a full Copy, marks it Corrected "Y" and keeps every text box and the date.
        /// </summary>
        public Payee1098F CreateSecondCorrection()
        {
            var newPayee = Copy();
            newPayee.Corrected = "Y";
            // Only amounts that hold a value are zeroed, and null ones stay null. For example,
            // RequiredAmt 500 with ViolationAmt null gives RequiredAmt 0 with ViolationAmt still
            // null.
            if (RequiredAmt.HasValue) newPayee.RequiredAmt = 0;
            if (ViolationAmt.HasValue) newPayee.ViolationAmt = 0;
            if (RestitutionAmt.HasValue) newPayee.RestitutionAmt = 0;
            if (ComplianceAmt.HasValue) newPayee.ComplianceAmt = 0;
            newPayee.OrderDate = OrderDate;
            newPayee.Jurisdiction = Jurisdiction;
            newPayee.CaseNum = CaseNum;
            newPayee.MatterDesc = MatterDesc;
            newPayee.Code = Code;
            return newPayee;
        }

        #endregion

        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
        }

        /// <summary>
        /// Yields the four amount boxes lazily, each tagged with letter A to D and its description
        /// from Fields.
        /// </summary>
        public override IEnumerable<Amount> GetAmounts()
        {
            var fields = Fields;
            yield return new Amount(nameof(RequiredAmt), fields[nameof(RequiredAmt)].ShortDescription, RequiredAmt, "A");
            yield return new Amount(nameof(ViolationAmt), fields[nameof(ViolationAmt)].ShortDescription, ViolationAmt, "B");
            yield return new Amount(nameof(RestitutionAmt), fields[nameof(RestitutionAmt)].ShortDescription, RestitutionAmt, "C");
            yield return new Amount(nameof(ComplianceAmt), fields[nameof(ComplianceAmt)].ShortDescription, ComplianceAmt, "D");
        }

        [NotMapped]
        public virtual Payee1098F Parent
        {
            // Queries Context on every read rather than caching, and returns the first payee whose
            // Id equals ParentId. A blank or whitespace ParentId returns null without querying.
            get { return string.IsNullOrWhiteSpace(ParentId) ?  null : Context.Payee1098Fs.FirstOrDefault(p=>p.Id==ParentId); }
        }

        public Payee1098F Copy()
        {
            // The base copy creates the new instance; the lines below add this type's own boxes to
            // it.
            var newPayee = base.Copy<Payee1098F>();
            newPayee.RequiredAmt = RequiredAmt;
            newPayee.ViolationAmt = ViolationAmt;
            newPayee.RestitutionAmt = RestitutionAmt;
            newPayee.ComplianceAmt = ComplianceAmt;
            newPayee.OrderDate = OrderDate;
            newPayee.Jurisdiction = Jurisdiction;
            newPayee.CaseNum = CaseNum;
            newPayee.MatterDesc = MatterDesc;
            newPayee.Code = Code;
            return newPayee;
        }

        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (Code != null)
            {
                // Checks each character on its own, so "AC" passes while "AX" fails. An empty Code
                // passes with no result. Lowercase "a" fails because the dictionary uses its
                // default case-sensitive comparer.
                foreach (var c in Code)
                    if (!CodesList.Default.ContainsKey(c.ToString()))
                    {
                        var codes = string.Empty;
                        // Builds one line per allowed code, such as "A-MULTIPLE PAYMENTS", so the
                        // message lists every valid value.
                        foreach (var code in CodesList.Default) codes += Environment.NewLine + code.Key + "-" + code.Value;
                        yield return new ValidationResult("Allowable values are:" + codes, new[] { nameof(Code) });
                        // Stops after the first bad character, so at most one result is produced
                        // however many characters are invalid.
                        break;
                    }
            }
        }
    }

}

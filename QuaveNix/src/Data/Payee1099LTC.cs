/*
 * Represents one long-term care benefits payee record of file type 1099LTC, stored in its own
 * table and built on the shared Payee base. Amount boxes are nullable decimals, and each yes/no
 * box is stored in a private one-character mapped property behind a public unmapped wrapper that
 * normalizes input with ConvertValueToYesNo. The insured SSN is kept encrypted, keyed by the
 * payer's Id, when security is enabled. Setters raise OnPropertyChanged only when the value
 * actually changes. The constructor sets the flags to "N", BeforeSave upper-cases changed name and
 * address fields, Validate2 reports rule breaks, and CreateSecondCorrection splits the record into
 * a correcting copy.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using QuaveNix.Data.Security;
using System;
using System.Collections.Generic;
using System.Linq;
namespace QuaveNix.Data
{
    [Serializable]
    [Table(TableName)]
    public class Payee1099LTC : Payee, IFIRESystemPayee<Payee1099LTC>
    {
        #region properties
        /// <summary>
        /// Used by the Table attribute on the class, so changing it renames the database table the
        /// records map to.
        /// </summary>
        public const string TableName = "1099LTCs";
        public const string FileType = "1099LTC";
        /// <summary>
        /// Shared by every instance and filled lazily by the Fields getter on first read; it stays
        /// null until then.
        /// </summary>
        protected static Fields fields;

        [QuaveNixAttribute(ShortDescription = "Box 1: Gross long-term care benefits paid")]
        public decimal? GrossLTBene
        {
            get { return grossLTBene; }
            set
            {
                // The equality guard keeps a repeated assignment from raising a change
                // notification; every setter in this class follows the same pattern.
                if (this.grossLTBene == value)
                    return;

                this.grossLTBene = value;
                OnPropertyChanged("GrossLTBene");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 2: Accelerated death benefits paid")]
        public decimal? AccelDBPaid
        {
            get { return accelDBPaid; }
            set
            {
                if (this.accelDBPaid == value)
                    return;

                this.accelDBPaid = value;
                OnPropertyChanged("AccelDBPaid");
            }
        }

        /// <summary>
        /// Only this private property is mapped to the PerDiem column. Its setter raises the names
        /// of both the public wrapper and itself, so bindings to either one refresh.
        /// </summary>
        [Column("PerDiem")]
        [MaxLength(1)]
        private string _PerDiem
        {
            get { return perDiem; }
            set
            {
                if (this.perDiem == value)
                    return;

                this.perDiem = value;
                OnPropertyChanged("PerDiem");
                OnPropertyChanged("_PerDiem");
            }
        }

        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 3: PerDiem")]
        public string PerDiem
        {
            get { return _PerDiem; }
            set
            {
                // The comparison uses the normalized stored value, so a raw input that differs
                // only before conversion still passes through ConvertValueToYesNo and reaches the
                // private setter.
                if (this.PerDiem == value)
                    return;

                this._PerDiem = ConvertValueToYesNo(value); ;
                // Both names are raised because Validate2 forbids PerDiem and ReimbAmt from both
                // being "Y", so a change to one can alter the validity of the other.
                OnPropertyChanged("ReimbAmt");
                OnPropertyChanged("PerDiem");
            }
        }

        [Column("ReimbAmt")]
        [MaxLength(1)]
        private string _ReimbAmt
        {
            get { return reimbAmt; }
            set
            {
                if (this.reimbAmt == value)
                    return;

                this.reimbAmt = value;
                OnPropertyChanged("ReimbAmt");
                OnPropertyChanged("_ReimbAmt");
            }
        }

        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 3: Reimbursed amount")]
        public string ReimbAmt
        {
            get { return _ReimbAmt; }
            set
            {
                if (this.ReimbAmt == value)
                    return;

                this._ReimbAmt = ConvertValueToYesNo(value); ;
                // Mirrors the PerDiem setter: notifying PerDiem as well lets a UI re-run the
                // mutual-exclusion rule on both boxes.
                OnPropertyChanged("PerDiem");
                OnPropertyChanged("ReimbAmt");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Insured Name")]
        [MaxLength(40)]
        public string Insured
        {
            get { return insured; }
            set
            {
                if (this.insured == value)
                    return;

                this.insured = value;
                OnPropertyChanged("Insured");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Insured Name continued")]
        [MaxLength(40)]
        public string Insured2
        {
            get { return insured2; }
            set
            {
                if (this.insured2 == value)
                    return;

                this.insured2 = value;
                OnPropertyChanged("Insured2");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Insured Address")]
        [MaxLength(40)]
        public string InsuredAddr
        {
            get { return insuredAddr; }
            set
            {
                if (this.insuredAddr == value)
                    return;

                this.insuredAddr = value;
                OnPropertyChanged("InsuredAddr");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Insured City")]
        [MaxLength(30)]
        public string InsuredCity
        {
            get { return insuredCity; }
            set
            {
                if (this.insuredCity == value)
                    return;

                this.insuredCity = value;
                OnPropertyChanged("InsuredCity");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Insured State")]
        [MaxLength(2)]
        public string InsuredState
        {
            get { return insuredState; }
            set
            {
                if (this.insuredState == value)
                    return;

                this.insuredState = value;
                OnPropertyChanged("InsuredState");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Insured Zip")]
        [MaxLength(9)]
        public string InsuredZip
        {
            get { return insuredZip; }
            set
            {
                if (this.insuredZip == value)
                    return;

                this.insuredZip = value;
                OnPropertyChanged("InsuredZip");
            }
        }

        /// <summary>
        /// The column may hold either ciphertext or plain text, depending on whether security was
        /// on when the value was set; the 100-character limit leaves room for the encrypted form.
        /// </summary>
        [Column("InsuredSSN")]
        [MaxLength(100)]
        protected string SecureInsuredSSN
        {
            get { return insuredSSN; }
            set
            {
                if (this.insuredSSN == value)
                    return;

                this.insuredSSN = value;
                OnPropertyChanged("InsuredSSN");
                OnPropertyChanged("SecureInsuredSSN");
            }
        }

        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Insured SSN")]
        public string InsuredSSN
        {
            get
            {
                // The length test decides the form of the stored value. Anything over 20
                // characters is decrypted with Payer.Id as the key, and anything shorter, such as
                // a 9-digit "123456789", is returned as stored. Payer must therefore be loaded
                // before an encrypted value is read.
                if (SecureInsuredSSN?.Length > 20)
                    return Cryptography.StaticDecrypt(SecureInsuredSSN, Payer.Id);
                return SecureInsuredSSN;
            }
            set
            {
                // The comparison reads the decrypted getter, so setting the same SSN again does
                // not re-encrypt it or raise a notification.
                if (this.InsuredSSN == value)
                    return;

                // Prefers the flag of the attached context, and falls back to the static flag from
                // the last connection when the record has no context.
                var useEncryption = this.Context?.IsSecurityEnabled ?? QuaveNixContext.IsSecurityEnabledOnLastConnection;

                // Encryption needs all three conditions: a non-null value, a length under 20, and
                // security on. A null, a value of 20 characters or more, or security off stores
                // the value unchanged.
                if (value != null && value.Length < 20 && useEncryption)
                {
                    this.SecureInsuredSSN = Cryptography.StaticEncrypt(value, Payer.Id);
                }
                else
                {
                    this.SecureInsuredSSN = value;
                }
                OnPropertyChanged("InsuredSSN");
            }
        }

        [Column("QualContract")]
        [MaxLength(1)]
        private string _QualContract
        {
            get { return qualContract; }
            set
            {
                if (this.qualContract == value)
                    return;

                this.qualContract = value;
                OnPropertyChanged("QualContract");
                OnPropertyChanged("_QualContract");
            }
        }

        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 4: Qualified contract")]
        public string QualContract
        {
            get { return _QualContract; }
            set
            {
                if (this.QualContract == value)
                    return;

                // Only QualContract is raised here, and the private setter adds _QualContract.
                // This box is not linked to any other flag.
                this._QualContract = ConvertValueToYesNo(value);
                OnPropertyChanged("QualContract");
            }
        }

        [Column("CronicallyIll")]
        [MaxLength(1)]
        private string _CronicallyIll
        {
            get { return cronicallyIll; }
            set
            {
                if (this.cronicallyIll == value)
                    return;

                this.cronicallyIll = value;
                OnPropertyChanged("CronicallyIll");
                OnPropertyChanged("_CronicallyIll");
            }
        }

        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 5: Chronically ill")]
        public string CronicallyIll
        {
            get { return _CronicallyIll; }
            set
            {
                if (this.CronicallyIll == value)
                    return;

                // Like the other flag wrappers, a value that ConvertValueToYesNo maps to the value
                // already stored is not written, because the private setter's own guard stops it.
                this._CronicallyIll = ConvertValueToYesNo(value);
                OnPropertyChanged("CronicallyIll");
            }
        }

        [Column("TerminallyIll")]
        [MaxLength(1)]
        private string _TerminallyIll
        {
            get { return terminallyIll; }
            set
            {
                if (this.terminallyIll == value)
                    return;

                this.terminallyIll = value;
                OnPropertyChanged("TerminallyIll");
                OnPropertyChanged("_TerminallyIll");
            }
        }

        [NotMapped]
        [QuaveNixAttribute(ShortDescription = "Box 5: Terminally ill")]
        public string TerminallyIll
        {
            get { return _TerminallyIll; }
            set
            {
                if (this.TerminallyIll == value)
                    return;

                this._TerminallyIll = ConvertValueToYesNo(value); ;
                OnPropertyChanged("TerminallyIll");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Date certified")]
        public DateTime? DateCertified
        {
            get { return dateCertified; }
            set
            {
                if (this.dateCertified == value)
                    return;

                this.dateCertified = value;
                OnPropertyChanged("DateCertified");
            }
        }
        #endregion
        private decimal? grossLTBene;
        private decimal? accelDBPaid;
        private string perDiem;
        private string reimbAmt;
        private string insured;
        private string insured2;
        private string insuredAddr;
        private string insuredCity;
        private string insuredState;
        private string insuredZip;
        private string insuredSSN;
        private string qualContract;
        private string cronicallyIll;
        private string terminallyIll;
        private DateTime? dateCertified;
        /// <summary>
        /// SetDefaultValues runs in the constructor, so a new record starts with every yes/no box
        /// set to "N" before any caller assigns values.
        /// </summary>
        public Payee1099LTC()
        {
            SetDefaultValues();
        }
        /// <summary>
        /// Fields for this item. This can be used for setting up user interface elements while hiding the details.
        /// </summary>
        /// <value>The fields.</value>
        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                // The lookup by field name in GetPaymentAmountNames goes through this getter, so
                // the cache is built by reflection over this type on first use.
                if (fields == null)
                    fields = Item.GetFields(typeof(Payee1099LTC));
                return fields;
            }
        }
        /// <summary>
        /// Returns 16 slots that line up by index with GetPaymentAmounts. Slot 0 holds the Box 1
        /// description and slot 1 the Box 2 description, and slots 2 to 15 are null because this
        /// form has only two amount boxes.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new string[16]
                       {
                           Fields["GrossLTBene"].ShortDescription, Fields["AccelDBPaid"].ShortDescription,   
                           null, null, null, null, null, null, null, null, null, null, null, null, null, null
                       };
        }
        /// <summary>
        /// Slot order must match GetPaymentAmountNames, because callers pair names and amounts by
        /// index.
        /// </summary>
        public decimal?[] GetPaymentAmounts()
        {
            return new decimal?[16]
                       {
                           GrossLTBene, AccelDBPaid,
                           null, null, null, null, null, null, null, null, null, null, null, null, null, null
                       };
        }
        /// <summary>
        /// The first tuple item is fixed at 0m and the third at false. The second is the
        /// Decimal.Add result over slots 0 and 1, so Box 1 of 1000 and Box 2 of 250 give 1250.
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            var paymentAmounts = GetPaymentAmounts();

            return new Tuple<decimal?, decimal?, bool>(0m, Decimal.Add(new decimal?[] { paymentAmounts[0], paymentAmounts[1] }), false);
        }
        public Payee1099LTC Copy() => this.Copy<Payee1099LTC>();

        /// <summary>
        /// The copy's box values are assigned through the public setters, so the flags pass through
        /// ConvertValueToYesNo again and the SSN is re-encrypted under the copy's Payer.Id if
        /// security applies. Afterwards this record's non-null amounts are set to 0 while nulls
        /// stay null. For example, a GrossLTBene of 500 leaves 500 on the copy and 0 here.
        /// </summary>
        public Payee1099LTC CreateSecondCorrection()
        {
            var secondPayee = Utilities.CopyPayeeForSecondCorrection(this);
            secondPayee.GrossLTBene = GrossLTBene;
            secondPayee.AccelDBPaid = AccelDBPaid;
            secondPayee.PerDiem = PerDiem;
            secondPayee.ReimbAmt = ReimbAmt;
            secondPayee.Insured = Insured;
            secondPayee.Insured2 = Insured2;
            secondPayee.InsuredAddr = InsuredAddr;
            secondPayee.InsuredCity = InsuredCity;
            secondPayee.InsuredState = InsuredState;
            secondPayee.InsuredZip = InsuredZip;
            secondPayee.InsuredSSN = InsuredSSN;
            secondPayee.QualContract = QualContract;
            secondPayee.CronicallyIll = CronicallyIll;
            secondPayee.TerminallyIll = TerminallyIll;
            secondPayee.DateCertified = DateCertified;
            if (GrossLTBene != null)
                GrossLTBene = 0;
            if (AccelDBPaid != null)
                AccelDBPaid = 0;
            return secondPayee;
        }
        /// <summary>
        /// The base logic runs first. After that, only insured fields named in Changes are
        /// upper-cased, so "Smith" becomes "SMITH". InsuredZip is not in the switch and is saved as
        /// entered.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);

            foreach (var change in Changes)
            {
                switch (change.PropertyName)
                {
                    case "Insured":
                        // Reassigning through the setter raises a change notification only when
                        // upper-casing alters the text, and a null stays null.
                        Insured = Insured?.ToUpper() ;
                        break;
                    case "Insured2":
                        Insured2 = Insured2?.ToUpper() ;
                        break;
                    case "InsuredAddr":
                        InsuredAddr = InsuredAddr?.ToUpper() ;
                        break;
                    case "InsuredCity":
                        InsuredCity = InsuredCity?.ToUpper() ;
                        break;
                    case "InsuredState":
                        InsuredState = InsuredState?.ToUpper() ;
                        break;
                }
            }
        }
        /// <summary>
        /// The defaults go through the public wrappers, so even "N" is passed through
        /// ConvertValueToYesNo before it is stored.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            PerDiem = "N";
            ReimbAmt = "N";
            QualContract = "N";
            CronicallyIll = "N";
            TerminallyIll = "N";
        }
        /// <summary>
        /// Results are yielded lazily, and each check is independent, so one call can report
        /// several problems. Each result names the affected property so a bound UI can mark the
        /// right input. A missing DateCertified is always an error, and PerDiem and ReimbAmt both
        /// set to "Y" produce one result that names both properties.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (ValueIsNegative(GrossLTBene))
                yield return new ValidationResult("Gross long-term care benefits paid must be a positive amount",
                                                  new[] { "GrossLTBene" });
            if (ValueIsNegative(AccelDBPaid))
                yield return new ValidationResult("Accelerated death benefits paid must be a positive amount", new[] { "AccelDBPaid" });
            if (DateCertified == null)
                yield return new ValidationResult("Date certified is required", new[] { "DateCertified" });
            if (PerDiem == "Y" && ReimbAmt == "Y")
                yield return new ValidationResult("Can not select both Per Diem and Reimbursed amount", new[] { "PerDiem", "ReimbAmt" });
        }

        /// <summary>
        /// The record this one corrects (ParentId), or null.
        /// </summary>
        [NotMapped]
        public virtual Payee1099LTC Parent => string.IsNullOrWhiteSpace(ParentId) ? null : Context.Payee1099LTCs.FirstOrDefault(p => p.Id == ParentId);
    }
}

/*
 * Holds one payee record of a payer for a tax form, as an abstract entity that each form type
 * subclasses, with change notification, save-time cleanup and validation. Setters store a value
 * only when it differs and then raise OnPropertyChanged, sometimes also for dependent properties.
 * The Tin is stored through SecureTin and encrypted with the payer's Id, so Payer must be set
 * before Tin for encryption to happen. BeforeSave normalizes each changed field. Validate gathers
 * errors, adds the subclass's Validate2 results and marks Other; the IDataErrorInfo members re-run
 * Validate to build messages, while Copy and MatchesExactly build corrections and find duplicates.
 */
namespace QuaveNix.Data {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;

    /// <summary>
    /// The key is composite, made of RecordNumber and PayerRecordNumber, and Column Order fixes the
    /// column sequence from 1 to 26.
    /// </summary>
    [Serializable]
    public abstract class Payee : Item, IValidatableObject, System.ComponentModel.IDataErrorInfo {
        /// <summary>
        /// These are backing fields for the properties below. Because setters compare before
        /// writing, assigning an unchanged value raises no notification.
        /// </summary>
        private int recordNumber;
        private int payerRecordNumber;
        private string id;
        private DateTime? entryDate;
        private string account;
        private string tinType;
        private string secureTin;
        private string name;
        private string name2;
        private string address;
        private string address2;
        private string city;
        private string state;
        private string zip;
        private string email;
        private string emailSent;
        private string emailConfirmed;
        private string nameControl;
        private string special;
        private string tinNot;
        private string corrected;
        private string efileStatus;
        private DateTime? efileDate;
        private string batchPrint;
        private string keywords;
        private string other;
        private Payer payer;

        /// <summary>
        /// The key part is generated by the database as an identity, so a new payee has
        /// RecordNumber 0 until it is saved; BeforeSave and AfterSave depend on that when they
        /// default Account.
        /// </summary>
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.Identity), QuaveNix(ShortDescription = "Record number")]
        public int RecordNumber {
            get
            {
                return recordNumber;
            }
            set
            {
                if (recordNumber != value)
                {
                    recordNumber = value;
                    OnPropertyChanged("RecordNumber");
                }
            }
        }

        /// <summary>
        /// The second key part is also the foreign key behind the Payer navigation property.
        /// </summary>
        [Key, Column(Order = 2), Index]
        public int PayerRecordNumber
        {
            get
            {
                return payerRecordNumber;
            }
            set
            {
                if (payerRecordNumber != value)
                {
                    payerRecordNumber = value;
                    OnPropertyChanged("PayerRecordNumber");
                }
            }
        }

        /// <summary>
        /// The constructor fills this with a new Guid string. Copy does not copy it, so a
        /// correction keeps its own Id and points ParentId at the source's Id.
        /// </summary>
        [Column(Order = 3), QuaveNix(ShortDescription="Id"), MaxLength(40)]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                if (!string.Equals(id, value, StringComparison.Ordinal))
                {
                    id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        [Column(Order = 4), QuaveNix(ShortDescription = "Entry Date")]
        public DateTime? EntryDate
        {
            get
            {
                return entryDate;
            }
            set
            {
                if (!Nullable.Equals(entryDate, value))
                {
                    entryDate = value;
                    OnPropertyChanged("EntryDate");
                }
            }
        }

        [Column(Order = 5), QuaveNix(ShortDescription = "Account"), MaxLength(20)]
        public string Account
        {
            get
            {
                return account;
            }
            set
            {
                if (!string.Equals(account, value))
                {
                    account = value;
                    OnPropertyChanged("Account");
                }
            }
        }

        [Column(Order = 6), QuaveNix(ShortDescription = "Tin type"), MaxLength(1)]
        public string TinType
        {
            get
            {
                return tinType;
            }
            // Besides TinType, this raises Name and Tin. BeforeSave handles a TinType change in
            // the same branch as Name, so the name may be reordered on save.
            set
            {
                if (!string.Equals(tinType, value))
                {
                    tinType = value;
                    OnPropertyChanged("Name"); // If switching from 1 to 2 TIN Type, we may need to reformat the name.
                    OnPropertyChanged("Tin"); // Also need to reconsider whether the Tin requires Attention.
                    OnPropertyChanged("TinType"); // Need to expose TinType, since it can change whenver Tin changes.
                }
            }
        }

        /// <summary>
        /// The protected mapped column named Tin holds either the plain TIN or the text returned by
        /// StaticEncrypt. The Tin property tells the two apart only by length.
        /// </summary>
        [Column("Tin", Order = 7), MaxLength(100)]
        protected string SecureTin
        {
            get
            {
                return secureTin;
            }
            set
            {
                if (!string.Equals(secureTin, value, StringComparison.Ordinal))
                {
                    secureTin = value;
                    OnPropertyChanged("Tin");
                    OnPropertyChanged("SecureTin");
                }
            }
        }

        [NotMapped, QuaveNix(ShortDescription = "Tax ID number")]
        public string Tin
        {
            get
            {
                // The getter decrypts only when the stored text is longer than 20 characters and a
                // Payer is attached, using Payer.Id as the key. Otherwise it returns the stored
                // text unchanged, so "12-3456789" (10 characters) comes back as is.
                if ((SecureTin?.Length > 20) && Payer != null)
                    return Security.Cryptography.StaticDecrypt(SecureTin, Payer.Id);
                else
                    return SecureTin;
            }
            set
            {
                // The comparison is against the decrypted Tin, so assigning the same plain TIN
                // again changes nothing and raises nothing.
                if (!string.Equals(Tin, value))
                {
                    // An attached context decides whether security is on. A detached payee falls
                    // back to the static flag recorded at the last connection.
                    var isSecurityEnabled = Context?.IsSecurityEnabled ?? QuaveNixContext.IsSecurityEnabledOnLastConnection;
                    // Encryption needs a non-null value under 20 characters, security on and a
                    // Payer. In any other case the value is stored exactly as given, including
                    // null.
                    if ((value != null) && (value.Length < 20) && isSecurityEnabled && (Payer != null)) // If 20 characters, we already encrypted it.
                        SecureTin = Security.Cryptography.StaticEncrypt(value, Payer.Id);
                    else
                        SecureTin = value;
                    // TinType is inferred from the third character of the assigned value. For
                    // example, "12-3456789" has '-' at index 2 and gives "1", while "123-45-6789"
                    // has '4' there and gives "2". Values of two characters or fewer leave TinType
                    // unchanged.
                    if ((value != null) && (value.Length > 2))
                    {
                        string newTinType;
                        if (value[2] == '-')
                            newTinType = "1";
                        else
                            newTinType = "2";
                        // Going through the TinType setter also raises Name and Tin for listeners.
                        if (TinType != newTinType)
                            TinType = newTinType; // If we change the Tin, we also need to change the TinType.
                    }
                    OnPropertyChanged("Tin");
                }
            }
        }

        /// <summary>
        /// The property maps to the column "Payee". BeforeSave removes periods from it, uppercases
        /// it and, for TinType "2", reorders it last name first.
        /// </summary>
        [Column("Payee", Order = 8), QuaveNix(ShortDescription = "Name"), MaxLength(40)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (!string.Equals(name, value, StringComparison.Ordinal))
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        [Column("Payee2", Order = 9), QuaveNix(ShortDescription = "Name continued"), MaxLength(40)]
        public string Name2
        {
            get
            {
                return name2;
            }
            set
            {
                if (!string.Equals(name2, value, StringComparison.Ordinal))
                {
                    name2 = value;
                    OnPropertyChanged("Name2");
                }
            }
        }

        [Column("Addr", Order = 10), QuaveNix(ShortDescription = "Address"), MaxLength(40)]
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                if (!string.Equals(address, value))
                {
                    address = value;
                    OnPropertyChanged("Address");
                }
            }
        }

        [Column("Addr2", Order = 11), QuaveNix(ShortDescription = "Address continued"), MaxLength(40)]
        public string Address2
        {
            get
            {
                return address2;
            }
            set
            {
                if (!string.Equals(address2, value))
                {
                    address2 = value;
                    OnPropertyChanged("Address2");
                }
            }
        }

        [Column(Order = 12), QuaveNix(ShortDescription = "City"), MaxLength(30)]
        public string City {
            get
            {
                return city;
            }
            set
            {
                if (!string.Equals(city, value))
                {
                    city = value;
                    OnPropertyChanged("City");
                }
            }
        }

        [Column(Order = 13), QuaveNix(ShortDescription = "State"), MaxLength(2)]
        public virtual string State
        {
            get
            {
                return state;
            }
            set
            {
                if (!string.Equals(state, value))
                {
                    state = value;
                    OnPropertyChanged("Zip"); // With some fields, like this, we may need to get something else, to retrieve its lookup values.
                    OnPropertyChanged("State");
                }
            }
        }

        [Column(Order = 14), QuaveNix(ShortDescription = "Zip"), MaxLength(10)]
        public string Zip
        {
            get
            {
                return zip;
            }
            set
            {
                if (!string.Equals(zip, value))
                {
                    zip = value;
                    OnPropertyChanged("Zip");
                }
            }
        }

        [Column(Order = 15), QuaveNix(ShortDescription = "Email address"), MaxLength(255)]
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                if (!string.Equals(email, value))
                {
                    email = value;
                    OnPropertyChanged("Email");
                }
            }
        }

        /// <summary>
        /// SetDefaultValues starts this at "N", and Copy does not carry it over to a correction.
        /// </summary>
        [Column(Order = 16), QuaveNix(ShortDescription = "Email sent? (Y/N)"), MaxLength(1)]
        public string EmailSent
        {
            get
            {
                return emailSent;
            }
            set
            {
                if (!string.Equals(emailSent, value, StringComparison.Ordinal))
                {
                    emailSent = value;
                    OnPropertyChanged("EmailSent");
                }
            }
        }

        [Column(Order = 17), QuaveNix(ShortDescription = "Email confirmed? (Y/N)"), MaxLength(1)]
        public string EmailConfirmed
        {
            get
            {
                return emailConfirmed;
            }
            set
            {
                if (!string.Equals(emailConfirmed, value, StringComparison.Ordinal))
                {
                    emailConfirmed = value;
                    OnPropertyChanged("EmailConfirmed");
                }
            }
        }

        [Column(Order = 18), MaxLength(2)]
        public string NameControl
        {
            get
            {
                return nameControl;
            }
            set
            {
                if (!string.Equals(nameControl, value, StringComparison.Ordinal))
                {
                    nameControl = value;
                    OnPropertyChanged("NameControl");
                }
            }
        }

        [Column(Order = 19), QuaveNix(ShortDescription = "Special"), MaxLength(70)]
        public string Special
        {
            get
            {
                return special;
            }
            set
            {
                if (!string.Equals(special, value))
                {
                    special = value;
                    OnPropertyChanged("Special");
                }
            }
        }

        /// <summary>
        /// The protected column holds the stored flag. The public TinNot wraps it and passes every
        /// value through ConvertValueToYesNo.
        /// </summary>
        [Column("TinNot", Order = 20), QuaveNix(ShortDescription = "2nd TIN notice"), MaxLength(1)]
        protected string _TinNot
        {
            get
            {
                return tinNot;
            }
            set
            {
                if (!string.Equals(tinNot, value, StringComparison.Ordinal))
                {
                    tinNot = value;
                    OnPropertyChanged("TinNot");
                    OnPropertyChanged("_TinNot");
                }
            }
        }

        [NotMapped]
        public string TinNot
        {
            get
            {
                return _TinNot;
            }
            set
            {
                // The raw incoming value is compared, not the converted one. For example, setting
                // "X" while "Y" is stored still passes this test, writes "Y" to _TinNot (which
                // finds no change) and raises TinNot.
                if (!string.Equals(TinNot, value))
                {
                    _TinNot = ConvertValueToYesNo(value);
                    OnPropertyChanged("TinNot");
                }
            }
        }

        [Column("Corrected", Order = 21), QuaveNix(ShortDescription = "Corrected"), MaxLength(1)]
        protected virtual string _Corrected
        {
            get
            {
                return corrected;
            }
            set
            {
                if (!string.Equals(corrected, value, StringComparison.Ordinal))
                {
                    corrected = value;
                    OnPropertyChanged("Corrected");
                    OnPropertyChanged("_Corrected");
                }
            }
        }

        /// <summary>
        /// These are the three stored values of _Corrected; ConvertValueToCorrected returns only
        /// these literals.
        /// </summary>
        public static class Correcteds
        {
            public const string Original = "N";
            public const string Corrected = "Y";
            public const string Second = "2";
        }

        // The Corrected property returns original, corrected, or 2, depending on field value, and allows it to be set from the UI.
        [NotMapped]
        public string Corrected
        {
            get
            {
                return _Corrected;
            }

            set
            {
                if (!string.Equals(Corrected, value))
                {
                    // The value is normalized before storing: "2" stays "2"; "1", "X" or "Y" in
                    // any case become "Y"; anything else, including null, becomes "N".
                    _Corrected = ConvertValueToCorrected(value);
                    OnPropertyChanged("Corrected");
                }
            }
        }

        /// <summary>
        /// These are the values used in EfileStatus; SetDefaultValues starts every payee at
        /// NotEFiled.
        /// </summary>
        public static class EfileStatuses {
            public const string EFiled = "Filed";
            public const string NotEFiled = "False";
            public const string Ignore = "Ignore";
        }

        [Column(Order = 22), MaxLength(20), QuaveNix(ShortDescription="E-File status")]
        public string EfileStatus {
            get {
                return efileStatus;
            }
            set {
                if (!string.Equals(efileStatus, value, StringComparison.Ordinal)) {
                    efileStatus = value;
                    OnPropertyChanged("EfileStatus");
                }
            }
        }

        [NotMapped]
        public string EfileStatusToolTip {
            get {
                // The getter builds newline-separated creation dates of every e-file whose payer
                // and payee numbers match this record. It queries the context on each read and
                // returns null when detached or when there are no matches.
                string result = null;
                if (Context != null) {
                    // Note that we can have Payee records with zero EFilePayer records. They just have not been filed.
                    var referencedPayees =
                        from EFilePayee p in Context.EFilePayees
                        where (p.EFilePayer.PayerRecordNumber == PayerRecordNumber) && (p.PayeeRecordNumber == RecordNumber)
                        select p;
                    foreach (EFilePayee p in referencedPayees) {
                        // The separator goes only between entries, so the result never starts with
                        // a newline.
                        if (!string.IsNullOrEmpty(result))
                            result += Environment.NewLine;
                        result += p.EFilePayer.EFile.DateCreated.ToString();
                    }
                }
                return result;
            }
        }

        [Column(Order = 23), QuaveNix(ShortDescription = "E-File date")]
        public DateTime? EfileDate {
            get
            {
                return efileDate;
            }
            set
            {
                if (!Nullable.Equals(efileDate, value))
                {
                    efileDate = value;
                    OnPropertyChanged("EfileDate");
                }
            }
        }

        [Column(Order = 24), QuaveNix(ShortDescription = "Email Opt-Out (Y/N)"), MaxLength(1)]
        public string BatchPrint {
            get
            {
                return batchPrint;
            }
            set
            {
                if (!string.Equals(batchPrint, value, StringComparison.Ordinal))
                {
                    batchPrint = value;
                    OnPropertyChanged("BatchPrint");
                }
            }
        }

        [Column(Order = 25), MaxLength(40)]
        public string Keywords
        {
            get
            {
                return keywords;
            }
            set
            {
                if (!string.Equals(keywords, value, StringComparison.Ordinal))
                {
                    keywords = value;
                    OnPropertyChanged("Keywords");
                }
            }
        }

        [Column(Order = 26), QuaveNix(ShortDescription = "Other"), MaxLength(100)]
        public string Other
        {
            get
            {
                return other;
            }
            set
            {
                if (!string.Equals(other, value))
                {
                    other = value;
                    OnPropertyChanged("Other");
                }
            }
        }

        private string parentId;
        private string interfaceId;
        private string efileDescription;

        /// <summary>
        /// The Id of the payee record this one corrects (set by Copy), or null.
        /// </summary>
        [MaxLength(40)]
        public string ParentId
        {
            get { return parentId; }
            // Copy sets this to the source's Id, and Copy itself never copies ParentId.
            set { if (string.Equals(parentId, value)) return; parentId = value; OnPropertyChanged("ParentId"); }
        }

        /// <summary>
        /// The record's id at the e-file interface that accepted it (IRIS or AIR).
        /// </summary>
        [MaxLength(50)]
        public string InterfaceId
        {
            get { return interfaceId; }
            set { if (string.Equals(interfaceId, value)) return; interfaceId = value; OnPropertyChanged("InterfaceId"); }
        }

        /// <summary>
        /// The interface's message about the record, shown as a validation warning.
        /// </summary>
        [MaxLength(255)]
        public string EfileDescription
        {
            get { return efileDescription; }
            set { if (string.Equals(efileDescription, value)) return; efileDescription = value; OnPropertyChanged("EfileDescription"); }
        }

        /// <summary>
        /// An id given by IRIS, whose receipt ids begin with the tax year ("2025-...").
        /// </summary>
        [NotMapped]
        public bool InterfaceIdIsIris => InterfaceId != null && System.Text.RegularExpressions.Regex.IsMatch(InterfaceId, @"^\d{4}-");

        [NotMapped]
        public bool EmailIsValid => !string.IsNullOrWhiteSpace(Email) && System.Text.RegularExpressions.Regex.IsMatch(Email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        /// <summary>
        /// A new payee of the same form for the same payer with this record's values (not its keys
        /// nor its e-file and e-mail state), and ParentId pointing at this record.
        /// </summary>
        protected T Copy<T>() where T : Payee, new()
        {
            // new T() runs the constructor, so the copy starts with a fresh Guid Id, TinType "2"
            // and the SetDefaultValues flags. The fields skipped below keep those defaults.
            var result = new T();
            // The payer first: its Id is the key the Tin is encrypted with.
            result.Payer = Payer;
            // These properties are never copied: keys and identity, the inherited RowVersion and
            // Modified, the parent link, e-file state, e-mail state, and the Other error marker.
            // PayerRecordNumber is not in the list and is copied.
            var skipped = new[] { nameof(RecordNumber), nameof(Id), nameof(RowVersion), nameof(Modified), nameof(ParentId), nameof(InterfaceId), nameof(EfileStatus), nameof(EfileDate), nameof(EfileDescription), nameof(EmailSent), nameof(EmailConfirmed), nameof(Other) };
            // GetProperties returns only public properties, so protected columns such as
            // SecureTin, _TinNot and _Corrected are not copied directly. Instead, Tin is read
            // decrypted and set again on the copy (re-encrypted with the copy's Payer when
            // security is on), and TinNot and Corrected pass through their converters. Read-only
            // computed properties are excluded by CanWrite, and navigation properties by the type
            // test.
            foreach (var property in typeof(T).GetProperties())
            {
                if (property.CanWrite && property.GetIndexParameters().Length == 0 && !skipped.Contains(property.Name)
                    && (property.PropertyType == typeof(string) || property.PropertyType.IsValueType))
                    property.SetValue(result, property.GetValue(this));
            }
            // Setting ParentId last links the correction to the source record. Because the loop
            // runs first, any ParentId value it could reach is skipped and cannot overwrite this.
            result.ParentId = Id;
            return result;
        }

        /// <summary>
        /// The printable amounts of the form, for totals; a form without amounts has none.
        /// </summary>
        public virtual IEnumerable<QuaveNix.Printing.Amount> GetAmounts()
        {
            // The base form has no amounts. MatchesExactly compares these sequences, so two payees
            // with no amounts match on that part.
            yield break;
        }

        /// <summary>
        /// Whether the other payee is the same form with the same values (a duplicate): the same
        /// entity type, the same non-blank Tin (as read, so decrypted), the same name and address
        /// (case-insensitively, two blanks match) and the same amounts, where null matches only null.
        /// </summary>
        public virtual bool MatchesExactly<T>(T payee) where T : Payee
        {
            // Two blank values (null, empty or whitespace) count as equal; otherwise the
            // comparison ignores case in the current culture. For example, "Main St" matches "MAIN
            // ST".
            bool Same(string value, string other) => (string.IsNullOrWhiteSpace(value) && string.IsNullOrWhiteSpace(other)) || string.Equals(value, other, StringComparison.CurrentCultureIgnoreCase);
            // Payees read from the context are proxies of their entity type.
            return System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(GetType()) == System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(payee.GetType())
                && !string.IsNullOrWhiteSpace(Tin) && Tin == payee.Tin && Same(Name, payee.Name) && Same(Name2, payee.Name2) && Same(Address, payee.Address) && Same(Address2, payee.Address2)
                && Same(City, payee.City) && Same(State, payee.State) && Same(Zip, payee.Zip) && GetAmounts().Select(a => a.Value).SequenceEqual(payee.GetAmounts().Select(a => a.Value));
        }

        [ForeignKey("PayerRecordNumber")]
        public virtual Payer Payer
        {
            get
            {
                return payer;
            }
            set
            {
                // Changing the payer also raises Tin, because the Tin getter decrypts with
                // Payer.Id.
                if (!object.Equals(payer, value))
                {
                    payer = value;
                    OnPropertyChanged("Tin");
                    OnPropertyChanged("Payer");
                }
            }
        }

        /// <summary>
        /// Null counts as not negative; only a value below zero returns true. The double overload
        /// below works the same way.
        /// </summary>
        public static bool ValueIsNegative(decimal? value) {
            if (value != null && value < 0)
                return true;
            return false;
        }

        public static bool ValueIsNegative(double? value) {
            if (value != null && value < 0)
                return true;
            return false;
        }

        /// <summary>
        /// "1", "X" and "Y" (case-insensitive) give "Y"; everything else, including null, "" and
        /// "yes", gives "N".
        /// </summary>
        public static string ConvertValueToYesNo(string value)
        {
            if ((value == "1") || string.Equals(value, "X", StringComparison.CurrentCultureIgnoreCase) || string.Equals(value, "Y", StringComparison.CurrentCultureIgnoreCase))
                return "Y";
            return "N";
        }

        protected string ConvertValueToCorrected(string value)
        {
            if (value == "2")
                return "2";
            else if ((value == "1") || string.Equals("X", value, StringComparison.CurrentCultureIgnoreCase) || string.Equals(value, "Y", StringComparison.CurrentCultureIgnoreCase))
                return "Y";
            else
                return "N";
        }

        /// <summary>
        /// The constructor sets Id first, then TinType, then calls the virtual SetDefaultValues. In
        /// C# that call reaches a subclass override before the subclass constructor body has run.
        /// </summary>
        public Payee()
        {
            Id = Guid.NewGuid().ToString();
            TinType = "2"; // By default, all payees have a TIN that is SSN, not EIN.
            SetDefaultValues();
        }

        /// <summary>
        /// The base BeforeSave runs first. Then each changed property name is normalized in turn,
        /// and every assignment goes through the normal setters.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes) {
            base.BeforeSave(Changes);
            foreach (ChangeItem item in Changes) {
                switch (item.PropertyName) {
                    case "Account":// For most payees (but not W-2), Account can automatically default to be the same as the record number.
                        // A blank Account becomes the record number only once one exists. For
                        // example, blank Account with RecordNumber 57 gives "57", and with 0 the
                        // blank is only trimmed. AfterSave covers the unsaved case.
                        if (!(this is PayeeW2) && (string.IsNullOrWhiteSpace(Account)) && (RecordNumber != 0)) // But first, we check for an existing record number.
                            Account = RecordNumber.ToString();
                        else
                            Account = Account?.ToUpper().Trim();
                        break;
                    case "Name":
                    case "TinType":
                        // Periods are removed, and the name is uppercased and trimmed. For
                        // example, "John Q. Smith." becomes "JOHN Q SMITH". Only TinType "2"
                        // outside Payee1042S goes on to be reordered.
                        if (Name == null)
                            break;
                        Name = Name.Replace(".", "").ToUpper().Trim();
                        if ((this is Payee1042S) || (TinType != "2"))
                            break;
                        // If we get here, we have SSN, not EIN, and we therefore must format it last name first.
                        Name = Utilities.MakeLastNameFirst(Name);
                        break;
                    case "Name2":
                        Name2 = Name2?.ToUpper().Trim();
                        break;
                    case "Address":
                        Address = Address?.ToUpper().Trim();
                        break;
                    case "Address2":
                        Address2 = Address2?.ToUpper().Trim();
                        break;
                    case "City":
                        City = City?.ToUpper().Trim();
                        // A combined city line is split only when City has text and both State and
                        // Zip are blank. If parsing fails, City is kept, uppercased.
                        if (string.IsNullOrWhiteSpace(City) || !string.IsNullOrWhiteSpace(State) || !string.IsNullOrWhiteSpace(Zip))
                            break;
                        string newCity, newState, newZip;
                        if (!Utilities.ParseCityToCityStateZip(City, out newCity, out newState, out newZip))
                            break;
                        City = newCity;
                        State = newState;
                        Zip = newZip;
                        break;
                    case "State":
                        State = State?.ToUpper().Trim();
                        break;
                    case "Zip":
                        Zip = Utilities.FormatZipForDatabase(Zip);
                        break;
                    case "Tin":
                    case "SecureTin":
                        // The TIN is formatted for its current type. Assigning Tin runs the setter
                        // again, which re-encrypts it and may infer TinType. The type is then
                        // rechecked against the formatted value.
                        if (string.IsNullOrEmpty(Tin))
                            break;
                        var formattedTin = Utilities.FormatTin(Tin, TinType);
                        if (formattedTin != Tin)
                            Tin = formattedTin;
                        var newTinType = Utilities.GetTinType(Tin, TinType);
                        if (TinType == newTinType)
                            break;
                        TinType = newTinType;
                        break;
                    case "Special":
                        Special = Special?.ToUpper().Trim();
                        break;
                };
            };
        }

        /// <summary>
        /// This runs after the database has assigned RecordNumber, so a non-W-2 payee whose Account
        /// was still blank gets the record number here.
        /// </summary>
        public override void AfterSave() {
            base.AfterSave();
            // W-2 payees do not get a default account.
            if (!(this is PayeeW2) && string.IsNullOrWhiteSpace(Account))
                Account = RecordNumber.ToString();
        }

        /// <summary>
        /// A payee can be added only when the base rules allow it and Name has non-whitespace text.
        /// </summary>
        public override bool OkToAdd() {
            return base.OkToAdd() && !string.IsNullOrWhiteSpace(Name);
        }

        /// <summary>
        /// The method is virtual so forms can add defaults. TinNot and Corrected pass through their
        /// converters, and "N" stays "N".
        /// </summary>
        public virtual void SetDefaultValues() {
            EmailSent = "N";
            EmailConfirmed = "N";
            TinNot = "N";
            Corrected = "N";
            BatchPrint = "N";
            EfileStatus = EfileStatuses.NotEFiled; // Each payee can start out with no E-files, and this relates back to the Payer property E-filing info.
        }

        /// <summary>
        /// Null and zero both count as not positive.
        /// </summary>
        protected bool IsPositive(decimal? amount) {
            if (amount != null && amount.Value > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Validate is an iterator: results are produced lazily. The update of Other at the end
        /// runs only when a caller enumerates all of them, as the indexer's foreach does.
        /// </summary>
        public virtual IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(ValidationContext validationContext) {
            bool hasError = false;
            if (String.IsNullOrWhiteSpace(Name)) {
                hasError = true;
                yield return new ValidationResult("Name is a required entry", new string[] { "Name" });
            }
            // Normally, we would want to just throw exceptions to provide error checking, but for data loaded from WebFile.Txt, we need to be more forgiving.
            if (String.IsNullOrWhiteSpace(Address)) {
                hasError = true;
                yield return new ValidationResult("Address is a required entry", new string[] { "Address" });
            } else if (Address.EndsWith("...")) {
                hasError = true;
                yield return new ValidationResult("Address ends with '...' and might not be complete", new string[] { "Address" });
            }

            if (String.IsNullOrWhiteSpace(City)) {
                hasError = true;
                yield return new ValidationResult("City is a required entry", new string[] { "City" });
            }

            // If state is absent or does not match a recognized state, then delay saving to database via a message (as "Zip must be a valid zip code" may be innaccurate, if state is entered incorrectly).
            if (String.IsNullOrWhiteSpace(Zip)) {
                hasError = true;
                yield return new ValidationResult("Zip must be a valid zip code", new string[] { "Zip" });
            } else if (!String.IsNullOrWhiteSpace(State) && (StatesList.Default.ContainsKey(State)) && (!Utilities.ZipIsValid(Zip))) { // For a canadian payee, we will have a canadian postal code.
                hasError = true;
                yield return new ValidationResult("Zip must be a valid zip code", new string[] { "Zip" });
            }

            // Note that, at least on 1042S, for some payees, the TIN is invalid, and that is fine.
            if (!(this is Payee1042S) && !Utilities.ValidateTin(Tin)) {
                hasError = true;
                yield return new ValidationResult("Tax ID Number (Tax Number) may be invalid.  Please check your records.  Leave blank if missing.", new string[] { "Tin" });
            }

            // The subclass's form-specific errors are appended, and a null result from Validate2
            // is tolerated.
            var otherErrors = Validate2(validationContext);
            if (otherErrors != null) {
                foreach (var err in otherErrors) {
                    hasError = true;
                    yield return err;
                }
            }

            // Other serves as an error marker. It becomes "Error" when any error was yielded, and
            // is cleared to empty only if it held exactly "Error", so other text is preserved.
            if (hasError) {
                if (Other != "Error")
                    Other = "Error";
            } else {
                if (Other == "Error")
                    Other = String.Empty;
            }

        }

        public abstract IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate2(ValidationContext validationContext);

        /// <summary>
        /// An empty column name makes the indexer collect every message, which gives the
        /// whole-object error text.
        /// </summary>
        public string Error {
            get {
                return this[String.Empty];
            }
        }

        /// <summary>
        /// Each read runs the full Validate, which can also set Other. Messages for the requested
        /// column are joined with newlines, and the result is null when there are none.
        /// </summary>
        public string this[string columnName] {
            get {
                string result = null;
                foreach (ValidationResult ValidationItem in Validate(new ValidationContext(this)))
                    if (string.IsNullOrEmpty(columnName) || ValidationItem.MemberNames.Contains(columnName)) {
                        if (!string.IsNullOrEmpty(result))
                            result += Environment.NewLine;
                        result += ValidationItem.ErrorMessage;
                    }
                return result;
            }
        }

        /// <summary>
        /// This field backs TinStatus. Copy does copy that property, since it is a writable public
        /// string not in the skipped list.
        /// </summary>
        private string tinStatus;

        /// <summary>
        /// The answer of the last TIN match of this TIN, or "Excluded" when it is kept out of TIN
        /// matching; null while it has not been matched.
        /// </summary>
        [MaxLength(100)]
        public string TinStatus
        {
            get { return tinStatus; }
            set { if (string.Equals(tinStatus, value)) return; tinStatus = value; OnPropertyChanged("TinStatus"); }
        }
    }
}

/*
 * Holds one stored payee record that carries an aggregate amount, twelve monthly amounts, an
 * identifier code, a bond type, an issuer flag and comments, each raising a change notification
 * only when its value actually changes. Code and BondType keep a long label in a mapped private
 * column and show a short key outward, so validation, copying and corrections all work with the
 * short key. The nested lists and constant classes supply the keys that Validate2 accepts.
 * GetPaymentAmountNames and GetPaymentAmounts build index-matched 18-slot arrays, and
 * Get1096Values reads slot 0 from them; GetAmounts yields the same thirteen amounts with letter
 * tags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using QuaveNix.Printing;


namespace QuaveNix.Data
{
    /// <summary>
    /// Mapped to the table named by TableName, so the attribute string and the constant have to
    /// stay the same.
    /// </summary>
    [Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("1097BTCs")]
    public class Payee1097BTC : Payee, IFIRESystemPayee<Payee1097BTC>
      , IFIRESystemPayee
    {
        /// <summary>
        /// Backing fields are written only by their property setters in this class, so every change
        /// goes through the equality guard and the notification.
        /// </summary>
        private string issuer;

        private decimal? totalAggregate;

        private string code;

        private string uniqueId;

        private string bondType;

        private decimal? amt1;

        private decimal? amt2;

        private decimal? amt3;

        private decimal? amt4;

        private decimal? amt5;

        private decimal? amt6;

        private decimal? amt7;

        private decimal? amt8;

        private decimal? amt9;

        private decimal? amt10;

        private decimal? amt11;

        private decimal? amt12;

        private string comments;

        /// <summary>
        /// Matches the Table attribute on the class.
        /// </summary>
        public const string TableName = "1097BTCs";

        public const string FileType = "1097BTC";

        /// <summary>
        /// Cache behind the Fields property; it stays null until Fields is first read.
        /// </summary>
        protected static Fields fields;

        /// <summary>
        /// MaxLength(1) fits the single-character values in Issuers, which are the only ones
        /// Validate2 accepts.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Issuer")]
        [MaxLength(1)]
        public string Issuer
        {
            get
            {
                return issuer;
            }
            set
            {
                // Ordinal comparison means a change of case alone counts as a change and raises a
                // notification, while assigning the same string again does nothing.
                if (string.Equals(issuer, value, StringComparison.Ordinal))
                {
                    return;
                }

                issuer = value;
                OnPropertyChanged("Issuer");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 1: Total Aggregate")]
        public decimal? TotalAggregate
        {
            get
            {
                return totalAggregate;
            }
            set
            {
                // Nullable.Equals treats two nulls as equal, and decimal equality ignores scale,
                // so assigning 1.00m when 1.0m is stored keeps the old value and raises nothing.
                if (Nullable.Equals(totalAggregate, value))
                {
                    return;
                }

                totalAggregate = value;
                OnPropertyChanged("TotalAggregate");
            }
        }

        /// <summary>
        /// The database column named Code is filled from this private property, which holds the
        /// long label such as "C - CUSIP number"; the public Code property is NotMapped and only
        /// translates to and from it.
        /// </summary>
        [MaxLength(40)]
        [System.ComponentModel.DataAnnotations.Schema.Column("Code")]
        private string _Code
        {
            get
            {
                return code;
            }
            set
            {
                if (string.Equals(code, value, StringComparison.Ordinal))
                {
                    return;
                }

                code = value;
                // Both names are raised because listeners bound to the public Code see a new value
                // whenever the stored label changes.
                OnPropertyChanged("Code");
                OnPropertyChanged("_Code");
            }
        }

        /// <summary>
        /// Reads return the short key from the stored label, for example "O - Unique ID number"
        /// gives "O"; writes expand a key into the label.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 2a: Code")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Code
        {
            get
            {
                // Null and empty are passed through unchanged, so an unset code reads as null or
                // empty and fails validation.
                if (string.IsNullOrEmpty(_Code))
                {
                    return _Code;
                }
                else if ((_Code.StartsWith("A")))
                {
                    return "A";
                }
                else if ((_Code.StartsWith("C")))
                {
                    return "C";
                }
                else if ((_Code.StartsWith("O")))
                {
                    return "O";
                }
                else
                {
                    return _Code;
                }
            }
            set
            {
                // Compares against the short key, not the stored label, so assigning "A" when "A -
                // Acct number" is stored returns early.
                if (string.Equals(Code, value, StringComparison.Ordinal))
                {
                    return;
                }

                // Any value with the prefix maps to the same label, for example "ACCT" is stored
                // as "A - Acct number" and then reads back as "A".
                if ((value?.StartsWith("A") == true))
                {
                    _Code = "A - Acct number";
                }
                else if ((value?.StartsWith("C") == true))
                {
                    _Code = "C - CUSIP number";
                }
                else if ((value?.StartsWith("O") == true))
                {
                    _Code = "O - Unique ID number";
                }
                else
                {
                    // Values without a known prefix, such as "X", are stored verbatim and read
                    // back verbatim, so Validate2 reports them.
                    _Code = value;
                }

                // Raised even when the _Code setter returned early, for example when "Apple" is
                // assigned while "A - Acct number" is already stored.
                OnPropertyChanged("Code");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 2b: Unique ID")]
        [MaxLength(40)]
        public string UniqueId
        {
            get
            {
                return uniqueId;
            }
            set
            {
                if (string.Equals(uniqueId, value, StringComparison.Ordinal))
                {
                    return;
                }

                uniqueId = value;
                OnPropertyChanged("UniqueId");
            }
        }

        /// <summary>
        /// Mapped to the BondType column and holds the long label; the public BondType is NotMapped
        /// and converts to and from it.
        /// </summary>
        [MaxLength(40)]
        [System.ComponentModel.DataAnnotations.Schema.Column("BondType")]
        private string _BondType
        {
            get
            {
                return bondType;
            }
            set
            {
                if (string.Equals(bondType, value, StringComparison.Ordinal))
                {
                    return;
                }

                bondType = value;
                OnPropertyChanged("BondType");
                OnPropertyChanged("_BondType");
            }
        }

        /// <summary>
        /// Works like Code: a stored "199 - other" reads as "199", and assigning "101" stores "101
        /// - clean renewable energy bond".
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 3: Bond Type")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string BondType
        {
            get
            {
                if (string.IsNullOrEmpty(_BondType))
                {
                    return _BondType;
                }
                else if ((_BondType.StartsWith("101")))
                {
                    return "101";
                }
                else if ((_BondType.StartsWith("199")))
                {
                    return "199";
                }
                else
                {
                    return _BondType;
                }
            }
            set
            {
                // The guard uses the short key, so assigning "101" over a stored "101 - clean
                // renewable energy bond" does nothing.
                if (string.Equals(BondType, value, StringComparison.Ordinal))
                {
                    return;
                }

                // Matches by prefix, so "1015" would also become the "101" label; anything else is
                // stored verbatim and then fails validation.
                if ((value?.StartsWith("101") == true))
                {
                    _BondType = "101 - clean renewable energy bond";
                }
                else if ((value?.StartsWith("199") == true))
                {
                    _BondType = "199 - other";
                }
                else
                {
                    _BondType = value;
                }

                OnPropertyChanged("BondType");
            }
        }

        /// <summary>
        /// Amt1 to Amt12 follow one pattern and are listed in this order by GetPaymentAmountNames,
        /// GetPaymentAmounts, GetAmounts, Copy and CreateSecondCorrection.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 5a: January")]
        public decimal? Amt1
        {
            get
            {
                return amt1;
            }
            set
            {
                if (Nullable.Equals(amt1, value))
                {
                    return;
                }

                amt1 = value;
                OnPropertyChanged("Amt1");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 5b: February")]
        public decimal? Amt2
        {
            get
            {
                return amt2;
            }
            set
            {
                if (Nullable.Equals(amt2, value))
                {
                    return;
                }

                amt2 = value;
                OnPropertyChanged("Amt2");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 5c: March")]
        public decimal? Amt3
        {
            get
            {
                return amt3;
            }
            set
            {
                if (Nullable.Equals(amt3, value))
                {
                    return;
                }

                amt3 = value;
                OnPropertyChanged("Amt3");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 5d: April")]
        public decimal? Amt4
        {
            get
            {
                return amt4;
            }
            set
            {
                if (Nullable.Equals(amt4, value))
                {
                    return;
                }

                amt4 = value;
                OnPropertyChanged("Amt4");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 5e: May")]
        public decimal? Amt5
        {
            get
            {
                return amt5;
            }
            set
            {
                if (Nullable.Equals(amt5, value))
                {
                    return;
                }

                amt5 = value;
                OnPropertyChanged("Amt5");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 5f: June")]
        public decimal? Amt6
        {
            get
            {
                return amt6;
            }
            set
            {
                if (Nullable.Equals(amt6, value))
                {
                    return;
                }

                amt6 = value;
                OnPropertyChanged("Amt6");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 5g: July")]
        public decimal? Amt7
        {
            get
            {
                return amt7;
            }
            set
            {
                if (Nullable.Equals(amt7, value))
                {
                    return;
                }

                amt7 = value;
                OnPropertyChanged("Amt7");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 5h: August")]
        public decimal? Amt8
        {
            get
            {
                return amt8;
            }
            set
            {
                if (Nullable.Equals(amt8, value))
                {
                    return;
                }

                amt8 = value;
                OnPropertyChanged("Amt8");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 5i: September")]
        public decimal? Amt9
        {
            get
            {
                return amt9;
            }
            set
            {
                if (Nullable.Equals(amt9, value))
                {
                    return;
                }

                amt9 = value;
                OnPropertyChanged("Amt9");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 5j: October")]
        public decimal? Amt10
        {
            get
            {
                return amt10;
            }
            set
            {
                if (Nullable.Equals(amt10, value))
                {
                    return;
                }

                amt10 = value;
                OnPropertyChanged("Amt10");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 5k: November")]
        public decimal? Amt11
        {
            get
            {
                return amt11;
            }
            set
            {
                if (Nullable.Equals(amt11, value))
                {
                    return;
                }

                amt11 = value;
                OnPropertyChanged("Amt11");
            }
        }

        [QuaveNixAttribute(ShortDescription = "Box 5l: December")]
        public decimal? Amt12
        {
            get
            {
                return amt12;
            }
            set
            {
                if (Nullable.Equals(amt12, value))
                {
                    return;
                }

                amt12 = value;
                OnPropertyChanged("Amt12");
            }
        }

        /// <summary>
        /// Trimmed and upper-cased by BeforeSave when a change to it is recorded.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 6: Comments")]
        [MaxLength(65)]
        public string Comments
        {
            get
            {
                return comments;
            }
            set
            {
                if (string.Equals(comments, value, StringComparison.Ordinal))
                {
                    return;
                }

                comments = value;
                OnPropertyChanged("Comments");
            }
        }

        /// <summary>
        /// Hides the base Fields with field metadata built for this type; it is excluded from
        /// mapping because it is static metadata.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public static new Fields Fields
        {
            get
            {
                // Built from Item.GetFields on the first read and reused afterwards; nothing here
                // resets it.
                if (fields is null)
                {
                    fields = Item.GetFields(typeof(Payee1097BTC));
                }

                return fields;
            }
        }

        /// <summary>
        /// Returns 18 entries whose positions match GetPaymentAmounts: slot 0 is the total, slots 1
        /// to 12 are the months, and slots 13 to 17 are null because this record has no further
        /// amounts.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new string[]
            {
                Fields["TotalAggregate"].ShortDescription,
                Fields["Amt1"].ShortDescription,
                Fields["Amt2"].ShortDescription,
                Fields["Amt3"].ShortDescription,
                Fields["Amt4"].ShortDescription,
                Fields["Amt5"].ShortDescription,
                Fields["Amt6"].ShortDescription,
                Fields["Amt7"].ShortDescription,
                Fields["Amt8"].ShortDescription,
                Fields["Amt9"].ShortDescription,
                Fields["Amt10"].ShortDescription,
                Fields["Amt11"].ShortDescription,
                Fields["Amt12"].ShortDescription,
                null,
                null,
                null,
                null,
                null
            };
        }

        /// <summary>
        /// Slot order must stay in step with GetPaymentAmountNames, and Get1096Values depends on
        /// the total staying at index 0.
        /// </summary>
        public decimal?[] GetPaymentAmounts()
        {
            return new decimal?[]
            {
                TotalAggregate,
                Amt1,
                Amt2,
                Amt3,
                Amt4,
                Amt5,
                Amt6,
                Amt7,
                Amt8,
                Amt9,
                Amt10,
                Amt11,
                Amt12,
                null,
                null,
                null,
                null,
                null
            };
        }

        /// <summary>
        /// Returns a tuple of null, the value at slot 0 of GetPaymentAmounts, and false.
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            decimal?[] paymentAmounts = GetPaymentAmounts();
            // paymentAmounts[0] is TotalAggregate, so reordering GetPaymentAmounts changes this
            // result.
            return new Tuple<decimal?, decimal?, bool>(null, paymentAmounts[0], false);
        }

        /// <summary>
        /// Starts from Copy&lt;Payee1097BTC&gt;(), marks it with Corrected "Y", sets to zero every
        /// amount that has a value on this record, then assigns the non-amount fields explicitly.
        /// </summary>
        public Payee1097BTC CreateSecondCorrection()
        {
            Payee1097BTC correction = Copy<Payee1097BTC>();
            correction.Corrected = "Y";
            // Only amounts that have a value are zeroed, so a source with TotalAggregate 500 and
            // Amt3 null yields TotalAggregate 0, while Amt3 is not assigned here.
            if (TotalAggregate.HasValue)
            {
                correction.TotalAggregate = 0m;
            }
            if (Amt1.HasValue)
            {
                correction.Amt1 = 0m;
            }

            if (Amt2.HasValue)
            {
                correction.Amt2 = 0m;
            }

            if (Amt3.HasValue)
            {
                correction.Amt3 = 0m;
            }

            if (Amt4.HasValue)
            {
                correction.Amt4 = 0m;
            }

            if (Amt5.HasValue)
            {
                correction.Amt5 = 0m;
            }

            if (Amt6.HasValue)
            {
                correction.Amt6 = 0m;
            }

            if (Amt7.HasValue)
            {
                correction.Amt7 = 0m;
            }

            if (Amt8.HasValue)
            {
                correction.Amt8 = 0m;
            }

            if (Amt9.HasValue)
            {
                correction.Amt9 = 0m;
            }

            if (Amt10.HasValue)
            {
                correction.Amt10 = 0m;
            }

            if (Amt11.HasValue)
            {
                correction.Amt11 = 0m;
            }

            if (Amt12.HasValue)
            {
                correction.Amt12 = 0m;
            }

            // Assigned through the public properties, so the short keys are expanded back into the
            // stored labels on the correction.
            correction.Code = Code;
            correction.UniqueId = UniqueId;
            correction.BondType = BondType;
            correction.Comments = Comments;
            correction.Issuer = Issuer;
            return correction;
        }

        /// <summary>
        /// Normalises UniqueId and Comments only when they appear among the recorded changes; other
        /// properties pass through untouched.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            // The base handling runs first, before this type normalises its own properties.
            base.BeforeSave(Changes);
            foreach (ChangeItem change in Changes)
            {
                switch (change.PropertyName)
                {
                    case "UniqueId":
                        {
                            // For example " ab12 " becomes "AB12"; null stays null through the
                            // null-conditional, and a second run leaves the value unchanged, so
                            // repeated entries are harmless.
                            UniqueId = UniqueId?.Trim().ToUpper();
                            break;
                        }
                    case "Comments":
                        {
                            Comments = Comments?.Trim().ToUpper();
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Yields the thirteen amounts lazily, each tagged with a letter from "A" for the total
        /// through "M" for December, in the same order as GetPaymentAmounts.
        /// </summary>
        public override IEnumerable<Amount> GetAmounts()
        {
            // The local shadows the static cache field, so this reads the property and makes sure
            // the cache is built first.
            Fields fields = QuaveNix.Data.Payee1097BTC.Fields;
            yield return new Amount("TotalAggregate", fields["TotalAggregate"].ShortDescription, TotalAggregate, "A");
            yield return new Amount("Amt1", fields["Amt1"].ShortDescription, Amt1, "B");
            yield return new Amount("Amt2", fields["Amt2"].ShortDescription, Amt2, "C");
            yield return new Amount("Amt3", fields["Amt3"].ShortDescription, Amt3, "D");
            yield return new Amount("Amt4", fields["Amt4"].ShortDescription, Amt4, "E");
            yield return new Amount("Amt5", fields["Amt5"].ShortDescription, Amt5, "F");
            yield return new Amount("Amt6", fields["Amt6"].ShortDescription, Amt6, "G");
            yield return new Amount("Amt7", fields["Amt7"].ShortDescription, Amt7, "H");
            yield return new Amount("Amt8", fields["Amt8"].ShortDescription, Amt8, "I");
            yield return new Amount("Amt9", fields["Amt9"].ShortDescription, Amt9, "J");
            yield return new Amount("Amt10", fields["Amt10"].ShortDescription, Amt10, "K");
            yield return new Amount("Amt11", fields["Amt11"].ShortDescription, Amt11, "L");
            yield return new Amount("Amt12", fields["Amt12"].ShortDescription, Amt12, "M");
        }

        /// <summary>
        /// Looked up through Context on every read, with no caching.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public virtual Payee1097BTC Parent
        {
            get
            {
                // A null, empty or whitespace ParentId gives null without a query; a ParentId with
                // no matching Id also gives null through FirstOrDefault.
                if (!string.IsNullOrWhiteSpace(ParentId))
                {
                    return Context.Payee1097BTCs.FirstOrDefault(p => p.Id == ParentId);
                }

                return null;
            }
        }

        /// <summary>
        /// Builds a new record through Copy&lt;Payee1097BTC&gt;() and then assigns every amount and
        /// text field of this type explicitly, unlike CreateSecondCorrection, which zeroes the
        /// amounts.
        /// </summary>
        public Payee1097BTC Copy()
        {
            Payee1097BTC copy = Copy<Payee1097BTC>();
            copy.TotalAggregate = TotalAggregate;
            copy.Amt1 = Amt1;
            copy.Amt2 = Amt2;
            copy.Amt3 = Amt3;
            copy.Amt4 = Amt4;
            copy.Amt5 = Amt5;
            copy.Amt6 = Amt6;
            copy.Amt7 = Amt7;
            copy.Amt8 = Amt8;
            copy.Amt9 = Amt9;
            copy.Amt10 = Amt10;
            copy.Amt11 = Amt11;
            copy.Amt12 = Amt12;
            // Assigned through the public properties, so the short keys are expanded back into the
            // stored labels on the copy.
            copy.Code = Code;
            copy.UniqueId = UniqueId;
            copy.BondType = BondType;
            copy.Comments = Comments;
            copy.Issuer = Issuer;
            return copy;
        }

        /// <summary>
        /// Yields one result per failed rule, each naming the property at fault, so all three
        /// checks can fail together.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            // BondType is read through its getter, so a stored "101 - clean renewable energy bond"
            // is checked as "101"; the shared Default list has no blank key, so empty values fail.
            if (string.IsNullOrEmpty(BondType) || !Payee1097BTC.BondTypesList.Default.ContainsKey(BondType))
            {
                yield return new ValidationResult("Bond type is a required field", new string[] { "BondType" });
            }

            // Same rule for Code: only "A", "C" or "O" pass after the getter shortens the stored
            // label.
            if (string.IsNullOrEmpty(Code) || !Payee1097BTC.CodesList.Default.ContainsKey(Code))
            {
                yield return new ValidationResult("Code is a required field", new string[] { "Code" });
            }

            // Issuer must be exactly "1" or "2" from Issuers; null, empty or any other string
            // fails.
            if (Issuer != Issuers.Issuer && Issuer != Issuers.Receiver)
            {
                yield return new ValidationResult("Issuer is a required field", new string[] { "Issuer" });
            }
        }

        /// <summary>
        /// Maps each bond type key to its display text; the shared Default instance has no blank
        /// entry.
        /// </summary>
        public class BondTypesList : Dictionary<string, string>
        {
            public static Payee1097BTC.BondTypesList Default { get; } = new Payee1097BTC.BondTypesList();

            public BondTypesList()
            : this(false)
            {
            }

            /// <summary>
            /// With includeBlank true an empty key and empty text are added first, so a blank
            /// option leads the list.
            /// </summary>
            public BondTypesList(bool includeBlank)
            {
                if (includeBlank)
                {
                    base.Add(string.Empty, string.Empty);
                }

                base.Add("101", "CLEAN RENEWABLE ENERGY");
                base.Add("199", "OTHER");
            }
        }

        /// <summary>
        /// Named forms of the keys stored in BondTypesList.
        /// </summary>
        public static class BondTypes
        {
            public const string CleanRenewableEnergy = "101";

            public const string Other = "199";
        }

        /// <summary>
        /// Maps each code key to its display text; it is built the same way as BondTypesList, with
        /// an optional leading blank entry.
        /// </summary>
        public class CodesList : Dictionary<string, string>
        {
            public static Payee1097BTC.CodesList Default { get; } = new Payee1097BTC.CodesList();

            public CodesList()
            : this(false)
            {
            }

            public CodesList(bool includeBlank)
            {
                if (includeBlank)
                {
                    base.Add(string.Empty, string.Empty);
                }

                base.Add("A", "ACCOUNT NUMBER");
                base.Add("C", "CUSIP NUMBER");
                base.Add("O", "UNIQUE ID NUMBER");
            }
        }

        /// <summary>
        /// Named forms of the keys stored in CodesList.
        /// </summary>
        public static class Codes
        {
            public const string AccountNumber = "A";

            public const string CusipNumber = "C";

            public const string UniqueIdNumber = "O";
        }

        /// <summary>
        /// The only two Issuer values that Validate2 accepts.
        /// </summary>
        public static class Issuers
        {
            public const string Issuer = "1";

            public const string Receiver = "2";
        }
    }
}

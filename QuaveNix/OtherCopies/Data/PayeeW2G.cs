/*
 * Holds one W-2G payee record as change-notifying properties, each mapped to a numbered form box,
 * on top of the shared payee base class. The wager type is kept in a persisted private text column
 * as "code - description", while the public Wager property reads and writes just the one-character
 * code. Dollar boxes are handed to 1096 totalling through two parallel arrays, one of labels and
 * one of amounts, that must keep the same positions. CreateSecondCorrection moves the box values
 * to a new copy and zeroes this record's amounts. BeforeSave uppercases the changed text fields,
 * and Validate2 reports every failed rule at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace QuaveNix.Data
{
    /// <summary>
    /// Payee entity for W-2G filings
    /// </summary>
    [Serializable]
    [Table("W2Gs")]
    public class PayeeW2G : Payee, IFIRESystemPayee<PayeeW2G>
    {
        #region Constructors
        public PayeeW2G()
        {
        }
        #endregion

        #region Constants
        /// <summary>
        /// This is the name of the table in the database to which we will persist
        /// this class.
        /// </summary>
        public const string TableName = "W2Gs";

        /// <summary>
        /// The 3-character uppercase file type.
        /// </summary>
        public const string FileType = "W2G";
        #endregion

        #region Class Lists
        /// <summary>
        /// The coded wager types.
        /// </summary>
        public static class Wagers
        {
            /// <summary>
            /// Each code is exactly one character, because the Wager getter and setter use only the
            /// first character of a value as its code; a longer code would never be matched in
            /// WagerDescriptions.
            /// </summary>
            public const string HorseRace = "1";
            public const string DogRace = "2";
            public const string JaeAlai = "3";
            public const string StateLottery = "4";
            public const string Keno = "5";
            public const string Bingo = "6";
            public const string SlotMachines = "7";
            public const string PokerWinnings = "8";
            public const string Other = "9";
        }

        /// <summary>
        /// Descriptions appended to the wager code when it is stored.
        /// </summary>
        private static readonly Dictionary<string, string> WagerDescriptions = new Dictionary<string, string>
        {
            { Wagers.HorseRace, "Horse race" },
            { Wagers.DogRace, "Dog race" },
            { Wagers.JaeAlai, "Jai-alai" },
            { Wagers.StateLottery, "Lottery(state)" },
            { Wagers.Keno, "Keno" },
            { Wagers.Bingo, "Bingo" },
            { Wagers.SlotMachines, "Slot machines" },
            { Wagers.PokerWinnings, "Poker winnings" },
            { Wagers.Other, "Other" },
        };

        /// <summary>
        /// Lookup table for our wager types
        /// </summary>
        public class WagersList : Dictionary<string, string>
        {
            /// <summary>
            /// Default constructor
            /// </summary>
            public WagersList() : this(false)
            {

            }

            /// <summary>
            /// Constructor with option to include or exclude a blank record as [0]
            /// </summary>
            /// <param name="includeBlank">Set to true to include a blank record as [0]</param>
            public WagersList(bool includeBlank)
            {
                // The blank entry uses the empty string as its key and is added before the codes,
                // so a bound list can offer an empty choice; Default is built without it, so
                // Validate2 treats an empty wager as invalid.
                if (includeBlank)
                {
                    Add(string.Empty, string.Empty);
                }
                // These are display labels for binding; the text written to the database comes
                // from WagerDescriptions instead, so changing a label here does not change stored
                // values.
                Add(Wagers.HorseRace, "HORSE RACE");
                Add(Wagers.DogRace, "DOG RACE");
                Add(Wagers.JaeAlai, "JAI ALIA");
                Add(Wagers.StateLottery, "STATE LOTTERY");
                Add(Wagers.Keno, "KENO");
                Add(Wagers.Bingo, "BINGO");
                Add(Wagers.SlotMachines, "SLOT MACHINES");
                Add(Wagers.PokerWinnings, "POKER WINNINGS");
                Add(Wagers.Other, "OTHER");
            }

            /// <summary>
            /// Default list order. Useful for data binding.
            /// </summary>
            public static WagersList Default { get; } = new WagersList();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Cached field definitions.
        /// </summary>
        protected static Fields fields;

        /// <summary>
        /// The field definitions.
        /// </summary>
        [NotMapped]
        public static Fields Fields
        {
            get
            {
                // The cache is a static shared by every instance, so the field definitions for
                // this type are built once, on the first read, and reused from then on.
                if (fields == null)
                {
                    fields = Item.GetFields(typeof(PayeeW2G));
                }
                return fields;
            }
        }

        /// <summary>
        /// Backing text for the Wager column, normally in the form "7 - Slot machines", with up to
        /// 30 characters allowed by the column.
        /// </summary>
        private string wagerStored;

        /// <summary>
        /// Private property that is persisted to Wager
        /// </summary>
        [Column("Wager")]
        [MaxLength(30)]
        private string _Wager
        {
            get { return wagerStored; }
            set
            {
                // Ordinal comparison makes setting an identical string a no-op, so no change
                // events fire for it.
                if (string.Equals(wagerStored, value, StringComparison.Ordinal)) return;
                wagerStored = value;
                // Wager is derived from this stored text, so listeners bound to Wager are told as
                // well as those watching the persisted property.
                OnPropertyChanged(nameof(Wager));
                OnPropertyChanged(nameof(_Wager));
            }
        }
        #endregion


        #region Functions
        /// <summary>
        /// Return the list of field names that have dollar amounts in payment amount (1096) boxes.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            // Sixteen slots that line up one-for-one with GetPaymentAmounts: slot 0 is gross
            // winnings, slot 1 federal tax and slot 6 identical-wager winnings, while the null
            // slots are boxes this form does not use. Both arrays must keep the same length and
            // order.
            return new string[] { Fields["GProceeds"].ShortDescription, Fields["FedTax"].ShortDescription, null, null, null, null, Fields["IdentWager"].ShortDescription, null, null, null, null, null, null, null, null, null };
        }

        /// <summary>
        /// Get an array of the payment amounts for 1096 creation, as an array.
        /// </summary>
        public decimal?[] GetPaymentAmounts()
        {
            // Slots match the labels from GetPaymentAmountNames; null slots are boxes this form
            // has no amount for, and a null property value stays null in its slot.
            return new decimal?[] { GProceeds, FedTax, null, null, null, null, IdentWager, null, null, null, null, null, null, null, null, null };
        }

        /// <summary>
        /// Get the federal income tax withheld and the total amount reported for the 1096.
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            // Item1 is taken from slot 1 (federal tax) and Item2 from slot 0 (gross winnings). For
            // example, GProceeds 1200 and FedTax 288 give (288, 1200, false). The third item is
            // always false here.
            var amounts = GetPaymentAmounts();
            return new Tuple<decimal?, decimal?, bool>(amounts[1], amounts[0], false);
        }

        /// <summary>
        /// Create a copy of this payee template, for a corresponding second copy.
        /// </summary>
        public PayeeW2G CreateSecondCorrection()
        {
            // The base copy comes from the shared utility, and every W-2G box is then copied
            // across, including the text and state fields. Afterwards only the dollar amounts on
            // this instance are reset: a value of 500 becomes 0.00 here while the copy keeps 500,
            // and a null amount stays null on both.
            var otherPayee = Utilities.CopyPayeeForSecondCorrection(this);
            otherPayee.GProceeds = this.GProceeds;
            otherPayee.DateWon = this.DateWon;
            otherPayee.Wager = this.Wager;
            otherPayee.OtherWager = this.OtherWager;
            otherPayee.FedTax = this.FedTax;
            otherPayee.TransNum = this.TransNum;
            otherPayee.Race = this.Race;
            otherPayee.IdentWager = this.IdentWager;
            otherPayee.Cashier = this.Cashier;
            otherPayee.Window = this.Window;
            otherPayee.Id1 = this.Id1;
            otherPayee.Id2 = this.Id2;
            otherPayee.St1 = this.St1;
            otherPayee.StWinnings1 = this.StWinnings1;
            otherPayee.StTax1 = this.StTax1;
            otherPayee.LocalWinnings1 = this.LocalWinnings1;
            otherPayee.LocalTax1 = this.LocalTax1;
            otherPayee.Local1 = this.Local1;


            //Clear this object.
            if (this.GProceeds.HasValue) this.GProceeds = 0.00m;
            if (this.FedTax.HasValue) this.FedTax = 0.00m;
            if (this.IdentWager.HasValue) this.IdentWager = 0.00m;
            if (this.StWinnings1.HasValue) this.StWinnings1 = 0.00m;
            if (this.StTax1.HasValue) this.StTax1 = 0.00m;
            if (this.LocalWinnings1.HasValue) this.LocalWinnings1 = 0.00m;
            if (this.LocalTax1.HasValue) this.LocalTax1 = 0.00m;
            // DateWon, Wager and the text fields are left unchanged on this instance; only the
            // seven amounts were zeroed.
            return otherPayee;
        }
        #endregion

        #region Property Changed To-dos
        /// <summary>
        /// Data validations that should occur before saving or exporting.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            // The base rules run first. After that, each changed property named below is
            // uppercased. Assigning an already-uppercase value is a no-op because of the ordinal
            // check in each setter, so a property listed more than once in Changes is harmless.
            // Properties not named here, such as Wager and St1, are saved as typed.
            base.BeforeSave(Changes);
            foreach (var change in Changes)
            {
                switch (change.PropertyName)
                {
                    case nameof(Id1):
                        Id1 = Id1?.ToUpper();
                        break;
                    case nameof(Id2):
                        Id2 = Id2?.ToUpper();
                        break;
                    case nameof(Local1):
                        Local1 = Local1?.ToUpper();
                        break;
                    case nameof(OtherWager):
                        OtherWager = OtherWager?.ToUpper();
                        break;
                    case nameof(TransNum):
                        TransNum = TransNum?.ToUpper();
                        break;
                    case nameof(Race):
                        Race = Race?.ToUpper();
                        break;
                    case nameof(Cashier):
                        Cashier = Cashier?.ToUpper();
                        break;
                    case nameof(Window):
                        Window = Window?.ToUpper();
                        break;
                }
            }
        }
        /// <summary>
        /// Custom validation routine.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            //This could be replaced with a validation attribute, but would have to be
            //repeated in every one of these Data classes.
            if (ValueIsNegative(GProceeds)) yield return new ValidationResult("Gross winnings must be a positive amount", new string[] { nameof(GProceeds) });
            // Validate2 is an iterator, so the checks run only as the results are enumerated. Each
            // check is independent, so one record can yield several errors, each tagged with its
            // property name. A null DateWon fails here.
            if (!DateWon.HasValue) yield return new ValidationResult("Date won must be a valid date", new string[] { nameof(DateWon) });
            // Checks the derived code rather than the stored text, so a stored "1 - Horse race"
            // passes as "1". A stored value whose first character is not a known code is returned
            // whole and fails, and so does an empty string, because Default has no blank key.
            if (Wager == null || !WagersList.Default.ContainsKey(Wager)) yield return new ValidationResult("Type of wager must be valid", new string[] { nameof(Wager) });
            if (ValueIsNegative(FedTax)) yield return new ValidationResult("Federal income tax withheld must be a positive amount", new string[] { nameof(FedTax) });
            if (ValueIsNegative(IdentWager)) yield return new ValidationResult("Winnings from identical wagers must be a positive amount", new string[] { nameof(IdentWager) });
            if (ValueIsNegative(StWinnings1)) yield return new ValidationResult("State winnings must be a positive amount", new string[] { nameof(StWinnings1) });
            if (ValueIsNegative(StTax1)) yield return new ValidationResult("State income tax withheld must be a positive amount", new string[] { nameof(StTax1) });
            if (ValueIsNegative(LocalWinnings1)) yield return new ValidationResult("Local winnings must be a positive amount", new string[] { nameof(LocalWinnings1) });
            if (ValueIsNegative(LocalTax1)) yield return new ValidationResult("Local income tax withheld must be a positive amount", new string[] { nameof(LocalTax1) });
        }
        #endregion

        #region Recipient Data (Lower Left)
        //  _Wager is how the coded wager types are actually stored in the database:
        //      the code, followed by a dash surrounded by spaces, followed by a
        //      description of the wager type. The Wager property returns the code alone
        //      when the stored value begins with a known code.

        private decimal? gProceeds;
        /// <summary>
        /// The amount of gross winnings
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 1: Reportable winnings")]
        public decimal? GProceeds
        {
            get { return gProceeds; }
            set
            {
                // Nullable.Equals treats two nulls as equal and a null and 0 as different, so
                // clearing a null amount to 0.00 still raises a change event.
                if (Nullable.Equals(gProceeds, value)) return;
                gProceeds = value;
                OnPropertyChanged(nameof(GProceeds));
            }
        }

        /// <summary>
        /// Required by Validate2, and copied but not cleared by CreateSecondCorrection.
        /// </summary>
        private DateTime? dateWon;
        /// <summary>
        /// The date the gambling winnings were won
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 2: Date won")]
        public DateTime? DateWon
        {
            get { return dateWon; }
            set
            {
                if (Nullable.Equals(dateWon, value)) return;
                dateWon = value;
                OnPropertyChanged(nameof(DateWon));
            }
        }

        /// <summary>
        /// The type of wager
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 3: Type of Wager")]
        [NotMapped]
        public string Wager
        {
            get
            {
                // A null or empty stored value is returned as it is, which also protects the
                // Substring call below.
                if (string.IsNullOrEmpty(_Wager)) return _Wager;
                // Only the first character is examined, so "7 - Slot machines" yields "7", and
                // "X123" yields "X", which is not a known code, so the whole "X123" is returned.
                var code = _Wager.Substring(0, 1);
                return WagerDescriptions.ContainsKey(code) ? code : _Wager;
            }
            set
            {
                // Compares against the derived code, not the stored text, so setting "1" while "1
                // - Horse race" is stored does nothing.
                if (string.Equals(Wager, value, StringComparison.Ordinal)) return;
                // A value whose first character is a known code is normalised, so "4", "4 -
                // Lottery(state)" and even "4xyz" are all stored as "4 - Lottery(state)".
                var code = string.IsNullOrEmpty(value) ? null : value.Substring(0, 1);
                string description;
                if (code != null && WagerDescriptions.TryGetValue(code, out description))
                {
                    _Wager = string.Format("{0} - {1}", code, description);
                }
                else
                {
                    // Anything without a known leading code, including null and the empty string,
                    // is stored exactly as given.
                    _Wager = value;
                }
                // This fires even when the stored text did not change, for example when "1 - Horse
                // race" is assigned over an identical stored value. When the stored text does
                // change, listeners get the Wager event twice.
                OnPropertyChanged(nameof(Wager));
            }
        }

        /// <summary>
        /// Nothing in this class links this value to Wager being 9; it is copied, uppercased on
        /// save and stored independently.
        /// </summary>
        private string otherWager;
        /// <summary>
        /// Other type of wager if type 9 Other
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 3: Other wager description")]
        [MaxLength(30)]
        public string OtherWager
        {
            get { return otherWager; }
            set
            {
                if (string.Equals(otherWager, value, StringComparison.Ordinal)) return;
                otherWager = value;
                OnPropertyChanged(nameof(OtherWager));
            }
        }

        /// <summary>
        /// Appears in slot 1 of the 1096 arrays and as Item1 of Get1096Values; it must not be
        /// negative and is zeroed on the original by CreateSecondCorrection.
        /// </summary>
        private decimal? fedTax;
        /// <summary>
        /// The amount of federal income tax withheld
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 4: Federal income tax withheld")]
        public decimal? FedTax
        {
            get { return fedTax; }
            set
            {
                if (Nullable.Equals(fedTax, value)) return;
                fedTax = value;
                OnPropertyChanged(nameof(FedTax));
            }
        }

        /// <summary>
        /// Uppercased by BeforeSave when it is listed among the changes, and limited to 15
        /// characters by its column.
        /// </summary>
        private string transNum;
        /// <summary>
        /// The transaction number
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 5: Transaction number")]
        [MaxLength(15)]
        public string TransNum
        {
            get { return transNum; }
            set
            {
                if (string.Equals(transNum, value, StringComparison.Ordinal)) return;
                transNum = value;
                OnPropertyChanged(nameof(TransNum));
            }
        }

        private string race;
        /// <summary>
        /// The race
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 6: Race")]
        [MaxLength(5)]
        public string Race
        {
            get { return race; }
            set
            {
                if (string.Equals(race, value, StringComparison.Ordinal)) return;
                race = value;
                OnPropertyChanged(nameof(Race));
            }
        }

        /// <summary>
        /// Placed in slot 6 of the 1096 arrays, and is one of the amounts zeroed on the original by
        /// CreateSecondCorrection.
        /// </summary>
        private decimal? identWager;
        /// <summary>
        /// Winnings from indentical wagers
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 7: Winnings from identical wagers")]
        public decimal? IdentWager
        {
            get { return identWager; }
            set
            {
                if (Nullable.Equals(identWager, value)) return;
                identWager = value;
                OnPropertyChanged(nameof(IdentWager));
            }
        }

        private string cashier;
        /// <summary>
        /// The cashier
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 8:  Cashier")]
        [MaxLength(5)]
        public string Cashier
        {
            get { return cashier; }
            set
            {
                if (string.Equals(cashier, value, StringComparison.Ordinal)) return;
                cashier = value;
                OnPropertyChanged(nameof(Cashier));
            }
        }

        private string window;
        /// <summary>
        /// The window
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 10: Window")]
        [MaxLength(5)]
        public string Window
        {
            get { return window; }
            set
            {
                if (string.Equals(window, value, StringComparison.Ordinal)) return;
                window = value;
                OnPropertyChanged(nameof(Window));
            }
        }

        /// <summary>
        /// Uppercased by BeforeSave, like Id2 below; both allow up to 15 characters.
        /// </summary>
        private string id1;
        /// <summary>
        /// The first identification
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 11: First ID")]
        [MaxLength(15)]
        public string Id1
        {
            get { return id1; }
            set
            {
                if (string.Equals(id1, value, StringComparison.Ordinal)) return;
                id1 = value;
                OnPropertyChanged(nameof(Id1));
            }
        }

        private string id2;
        /// <summary>
        /// The second identification
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 12: Second ID")]
        [MaxLength(15)]
        public string Id2
        {
            get { return id2; }
            set
            {
                if (string.Equals(id2, value, StringComparison.Ordinal)) return;
                id2 = value;
                OnPropertyChanged(nameof(Id2));
            }
        }

        /// <summary>
        /// The two-character column holds a state abbreviation. Unlike the other text boxes,
        /// BeforeSave does not uppercase it.
        /// </summary>
        private string st1;
        /// <summary>
        /// State / Payer's state no.
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 13: State")]
        [MaxLength(2)]
        public string St1
        {
            get { return st1; }
            set
            {
                if (string.Equals(st1, value, StringComparison.Ordinal)) return;
                st1 = value;
                OnPropertyChanged(nameof(St1));
            }
        }

        /// <summary>
        /// Checked for negatives and zeroed by CreateSecondCorrection, but not included in the 1096
        /// arrays.
        /// </summary>
        private decimal? stWinnings1;
        /// <summary>
        /// State winnings
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 14: State winnings")]
        public decimal? StWinnings1
        {
            get { return stWinnings1; }
            set
            {
                if (Nullable.Equals(stWinnings1, value)) return;
                stWinnings1 = value;
                OnPropertyChanged(nameof(StWinnings1));
            }
        }

        /// <summary>
        /// Handled like state winnings: validated as non-negative, zeroed on the original copy, and
        /// left out of the 1096 totals.
        /// </summary>
        private decimal? stTax1;
        /// <summary>
        /// State income tax withheld
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 15: State income tax withheld")]
        public decimal? StTax1
        {
            get { return stTax1; }
            set
            {
                if (Nullable.Equals(stTax1, value)) return;
                stTax1 = value;
                OnPropertyChanged(nameof(StTax1));
            }
        }

        /// <summary>
        /// Local amounts follow the same rules as the state ones: validated as non-negative, zeroed
        /// on the original copy and excluded from the 1096 arrays.
        /// </summary>
        private decimal? localWinnings1;
        /// <summary>
        /// Local winnings
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 16: Local winnings")]
        public decimal? LocalWinnings1
        {
            get { return localWinnings1; }
            set
            {
                if (Nullable.Equals(localWinnings1, value)) return;
                localWinnings1 = value;
                OnPropertyChanged(nameof(LocalWinnings1));
            }
        }

        private decimal? localTax1;
        /// <summary>
        /// Local income tax withheld
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 17: Local income tax withheld")]
        public decimal? LocalTax1
        {
            get { return localTax1; }
            set
            {
                if (Nullable.Equals(localTax1, value)) return;
                localTax1 = value;
                OnPropertyChanged(nameof(LocalTax1));
            }
        }

        /// <summary>
        /// Uppercased by BeforeSave and limited to 11 characters by its column;
        /// CreateSecondCorrection copies it unchanged.
        /// </summary>
        private string local1;
        /// <summary>
        /// Name of locality
        /// </summary>
        [QuaveNixAttribute(ShortDescription = "Box 18: Name of locality")]
        [MaxLength(11)]
        public string Local1
        {
            get { return local1; }
            set
            {
                if (string.Equals(local1, value, StringComparison.Ordinal)) return;
                local1 = value;
                OnPropertyChanged(nameof(Local1));
            }
        }
        #endregion
    }
}

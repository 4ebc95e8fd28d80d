/*
 * Models one W-2G payee record: reportable gambling winnings, wager details, IDs and withholding
 * for one state and one locality, held in fields that raise change notices only when a value
 * differs. The wager is stored in its column as a code plus label and exposed as just the leading
 * code. BeforeSave trims and upper-cases changed text fields. Two parallel 18-slot arrays feed
 * Get1096Values, and GetAmounts yields labelled totals keyed by letter codes. Copy and
 * CreateSecondCorrection build new records from this one, and Validate2 checks amounts, date and
 * wager code.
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
    /// Maps to the W2Gs table. The Item properties region holds the box values; the methods after
    /// it copy, total, normalise and validate those values.
    /// </summary>
    [Serializable]
    [Table("W2Gs")]
    public class PayeeW2G : Payee, IFIRESystemPayee<PayeeW2G>
    {
        public PayeeW2G()
        {
        }

        #region Entities

        /// <summary>
        /// Wager type codes as strings. They use the same keys as WagersList and the same leading
        /// digits that the Wager property matches.
        /// </summary>
        public static class Wagers
        {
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
        /// Maps each wager code to an upper-case display label. Validate2 uses the keys of Default
        /// to decide whether a Wager code is valid.
        /// </summary>
        public class WagersList : Dictionary<string, string>
        {
            public WagersList()
                : this(false)
            { }
            /// <summary>
            /// With includeBlank, an empty key is added first so a pick list can offer no choice.
            /// Default is built without it, so an empty Wager fails validation.
            /// </summary>
            public WagersList (bool includeBlank)
            {
                if (includeBlank)
                    Add(string.Empty, string.Empty);
                Add("1", "HORSE RACE");
                Add("2", "DOG RACE");
                Add("3", "JAI ALIA");
                Add("4", "STATE LOTTERY");
                Add("5", "KENO");
                Add("6", "BINGO");
                Add("7", "SLOT MACHINES");
                Add("8", "POKER WINNINGS");
                Add("9", "OTHER");
            }

            /// <summary>
            /// Built once, with no blank entry. It holds the nine codes "1" to "9".
            /// </summary>
            public static WagersList Default { get; } = new WagersList();
        }

        /// <summary>
        /// Same name as the Table attribute on the class.
        /// </summary>
        public const string TableName = "W2Gs";

        public const string FileType = "W2G";
        #endregion
        #region Item properties
        /// <summary>
        /// Every box property below uses one pattern. The setter returns early when the new value
        /// equals the stored one, using Nullable.Equals for amounts and dates and ordinal
        /// comparison for text. Otherwise it stores the value and raises OnPropertyChanged, so
        /// listeners hear only real changes.
        /// </summary>
        decimal? gProceeds;

        [QuaveNix(ShortDescription = "Box 1: Reportable winnings")]
        public decimal? GProceeds
        {
            get => gProceeds;
            set
            {
                if (Nullable.Equals(gProceeds, value))
                    return;
                gProceeds = value;
                OnPropertyChanged(nameof(GProceeds));
            }
        }

        DateTime? dateWon;

        [QuaveNix(ShortDescription = "Box 2: Date won")]
        public DateTime? DateWon
        {
            get => dateWon;
            set
            {
                if (Nullable.Equals(dateWon, value))
                    return;
                dateWon = value;
                OnPropertyChanged(nameof(DateWon));
            }
        }

        string wager;

        /// <summary>
        /// This is the mapped column for the wager. It holds the full text, such as "6 - Bingo",
        /// while the public Wager exposes only the code. MaxLength(30) fits every label the Wager
        /// setter writes.
        /// </summary>
        [Column("Wager")]
        [MaxLength(30)]
        private string _Wager
        {
            get => wager;
            set
            {
                if (string.Equals(wager, value, StringComparison.Ordinal))
                    return;
                wager = value;
                // Both names are raised so that bindings to either the code or the stored text
                // refresh.
                OnPropertyChanged(nameof(Wager));
                OnPropertyChanged(nameof(_Wager));
            }
        }

        [NotMapped]
        [QuaveNix(ShortDescription = "Box 3: Type of Wager")]
        public string Wager
        {
            // Turns the stored text back into its one-digit code by its first character, so "6 -
            // Bingo" gives "6". Each test returns its own digit, so the order of the checks does
            // not change the result. Null, empty, or text that starts with no digit from 1 to 9
            // comes back unchanged.
            get
            {
                if (string.IsNullOrEmpty(_Wager))
                    return _Wager;
                if (_Wager.StartsWith("6"))
                    return "6";
                if (_Wager.StartsWith("2"))
                    return "2";
                if (_Wager.StartsWith("1"))
                    return "1";
                if (_Wager.StartsWith("3"))
                    return "3";
                if (_Wager.StartsWith("5"))
                    return "5";
                if (_Wager.StartsWith("9"))
                    return "9";
                if (_Wager.StartsWith("8"))
                    return "8";
                if (_Wager.StartsWith("7"))
                    return "7";
                if (_Wager.StartsWith("4"))
                    return "4";
                return _Wager;
            }
            set
            {
                // The check is made against the derived code, not the stored text. Setting "6"
                // while "6 - Bingo" is stored is therefore a no-op.
                if (string.Equals(Wager, value, StringComparison.Ordinal))
                    return;
                // Any value whose first character is 1 to 9 is widened to that code's full label:
                // "12" becomes "1 - Horse race". Any other value, including null, is stored as
                // given, and Validate2 then rejects it.
                if (value?.StartsWith("6") == true)
                    _Wager = "6 - Bingo";
                else if (value?.StartsWith("2") == true)
                    _Wager = "2 - Dog race";
                else if (value?.StartsWith("1") == true)
                    _Wager = "1 - Horse race";
                else if (value?.StartsWith("3") == true)
                    _Wager = "3 - Jai-alai";
                else if (value?.StartsWith("5") == true)
                    _Wager = "5 - Keno";
                else if (value?.StartsWith("9") == true)
                    _Wager = "9 - Other";
                else if (value?.StartsWith("8") == true)
                    _Wager = "8 - Poker winnings";
                else if (value?.StartsWith("7") == true)
                    _Wager = "7 - Slot machines";
                else if (value?.StartsWith("4") == true)
                    _Wager = "4 - Lottery(state)";
                else
                    _Wager = value;
                OnPropertyChanged(nameof(Wager));
            }
        }

        string otherWager;

        [QuaveNix(ShortDescription = "Box 3: Other wager description")]
        [MaxLength(30)]
        public string OtherWager
        {
            get => otherWager;
            set
            {
                if (string.Equals(otherWager, value, StringComparison.Ordinal))
                    return;
                otherWager = value;
                OnPropertyChanged(nameof(OtherWager));
            }
        }

        decimal? fedTax;

        [QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
        public decimal? FedTax
        {
            get => fedTax;
            set
            {
                if (Nullable.Equals(fedTax, value))
                    return;
                fedTax = value;
                OnPropertyChanged(nameof(FedTax));
            }
        }

        string transNum;

        [QuaveNix(ShortDescription = "Box 5: Transaction number")]
        [MaxLength(15)]
        public string TransNum
        {
            get => transNum;
            set
            {
                if (string.Equals(transNum, value, StringComparison.Ordinal))
                    return;
                transNum = value;
                OnPropertyChanged(nameof(TransNum));
            }
        }

        string race;

        [QuaveNix(ShortDescription = "Box 6: Race")]
        [MaxLength(5)]
        public string Race
        {
            get => race;
            set
            {
                if (string.Equals(race, value, StringComparison.Ordinal))
                    return;
                race = value;
                OnPropertyChanged(nameof(Race));
            }
        }

        decimal? identWager;

        [QuaveNix(ShortDescription = "Box 7: Winnings from identical wagers")]
        public decimal? IdentWager
        {
            get => identWager;
            set
            {
                if (Nullable.Equals(identWager, value))
                    return;
                identWager = value;
                OnPropertyChanged(nameof(IdentWager));
            }
        }

        string cashier;

        [QuaveNix(ShortDescription = "Box 8:  Cashier")]
        [MaxLength(5)]
        public string Cashier
        {
            get => cashier;
            set
            {
                if (string.Equals(cashier, value, StringComparison.Ordinal))
                    return;
                cashier = value;
                OnPropertyChanged(nameof(Cashier));
            }
        }

        string window;

        [QuaveNix(ShortDescription = "Box 10: Window")]
        [MaxLength(5)]
        public string Window
        {
            get => window;
            set
            {
                if (string.Equals(window, value, StringComparison.Ordinal))
                    return;
                window = value;
                OnPropertyChanged(nameof(Window));
            }
        }

        string id1;

        [QuaveNix(ShortDescription = "Box 11: First ID")]
        [MaxLength(15)]
        public string Id1
        {
            get => id1;
            set
            {
                if (string.Equals(id1, value, StringComparison.Ordinal))
                    return;
                id1 = value;
                OnPropertyChanged(nameof(Id1));
            }
        }

        string id2;

        [QuaveNix(ShortDescription = "Box 12: Second ID")]
        [MaxLength(15)]
        public string Id2
        {
            get => id2;
            set
            {
                if (string.Equals(id2, value, StringComparison.Ordinal))
                    return;
                id2 = value;
                OnPropertyChanged(nameof(Id2));
            }
        }

        string st1;

        [QuaveNix(ShortDescription = "Box 13: State")]
        [MaxLength(2)]
        public string St1
        {
            get => st1;
            set
            {
                if (string.Equals(st1, value, StringComparison.Ordinal))
                    return;
                st1 = value;
                OnPropertyChanged(nameof(St1));
            }
        }

        decimal? stWinnings1;

        [QuaveNix(ShortDescription = "Box 14: State winnings")]
        public decimal? StWinnings1
        {
            get => stWinnings1;
            set
            {
                if (Nullable.Equals(stWinnings1, value))
                    return;
                stWinnings1 = value;
                OnPropertyChanged(nameof(StWinnings1));
            }
        }

        decimal? stTax1;

        [QuaveNix(ShortDescription = "Box 15: State income tax withheld")]
        public decimal? StTax1
        {
            get => stTax1;
            set
            {
                if (Nullable.Equals(stTax1, value))
                    return;
                stTax1 = value;
                OnPropertyChanged(nameof(StTax1));
            }
        }

        decimal? localWinnings1;

        [QuaveNix(ShortDescription = "Box 16: Local winnings")]
        public decimal? LocalWinnings1
        {
            get => localWinnings1;
            set
            {
                if (Nullable.Equals(localWinnings1, value))
                    return;
                localWinnings1 = value;
                OnPropertyChanged(nameof(LocalWinnings1));
            }
        }

        decimal? localTax1;

        [QuaveNix(ShortDescription = "Box 17: Local income tax withheld")]
        public decimal? LocalTax1
        {
            get => localTax1;
            set
            {
                if (Nullable.Equals(localTax1, value))
                    return;
                localTax1 = value;
                OnPropertyChanged(nameof(LocalTax1));
            }
        }

        string local1;

        [QuaveNix(ShortDescription = "Box 18: Name of locality")]
        [MaxLength(11)]
        public string Local1
        {
            get => local1;
            set
            {
                if (string.Equals(local1, value, StringComparison.Ordinal))
                    return;
                local1 = value;
                OnPropertyChanged(nameof(Local1));
            }
        }

        #endregion

        /// <summary>Generates summary information based on form 1096 values.</summary>
        /// <returns>Item 1 is the federal income tax withheld, item 2 is the reportable winnings, item 3 is always false.</returns>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            // GetPaymentAmounts puts GProceeds at index 0 and FedTax at index 1. Item 1 is
            // therefore the withholding and item 2 the winnings, which is why the indexes appear
            // in reverse order.
            var amts = GetPaymentAmounts();
            return new Tuple<decimal?, decimal?, bool>
                (
                    amts[1],
                    amts[0],
                    false);
        }

        /// <summary>
        /// Shared by all instances. It is filled on first use of Fields and kept after that.
        /// </summary>
        protected static Fields fields;

        /// <summary>
        /// Hides the base Fields. It is built once from this type's attributes, so lookups such as
        /// Fields[nameof(GProceeds)] find the QuaveNix ShortDescription set on each property here.
        /// </summary>
        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                if (fields == null)
                    fields = GetFields(typeof(PayeeW2G));
                return fields;
            }
        }

        /// <summary>
        /// Slot i names payment amount i+1 and must stay in line with GetPaymentAmounts. Only slots
        /// 0, 1 and 6 are filled (winnings, federal tax, identical wagers). The other fifteen are
        /// null.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new string[]
                                      {
                                          Fields[nameof(GProceeds)].ShortDescription, //1
                                          Fields[nameof(FedTax)].ShortDescription, //2
                                          null, //3
                                          null, //4
                                          null, //5
                                          null, //6
                                          Fields[nameof(IdentWager)].ShortDescription, //7
                                          null, // 8
                                          null, //9
                                          null, //10 
                                          null, // 11
                                          null, // 12 
                                          null, // 13
                                          null, //14
                                          null, //15
                                          null, // 16
                                          null, //17
                                          null //18
                                      };
        }

        /// <summary>
        /// This is the value twin of GetPaymentAmountNames, with the same 18 slots in the same
        /// order. Moving or adding an entry in one array means changing the other, and
        /// Get1096Values relies on slots 0 and 1.
        /// </summary>
        public decimal?[] GetPaymentAmounts()
        {
            return new decimal?[] 
            {
                GProceeds, // 1
                FedTax,   // 2
                null, //3
                null, // 4
                null, // 5
                null, // 6 
                IdentWager,  // 7
                null, // 8
                null, // 9
                null, // 10
                null, // 11
                null, // 12
                null, // 13
                null, // 14
                null, // 15
                null, // 16
                null, // 17
                null // 18
            };
        }

        /// <summary>
        /// Builds a corrected record marked "Y" whose amounts are zeroed but whose descriptive
        /// fields are kept. An amount is set to 0 only if it has a value here. For example,
        /// GProceeds 1200 becomes 0, while a null StTax1 is not assigned and keeps whatever
        /// Copy&lt;PayeeW2G&gt; gave the result.
        /// </summary>
        public PayeeW2G CreateSecondCorrection()
        {
            var result = Copy<PayeeW2G>();
            result.Corrected = "Y";

            if (GProceeds.HasValue)
                result.GProceeds = 0;
            result.DateWon = DateWon;
            // Passing the code through the public setter stores the full label again, for example
            // "7" is stored as "7 - Slot machines".
            result.Wager = Wager;
            result.OtherWager = OtherWager;
            if (FedTax.HasValue)
                result.FedTax = 0;
            result.TransNum = TransNum;
            result.Race = Race;
            if (IdentWager.HasValue)
                result.IdentWager = 0;
            result.Cashier = Cashier;
            result.Window = Window;
            result.Id1 = Id1;
            result.Id2 = Id2;
            result.St1 = St1;
            if (StWinnings1.HasValue)
                result.StWinnings1 = 0;
            if (StTax1.HasValue)
                result.StTax1 = 0;
            if (LocalWinnings1.HasValue)
                result.LocalWinnings1 = 0;
            if (LocalTax1.HasValue)
                result.LocalTax1 = 0;
            result.Local1 = Local1;

            return result;
        }

        /// <summary>
        /// The base method runs first. Then each changed text field in the switch is trimmed and
        /// upper-cased, so " ab12 " is saved as "AB12", and null stays null. St1 and Wager are not
        /// normalised here. Each assignment goes through its setter and raises a change only when
        /// the text actually changed.
        /// </summary>
        public override void BeforeSave ( IEnumerable<ChangeItem> Changes )
        {
            base.BeforeSave(Changes);
            foreach (var c in Changes)
            {
                switch (c.PropertyName)
                {
                    case nameof(Id1): Id1 = Id1?.Trim().ToUpper(); break;
                    case nameof(Id2): Id2 = Id2?.Trim().ToUpper(); break;
                    case nameof(Local1): Local1 = Local1?.Trim().ToUpper(); break;
                    case nameof(OtherWager): OtherWager = OtherWager?.Trim().ToUpper(); break;
                    case nameof(TransNum): TransNum = TransNum?.Trim().ToUpper(); break;
                    case nameof(Race): Race = Race?.Trim().ToUpper(); break;
                    case nameof(Cashier): Cashier = Cashier?.Trim().ToUpper(); break;
                    case nameof(Window): Window = Window?.Trim().ToUpper(); break;
                }
            }
        }

        /// <summary>
        /// This is a lazy iterator, so nothing is computed until it is enumerated. It always yields
        /// seven amounts: A, B and C for the federal boxes and N-1 to N-4 for the state and local
        /// ones. If St1 is set, it yields four more keyed by state.
        /// </summary>
        public override IEnumerable<QuaveNix.Printing.Amount> GetAmounts()
        {
            var fields = Fields;
            var states = StatesList.Default;
            yield return new Amount(nameof(GProceeds), fields[nameof(GProceeds)].ShortDescription, GProceeds, @"A");
            yield return new Amount(nameof(FedTax), fields[nameof(FedTax)].ShortDescription, FedTax, @"B");
            yield return new Amount(nameof(IdentWager), fields[nameof(IdentWager)].ShortDescription, IdentWager, @"C");

            // TrimEnd removes any trailing '1' or space characters from the description so the
            // label reads as a general heading. "Box 14: State winnings" ends in neither character
            // and is unchanged.
            yield return new Amount(nameof(StWinnings1), fields[nameof(StWinnings1)].ShortDescription.TrimEnd(new[] { '1', ' ' }) ?? "", StWinnings1, @"N-1");
            yield return new Amount(nameof(StTax1), fields[nameof(StTax1)].ShortDescription.TrimEnd(new[] { '1', ' ' }) ?? "", StTax1, @"N-2");
            yield return new Amount(nameof(LocalWinnings1), fields[nameof(LocalWinnings1)].ShortDescription.TrimEnd(new[] { '1', ' ' }) ?? "", LocalWinnings1, @"N-3");
            yield return new Amount(nameof(LocalTax1), fields[nameof(LocalTax1)].ShortDescription.TrimEnd(new[] { '1', ' ' }) ?? "", LocalTax1, @"N-4");
            if (!string.IsNullOrEmpty(St1))
            {
                // A state code found in StatesList.Default is replaced by its mapped value. An
                // unknown code is used as typed, so St1 "ZZ" gives keys "O-ZZ-1" to "O-ZZ-4".
                var state = states.ContainsKey(St1) ? states[St1] : St1;
                yield return new Amount(nameof(StWinnings1), fields[nameof(StWinnings1)].ShortDescription.TrimEnd(new[] { '1', ' ' }) + " - " + state, StWinnings1, @"O-" + state + @"-1");
                yield return new Amount(nameof(StTax1), fields[nameof(StTax1)].ShortDescription.TrimEnd(new[] { '1', ' ' }) + " - " + state, StTax1, @"O-" + state + @"-2");
                yield return new Amount(nameof(LocalWinnings1), fields[nameof(LocalWinnings1)].ShortDescription.TrimEnd(new[] { '1', ' ' }) + " - " + state, LocalWinnings1, @"O-" + state + @"-3");
                yield return new Amount(nameof(LocalTax1), fields[nameof(LocalTax1)].ShortDescription.TrimEnd(new[] { '1', ' ' }) + " - " + state, LocalTax1, @"O-" + state + @"-4");
            }
        }

        /// <summary>
        /// Not mapped to a column. Each read runs a fresh FirstOrDefault over Context.PayeeW2Gs
        /// matching Id to ParentId, and nothing is cached. A blank or whitespace ParentId returns
        /// null without a query.
        /// </summary>
        [NotMapped]
        public virtual PayeeW2G Parent
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ParentId))
                    return Context.PayeeW2Gs.FirstOrDefault(p => p.Id == ParentId);
                return null;
            }
        }

        /// <summary>
        /// Hides the base Copy. It starts from Copy&lt;PayeeW2G&gt;() and then sets all eighteen
        /// box values, unlike CreateSecondCorrection, which zeroes the amounts.
        /// </summary>
        public new PayeeW2G Copy()
        {
            var copy = Copy<PayeeW2G>();
            copy.GProceeds = GProceeds;
            copy.DateWon = DateWon;
            // The copy is given the code, and its setter stores the full label again.
            copy.Wager = Wager;
            copy.OtherWager = OtherWager;
            copy.FedTax = FedTax;
            copy.TransNum = TransNum;
            copy.Race = Race;
            copy.IdentWager = IdentWager;
            copy.Cashier = Cashier;
            copy.Window = Window;
            copy.Id1 = Id1;
            copy.Id2 = Id2;
            copy.St1 = St1;
            copy.StWinnings1 = StWinnings1;
            copy.StTax1 = StTax1;
            copy.LocalWinnings1 = LocalWinnings1;
            copy.LocalTax1 = LocalTax1;
            copy.Local1 = Local1;
            return copy;
        }

        /// <summary>
        /// Every check runs on its own, so one record can yield several results, each tied to the
        /// member it names. Amount checks go through ValueIsNegative, DateWon must have a value,
        /// and Wager must be a key of WagersList.Default.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2 ( ValidationContext validationContext )
        {
            if (ValueIsNegative(GProceeds))
                yield return new ValidationResult("Gross winnings must be a positive amount", new[] { nameof(GProceeds) });
            if (!DateWon.HasValue)
                yield return new ValidationResult("Date won must be a valid date", new[] { nameof(DateWon) });
            // The code form is checked, so a stored "6 - Bingo" passes as "6". A value saved as
            // given, such as "X", and a null value both fail.
            if (Wager == null || !WagersList.Default.ContainsKey(Wager))
                yield return new ValidationResult("Type of wager must be valid", new[] { nameof(Wager) });
            if (ValueIsNegative(FedTax))
                yield return new ValidationResult("Federal income tax withheld must be a positive amount", new[] { nameof(FedTax) });
            if (ValueIsNegative(IdentWager))
                yield return new ValidationResult("Winnings from identical wagers must be a positive amount", new[] { nameof(IdentWager) });
            if (ValueIsNegative(StWinnings1))
                yield return new ValidationResult("State winnings must be a positive amount", new[] { nameof(StWinnings1) });
            if (ValueIsNegative(StTax1))
                yield return new ValidationResult("State income tax withheld must be a positive amount", new[] { nameof(StTax1) });
            if (ValueIsNegative(LocalWinnings1))
                yield return new ValidationResult("Local winnings must be a positive amount", new[] { nameof(LocalWinnings1) });
            if (ValueIsNegative(LocalTax1))
                yield return new ValidationResult("Local income tax withheld must be a positive amount", new[] { nameof(LocalTax1) });
        }
    }
}

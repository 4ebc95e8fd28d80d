/*
 * Defines two stored payee record types, one for 1099-CAP and one for 1099-C, each deriving from
 * Payee and implementing IFIRESystemPayee for its own type. Box values sit in backing fields
 * behind properties that ignore equal assignments and otherwise raise change notifications.
 * QuaveNix attributes carry the box captions that the cached Fields map supplies to
 * GetPaymentAmountNames. Payment amounts are reported through parallel 16-slot arrays, and
 * Get1096Values reads slot 1 of them. Before saving, changed text boxes are uppercased, and
 * Validate2 yields one result per failed rule; the 1099-C type also stores two columns through
 * private properties so the public values can be normalized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    /// <summary>
    /// 1099-CAP 
    /// </summary>
    [Serializable]
    [Table("1099CAPs")]
    public class Payee1099CAP : Payee, IFIRESystemPayee<Payee1099CAP>
    {
        /// <summary>
        /// Nullable backing fields, where null means the box was left empty; both Validate2 and
        /// CreateSecondCorrection test for that.
        /// </summary>
        private DateTime? sDate;
        private decimal? aggRecd;
        private decimal? shares;
        private string classesStock;
        private string description;

        [QuaveNix(ShortDescription = "Box 1: Date of sale or exchange")]
        [Column("Sdate")]
        public DateTime? SDate
        {
            get => sDate;
            set
            {
                // An equal value returns before the notification, so listeners only hear about
                // real changes; every setter in both classes follows this pattern.
                if (sDate == value)
                    return;
                sDate = value;
                OnPropertyChanged(nameof(SDate));
            }
        }
        [QuaveNix(ShortDescription = "Box 2: Aggregate amount received")]
        public decimal? AggRecd
        {
            get => aggRecd;
            set
            {
                if (aggRecd == value)
                    return;
                aggRecd = value;
                OnPropertyChanged(nameof(AggRecd));
            }
        }
        [QuaveNix(ShortDescription = "Box 3: Number of shares exchanged")]
        public decimal? Shares
        {
            get => shares;
            set
            {
                if (shares == value)
                    return;
                shares = value;
                OnPropertyChanged(nameof(Shares));
            }
        }
        [QuaveNix(ShortDescription = "Box 4: Classes of Stock exchanged")]
        [MaxLength(12)]
        public string ClassesStock
        {
            get => classesStock;
            set
            {
                if (classesStock == value)
                    return;
                classesStock = value;
                OnPropertyChanged(nameof(ClassesStock));
            }
        }
        [QuaveNix(ShortDescription = "Box 5: Description")]
        [MaxLength(100)]
        public string Description
        {
            get => description;
            set
            {
                if (description == value)
                    return;
                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// Matches the Table attribute on the class, so code that uses the constant and the mapping
        /// both name the same table.
        /// </summary>
        public const string TableName = "1099CAPs";
        public const string FileType = "1099CAP";
        /// <summary>
        /// Cache for the Fields property; each payee class declares its own static field, so the
        /// two types keep separate maps.
        /// </summary>
        protected static Fields fields;

        public Payee1099CAP()
        {
        }
        #region Standard members
        [NotMapped]
        public static Fields Fields
        {
            get
            {
                // Built on first read and reused afterwards; GetPaymentAmountNames depends on it
                // to look up box captions by property name.
                if (fields == null)
                    fields = Item.GetFields(typeof(Payee1099CAP));
                return fields;
            }
        }

        /// <summary>
        /// Slots line up index for index with GetPaymentAmounts: only slot 1 is filled, with the
        /// Box 2 caption, and the other fifteen stay null.
        /// </summary>
        public static string[] GetPaymentAmountNames() =>
          new string[] { null, Fields[nameof(AggRecd)].ShortDescription, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
        public decimal?[] GetPaymentAmounts() =>
            new decimal?[] { null, AggRecd, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
        /// <summary>
        /// Returns null as the first item, the Box 2 amount from slot 1 of the amounts array as the
        /// second, and false as the third; e.g. AggRecd 2500 gives (null, 2500, false).
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            decimal?[] isCorrecteds = GetPaymentAmounts();
            return Tuple.Create((decimal?)null, isCorrecteds[1], false);
        }

        public Payee1099CAP CreateSecondCorrection()
        {
            // The helper supplies the new payee, and every box value is then copied onto it, so
            // the returned copy starts with the current figures.
            Payee1099CAP cap = Utilities.CopyPayeeForSecondCorrection<Payee1099CAP>(this);
            cap.SDate = SDate;
            cap.AggRecd = AggRecd;
            cap.Shares = Shares;
            cap.ClassesStock = ClassesStock;
            cap.Description = Description;

            // After copying, amounts on the current record that had a value are set to zero while
            // empty ones stay null; e.g. AggRecd 2500 and Shares null become 0 and null here,
            // while the returned copy keeps 2500.
            if (AggRecd.HasValue)
            {
                AggRecd = 0m;
            }
            if (Shares.HasValue)
            {
                Shares = 0m;
            }

            return cap;
        }
        #endregion

        /// <summary>
        /// Runs the base logic first, then uppercases only the text boxes named in the change list;
        /// a null value stays null through the ?. operator, and other property names are ignored.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);
            foreach (ChangeItem change in Changes)
            {
                switch (change.PropertyName)
                {
                    case nameof(Description):
                        Description = Description?.ToUpper();
                        break;
                    case nameof(ClassesStock):
                        ClassesStock = ClassesStock?.ToUpper();
                        break;

                }
            }
        }

        /// <summary>
        /// Yields lazily, one result per failed rule, so a record with no date and a negative Box 2
        /// amount produces two results.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (!SDate.HasValue)
                yield return new ValidationResult("Date of sale must be a valid date", new[] { nameof(SDate) });
            
            if (ValueIsNegative(AggRecd))
                yield return new ValidationResult("Aggregate amount received must be a positive amount", new[] { nameof(AggRecd) });

        }

    }


    /// <summary>
    /// Payee record for 1099-C, stored in table 1099Cs; two private mapped properties hold the
    /// column values behind the public Liab and IdEventCode.
    /// </summary>
    [Serializable]
    [Table("1099Cs")]
    public class Payee1099C : Payee, IFIRESystemPayee<Payee1099C>
    {
        private DateTime? dateIdEvent;
        private decimal? amtDebt;
        private decimal? interest;
        private decimal? penalty;
        private string liab;
        private string idEventCode;
        private decimal? fmv;
        private string description;

        [QuaveNix(ShortDescription = "Box 1: Date of identifiable event")]
        public DateTime? DateIdEvent
        {
            get => dateIdEvent;
            set
            {
                if (dateIdEvent == value)
                    return;
                dateIdEvent = value;
                OnPropertyChanged(nameof(DateIdEvent));
            }
        }
        [QuaveNix(ShortDescription = "Box 2: Amount of debt discharged")]
        public decimal? AmtDebt
        {
            get => amtDebt;
            set
            {
                if (amtDebt == value)
                    return;
                amtDebt = value;
                OnPropertyChanged(nameof(AmtDebt));
            }
        }
        [QuaveNix(ShortDescription = "Box 3: Interest if included in box 2")]
        public decimal? Interest
        {
            get => interest;
            set
            {
                if (interest == value)
                    return;
                interest = value;
                OnPropertyChanged(nameof(Interest));
            }
        }
        /// <summary>
        /// Penalty has no caption attribute and does not appear in the payment amount arrays, but
        /// CreateSecondCorrection still copies it and zeroes it.
        /// </summary>
        public decimal? Penalty
        {
            get => penalty;
            set
            {
                if (penalty == value)
                    return;
                penalty = value;
                OnPropertyChanged(nameof(Penalty));
            }
        }
        /// <summary>
        /// Mapped to the Liab column with room for one character; it raises notifications for both
        /// itself and the public Liab, so bindings on either name refresh.
        /// </summary>
        [Column("Liab")]
        [MaxLength(1)]
        private string _Liab
        {
            get => liab;
            set
            {
                if (liab == value)
                    return;
                liab = value;
                OnPropertyChanged(nameof(Liab));
                OnPropertyChanged(nameof(_Liab));
            }
        }
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 5: Debtor liable for repayment of debt")]
        public string Liab
        {
            // Compares against the stored value before any conversion, so assigning what is
            // already stored returns early; other input passes through ConvertValueToYesNo before
            // it reaches the column.
            get => _Liab;
            set
            {
                if (Liab == value)
                    return;
                _Liab = ConvertValueToYesNo(value);
                OnPropertyChanged(nameof(Liab));
            }
        }
        /// <summary>
        /// Holds the full code text, not just the letter, in a 40-character column.
        /// </summary>
        [Column("IdEventCode")]
        [MaxLength(40)]
        private string _IdEventCode
        {
            get => idEventCode;
            set
            {
                if (idEventCode == value)
                    return;
                idEventCode = value;
                OnPropertyChanged(nameof(IdEventCode));
                OnPropertyChanged(nameof(_IdEventCode));
            }
        }
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 6: Identifiable Event Code")]
        public string IdEventCode
        {
            get
            {
                // Reduces the stored text to its leading letter A through H, e.g. "D-Foreclosure
                // election" reads back as "D"; null, empty and text with any other start are
                // returned unchanged.
                return string.IsNullOrEmpty(_IdEventCode) ? _IdEventCode :
                    _IdEventCode.StartsWith("A") ? "A" :
                    _IdEventCode.StartsWith("B") ? "B" :
                    _IdEventCode.StartsWith("C") ? "C" :
                    _IdEventCode.StartsWith("D") ? "D" :
                    _IdEventCode.StartsWith("E") ? "E" :
                    _IdEventCode.StartsWith("F") ? "F" :
                    _IdEventCode.StartsWith("G") ? "G" :
                    _IdEventCode.StartsWith("H") ? "H" : _IdEventCode;
            }
            set
            {
                // The guard compares against the letter the getter reports, so assigning "D" while
                // "D-Foreclosure election" is stored does nothing.
                if (IdEventCode == value)
                    return;

                // A value starting with one of the capital letters is replaced by that letter, a
                // hyphen and the matching text, e.g. "A" becomes "A-Bankruptcy"; the StartsWith
                // checks are case-sensitive, so lowercase input falls to the last branch and is
                // stored as given.
                if (value?.StartsWith("A") == true)
                    _IdEventCode = $"{IdentifiableEventCodes.Bankruptcy}-Bankruptcy";
                else if (value?.StartsWith("B") == true)
                    _IdEventCode = $"{IdentifiableEventCodes.OtherJudicialDebtRelief}-Other judicial debt relief";
                 else if (value?.StartsWith("C") == true)
                    _IdEventCode = $"{IdentifiableEventCodes.StatuteOfLimitations}-Statute of limitations or expiration of deficiency period";
                else if (value?.StartsWith("D") == true)
                    _IdEventCode = $"{IdentifiableEventCodes.Foreclosure}-Foreclosure election";
                else if (value?.StartsWith("E") == true)
                    _IdEventCode = $"{IdentifiableEventCodes.DebtReliefFromProbate}-Debt relief from probate or similar proceeding";
                else if (value?.StartsWith("F") == true)
                    _IdEventCode = $"{IdentifiableEventCodes.ByAgreement}-By agreement";
                else if (value?.StartsWith("G") == true)
                    _IdEventCode = $"{IdentifiableEventCodes.CreditorsDebtCollectionPolicy}-Creditor's debt collection policy";
                else if (value?.StartsWith("H") == true)
                    _IdEventCode = $"{IdentifiableEventCodes.OtherActualDischargeBeforeIdentifiableEvent}-Other actual discharge before identifiable event.";
                else
                    _IdEventCode = value;
                // The column holds 40 characters, so the longer C, E and H texts are cut to their
                // first 40; the getter still returns the letter.
                if (_IdEventCode?.Length > 40)
                    _IdEventCode = _IdEventCode.Substring(0, 40);
                OnPropertyChanged(nameof(IdEventCode));
            }
        }

        /// <summary>
        /// Dictionary from event letter to display caption; Default is built without the blank
        /// entry, so Validate2 rejects an empty code.
        /// </summary>
        public class IdentifiableEventCodesList : Dictionary<string, string>
        {
            public static IdentifiableEventCodesList Default { get; } = new IdentifiableEventCodesList();
            
            public IdentifiableEventCodesList()
                : this(false)
            {
            }

            /// <summary>
            /// With includeBlank the empty-string key is added before the letters; Add throws on a
            /// duplicate key, so each key can appear only once.
            /// </summary>
            public IdentifiableEventCodesList(bool includeBlank)
            {
                if (includeBlank)
                    Add(string.Empty, string.Empty);
                Add(IdentifiableEventCodes.Bankruptcy, "BANKRUPTY");
                Add(IdentifiableEventCodes.OtherJudicialDebtRelief, "OTHER JUDICIAL DEBT RELIEF");
                Add(IdentifiableEventCodes.StatuteOfLimitations, "STATUTE OF LIMITATIONS");
                Add(IdentifiableEventCodes.Foreclosure, "FORECLOSURE");
                Add(IdentifiableEventCodes.DebtReliefFromProbate, "DEBT RELIEF FROM PROBATE OR SIMILAR PROCEEDING");
                Add(IdentifiableEventCodes.ByAgreement, "BY AGREEMENT");
                Add(IdentifiableEventCodes.CreditorsDebtCollectionPolicy, "CREDITOR'S DEBT COLLECTION POLICY");
                Add(IdentifiableEventCodes.OtherActualDischargeBeforeIdentifiableEvent, "OTHER ACTUAL DISCHARGE BEFORE IDENTIFIABLE EVENT");
            }
        }

        /// <summary>
        /// Single-letter codes used both as the dictionary keys and as the prefixes the IdEventCode
        /// setter writes.
        /// </summary>
        public static class IdentifiableEventCodes
        {
            public const string Bankruptcy = "A";
            public const string OtherJudicialDebtRelief = "B";
            public const string StatuteOfLimitations = "C";
            public const string Foreclosure = "D";
            public const string DebtReliefFromProbate = "E";
            public const string ByAgreement = "F";
            public const string CreditorsDebtCollectionPolicy = "G";
            public const string OtherActualDischargeBeforeIdentifiableEvent = "H";
        }

        [QuaveNix(ShortDescription = "Box 7: Fair market value of property")]
        public decimal? FMV
        {
            get => fmv;
            set
            {
                if (fmv == value)
                    return;
                fmv = value;
                OnPropertyChanged(nameof(FMV));
            }
        }
        [QuaveNix(ShortDescription = "Box 4: Debt description")]
        [MaxLength(100)]
        public string Description
        {
            get => description;
            set
            {
                if (description == value)
                    return;
                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }
        public const string TableName = "1099Cs";
        public const string FileType = "1099C";
        protected static Fields fields;

        public Payee1099C()
        {
            // Gives Liab its default at construction; the 1099-CAP constructor sets no defaults.
            SetDefaultValues();
        }
        #region Standard members
        [NotMapped]
        public static Fields Fields
        {
            get
            {
                if (fields == null)
                    fields = Item.GetFields(typeof(Payee1099C));
                return fields;
            }
        }

        /// <summary>
        /// Fills slot 1 with the Box 2 caption, slot 2 with Box 3 and slot 6 with Box 7, matching
        /// the positions used by GetPaymentAmounts.
        /// </summary>
        public static string[] GetPaymentAmountNames() =>
            new string[] { null, Fields[nameof(AmtDebt)].ShortDescription, Fields[nameof(Interest)].ShortDescription, null, null, null, Fields[nameof(FMV)].ShortDescription, null, null, null, null, null, null, null, null, null };
        public decimal?[] GetPaymentAmounts() =>
            new decimal?[] { null, AmtDebt, Interest, null, null, null, FMV, null, null, null, null, null, null, null, null, null};
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            decimal?[] isCorrecteds = GetPaymentAmounts();
            // Unlike the 1099-CAP version, the first item is 0 rather than null; the second is
            // AmtDebt from slot 1, so AmtDebt 1200 gives (0, 1200, false).
            return Tuple.Create((decimal?)0, isCorrecteds[1], false);
        }

        public Payee1099C CreateSecondCorrection()
        {
            Payee1099C c = Utilities.CopyPayeeForSecondCorrection<Payee1099C>(this);
            c.DateIdEvent = DateIdEvent;
            c.AmtDebt = AmtDebt;
            c.Interest = Interest;
            c.Penalty = Penalty;
            // Liab and IdEventCode are copied through their public properties, so the copy's
            // setters rebuild the stored text from the letter, e.g. "D" becomes "D-Foreclosure
            // election" again.
            c.Liab = Liab;
            c.IdEventCode = IdEventCode;
            c.FMV = FMV;
            c.Description = Description;

            // As in the 1099-CAP version, amounts on this record that had a value become zero and
            // null ones stay null, while the copy keeps the original figures.
            if (AmtDebt.HasValue)
            {
                decimal value = 0;
                AmtDebt = value;
            }
            if (Interest.HasValue)
            {
                decimal value = 0;
                Interest = value;
            }
            if (Penalty.HasValue)
            {
                decimal value = 0;
                Penalty = value;
            }
            if (FMV.HasValue)
            {
                decimal value = 0;
                FMV = value;
            }
            return c;
        }
        #endregion

        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);
            foreach (ChangeItem change in Changes)
            {
                switch (change.PropertyName)
                {
                    // Only Description is uppercased here; Liab and IdEventCode are instead shaped
                    // by their setters.
                    case nameof(Description):
                        Description = Description?.ToUpper();
                        break;
                }
            }
        }

        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            // Assigned through the public setter, so the default passes through
            // ConvertValueToYesNo like any other input.
            Liab = "N";
        }

        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (!DateIdEvent.HasValue)
                yield return new ValidationResult("Date canceled is required", new[] { nameof(DateIdEvent) });

            if (ValueIsNegative(AmtDebt))
                yield return new ValidationResult("Amount of debt must be a positive amount", new[] { nameof(AmtDebt) });

            // The getter yields a single letter only for stored text starting with A to H, so
            // null, empty or any other text fails this check against the Default list.
            if (IdEventCode == null || !IdentifiableEventCodesList.Default.ContainsKey(IdEventCode))
                yield return new ValidationResult("Identifiable event code is required", new[] { nameof(IdEventCode) });
        }

    }
}

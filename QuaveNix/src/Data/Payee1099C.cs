/*
 * Holds one debt-discharge payee record: the event date, the box amounts, a debtor-liability flag,
 * an event code and a description, each raising a change notification only when its value actually
 * differs. Two fields keep their stored form apart from their public form: Liab is normalized
 * through ConvertValueToYesNo, and the event code is stored as a full label but exposed as its
 * single letter. Payment names and amounts come out as parallel 18-slot arrays, while GetAmounts
 * supplies lettered amounts for printing. Defaults, saving, copying, correction and validation
 * hook into the base Payee pipeline, and corrections look up their parent record through Context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace QuaveNix.Data
{
   [Serializable]
   [Table("1099Cs")]
   public class Payee1099C : Payee, IFIRESystemPayee<Payee1099C>
   {
      /// <summary>
      /// Same name as the Table attribute on the class.
      /// </summary>
      public const string TableName = "1099Cs";

      public const string FileType = "1099C";

      /// <summary>
      /// Cache behind the Fields property; it is null until the first read and then shared by every
      /// instance of this class.
      /// </summary>
      protected static Fields fields;

      /// <summary>
      /// Parameterless constructor!
      /// </summary>
      public Payee1099C() : base()
      {
         // Applies the overridden defaults to each new instance, so a fresh record starts with
         // Liab already set through its public setter.
         SetDefaultValues();
      }

      #region Additional Database Fields

      private DateTime? _DateIdEvent;
      [QuaveNix(ShortDescription = "Box 1: Date of identifiable event")]
      public DateTime? DateIdEvent
      {
         get { return _DateIdEvent; }
         set
         {
            if (_DateIdEvent != value)
            {
               _DateIdEvent = value;
               OnPropertyChanged("DateIdEvent");
            }
         }
      }
      private decimal? _AmtDebt;
      [QuaveNix(ShortDescription = "Box 2: Amount of debt discharged")]
      public decimal? AmtDebt
      {
         get { return _AmtDebt; }
         set
         {
            if (_AmtDebt != value)
            {
               _AmtDebt = value;
               OnPropertyChanged("AmtDebt");
            }
         }
      }

      private decimal? _Interest;
      [QuaveNix(ShortDescription = "Box 3: Interest if included in box 2")]
      public decimal? Interest
      {
         get { return _Interest; }
         set
         {
            if (_Interest != value)
            {
               _Interest = value;
               OnPropertyChanged("Interest");
            }
         }
      }

      private decimal? _Penalty;
      public decimal? Penalty
      {
         get { return _Penalty; }
         set
         {
            if (_Penalty != value)
            {
               _Penalty = value;
               OnPropertyChanged("Penalty");
            }
         }
      }

      /// <summary>
      /// Backing field for the stored one-character Liab column.
      /// </summary>
      private string __Liab;
      [MaxLength(1), Column("Liab")]
      private string _Liab
      {
         get { return __Liab; }
         set
         {
            if (__Liab != value)
            {
               __Liab = value;
               OnPropertyChanged("Liab");
               OnPropertyChanged("_Liab");
            }
         }
      }
      [NotMapped, QuaveNix(ShortDescription = "Box 5: Debtor liable for repayment of debt")]
      public string Liab
      {
         get { return _Liab; }
         set
         {
            if (_Liab != value)
            {
               // Every assigned value goes through ConvertValueToYesNo before reaching the
               // one-character column. The check above compares the raw input, so an input that
               // converts to the current value still raises Liab even though the stored value
               // stays the same.
               _Liab = ConvertValueToYesNo(value);
               OnPropertyChanged("Liab");
            }
         }
      }

      /// <summary>
      /// Backing field for the stored label, which can be longer than the single letter the public
      /// property exposes.
      /// </summary>
      private string __IdEventCode;
      [MaxLength(40), Column("IdEventCode")]
      private string _IdEventCode
      {
         get { return __IdEventCode; }
         set
         {
            if (__IdEventCode != value)
            {
               __IdEventCode = value;
               OnPropertyChanged("IdEventCode");
               OnPropertyChanged("_IdEventCode");
            }
         }
      }
      [NotMapped, QuaveNix(ShortDescription = "Box 6: Identifiable Event Code")]
      public string IdEventCode
      {
         get
         {
            // Reduces the stored label to its leading code letter, so "D-Foreclosure election"
            // reads back as "D". Null and empty values, and values that start with any other
            // character, are returned unchanged.
            if (string.IsNullOrEmpty(_IdEventCode))
               return _IdEventCode;
            else if (_IdEventCode.StartsWith("A"))
               return "A";
            else if (_IdEventCode.StartsWith("B"))
               return "B";
            else if (_IdEventCode.StartsWith("C"))
               return "C";
            else if (_IdEventCode.StartsWith("D"))
               return "D";
            else if (_IdEventCode.StartsWith("E"))
               return "E";
            else if (_IdEventCode.StartsWith("F"))
               return "F";
            else if (_IdEventCode.StartsWith("G"))
               return "G";
            else if (_IdEventCode.StartsWith("H"))
               return "H";
            
            return _IdEventCode;
         }
         set
         {
            // Compares against the letter form, so assigning "A" while the stored label already
            // starts with A changes nothing.
            if (IdEventCode != value)
            {
               // Any value starting with a code letter is replaced by that letter's full label, so
               // "A" and "A-anything" both store "A-Bankruptcy". The match is case-sensitive, so
               // "a" falls through to the last branch and is stored as given.
               if (value?.StartsWith("A") == true)
                  _IdEventCode = "A-Bankruptcy";
               else if (value?.StartsWith("B") == true)
                  _IdEventCode = "B-Other judicial debt relief";
               else if (value?.StartsWith("C") == true)
                  _IdEventCode = "C-Statute of limitations or expiration of deficiency period";
               else if (value?.StartsWith("D") == true)
                  _IdEventCode = "D-Foreclosure election";
               else if (value?.StartsWith("E") == true)
                  _IdEventCode = "E-Debt relief from probate or similar proceeding";
               else if (value?.StartsWith("F") == true)
                  _IdEventCode = "F-By agreement";
               else if (value?.StartsWith("G") == true)
                  _IdEventCode = "G-Creditor's debt collection policy";
               else if (value?.StartsWith("H") == true)
                  _IdEventCode = "H-Other actual discharge before identifiable event.";
               else
                  _IdEventCode = value;

               // Cuts the value to the 40-character column limit. The C, E and H labels are longer
               // than 40 and get shortened, but their leading letter survives, so the getter still
               // returns it.
               if (_IdEventCode?.Length > 40)
                  _IdEventCode = _IdEventCode.Substring(0, 40);

               OnPropertyChanged("IdEventCode");
            }
         }
      }

      private decimal? _FMV;
      [QuaveNix(ShortDescription = "Box 7: Fair market value of property")]
      public decimal? FMV
      {
         get { return _FMV; }
         set
         {
            if (_FMV != value)
            {
               _FMV = value;
               OnPropertyChanged("FMV");
            }
         }
      }

      private string _Description;
      [QuaveNix(ShortDescription = "Box 4: Debt description")]
      [MaxLength(100)]
      public string Description
      {
         get { return _Description; }
         set
         {
            if (_Description != value)
            {
               _Description = value;
               OnPropertyChanged("Description");
            }
         }
      }

      #endregion

      /// <summary>
      /// Built from this type's field metadata on first access and reused afterwards;
      /// GetPaymentAmountNames and GetAmounts take their ShortDescription texts from it.
      /// </summary>
      [NotMapped]
      public static Fields Fields
      {
         get
         {
            if (fields == null)
            {
               fields = Item.GetFields(typeof(Payee1099C));
            }
            return fields;
         }
      }

      /// <summary>
      /// Returns 18 slots aligned by index with GetPaymentAmounts: slot 1 names AmtDebt, slot 2
      /// names Interest and slot 6 names FMV, and every other slot is null.
      /// </summary>
      public static string[] GetPaymentAmountNames()
      {
         return [
            null,
            Payee1099C.Fields["AmtDebt"].ShortDescription,
            Payee1099C.Fields["Interest"].ShortDescription,
            null,
            null,
            null,
            Payee1099C.Fields["FMV"].ShortDescription,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null];
      }

      /// <summary>
      /// Same 18-slot layout as GetPaymentAmountNames, so the name at index i labels the amount at
      /// index i.
      /// </summary>
      public decimal?[] GetPaymentAmounts()
      {
         return [
            null,
            AmtDebt,
            Interest,
            null,
            null,
            null,
            FMV,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null];
      }

      public Tuple<decimal?, decimal?, bool> Get1096Values()
      {
         var am = GetPaymentAmounts();
         // The first item is a fixed zero, the second is slot 1 of the amounts (AmtDebt), and the
         // flag is always false.
         return new Tuple<decimal?, decimal?, bool>(0m, am[1], false);
      }

      /// <summary>
      /// Builds a copy marked Corrected "Y" in which each amount that held a value becomes zero and
      /// each missing amount stays null. For example, AmtDebt 500 with a null Interest becomes 0
      /// and null. The date, Liab, event code and description carry over unchanged.
      /// </summary>
      public Payee1099C CreateSecondCorrection()
      {
         var item = this.Copy<Payee1099C>();
         item.Corrected = "Y";
         item.DateIdEvent = DateIdEvent;
         if (AmtDebt.HasValue)
         {
            item.AmtDebt = 0m;
         }
         
         if (Interest.HasValue)
         {
            item.Interest = 0m;
         }
         if (Penalty.HasValue)
         {
            item.Penalty = 0m;
         }
         item.Liab = Liab;
         // Passing the letter through the setter rebuilds the full stored label on the copy.
         item.IdEventCode = IdEventCode;
         if (FMV.HasValue)
         {
            item.FMV = 0m;
         }
         item.Description = Description;
         return item;
      }

      public override void BeforeSave(System.Collections.Generic.IEnumerable<ChangeItem> Changes)
      {
         base.BeforeSave(Changes);
         // Only a change to Description triggers the uppercase conversion, and a null description
         // stays null.
         foreach (var C in Changes)
         {
            if (C.PropertyName == "Description")
            {
               Description = Description?.ToUpper();
            }
         }
      }

      public override void SetDefaultValues()
      {
         base.SetDefaultValues();
         // Goes through the public setter, so the stored value is whatever ConvertValueToYesNo
         // returns for "N".
         Liab = "N";
      }

      public override IEnumerable<QuaveNix.Printing.Amount> GetAmounts()
      {
         var F = Fields;
         // Each amount carries a printing letter: A for AmtDebt, B for Interest and C for FMV. The
         // items are produced lazily as the sequence is enumerated.
         yield return new QuaveNix.Printing.Amount("AmtDebt", F["AmtDebt"].ShortDescription, AmtDebt, "A");
         yield return new QuaveNix.Printing.Amount("Interest", F["Interest"].ShortDescription, Interest, "B");
         yield return new QuaveNix.Printing.Amount("FMV", F["FMV"].ShortDescription, FMV, "C");
      }

      [NotMapped]
      public virtual Payee1099C Parent
      {
         get
         {
            // Queries Context on every read instead of caching the result, and returns null when
            // ParentId is blank or no record matches it.
            if (!string.IsNullOrWhiteSpace(ParentId))
            {
               return Context.Payee1099Cs.FirstOrDefault(p => p.Id == ParentId);
            }
            return null;
         }
      }

      /// <summary>
      /// Starts from the base Copy and then assigns the listed box fields explicitly; the event
      /// code goes through its setter, which rebuilds the full label from the letter.
      /// </summary>
      public Payee1099C Copy()
      {
         var item = this.Copy<Payee1099C>();
         item.DateIdEvent = DateIdEvent;
         item.AmtDebt = AmtDebt;
         item.Interest = Interest;
         item.Penalty = Penalty;
         item.IdEventCode = IdEventCode;
         item.FMV = FMV;
         item.Description = Description;
         return item;
      }

      public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
      {
         // Each failed check yields its own result, so one record can return several messages.
         if (!DateIdEvent.HasValue)
         {
            yield return new ValidationResult("Date canceled is required", ["DateIdEvent"]);
         }
         if (ValueIsNegative(AmtDebt))
         {
            yield return new ValidationResult("Amount of debt must be a positive amount", ["AmtDebt"]);
         }
         // Checks against the default list, which has no blank entry, so a null, empty or
         // unrecognized code fails, including a lowercase letter. By this point the getter has
         // already reduced any stored label to its letter.
         if (IdEventCode == null || !IdentifiableEventCodesList.Default.ContainsKey(IdEventCode))
         {
            yield return new ValidationResult("Identifiable event code is required", ["IdEventCode"]);
         }
         if (!string.IsNullOrWhiteSpace(this.EfileDescription))
         {
            yield return new ValidationResult(this.EfileDescription, ["EfileStatus"]);
         }
         // Applies only when IRIS validation is on and the record is a correction not yet filed. A
         // missing parent and a parent not flagged as IRIS both produce the error, and reading
         // Parent queries Context.
         if (Globals.ValidateForIRIS && Corrected != "N" && EfileStatus != "Filed")
         {
            if (Parent?.InterfaceIdIsIris != true)
            {
               yield return new ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", ["Corrected"]);
            }
         }
      }

      /// <summary>
      /// Maps each code letter to an uppercase description; the parameterless constructor leaves
      /// out the blank entry.
      /// </summary>
      public class IdentifiableEventCodesList : Dictionary<string, string>
      {
         public IdentifiableEventCodesList() : this(false)
         {
            // NOP
         }

         public IdentifiableEventCodesList(bool includeBlank)
         {
            if (includeBlank)
            {
               // When requested, the blank key is added first, ahead of the letters.
               Add(string.Empty, string.Empty);
            }
            Add("A", "BANKRUPTY");
            Add("B", "OTHER JUDICIAL DEBT RELIEF");
            Add("C", "STATUTE OF LIMITATIONS");
            Add("D", "FORECLOSURE");
            Add("E", "DEBT RELIEF FROM PROBATE OR SIMILAR PROCEEDING");
            Add("F", "BY AGREEMENT");
            Add("G", "CREDITOR'S DEBT COLLECTION POLICY");
            Add("H", "OTHER ACTUAL DISCHARGE BEFORE IDENTIFIABLE EVENT");
         }

         /// <summary>
         /// Shared instance without the blank entry, which Validate2 uses to accept or reject
         /// codes.
         /// </summary>
         public static IdentifiableEventCodesList Default { get; } = new IdentifiableEventCodesList();
      }

      /// <summary>
      /// These letters match the keys of IdentifiableEventCodesList and the prefixes recognized by
      /// the IdEventCode setter.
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
   }
}

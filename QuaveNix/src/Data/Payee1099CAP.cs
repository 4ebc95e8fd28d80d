/*
 * Holds one payee record for a sale or exchange of stock: the date, aggregate amount received,
 * number of shares, stock classes and a description, each raising a change notification only when
 * its value differs. Only the aggregate amount appears in the 18-slot payment arrays and in the
 * printed amounts; the share count is stored but not reported there. Saving uppercases the text
 * fields, a second correction zeroes the amounts, and validation checks the date, the amount's
 * sign, any e-file message and, for IRIS, where the original filing was made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace QuaveNix.Data
{
   [Serializable]
   [Table("1099CAPs")]
   public class Payee1099CAP : Payee, IFIRESystemPayee<Payee1099CAP>
   {
      public const string TableName = "1099CAPs";

      public const string FileType = "1099CAP";

      /// <summary>
      /// Cache behind the Fields property; it is null until the first read and then shared by every
      /// instance of this class.
      /// </summary>
      protected static Fields fields;

      #region  Additional Database Fields

      private System.Nullable<DateTime> _SDate;
      /// <summary>
      /// Maps to a column spelled "Sdate", which differs in case from the property name.
      /// </summary>
      [Column("Sdate"),
      QuaveNix(ShortDescription = "Box 1: Date of sale or exchange")]
      public System.Nullable<DateTime> SDate
      {
         get { return _SDate; }
         set
         {
            if (_SDate != value)
            {
               _SDate = value;
               OnPropertyChanged("SDate");
            }
         }
      }

      private System.Nullable<decimal> _AggRecd;
      [QuaveNix(ShortDescription = "Box 2: Aggregate amount received")]
      public System.Nullable<decimal> AggRecd
      {
         get { return _AggRecd; }
         set
         {
            if (_AggRecd != value)
            {
               _AggRecd = value;
               OnPropertyChanged("AggRecd");
            }
         }
      }

      private System.Nullable<decimal> _Shares;
      /// <summary>
      /// Kept as a decimal, so fractional share counts can be stored; it is zeroed in a second
      /// correction but is not in the payment arrays.
      /// </summary>
      [QuaveNix(ShortDescription = "Box 3: Number of shares exchanged")]
      public System.Nullable<decimal> Shares
      {
         get { return _Shares; }
         set
         {
            if (_Shares != value)
            {
               _Shares = value;
               OnPropertyChanged("Shares");
            }
         }
      }

      private string _ClassesStock;
      [QuaveNix(ShortDescription = "Box 4: Classes of Stock exchanged")]
      [MaxLength(12)]
      public string ClassesStock
      {
         get { return _ClassesStock; }
         set
         {
            if (_ClassesStock != value)
            {
               _ClassesStock = value;
               OnPropertyChanged("ClassesStock");
            }
         }
      }

      private string _Description;
      [QuaveNix(ShortDescription = "Box 5: Description")]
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
      /// Parameterless constructor!
      /// </summary>
      public Payee1099CAP() : base()
      {
      }

      [NotMapped]
      public static Fields Fields
      {
         get
         {
            if (fields == null)
            {
               // Built from this type's field metadata on first access and reused afterwards.
               fields = Item.GetFields(typeof(Payee1099CAP));
            }
            return fields;
         }
      }

      /// <summary>
      /// Only slot 1, naming AggRecd, is used; the other 17 of the 18 slots are null, matching
      /// GetPaymentAmounts index by index.
      /// </summary>
      public static string[] GetPaymentAmountNames()
      {
         return [
            null,
            Payee1099CAP.Fields["AggRecd"].ShortDescription,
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
            null,
            null,
            null,
            null,
            null,
            null];
      }

      public System.Nullable<decimal>[] GetPaymentAmounts()
      {
         return [
            null,
            AggRecd,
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
         // The first item is null here rather than zero, the second is AggRecd from slot 1, and
         // the flag is always false.
         return new Tuple<decimal?, decimal?, bool>(null, am[1], false);
      }

      /// <summary>
      /// Marks the copy Corrected "Y" and sets AggRecd and Shares to zero only where they held a
      /// value, so a null stays null. The date, classes and description carry over unchanged.
      /// </summary>
      public Payee1099CAP CreateSecondCorrection()
      {
         var item = this.Copy<Payee1099CAP>();
         item.Corrected = "Y";
         item.SDate = SDate;
         if (AggRecd.HasValue)
         {
            item.AggRecd = 0m;
         }
         if (Shares.HasValue)
         {
            item.Shares = 0m;
         }
         item.ClassesStock = ClassesStock;
         item.Description = Description;
         return item;
      }

      public override void BeforeSave(System.Collections.Generic.IEnumerable<ChangeItem> Changes)
      {
         base.BeforeSave(Changes);
         foreach (var C in Changes)
         {
            // Uppercases only the text properties named in the change list; other changes are
            // ignored, and a null value stays null.
            switch (C.PropertyName)
            {
               case "Description":
                  Description = Description?.ToUpper();
                  break;
               case "ClassesStock":
                  ClassesStock = ClassesStock?.ToUpper();
                  break;
            }
         }
      }

      public override IEnumerable<QuaveNix.Printing.Amount> GetAmounts()
      {
         var F = Fields;
         // A single printed amount, lettered A.
         yield return new QuaveNix.Printing.Amount("AggRecd", F["AggRecd"].ShortDescription, AggRecd, "A");
      }

      [NotMapped]
      public virtual Payee1099CAP Parent
      {
         get
         {
            // Queries Context on every read and returns null when ParentId is blank or no record
            // matches it.
            if (!string.IsNullOrWhiteSpace(ParentId))
            {
               return Context.Payee1099CAPs.FirstOrDefault(p => p.Id == ParentId);
            }
            return null;
         }
      }

      /// <summary>
      /// Starts from the base Copy and then assigns each box field explicitly.
      /// </summary>
      public Payee1099CAP Copy()
      {
         var item = this.Copy<Payee1099CAP>();
         item.SDate = SDate;
         item.AggRecd = AggRecd;
         item.Shares = Shares;
         item.ClassesStock = ClassesStock;
         item.Description = Description;
         return item;
      }

      public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
      {
         // Each failed check yields its own result, so one record can return several messages.
         if (!SDate.HasValue)
         {
            yield return new ValidationResult("Date of sale must be a valid date", ["SDate"]);
         }
         if (ValueIsNegative(AggRecd))
         {
            yield return new ValidationResult("Aggregate amount received must be a positive amount", ["AggRecd"]);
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
   }
}

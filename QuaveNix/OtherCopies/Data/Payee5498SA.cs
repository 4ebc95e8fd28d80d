/*
 * Holds one payee's record for the 5498SA file type: five nullable money amounts and three
 * one-character flags, each raising change notifications when it changes. The flags are stored
 * through private mapped columns, while public unmapped wrappers normalize input with
 * ConvertValueToYesNo. The amounts are exposed as a fixed 16-slot array whose labels come from the
 * attribute short descriptions, read through a lazily cached Fields table. CreateSecondCorrection
 * copies every amount and flag into a new payee, then zeros this record's amounts, and Validate2
 * reports negative amounts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data {
   [Serializable]
   [Table(TableName)]
   public class Payee5498SA : Payee, IFIRESystemPayee<Payee5498SA> {
      /// <summary>
      /// These descriptions feed the QuaveNix attributes, so GetPaymentAmountNames reads them back
      /// through Fields rather than using the constants directly.
      /// </summary>
      const string cEmployeeMSAShortDesc = "Box 1: Employee Archer MSA contributions";
      const string cTotalMSALastYrShortDesc = "Box 2: Total contributions last year";
      const string cTotalMSAThisYrShortDesc = "Box 3: Total contributions this year";
      const string cMSARolloverShortDesc = "Box 4: Rollover contributions";
      const string cFMVShortDesc = "Box 5: Fair market value ";
      const string cHSAShortDesc = "Box 6: HSA";
      const string cArcherShortDesc = "Box 6: Archer";
      const string cMediShortDesc = "Box 6: Medi";
      public const string TableName = "5498SAs";
      public const string FileType = "5498SA";

      #region Persistent Data Columns
      [QuaveNix(ShortDescription = cEmployeeMSAShortDesc)]
      public decimal? EmployeeMSA { get => employeeMSA; set { if (employeeMSA == value) return; employeeMSA = value; OnPropertyChanged(); } }
      decimal? employeeMSA;

      [QuaveNix(ShortDescription = cTotalMSALastYrShortDesc)]
      public decimal? TotalMSALastYr { get => totalMSALastYr; set { if (totalMSALastYr == value) return; totalMSALastYr = value; OnPropertyChanged(); } }
      decimal? totalMSALastYr;

      [QuaveNix(ShortDescription = cTotalMSAThisYrShortDesc)]
      public decimal? TotalMSAThisYr { get => totalMSAThisYr; set { if (totalMSAThisYr == value) return; totalMSAThisYr = value; OnPropertyChanged(); } }
      decimal? totalMSAThisYr;

      [QuaveNix(ShortDescription = cMSARolloverShortDesc)]
      public decimal? MSARollover { get => msaRollover; set { if (msaRollover == value) return; msaRollover = value; OnPropertyChanged(); } }
      decimal? msaRollover;

      [QuaveNix(ShortDescription = cFMVShortDesc)]
      public decimal? FMV { get => fmv; set { if (fmv == value) return; fmv = value; OnPropertyChanged(); } }
      decimal? fmv;

      /// <summary>
      /// This is the persisted column, limited to one character; it notifies under both its own
      /// name and the public name so bindings to either refresh.
      /// </summary>
      [Column("HSA")][MaxLength(1)]
      string _HSA { get => hsa; set { if (hsa == value) return; hsa = value; OnPropertyChanged("HSA"); OnPropertyChanged("_HSA"); } }
      string hsa;
      [QuaveNix(ShortDescription = cHSAShortDesc)]
      [NotMapped]
      public string HSA { get => _HSA; set { if (HSA == value) return; _HSA = ConvertValueToYesNo(value); OnPropertyChanged(); } }

      [Column("Archer")][MaxLength(1)]
      string _Archer { get => archer; set { if (archer == value) return; archer = value; OnPropertyChanged("Archer"); OnPropertyChanged("_Archer"); } }
      string archer;
      [QuaveNix(ShortDescription = cArcherShortDesc)]
      [NotMapped]
      public string Archer { get => _Archer; set { if (Archer == value) return; _Archer = ConvertValueToYesNo(value); OnPropertyChanged(); } }

      [Column("Medi")][MaxLength(1)]
      string _Medi { get => medi; set { if (medi == value) return; medi = value; OnPropertyChanged("Medi"); OnPropertyChanged("_Medi"); } }
      string medi;
      [QuaveNix(ShortDescription = cMediShortDesc)]
      [NotMapped]
      public string Medi { get => _Medi; set { if (Medi == value) return; _Medi = ConvertValueToYesNo(value); OnPropertyChanged(); } }
      #endregion Persistent Data Columns

      #region Construction
      /// <summary>
      /// Defaults are applied at construction, so a new record starts with all three flags set to
      /// "N".
      /// </summary>
      public Payee5498SA() { SetDefaultValues(); }

      [NotMapped]
      public static new Fields Fields {
         get {
            // Built on first access and cached in the static field; `new` hides the base table so
            // lookups reflect this type's attributes.
            if (fields == null) fields = GetFields(typeof(Payee5498SA));
            return fields;
         }
      }
      protected static new Fields fields;

      /// <summary>
      /// Always 16 entries, index-aligned with GetPaymentAmounts; only the first five carry labels
      /// and the rest are null.
      /// </summary>
      public static string[] GetPaymentAmountNames() => new string[] {
         Fields["EmployeeMSA"].ShortDescription,
         Fields["TotalMSALastYr"].ShortDescription,
         Fields["TotalMSAThisYr"].ShortDescription,
         Fields["MSARollover"].ShortDescription,
         Fields["FMV"].ShortDescription,
         null, null, null, null, null, null,
         null, null, null, null, null};

      public decimal?[] GetPaymentAmounts() => new decimal?[] {
         EmployeeMSA,
         TotalMSALastYr,
         TotalMSAThisYr,
         MSARollover,
         FMV,
         null, null, null, null, null, null,
         null, null, null, null, null};

      /// <summary>
      /// The first item is always 0m and the third always false; the second is slot 0, EmployeeMSA.
      /// For example, EmployeeMSA = 250 gives (0, 250, false), and a null EmployeeMSA gives a null
      /// second item.
      /// </summary>
      public Tuple<decimal?, decimal?, bool> Get1096Values() {
         var cs = GetPaymentAmounts();
         return new Tuple<decimal?, decimal?, bool>(0m, cs[0], false);
      }

      /// <summary>
      /// For example, FMV = 1200 leaves the copy's FMV at 1200 and this record's FMV at 0; null
      /// amounts stay null on both. The flags on this record are not changed.
      /// </summary>
      public Payee5498SA CreateSecondCorrection() {
         var cor2 = Utilities.CopyPayeeForSecondCorrection<Payee5498SA>(this); // fields updated below
         cor2.EmployeeMSA = EmployeeMSA;
         cor2.TotalMSALastYr = TotalMSALastYr;
         cor2.TotalMSAThisYr = TotalMSAThisYr;
         cor2.MSARollover = MSARollover;
         cor2.FMV = FMV;
         cor2.HSA = HSA;
         cor2.Archer = Archer;
         cor2.Medi = Medi;
         // The zeroing must follow the copies above; reversing the order would give the new payee
         // zeros instead of the original amounts.
         if (EmployeeMSA.HasValue) EmployeeMSA = 0m;
         if (TotalMSALastYr.HasValue) TotalMSALastYr = 0m;
         if (TotalMSAThisYr.HasValue) TotalMSAThisYr = 0m;
         if (MSARollover.HasValue) MSARollover = 0m;
         if (FMV.HasValue) FMV = 0m;
         return cor2;
      }

      /// <summary>
      /// The base defaults run first, and the flags are then set through the public setters, so "N"
      /// also passes through ConvertValueToYesNo.
      /// </summary>
      public override void SetDefaultValues() {
         base.SetDefaultValues();
         HSA = "N";
         Archer = "N";
         Medi = "N";
      }

      /// <summary>
      /// The results are produced lazily, and each amount is checked independently, so several
      /// negative amounts yield several results, each keyed to its own property name.
      /// </summary>
      public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext) {
         if (ValueIsNegative(EmployeeMSA)) yield return new ValidationResult($"Employee MSA contributions made in 2020/2021 for 2020 must be a positive amount",
            new string[] { "EmployeeMSA" });
         if (ValueIsNegative(TotalMSALastYr)) yield return new ValidationResult($"Total MSA contributions made in 2020 must be a positive amount", new string[] { "TotalMSALastYr" });
         if (ValueIsNegative(TotalMSAThisYr)) yield return new ValidationResult($"Total MSA contributions made in 2021 for 2020 must be a positive amount", new string[] { "TotalMSAThisYr" });
         if (ValueIsNegative(MSARollover)) yield return new ValidationResult("MSA rollover contributions(not included above) must be a positive amount", new string[] { "MSARollover" });
         if (ValueIsNegative(FMV)) yield return new ValidationResult("Fair market value of account must be a positive amount", new string[] { "FMV" });
      }
      #endregion Construction
   }
}

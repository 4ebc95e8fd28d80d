/*
 * Describes one import file layout stored as a row of table dc1, with the file's format, field
 * length and import qualifier. Its numeric FormNum selects the entity class that imported records
 * become, through GetEntityType, and it also drives the Form text property. FormNum is also the
 * key for lazily loading the related DC3 rows from a fresh MagSettingsContext. The nested lists
 * and constant classes hold the allowed values for FType, Qualify and FormNum, so UI choices and
 * stored values share one source.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace QuaveNix.Data
{
  /// <summary>
  /// Maps the class to the table named dc1 regardless of the class name.
  /// </summary>
  [Table("dc1")]
  public class DC1
  {
    /// <summary>
    /// Holds the DC3 rows once loaded. It stays null until DC3s is first read.
    /// </summary>
    private List<DC3> dc3s;

    /// <summary>
    /// The database assigns this key on insert, so new instances keep 0 until they are saved.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    [Key]
    public int Link { get; set; }

    [MaxLength(40)]
    public string FDescription { get; set; }

    /// <summary>
    /// Holds one of the FormNums constants. It is nullable, and a null value matches none of them
    /// in GetEntityType.
    /// </summary>
    public float? FormNum { get; set; }

    public float? Format { get; set; }

    /// <summary>
    /// Holds one of the FTypes codes, "D" or "S", which fits the one-character limit.
    /// </summary>
    [MaxLength(1)]
    public string FType { get; set; }

    public float? FLen { get; set; }

    /// <summary>
    /// Holds one of the QualifyList values, from 1001 to 1006, or null for no qualifier.
    /// </summary>
    public float? Qualify { get; set; }

    /// <summary>
    /// Compares FormNum with each FormNums constant in turn and returns the matching class. For
    /// example, FormNum 7 equals Payee1099MISC and returns typeof(Payee1099MISC). A null FormNum,
    /// or a number with no constant such as 24, falls through every comparison and returns null.
    /// Float equality is exact, but whole numbers up to 38 are represented exactly, so the matches
    /// hold.
    /// </summary>
    public Type GetEntityType()
    {
      var fnum = FormNum;

      if (fnum == FormNums.Payer)
      {
        return typeof(Payer);
      }

      if (fnum == FormNums.Payee1042S)
      {
        return typeof(Payee1042S);
      }

      if (fnum == FormNums.Payee1095B)
      {
        return typeof(Payee1095B);
      }

      if (fnum == FormNums.Payee1095C)
      {
        return typeof(Payee1095C);
      }

      if (fnum == FormNums.Payee1097BTC)
      {
        return typeof(Payee1097BTC);
      }

      if (fnum == FormNums.Payee1098)
      {
        return typeof(Payee1098);
      }

      if (fnum == FormNums.Payee1098C)
      {
        return typeof(Payee1098C);
      }

      if (fnum == FormNums.Payee1098E)
      {
        return typeof(Payee1098E);
      }

      if (fnum == FormNums.Payee1098F)
      {
        return typeof(Payee1098F);
      }

      if (fnum == FormNums.Payee1098Q)
      {
        return typeof(Payee1098Q);
      }

      if (fnum == FormNums.Payee1098T)
      {
        return typeof(Payee1098T);
      }

      if (fnum == FormNums.Payee1099A)
      {
        return typeof(Payee1099A);
      }

      if (fnum == FormNums.Payee1099B)
      {
        return typeof(Payee1099B);
      }

      if (fnum == FormNums.Payee1099C)
      {
        return typeof(Payee1099C);
      }

      if (fnum == FormNums.Payee1099CAP)
      {
        return typeof(Payee1099CAP);
      }

      if (fnum == FormNums.Payee1099DIV)
      {
        return typeof(Payee1099DIV);
      }

      if (fnum == FormNums.Payee1099G)
      {
        return typeof(Payee1099G);
      }

      if (fnum == FormNums.Payee1099INT)
      {
        return typeof(Payee1099INT);
      }

      if (fnum == FormNums.Payee1099K)
      {
        return typeof(Payee1099K);
      }

      if (fnum == FormNums.Payee1099LS)
      {
        return typeof(Payee1099LS);
      }

      if (fnum == FormNums.Payee1099LTC)
      {
        return typeof(Payee1099LTC);
      }

      if (fnum == FormNums.Payee1099MISC)
      {
        return typeof(Payee1099MISC);
      }

      if (fnum == FormNums.Payee1099NEC)
      {
        return typeof(Payee1099NEC);
      }

      if (fnum == FormNums.Payee1099OID)
      {
        return typeof(Payee1099OID);
      }

      if (fnum == FormNums.Payee1099PATR)
      {
        return typeof(Payee1099PATR);
      }

      if (fnum == FormNums.Payee1099Q)
      {
        return typeof(Payee1099Q);
      }

      if (fnum == FormNums.Payee1099R)
      {
        return typeof(Payee1099R);
      }

      if (fnum == FormNums.Payee1099S)
      {
        return typeof(Payee1099S);
      }

      if (fnum == FormNums.Payee1099SA)
      {
        return typeof(Payee1099SA);
      }

      if (fnum == FormNums.Payee1099SB)
      {
        return typeof(Payee1099SB);
      }

      if (fnum == FormNums.Payee3921)
      {
        return typeof(Payee3921);
      }

      if (fnum == FormNums.Payee3922)
      {
        return typeof(Payee3922);
      }

      if (fnum == FormNums.Payee5498)
      {
        return typeof(Payee5498);
      }

      if (fnum == FormNums.Payee5498ESA)
      {
        return typeof(Payee5498ESA);
      }

      if (fnum == FormNums.Payee5498SA)
      {
        return typeof(Payee5498SA);
      }

      if (fnum == FormNums.PayeeW2)
      {
        return typeof(PayeeW2);
      }

      if (fnum == FormNums.PayeeW2G)
      {
        return typeof(PayeeW2G);
      }

      return null;
    }

    /// <summary>
    /// Not stored in the database. The text form is derived from FormNum in both directions through
    /// the Utilities conversions, so setting Form changes FormNum.
    /// </summary>
    [NotMapped]
    public string Form
    {
      get
      {
        return Utilities.ConvertFormNumberToFileType(FormNum);
      }
      set
      {
        FormNum = Utilities.ConvertFileTypeToFormNumber(value);
      }
    }

    /// <summary>
    /// Loads on first read the DC3 rows whose FormNumber equals this FormNum, using a context that
    /// is disposed right after the query. The result is cached, so a later change to FormNum or
    /// Form does not reload it.
    /// </summary>
    internal List<DC3> DC3s
    {
      get
      {
        if (dc3s == null)
        {
          using (var db = new Data.MagSettingsContext())
          {
            dc3s = db.DC3s.Where(d => d.FormNumber == FormNum).ToList();
          }
        }
        return dc3s;
      }
    }

    public DC1()
    {
    }

    /// <summary>
    /// Starts as an empty collection and cannot be replaced from outside, so callers add and remove
    /// DC2 items in place.
    /// </summary>
    public virtual ObservableCollection<DC2> Fields { get; private set; } = new ObservableCollection<DC2>();

    /// <summary>
    /// Supplies the two choices for FType. Each Value is taken from FTypes, so a stored FType
    /// matches an item here.
    /// </summary>
    public class FTypesList : List<FTypesList.FTypeItem>
    {
      public class FTypeItem
      {
        public string Value { get; set; }

        public string Name { get; set; }

        public string ShortDescription { get; set; }
      }

      public FTypesList()
      {
        Add(new FTypeItem
        {
          Value = FTypes.Delimeted,
          Name = "CSV",
          ShortDescription = "CSV file"
        });

        Add(new FTypeItem
        {
          Value = FTypes.System,
          Name = "System",
          ShortDescription = "Fixed format file"
        });
      }
    }

    public class QualifyList : List<QualifyList.QualifyItem>
    {
      public class QualifyItem
      {
        public float? Value { get; set; }

        public string ShortDescription { get; set; }
      }

      /// <summary>
      /// The first item has a null Value and a null description and stands for "no qualifier". The
      /// five items after it carry codes 1001 to 1006, each with a description of how it changes
      /// which lines are imported.
      /// </summary>
      public QualifyList()
      {
        Add(new QualifyItem());
        Add(new QualifyItem
        {
          Value = 1001,
          ShortDescription = "Import only B records from the file"
        });
        Add(new QualifyItem
        {
          Value = 1002,
          ShortDescription = "Import only 1W records from the file"
        });
        Add(new QualifyItem
        {
          Value = 1003,
          ShortDescription = "Skip the first header line of the file"
        });
        Add(new QualifyItem
        {
          Value = 1004,
          ShortDescription = "Import only RW records from the file"
        });
        Add(new QualifyItem
        {
          Value = 1005,
          ShortDescription = "Import only RW and their matching RS records from the file"
        });
        Add(new QualifyItem
        {
          Value = 1006,
          ShortDescription = "Always skip the first header line of the file"
        });
      }
    }

    public static class FTypes
    {
      public const string Delimeted = "D";
      public const string System = "S";
    }

    /// <summary>
    /// Declared as float so they compare directly with the nullable float FormNum. Payer is 0, and
    /// the payee forms use whole numbers from 1 to 38 that are not in sequence with the form names.
    /// </summary>
    public static class FormNums
    {
      public const float Payer = 0;
      public const float Payee1042S = 21;
      public const float Payee1095B = 37;
      public const float Payee1095C = 38;
      public const float Payee1097BTC = 30;
      public const float Payee1098 = 1;
      public const float Payee1098C = 26;
      public const float Payee1098E = 19;
      public const float Payee1098F = 33;
      public const float Payee1098T = 20;
      public const float Payee1098Q = 32;
      public const float Payee1099A = 2;
      public const float Payee1099B = 3;
      public const float Payee1099C = 15;
      public const float Payee1099CAP = 23;
      public const float Payee1099DIV = 4;
      public const float Payee1099G = 5;
      public const float Payee1099INT = 6;
      public const float Payee1099K = 31;
      public const float Payee1099LS = 34;
      public const float Payee1099LTC = 16;
      public const float Payee1099MISC = 7;
      public const float Payee1099NEC = 36;
      public const float Payee1099OID = 8;
      public const float Payee1099PATR = 9;
      public const float Payee1099Q = 22;
      public const float Payee1099R = 10;
      public const float Payee1099S = 13;
      public const float Payee1099SA = 17;
      public const float Payee1099SB = 35;
      public const float Payee3921 = 27;
      public const float Payee3922 = 28;
      public const float Payee5498 = 11;
      public const float Payee5498ESA = 25;
      public const float Payee5498SA = 18;
      public const float PayeeW2 = 14;
      public const float PayeeW2G = 12;
    }
  }
}

/*
 * Describes one import layout: a DC1 row holds a form number, a one-character file-type code and a
 * qualifier, and owns its DC2 field mappings through Fields. It also loads, on first use, the DC3
 * field catalog for the same form number. GetEntityType turns the form number into the matching
 * Payer or Payee type. Form converts the number to and from a file-type string through Utilities.
 * The nested lists supply the choices for FType and Qualify, and FormNums holds the numbers
 * GetEntityType compares against. DC2 rows read DC3s through their DC1 navigation to translate
 * between field names, codes and numbers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace QuaveNix.Data
{
    [Table("dc1")]
    public class DC1
    {
        /// <summary>
        /// Cache behind DC3s; it stays null until the first read, then is kept for the life of this
        /// instance.
        /// </summary>
        private List<DC3> dc3s;

        /// <summary>
        /// Maps FormNum to a type by exact float comparison against FormNums. For example, FormNum
        /// 7 returns typeof(Payee1099MISC) and 36 returns typeof(Payee1099NEC). A null FormNum
        /// matches no branch, nor does any number not listed, such as 24 or 29; the method then
        /// returns null, so callers must handle a null type.
        /// </summary>
        public Type GetEntityType()
        {
            if (FormNum == FormNums.Payer)
                return typeof(Payer);
            else if (FormNum == FormNums.Payee1042S)
                return typeof(Payee1042S);
            else if (FormNum == FormNums.Payee1097BTC)
                return typeof(Payee1097BTC);
            else if (FormNum == FormNums.Payee1098)
                return typeof(Payee1098);
            else if (FormNum == FormNums.Payee1098C)
                return typeof(Payee1098C);
            else if (FormNum == FormNums.Payee1098E)
                return typeof(Payee1098E);
            else if (FormNum == FormNums.Payee1098F)
                return typeof(Payee1098F);
            else if (FormNum == FormNums.Payee1098Q)
                return typeof(Payee1098Q);
            else if (FormNum == FormNums.Payee1098T)
                return typeof(Payee1098T);
            else if (FormNum == FormNums.Payee1099A)
                return typeof(Payee1099A);
            else if (FormNum == FormNums.Payee1099B)
                return typeof(Payee1099B);
            else if (FormNum == FormNums.Payee1099C)
                return typeof(Payee1099C);
            else if (FormNum == FormNums.Payee1099CAP)
                return typeof(Payee1099CAP);
            else if (FormNum == FormNums.Payee1099DIV)
                return typeof(Payee1099DIV);
            else if (FormNum == FormNums.Payee1099G)
                return typeof(Payee1099G);
            else if (FormNum == FormNums.Payee1099INT)
                return typeof(Payee1099INT);
            else if (FormNum == FormNums.Payee1099K)
                return typeof(Payee1099K);
            else if (FormNum == FormNums.Payee1099LS)
                return typeof(Payee1099LS);
            else if (FormNum == FormNums.Payee1099LTC)
                return typeof(Payee1099LTC);
            else if (FormNum == FormNums.Payee1099MISC)
                return typeof(Payee1099MISC);
            else if (FormNum == FormNums.Payee1099NEC)
                return typeof(Payee1099NEC);
            else if (FormNum == FormNums.Payee1099OID)
                return typeof(Payee1099OID);
            else if (FormNum == FormNums.Payee1099PATR)
                return typeof(Payee1099PATR);
            else if (FormNum == FormNums.Payee1099Q)
                return typeof(Payee1099Q);
            else if (FormNum == FormNums.Payee1099R)
                return typeof(Payee1099R);
            else if (FormNum == FormNums.Payee1099S)
                return typeof(Payee1099S);
            else if (FormNum == FormNums.Payee1099SA)
                return typeof(Payee1099SA);
            else if (FormNum == FormNums.Payee1099SB)
                return typeof(Payee1099SB);
            else if (FormNum == FormNums.Payee3921)
                return typeof(Payee3921);
            else if (FormNum == FormNums.Payee3922)
                return typeof(Payee3922);
            else if (FormNum == FormNums.Payee5498)
                return typeof(Payee5498);
            else if (FormNum == FormNums.Payee5498ESA)
                return typeof(Payee5498ESA);
            else if (FormNum == FormNums.Payee5498SA)
                return typeof(Payee5498SA);
            else if (FormNum == FormNums.PayeeW2)
                return typeof(PayeeW2);
            else if (FormNum == FormNums.PayeeW2G)
                return typeof(PayeeW2G);
            else return null;
        }

        /// <summary>
        /// Not stored in its own column: both accessors go through Utilities, so setting Form
        /// replaces FormNum, which is stored.
        /// </summary>
        [NotMapped]
        public string Form
        {
            get { return Utilities.ConvertFormNumberToFileType(FormNum); }
            set { FormNum = Utilities.ConvertFileTypeToFormNumber(value); }
        }

        /// <summary>
        /// Field catalog for this layout's form number, read from a short-lived MagSettingsContext
        /// on first access only. The list is cached once loaded, even when empty, so changing
        /// FormNum later does not reload it. A null FormNum makes the filter match nothing and
        /// yields an empty list. DC2's Name, Fld_Number and Fld accessors all depend on this list.
        /// </summary>
        internal List<DC3> DC3s
        {
            get
            {
                if (dc3s == null)
                {
                    using (var context = new MagSettingsContext())
                    {
                        dc3s = context.DC3s.Where(d => d.FormNumber == FormNum).ToList();
                    }
                }
                return dc3s;
            }
        }

        /// <summary>
        /// Identity primary key; DC2 rows point back to it through their own Link column.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Link { get; set; }
        [MaxLength(40)]
        public string FDescription { get; set; }
        /// <summary>
        /// Compared against FormNums and DC3.FormNumber; null selects no entity type and no catalog
        /// rows.
        /// </summary>
        public float? FormNum { get; set; }
        public float? Format { get; set; }
        /// <summary>
        /// One-character code; FTypes holds the two values FTypesList offers.
        /// </summary>
        [MaxLength(1)]
        public string FType { get; set; }
        public float? FLen { get; set; }
        /// <summary>
        /// Holds one of the QualifyList values, or null.
        /// </summary>
        public float? Qualify { get; set; }
        /// <summary>
        /// DC2 mappings belonging to this layout. It starts as an empty collection, so it is not
        /// null on a new instance, and its private setter keeps code outside the class from
        /// replacing the collection.
        /// </summary>
        public virtual ObservableCollection<DC2> Fields { get; private set; } = new ObservableCollection<DC2>();

        /// <summary>
        /// Choices for FType, each pairing a code from FTypes with a short label and a description.
        /// </summary>
        public class FTypesList : List<FTypesList.FTypeItem>
        {
            public FTypesList()
            {
                Add(new FTypeItem { Value = FTypes.Delimeted, Name = "CSV", ShortDescription = "CSV file" });
                Add(new FTypeItem { Value = FTypes.System, Name = "System", ShortDescription = "Fixed format file" });
            }

            public class FTypeItem
            {
                public string Value { get; set; }
                public string Name { get; set; }
                public string ShortDescription { get; set; }
            }
        }

        /// <summary>
        /// Choices for Qualify. The first entry has a null Value and no description, matching a
        /// null Qualify. The rest pair codes 1001 to 1005 with the import rule each describes.
        /// </summary>
        public class QualifyList : List<QualifyList.QualifyItem>
        {
            public QualifyList()
            {
                Add(new QualifyItem());
                Add(new QualifyItem { Value = 1001, ShortDescription = "Import only B records from the file" });
                Add(new QualifyItem { Value = 1002, ShortDescription = "Import only 1W records from the file" });
                Add(new QualifyItem { Value = 1003, ShortDescription = "Skip the first header line of the file" });
                Add(new QualifyItem { Value = 1004, ShortDescription = "Import only RW records from the file" });
                Add(new QualifyItem { Value = 1005, ShortDescription = "Import only RW and their matching RS records from the file" });
            }
            public class QualifyItem
            {
                public float? Value { get; set; }
                public string ShortDescription { get; set; }
            }
        }


        #region Constants
        public static class FTypes
        {
            public const string Delimeted = "D";
            public const string System = "S";
        }

        /// <summary>
        /// Form numbers typed as float to match FormNum. They are not contiguous: 24 and 29 have no
        /// entry, so those numbers make GetEntityType return null.
        /// </summary>
        public static class FormNums
        {
            public const float Payer = 0;
            public const float Payee1042S = 21;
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
        #endregion
    }
}

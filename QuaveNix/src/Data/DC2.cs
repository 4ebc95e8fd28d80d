/*
 * Maps one field of an import layout: each DC2 row belongs to a DC1 through Link and stores a
 * field name, a field code and a field number, plus three Pos/Len/Func column groups. Name, code
 * and number are three views of one DC3 entry in the parent's DC3s list. Each setter stores its
 * own value and, when a catalog entry matches, overwrites the other two. Each getter, when its own
 * value is blank, fills it from whichever of the other two finds a match. A DC1 must be attached
 * before these accessors can translate anything. FunctionsList supplies labelled function codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    [Table("dc2")]
    public class DC2
    {
        /// <summary>
        /// Part of a composite key with Link; the database generates it, and Column Order places
        /// Link first in the key.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        [Column(Order = 4)]
        public int RecordNumber { get; set; }
        [Key]
        [Column(Order = 1)]
        public int Link { get; set; }
        /// <summary>
        /// Backing value for Name and not mapped itself; the Name property carries the column.
        /// </summary>
        [NotMapped]
        string _Name { get; set; }
        [Column("Name")]
        [MaxLength(40)]
        public string Name
        {
            // When no name is stored, the getter looks for it first by code with ordinal
            // comparison, then by number. It keeps the first match in _Name, so later reads skip
            // the lookup. With no match the result stays null or blank. The lookup reads the
            // parent's DC3s, which may load the catalog from the database on first use.
            get
            {
                if (string.IsNullOrWhiteSpace(_Name))
                {
                    DC3 currentDC3 = null;
                    if (!string.IsNullOrWhiteSpace(_Fld)) currentDC3 = DC1.DC3s.FirstOrDefault(d => string.Equals(d.Fld, _Fld));
                    if (currentDC3 == null)
                    {
                        if (_Fld_Number.HasValue) currentDC3 = DC1.DC3s.FirstOrDefault(d => d.FldNumber == _Fld_Number);
                    }
                    if (currentDC3 != null)
                    {
                        _Name = currentDC3.FldName;
                    }
                }
                return _Name;
            }
            // The name is stored as given even when nothing matches. Matching ignores case under
            // the current culture: setting 'payer name' finds an entry named 'Payer Name' and
            // copies its number and code. SingleOrDefault throws InvalidOperationException if two
            // entries differ only by case. With no match, the previous number and code stay as
            // they were.
            set
            {
                _Name = value;
                if (DC1 != null)
                {
                    var match = DC1.DC3s.SingleOrDefault(d => string.Equals(d.FldName, value, StringComparison.CurrentCultureIgnoreCase));
                    if (match != null)
                    {
                        _Fld_Number = match.FldNumber;
                        _Fld = match.Fld;
                    }
                }
            }
        }
        /// <summary>
        /// Not mapped: the column is _Fld_Number below, and this wrapper adds the catalog
        /// translation.
        /// </summary>
        [NotMapped]
        public double? Fld_Number
        {
            // Fills a missing number from the catalog, trying the code first and then the name
            // ignoring case, and caches the first match. Without a parent DC1 it returns whatever
            // is stored.
            get
            {
                if (!_Fld_Number.HasValue && DC1 != null)
                {
                    DC3 currentDC3 = null;
                    if (!string.IsNullOrWhiteSpace(_Fld)) currentDC3 = DC1.DC3s.FirstOrDefault(d => string.Equals(d.Fld, _Fld));
                    if (currentDC3 == null && !string.IsNullOrWhiteSpace(_Name)) currentDC3 = DC1.DC3s.FirstOrDefault(d => string.Equals(d.FldName, _Name, StringComparison.CurrentCultureIgnoreCase));
                    if (currentDC3 != null)
                    {
                        _Fld_Number = currentDC3.FldNumber;
                    }
                }
                return _Fld_Number;
            }
            // Setting null stores null and matches no entry, because a null double? never equals a
            // catalog FldNumber, so name and code keep their old values. A number found in the
            // catalog overwrites both. DC3's key makes FldNumber unique within one form, so
            // SingleOrDefault finds at most one entry.
            set
            {
                _Fld_Number = value;
                if (DC1 != null)
                {
                    var match = DC1.DC3s.SingleOrDefault(d => d.FldNumber == value);
                    if (match != null)
                    {
                        _Name = match.FldName;
                        _Fld = match.Fld;
                    }
                }
            }
        }
        /// <summary>
        /// Stored field number; writing it directly skips the sync with name and code.
        /// </summary>
        [Column("Fld_Number")]
        public double? _Fld_Number { get; set; }
        /// <summary>
        /// The three Pos/Len/Func groups are independent nullable columns; nothing in this class
        /// reads or checks them.
        /// </summary>
        public float? Pos1 { get; set; }
        public double? Len1 { get; set; }
        public double? Func1 { get; set; }
        public double? Pos2 { get; set; }
        public double? Len2 { get; set; }
        public double? Func2 { get; set; }
        public double? Pos3 { get; set; }
        public double? Len3 { get; set; }
        public double? Func3 { get; set; }
        [NotMapped]
        public string Fld
        {
            // Fills a missing code by number first, then by name ignoring case. Both lookups use
            // SingleOrDefault, so two entries whose names differ only in case make the name lookup
            // throw. The number lookup finds at most one entry, given DC3's key.
            get
            {
                if (string.IsNullOrWhiteSpace(_Fld) && DC1 != null)
                {
                    DC3 currentDC3 = null;
                    if (_Fld_Number.HasValue) currentDC3 = DC1.DC3s.SingleOrDefault(d => d.FldNumber == _Fld_Number);
                    if (currentDC3 == null && !string.IsNullOrWhiteSpace(_Name)) currentDC3 = DC1.DC3s.SingleOrDefault(d => string.Equals(d.FldName, _Name, StringComparison.CurrentCultureIgnoreCase));
                    if (currentDC3 != null)
                    {
                        _Fld = currentDC3.Fld;
                    }
                }
                return _Fld;
            }
            // Matches the code exactly and case-sensitively. A match overwrites number and name;
            // otherwise both stay as they were. Duplicate codes in the catalog make
            // SingleOrDefault throw.
            set
            {
                _Fld = value;
                if (DC1 != null)
                {
                    var match = DC1.DC3s.SingleOrDefault(d => d.Fld == value);
                    if (match != null)
                    {
                        _Fld_Number = match.FldNumber;
                        _Name = match.FldName;
                    }
                }
            }
        }
        /// <summary>
        /// Stored code column, private so that outside changes go through Fld.
        /// </summary>
        [Column("Fld")]
        [MaxLength(40)]
        private string _Fld { get; set; }
        /// <summary>
        /// Parent layout, joined on Link; the Name, Fld_Number and Fld translations read its DC3s.
        /// </summary>
        [ForeignKey("Link")]
        public virtual DC1 DC1 { get; set; }

        /// <summary>
        /// Selectable function codes with labels. The first item is empty, with a null Value. The
        /// codes are not contiguous: 85, for example, has no entry.
        /// </summary>
        public class FunctionsList : List<FunctionsList.FunctionItem>
        {
            public FunctionsList()
            {
                Add(new FunctionItem());
                Add(new FunctionItem { Value = 1, Name = "Function 1", ShortDescription = "Strip '-' and '/' from dates" });
                Add(new FunctionItem { Value = 4, Name = "Function 4", ShortDescription = "Convert date from YYYYMMDD to MMDDYYYY" });
                Add(new FunctionItem { Value = 6, Name = "Function 6", ShortDescription = "Field + ' ' for first name + space" });
                Add(new FunctionItem { Value = 8, Name = "Function 8", ShortDescription = "Remove ',' from the field" });
                Add(new FunctionItem { Value = 11, Name = "Fucntion 11", ShortDescription = "Insert '.' in amounts if assumed" });
                Add(new FunctionItem { Value = 13, Name = "Function 13", ShortDescription = "1 = 'Y' everything else = 'N'" });
                Add(new FunctionItem { Value = 17, Name = "Function 17", ShortDescription = "Set Tin Type as EIN (1)" });
                Add(new FunctionItem { Value = 18, Name = "Function 18", ShortDescription = "Trim leading/trailing spaces" });
                Add(new FunctionItem { Value = 20, Name = "Function 20", ShortDescription = "Remove '-' from the field" });
                Add(new FunctionItem { Value = 21, Name = "Function 21", ShortDescription = "Set Tin Type based off hypens in Tin" });
                Add(new FunctionItem { Value = 24, Name = "Function 24", ShortDescription = "Remove leading blanks" });
                Add(new FunctionItem { Value = 30, Name = "Function 30", ShortDescription = "X = 'Y' everything else = 'N'" });
                Add(new FunctionItem { Value = 35, Name = "Function 35", ShortDescription = "Parse city from 'CITY STATE ZIP'" });
                Add(new FunctionItem { Value = 36, Name = "Function 36", ShortDescription = "Parse state from 'CITY STATE ZIP'" });
                Add(new FunctionItem { Value = 39, Name = "Function 39", ShortDescription = "Removed non numberic characters" });
                Add(new FunctionItem { Value = 41, Name = "Function 41", ShortDescription = "Remove double spaces in name from RW record ('FIRST   MIDDLE   LAST   SUFFIX' becomes 'FIRST MIDDLE LAST SUFFIX')" });
                Add(new FunctionItem { Value = 42, Name = "Function 42", ShortDescription = "Parse name from RW record to 'LAST SUFFIX, FIRST MIDDLE'" });
                Add(new FunctionItem { Value = 43, Name = "Function 43", ShortDescription = "Prepend * to name to prevent name switching" });
                Add(new FunctionItem { Value = 61, Name = "Function 61", ShortDescription = "If value > 0 then 'D'" });
                Add(new FunctionItem { Value = 62, Name = "Function 62", ShortDescription = "If value > 0 then 'E'" });
                Add(new FunctionItem { Value = 63, Name = "Function 63", ShortDescription = "If value > 0 then 'F'" });
                Add(new FunctionItem { Value = 64, Name = "Function 64", ShortDescription = "If value > 0 then 'G'" });
                Add(new FunctionItem { Value = 65, Name = "Function 65", ShortDescription = "If value > 0 then 'H'" });
                Add(new FunctionItem { Value = 66, Name = "Function 66", ShortDescription = "If value > 0 then 'Q'" });
                Add(new FunctionItem { Value = 67, Name = "Function 67", ShortDescription = "If value > 0 then 'C'" });
                Add(new FunctionItem { Value = 68, Name = "Function 68", ShortDescription = "If value > 0 then 'V'" });
                Add(new FunctionItem { Value = 69, Name = "Function 69", ShortDescription = "If value > 0 then 'A'" });
                Add(new FunctionItem { Value = 70, Name = "Function 70", ShortDescription = "If value > 0 then 'B'" });
                Add(new FunctionItem { Value = 71, Name = "Function 71", ShortDescription = "If value > 0 then 'AA'" });
                Add(new FunctionItem { Value = 72, Name = "Function 72", ShortDescription = "If value > 0 then 'BB'" });
                Add(new FunctionItem { Value = 73, Name = "Function 73", ShortDescription = "If value > 0 then 'W'" });
                Add(new FunctionItem { Value = 74, Name = "Function 74", ShortDescription = "If value > 0 then 'R'" });
                Add(new FunctionItem { Value = 75, Name = "Function 75", ShortDescription = "If value > 0 then 'S'" });
                Add(new FunctionItem { Value = 76, Name = "Function 76", ShortDescription = "If value > 0 then 'T'" });
                Add(new FunctionItem { Value = 77, Name = "Function 77", ShortDescription = "If value > 0 then 'M'" });
                Add(new FunctionItem { Value = 78, Name = "Function 78", ShortDescription = "If value > 0 then 'N'" });
                Add(new FunctionItem { Value = 79, Name = "Function 79", ShortDescription = "If value > 0 then 'Y'" });
                Add(new FunctionItem { Value = 80, Name = "Function 80", ShortDescription = "If value > 0 then 'Z'" });
                Add(new FunctionItem { Value = 81, Name = "Function 81", ShortDescription = "If value > 0 then 'J'" });
                Add(new FunctionItem { Value = 82, Name = "Function 82", ShortDescription = "If value > 0 then 'K'" });
                Add(new FunctionItem { Value = 83, Name = "Function 83", ShortDescription = "If value > 0 then 'L'" });
                Add(new FunctionItem { Value = 84, Name = "Function 84", ShortDescription = "If value > 0 then 'P'" });
                Add(new FunctionItem { Value = 86, Name = "Function 86", ShortDescription = "If value > 0 then 'DD'" });
                Add(new FunctionItem { Value = 87, Name = "Function 87", ShortDescription = "If value > 0 then 'EE'" });
                Add(new FunctionItem { Value = 88, Name = "Function 88", ShortDescription = "If value > 0 then 'FF'" });
                Add(new FunctionItem { Value = 89, Name = "Function 89", ShortDescription = "If value > 0 then 'GG'" });
                Add(new FunctionItem { Value = 90, Name = "Function 90", ShortDescription = "If value > 0 then 'HH'" });
                Add(new FunctionItem { Value = 91, Name = "Function 91", ShortDescription = "Import box 12 codes from the RW record" });
                Add(new FunctionItem { Value = 92, Name = "Function 92", ShortDescription = "Import special address information from the RW record" });
                Add(new FunctionItem { Value = 777, Name = "Function 777", ShortDescription = "Last,First,Middle,Suffix in 4 columns" });
                Add(new FunctionItem { Value = 778, Name = "Function 778", ShortDescription = "Last,First,Middle in 3 columns" });
            }
            /// <summary>
            /// Value is a double?, like Func1 to Func3, so a null Value lines up with an unset
            /// function column.
            /// </summary>
            public class FunctionItem
            {
                public double? Value { get; set; }
                public string Name { get; set; }
                public string ShortDescription { get; set; }
            }
        }
    }
}

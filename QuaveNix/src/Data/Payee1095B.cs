/*
 * Holds one record for the 1095B file type as a Payee subtype mapped to the 1095Bs table: employer
 * details, an origin code, a standalone Dob, and per-person groups of name, TIN, birth date and
 * months. Every property uses the same setter pattern: compare the new value with the stored one,
 * return early if nothing changed, store it, then call OnPropertyChanged. The employer, origin and
 * Dob setters announce only their own names. Each per-person setter announces the whole group for
 * that person, so a listener bound to any field of that person re-reads all of them after one
 * edit. The MaxLength and QuaveNix attributes carry length limits and display text for other code
 * to read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    [Serializable]
    [Table("1095Bs")]
    public partial class Payee1095B : Payee
    {
        /// <summary>
        /// Same string as the Table attribute on the class; if one changes the other must change
        /// with it, or the constant and the mapping will name different tables.
        /// </summary>
        public const string TableName = "1095Bs";
        /// <summary>
        /// Singular form-type name, kept separate from the plural table name in TableName.
        /// </summary>
        public const string FileType = "1095B";
        /// <summary>
        /// Static, so one Fields value is shared across every instance instead of being kept per
        /// record.
        /// </summary>
        protected static Fields fields;

        /// <summary>
        /// Backs Individual1Dob.
        /// </summary>
        private DateTime? individual1Dob;
        /// <summary>
        /// Backs OriginCode, which its MaxLength(1) annotation limits to one character.
        /// </summary>
        private string originCode;

        /// <summary>
        /// Each employer field backs one Employer* property whose setter raises a change only for
        /// its own name, unlike the per-person groups below.
        /// </summary>
        private string employerName;
        private string employerEin;
        private string employerAddress;
        private string employerCity;
        private string employerState;
        private string employerZip;

        /// <summary>
        /// Each person slot has four backing fields: name, TIN, birth date and a months string. A
        /// few date fields are declared in a neighbouring block, but every property reads and
        /// writes its matching field by name, so declaration order has no effect.
        /// </summary>
        private string individual1Name;
        private string individual1Tin;
        private DateTime? individual2Dob;
        private string individual1Months;

        private string individual2Name;
        private string individual2Tin;
        private string individual2Months;
        private DateTime? individual3Dob;

        private string individual3Name;
        private string individual3Tin;
        private DateTime? individual4Dob;
        private string individual3Months;

        private string individual4Name;
        private string individual4Tin;
        /// <summary>
        /// Backs the top-level Dob property. Individual1Dob uses individual1Dob instead, so the two
        /// dates are stored and changed independently.
        /// </summary>
        private DateTime? individual1Dob1;
        private string individual4Months;

        /// <summary>
        /// Slots 5 through 18 use the same four-field layout as slots 1 to 4.
        /// </summary>
        private string individual5Name;
        private string individual5Tin;
        private DateTime? individual5Dob;
        private string individual5Months;

        private string individual6Name;
        private string individual6Tin;
        private DateTime? individual6Dob;
        private string individual6Months;

        private string individual7Name;
        private string individual7Tin;
        private DateTime? individual7Dob;
        private string individual7Months;

        private string individual8Name;
        private string individual8Tin;
        private DateTime? individual8Dob;
        private string individual8Months;

        private string individual9Name;
        private string individual9Tin;
        private DateTime? individual9Dob;
        private string individual9Months;

        private string individual10Name;
        private string individual10Tin;
        private DateTime? individual10Dob;
        private string individual10Months;

        private string individual11Name;
        private string individual11Tin;
        private DateTime? individual11Dob;
        private string individual11Months;

        private string individual12Name;
        private string individual12Tin;
        private DateTime? individual12Dob;
        private string individual12Months;

        private string individual13Name;
        private string individual13Tin;
        private DateTime? individual13Dob;
        private string individual13Months;

        private string individual14Name;
        private string individual14Tin;
        private DateTime? individual14Dob;
        private string individual14Months;

        private string individual15Name;
        private string individual15Tin;
        private DateTime? individual15Dob;
        private string individual15Months;

        private string individual16Name;
        private string individual16Tin;
        private DateTime? individual16Dob;
        private string individual16Months;

        private string individual17Name;
        private string individual17Tin;
        private DateTime? individual17Dob;
        private string individual17Months;

        private string individual18Name;
        private string individual18Tin;
        private DateTime? individual18Dob;
        private string individual18Months;

        /// <summary>
        /// Stands apart from the per-person groups: it reads and writes individual1Dob1 and
        /// announces only "Dob", so changing it does not prompt listeners to refresh any
        /// Individual1 field.
        /// </summary>
        [QuaveNix(ShortDescription = "DOB (MM/DD/YYYY)")]
        public DateTime? Dob
        {
            get => individual1Dob1;
            set
            {
                // Static object.Equals on two DateTime? values treats both null as equal and one
                // null as different. It treats two dates with the same date and time as equal, so
                // re-setting the same date raises no event.
                if (Equals(individual1Dob1, value)) return;
                individual1Dob1 = value;
                OnPropertyChanged("Dob");
            }
        }

        /// <summary>
        /// The setter announces only OriginCode, outside any per-person group.
        /// </summary>
        [QuaveNix(ShortDescription = "Origin of the Health Coverage")]
        [MaxLength(1)]
        public string OriginCode
        {
            get => originCode;
            set
            {
                // Ordinal comparison is exact and case-sensitive. Changing "a" to "A" counts as a
                // change and raises the event, and so does going from null to an empty string.
                if (string.Equals(originCode, value, StringComparison.Ordinal)) return;
                originCode = value;
                OnPropertyChanged("OriginCode");
            }
        }

        /// <summary>
        /// MaxLength(40) is only a data annotation. The setter accepts any length, so the limit
        /// applies only where validation or mapping reads the attribute.
        /// </summary>
        [MaxLength(40)]
        [QuaveNix(ShortDescription = "Employer Name")]
        public string EmployerName
        {
            get => employerName;
            set
            {
                if (string.Equals(employerName, value, StringComparison.Ordinal)) return;
                employerName = value;
                OnPropertyChanged("EmployerName");
            }
        }

        /// <summary>
        /// Twelve characters leave room for a nine-digit number written with one dash (10
        /// characters) plus two spare.
        /// </summary>
        [MaxLength(12)]
        [QuaveNix(ShortDescription = "Employer identification number (EIN)")]
        public string EmployerEin
        {
            get => employerEin;
            set
            {
                if (string.Equals(employerEin, value, StringComparison.Ordinal)) return;
                employerEin = value;
                OnPropertyChanged("EmployerEin");
            }
        }

        /// <summary>
        /// Same 40-character annotated limit as EmployerName; the setter itself does not truncate.
        /// </summary>
        [MaxLength(40)]
        [QuaveNix(ShortDescription = "Employer Street address")]
        public string EmployerAddress
        {
            get => employerAddress;
            set
            {
                if (string.Equals(employerAddress, value, StringComparison.Ordinal)) return;
                employerAddress = value;
                OnPropertyChanged("EmployerAddress");
            }
        }

        /// <summary>
        /// City is annotated to at most 30 characters.
        /// </summary>
        [MaxLength(30)]
        [QuaveNix(ShortDescription = "Employer City or town")]
        public string EmployerCity
        {
            get => employerCity;
            set
            {
                if (string.Equals(employerCity, value, StringComparison.Ordinal)) return;
                employerCity = value;
                OnPropertyChanged("EmployerCity");
            }
        }

        /// <summary>
        /// Two characters, the length of a two-letter state or province code.
        /// </summary>
        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Employer State or province")]
        public string EmployerState
        {
            get => employerState;
            set
            {
                if (string.Equals(employerState, value, StringComparison.Ordinal)) return;
                employerState = value;
                OnPropertyChanged("EmployerState");
            }
        }

        /// <summary>
        /// Ten characters fit a ZIP+4 written as five digits, a hyphen and four digits (5 + 1 + 4 =
        /// 10).
        /// </summary>
        [MaxLength(10)]
        [QuaveNix(ShortDescription = "Employer ZIP")]
        public string EmployerZip
        {
            get => employerZip;
            set
            {
                if (string.Equals(employerZip, value, StringComparison.Ordinal)) return;
                employerZip = value;
                OnPropertyChanged("EmployerZip");
            }
        }


        /// <summary>
        /// Setting this raises 17 notifications: TIN, Dob, Months, an All name, the twelve month
        /// names Jan to Dec, and finally Individual1Name itself. Anything bound to those names is
        /// prompted to re-read, so a view showing person 1 refreshes as a whole after a name edit.
        /// </summary>
        [MaxLength(40)]
        [QuaveNix(ShortDescription = "Box 23a: Name")]
        public string Individual1Name
        {
            get => individual1Name;
            set
            {
                // Returns before touching the field or raising any event when the text is
                // unchanged, so a binding that writes back the same value does not trigger 17
                // events.
                if (string.Equals(individual1Name, value, StringComparison.Ordinal)) return;
                individual1Name = value;
                OnPropertyChanged("Individual1Tin");
                OnPropertyChanged("Individual1Dob");
                OnPropertyChanged("Individual1Months");
                OnPropertyChanged("Individual1All");
                OnPropertyChanged("Individual1Jan");
                OnPropertyChanged("Individual1Feb");
                OnPropertyChanged("Individual1Mar");
                OnPropertyChanged("Individual1Apr");
                OnPropertyChanged("Individual1May");
                OnPropertyChanged("Individual1Jun");
                OnPropertyChanged("Individual1Jul");
                OnPropertyChanged("Individual1Aug");
                OnPropertyChanged("Individual1Sep");
                OnPropertyChanged("Individual1Oct");
                OnPropertyChanged("Individual1Nov");
                OnPropertyChanged("Individual1Dec");
                // The property's own name is raised last, after its siblings. The Tin, Dob and
                // Months setters keep the same order, each ending with its own name.
                OnPropertyChanged("Individual1Name");
            }
        }

        /// <summary>
        /// Eleven characters fit a nine-digit TIN written with two dashes (9 + 2 = 11). As with the
        /// other annotations, the setter does not enforce it.
        /// </summary>
        [MaxLength(11)]
        [QuaveNix(ShortDescription = "Box 23b: SSN or other TIN")]
        public string Individual1Tin
        {
            get => individual1Tin;
            set
            {
                if (string.Equals(individual1Tin, value, StringComparison.Ordinal)) return;
                individual1Tin = value;
                OnPropertyChanged("Individual1Name");
                OnPropertyChanged("Individual1Dob");
                OnPropertyChanged("Individual1Months");
                OnPropertyChanged("Individual1All");
                OnPropertyChanged("Individual1Jan");
                OnPropertyChanged("Individual1Feb");
                OnPropertyChanged("Individual1Mar");
                OnPropertyChanged("Individual1Apr");
                OnPropertyChanged("Individual1May");
                OnPropertyChanged("Individual1Jun");
                OnPropertyChanged("Individual1Jul");
                OnPropertyChanged("Individual1Aug");
                OnPropertyChanged("Individual1Sep");
                OnPropertyChanged("Individual1Oct");
                OnPropertyChanged("Individual1Nov");
                OnPropertyChanged("Individual1Dec");
                OnPropertyChanged("Individual1Tin");
            }
        }

        /// <summary>
        /// Stored in individual1Dob, independent of the top-level Dob. A change here announces the
        /// other 16 names of person 1 and then Individual1Dob.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23c: DOB (MM/DD/YYYY)")]
        public DateTime? Individual1Dob
        {
            get => individual1Dob;
            set
            {
                // Same null-aware comparison as in Dob: null to null is no change, and null to a
                // date is a change.
                if (Equals(individual1Dob, value)) return;
                individual1Dob = value;
                OnPropertyChanged("Individual1Name");
                OnPropertyChanged("Individual1Tin");
                OnPropertyChanged("Individual1Months");
                OnPropertyChanged("Individual1All");
                OnPropertyChanged("Individual1Jan");
                OnPropertyChanged("Individual1Feb");
                OnPropertyChanged("Individual1Mar");
                OnPropertyChanged("Individual1Apr");
                OnPropertyChanged("Individual1May");
                OnPropertyChanged("Individual1Jun");
                OnPropertyChanged("Individual1Jul");
                OnPropertyChanged("Individual1Aug");
                OnPropertyChanged("Individual1Sep");
                OnPropertyChanged("Individual1Oct");
                OnPropertyChanged("Individual1Nov");
                OnPropertyChanged("Individual1Dec");
                OnPropertyChanged("Individual1Dob");
            }
        }

        /// <summary>
        /// Months has no QuaveNix description. Of this person's group, only the Name, TIN and
        /// birth-date fields carry one.
        /// </summary>
        public string Individual1Months
        {
            // The setter stores the string exactly as given, without parsing or checking it. It
            // then announces the name, TIN, date, All and month names before Individual1Months.
            get => individual1Months;
            set
            {
                if (string.Equals(individual1Months, value, StringComparison.Ordinal)) return;
                individual1Months = value;
                OnPropertyChanged("Individual1Name");
                OnPropertyChanged("Individual1Tin");
                OnPropertyChanged("Individual1Dob");
                OnPropertyChanged("Individual1All");
                OnPropertyChanged("Individual1Jan");
                OnPropertyChanged("Individual1Feb");
                OnPropertyChanged("Individual1Mar");
                OnPropertyChanged("Individual1Apr");
                OnPropertyChanged("Individual1May");
                OnPropertyChanged("Individual1Jun");
                OnPropertyChanged("Individual1Jul");
                OnPropertyChanged("Individual1Aug");
                OnPropertyChanged("Individual1Sep");
                OnPropertyChanged("Individual1Oct");
                OnPropertyChanged("Individual1Nov");
                OnPropertyChanged("Individual1Dec");
                OnPropertyChanged("Individual1Months");
            }
        }

        /// <summary>
        /// Unlike Individual1Name, person 2's name has no MaxLength annotation, so no length limit
        /// is declared for it. Its notification set mirrors person 1's with Individual2 prefixes.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24a: Name")]
        public string Individual2Name
        {
            get => individual2Name;
            set
            {
                if (string.Equals(individual2Name, value, StringComparison.Ordinal)) return;
                individual2Name = value;
                OnPropertyChanged("Individual2Tin");
                OnPropertyChanged("Individual2Dob");
                OnPropertyChanged("Individual2Months");
                OnPropertyChanged("Individual2All");
                OnPropertyChanged("Individual2Jan");
                OnPropertyChanged("Individual2Feb");
                OnPropertyChanged("Individual2Mar");
                OnPropertyChanged("Individual2Apr");
                OnPropertyChanged("Individual2May");
                OnPropertyChanged("Individual2Jun");
                OnPropertyChanged("Individual2Jul");
                OnPropertyChanged("Individual2Aug");
                OnPropertyChanged("Individual2Sep");
                OnPropertyChanged("Individual2Oct");
                OnPropertyChanged("Individual2Nov");
                OnPropertyChanged("Individual2Dec");
                OnPropertyChanged("Individual2Name");
            }
        }

        /// <summary>
        /// No MaxLength annotation here either. The 17 notifications cover person 2's names and end
        /// with Individual2Tin.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24b: SSN or other TIN")]
        public string Individual2Tin
        {
            get => individual2Tin;
            set
            {
                if (string.Equals(individual2Tin, value, StringComparison.Ordinal)) return;
                individual2Tin = value;
                OnPropertyChanged("Individual2Name");
                OnPropertyChanged("Individual2Dob");
                OnPropertyChanged("Individual2Months");
                OnPropertyChanged("Individual2All");
                OnPropertyChanged("Individual2Jan");
                OnPropertyChanged("Individual2Feb");
                OnPropertyChanged("Individual2Mar");
                OnPropertyChanged("Individual2Apr");
                OnPropertyChanged("Individual2May");
                OnPropertyChanged("Individual2Jun");
                OnPropertyChanged("Individual2Jul");
                OnPropertyChanged("Individual2Aug");
                OnPropertyChanged("Individual2Sep");
                OnPropertyChanged("Individual2Oct");
                OnPropertyChanged("Individual2Nov");
                OnPropertyChanged("Individual2Dec");
                OnPropertyChanged("Individual2Tin");
            }
        }

        [QuaveNix(ShortDescription = "Box 24c: DOB (MM/DD/YYYY)")]
        public DateTime? Individual2Dob
        {
            get => individual2Dob;
            set
            {
                // The comparison comes before the assignment, so an unchanged date leaves both the
                // field and the listeners untouched.
                if (Equals(individual2Dob, value)) return;

                individual2Dob = value;
                OnPropertyChanged("Individual2Name");
                OnPropertyChanged("Individual2Tin");
                OnPropertyChanged("Individual2Months");
                OnPropertyChanged("Individual2All");
                OnPropertyChanged("Individual2Jan");
                OnPropertyChanged("Individual2Feb");
                OnPropertyChanged("Individual2Mar");
                OnPropertyChanged("Individual2Apr");
                OnPropertyChanged("Individual2May");
                OnPropertyChanged("Individual2Jun");
                OnPropertyChanged("Individual2Jul");
                OnPropertyChanged("Individual2Aug");
                OnPropertyChanged("Individual2Sep");
                OnPropertyChanged("Individual2Oct");
                OnPropertyChanged("Individual2Nov");
                OnPropertyChanged("Individual2Dec");
                OnPropertyChanged("Individual2Dob");
            }
        }

        /// <summary>
        /// Person 2's months string. Any ordinal difference, including null versus empty,
        /// re-announces the whole person-2 group, ending with Individual2Months.
        /// </summary>
        public string Individual2Months
        {
            get => individual2Months;
            set
            {
                if (string.Equals(individual2Months, value, StringComparison.Ordinal)) return;
                individual2Months = value;
                OnPropertyChanged("Individual2Name");
                OnPropertyChanged("Individual2Tin");
                OnPropertyChanged("Individual2Dob");
                OnPropertyChanged("Individual2All");
                OnPropertyChanged("Individual2Jan");
                OnPropertyChanged("Individual2Feb");
                OnPropertyChanged("Individual2Mar");
                OnPropertyChanged("Individual2Apr");
                OnPropertyChanged("Individual2May");
                OnPropertyChanged("Individual2Jun");
                OnPropertyChanged("Individual2Jul");
                OnPropertyChanged("Individual2Aug");
                OnPropertyChanged("Individual2Sep");
                OnPropertyChanged("Individual2Oct");
                OnPropertyChanged("Individual2Nov");
                OnPropertyChanged("Individual2Dec");
                OnPropertyChanged("Individual2Months");
            }
        }


        /// <summary>
        /// Person 3 repeats the pattern with Box 25 descriptions: each setter raises 17
        /// notifications for Individual3 names, its own name last.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 25a: Name")]
        public string Individual3Name
        {
            get => individual3Name;
            set
            {
                if (string.Equals(individual3Name, value, StringComparison.Ordinal)) return;
                individual3Name = value;
                OnPropertyChanged("Individual3Tin");
                OnPropertyChanged("Individual3Dob");
                OnPropertyChanged("Individual3Months");
                OnPropertyChanged("Individual3All");
                OnPropertyChanged("Individual3Jan");
                OnPropertyChanged("Individual3Feb");
                OnPropertyChanged("Individual3Mar");
                OnPropertyChanged("Individual3Apr");
                OnPropertyChanged("Individual3May");
                OnPropertyChanged("Individual3Jun");
                OnPropertyChanged("Individual3Jul");
                OnPropertyChanged("Individual3Aug");
                OnPropertyChanged("Individual3Sep");
                OnPropertyChanged("Individual3Oct");
                OnPropertyChanged("Individual3Nov");
                OnPropertyChanged("Individual3Dec");
                OnPropertyChanged("Individual3Name");
            }
        }

        /// <summary>
        /// Person 3's TIN, compared ordinally, so adding or removing a dash counts as a change and
        /// refreshes the whole group.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 25b: SSN or other TIN")]
        public string Individual3Tin
        {
            get => individual3Tin;
            set
            {
                if (string.Equals(individual3Tin, value, StringComparison.Ordinal)) return;
                individual3Tin = value;
                OnPropertyChanged("Individual3Name");
                OnPropertyChanged("Individual3Dob");
                OnPropertyChanged("Individual3Months");
                OnPropertyChanged("Individual3All");
                OnPropertyChanged("Individual3Jan");
                OnPropertyChanged("Individual3Feb");
                OnPropertyChanged("Individual3Mar");
                OnPropertyChanged("Individual3Apr");
                OnPropertyChanged("Individual3May");
                OnPropertyChanged("Individual3Jun");
                OnPropertyChanged("Individual3Jul");
                OnPropertyChanged("Individual3Aug");
                OnPropertyChanged("Individual3Sep");
                OnPropertyChanged("Individual3Oct");
                OnPropertyChanged("Individual3Nov");
                OnPropertyChanged("Individual3Dec");
                OnPropertyChanged("Individual3Tin");
            }
        }

        /// <summary>
        /// Birth date for person 3, stored in individual3Dob and compared with the null-aware
        /// Equals before any event is raised.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 25c: DOB (MM/DD/YYYY)")]
        public DateTime? Individual3Dob
        {
            get => individual3Dob;
            set
            {
                if (Equals(individual3Dob, value)) return;

                individual3Dob = value;
                OnPropertyChanged("Individual3Name");
                OnPropertyChanged("Individual3Tin");
                OnPropertyChanged("Individual3Months");
                OnPropertyChanged("Individual3All");
                OnPropertyChanged("Individual3Jan");
                OnPropertyChanged("Individual3Feb");
                OnPropertyChanged("Individual3Mar");
                OnPropertyChanged("Individual3Apr");
                OnPropertyChanged("Individual3May");
                OnPropertyChanged("Individual3Jun");
                OnPropertyChanged("Individual3Jul");
                OnPropertyChanged("Individual3Aug");
                OnPropertyChanged("Individual3Sep");
                OnPropertyChanged("Individual3Oct");
                OnPropertyChanged("Individual3Nov");
                OnPropertyChanged("Individual3Dec");
                OnPropertyChanged("Individual3Dob");
            }
        }

        /// <summary>
        /// Months for person 3. Any change, even from null to an empty string, raises the full set
        /// of Individual3 notifications.
        /// </summary>
        public string Individual3Months
        {
            get => individual3Months;
            set
            {
                if (string.Equals(individual3Months, value, StringComparison.Ordinal)) return;
                individual3Months = value;
                OnPropertyChanged("Individual3Name");
                OnPropertyChanged("Individual3Tin");
                OnPropertyChanged("Individual3Dob");
                OnPropertyChanged("Individual3All");
                OnPropertyChanged("Individual3Jan");
                OnPropertyChanged("Individual3Feb");
                OnPropertyChanged("Individual3Mar");
                OnPropertyChanged("Individual3Apr");
                OnPropertyChanged("Individual3May");
                OnPropertyChanged("Individual3Jun");
                OnPropertyChanged("Individual3Jul");
                OnPropertyChanged("Individual3Aug");
                OnPropertyChanged("Individual3Sep");
                OnPropertyChanged("Individual3Oct");
                OnPropertyChanged("Individual3Nov");
                OnPropertyChanged("Individual3Dec");
                OnPropertyChanged("Individual3Months");
            }
        }

        /// <summary>
        /// Person 4 uses Box 26 descriptions and the same 17-name notification set with Individual4
        /// prefixes.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 26a: Name")]
        public string Individual4Name
        {
            get => individual4Name;
            set
            {
                if (string.Equals(individual4Name, value, StringComparison.Ordinal)) return;
                individual4Name = value;
                OnPropertyChanged("Individual4Tin");
                OnPropertyChanged("Individual4Dob");
                OnPropertyChanged("Individual4Months");
                OnPropertyChanged("Individual4All");
                OnPropertyChanged("Individual4Jan");
                OnPropertyChanged("Individual4Feb");
                OnPropertyChanged("Individual4Mar");
                OnPropertyChanged("Individual4Apr");
                OnPropertyChanged("Individual4May");
                OnPropertyChanged("Individual4Jun");
                OnPropertyChanged("Individual4Jul");
                OnPropertyChanged("Individual4Aug");
                OnPropertyChanged("Individual4Sep");
                OnPropertyChanged("Individual4Oct");
                OnPropertyChanged("Individual4Nov");
                OnPropertyChanged("Individual4Dec");
                OnPropertyChanged("Individual4Name");
            }
        }

        /// <summary>
        /// Person 4's TIN. Ordinal comparison means differences in case, spacing or dashes all
        /// count as changes.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 26b: SSN or other TIN")]
        public string Individual4Tin
        {
            get => individual4Tin;
            set
            {
                if (string.Equals(individual4Tin, value, StringComparison.Ordinal)) return;
                individual4Tin = value;
                OnPropertyChanged("Individual4Name");
                OnPropertyChanged("Individual4Dob");
                OnPropertyChanged("Individual4Months");
                OnPropertyChanged("Individual4All");
                OnPropertyChanged("Individual4Jan");
                OnPropertyChanged("Individual4Feb");
                OnPropertyChanged("Individual4Mar");
                OnPropertyChanged("Individual4Apr");
                OnPropertyChanged("Individual4May");
                OnPropertyChanged("Individual4Jun");
                OnPropertyChanged("Individual4Jul");
                OnPropertyChanged("Individual4Aug");
                OnPropertyChanged("Individual4Sep");
                OnPropertyChanged("Individual4Oct");
                OnPropertyChanged("Individual4Nov");
                OnPropertyChanged("Individual4Dec");
                OnPropertyChanged("Individual4Tin");
            }
        }

        /// <summary>
        /// Reads and writes individual4Dob, which is declared among the person-3 fields. The getter
        /// and setter refer to it by name, so where it is declared does not matter.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 26c: DOB (MM/DD/YYYY)")]
        public DateTime? Individual4Dob
        {
            get => individual4Dob;
            set
            {
                // Null-aware comparison, so a blank date that stays null raises nothing, while
                // clearing a set date to null announces the whole person-4 group.
                if (Equals(individual4Dob, value)) return;

                individual4Dob = value;
                OnPropertyChanged("Individual4Name");
                OnPropertyChanged("Individual4Tin");
                OnPropertyChanged("Individual4Months");
                OnPropertyChanged("Individual4All");
                OnPropertyChanged("Individual4Jan");
                OnPropertyChanged("Individual4Feb");
                OnPropertyChanged("Individual4Mar");
                OnPropertyChanged("Individual4Apr");
                OnPropertyChanged("Individual4May");
                OnPropertyChanged("Individual4Jun");
                OnPropertyChanged("Individual4Jul");
                OnPropertyChanged("Individual4Aug");
                OnPropertyChanged("Individual4Sep");
                OnPropertyChanged("Individual4Oct");
                OnPropertyChanged("Individual4Nov");
                OnPropertyChanged("Individual4Dec");
                OnPropertyChanged("Individual4Dob");
            }
        }
    }
}

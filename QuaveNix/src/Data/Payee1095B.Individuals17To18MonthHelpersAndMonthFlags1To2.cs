/*
 * Keeps per-individual coverage details on a Payee1095B as observable properties that raise
 * OnPropertyChanged whenever a value changes. Each setter stores its value and then notifies every
 * other property of the same individual, with its own notification last. The month flags of an
 * individual live in one Months string: index 0 is the All flag and indexes 1 to 12 are January to
 * December, each 'Y' or 'N'. The All and month properties are excluded from mapping; their getters
 * read one character through GetMonth, and their setters rebuild the string through SetMonth and
 * assign it back to the Months property. SetMonth keeps All and the single months mutually
 * exclusive.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text;

namespace QuaveNix.Data
{
    public partial class Payee1095B : Payee
    {
        /// <summary>
        /// Every instance runs SetDefaultValues at construction, before any outside code can read
        /// or set a property.
        /// </summary>
        public Payee1095B()
        { SetDefaultValues(); }
        /// <summary>
        /// Month-flag string of individual 16. Setting it notifies the name, TIN, DOB, All and Jan
        /// to Dec properties of individual 16, then itself, so a listener of any one of them
        /// re-reads after the change.
        /// </summary>
        public string Individual16Months
        {
            get { return individual16Months; }
            set
            {
                // The ordinal comparison is case-sensitive and treats two nulls as equal, so an
                // unchanged value returns before anything is stored or raised.
                if (string.Equals(individual16Months, value, StringComparison.Ordinal)) return;
                individual16Months = value;
                OnPropertyChanged(nameof(Individual16Name));
                OnPropertyChanged(nameof(Individual16Tin));
                OnPropertyChanged(nameof(Individual16Dob));
                OnPropertyChanged(nameof(Individual16All));
                OnPropertyChanged(nameof(Individual16Jan));
                OnPropertyChanged(nameof(Individual16Feb));
                OnPropertyChanged(nameof(Individual16Mar));
                OnPropertyChanged(nameof(Individual16Apr));
                OnPropertyChanged(nameof(Individual16May));
                OnPropertyChanged(nameof(Individual16Jun));
                OnPropertyChanged(nameof(Individual16Jul));
                OnPropertyChanged(nameof(Individual16Aug));
                OnPropertyChanged(nameof(Individual16Sep));
                OnPropertyChanged(nameof(Individual16Oct));
                OnPropertyChanged(nameof(Individual16Nov));
                OnPropertyChanged(nameof(Individual16Dec));
                OnPropertyChanged(nameof(Individual16Months));
            }
        }
        /// <summary>
        /// Name of individual 17. This setter, and the TIN, DOB and Months setters below, notify
        /// the other fields of individual 17 and all of its month flags first, then the changed
        /// property last.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 39a: Name")]
        public string Individual17Name
        {
            get { return individual17Name; }
            set
            {
                // Returning early on an equal value keeps a write-back of the same text from
                // raising a burst of seventeen notifications.
                if (string.Equals(individual17Name, value, StringComparison.Ordinal)) return;
                individual17Name = value;
                OnPropertyChanged(nameof(Individual17Tin));
                OnPropertyChanged(nameof(Individual17Dob));
                OnPropertyChanged(nameof(Individual17Months));
                OnPropertyChanged(nameof(Individual17All));
                OnPropertyChanged(nameof(Individual17Jan));
                OnPropertyChanged(nameof(Individual17Feb));
                OnPropertyChanged(nameof(Individual17Mar));
                OnPropertyChanged(nameof(Individual17Apr));
                OnPropertyChanged(nameof(Individual17May));
                OnPropertyChanged(nameof(Individual17Jun));
                OnPropertyChanged(nameof(Individual17Jul));
                OnPropertyChanged(nameof(Individual17Aug));
                OnPropertyChanged(nameof(Individual17Sep));
                OnPropertyChanged(nameof(Individual17Oct));
                OnPropertyChanged(nameof(Individual17Nov));
                OnPropertyChanged(nameof(Individual17Dec));
                OnPropertyChanged(nameof(Individual17Name));
            }
        }
        /// <summary>
        /// TIN of individual 17, kept as text exactly as entered; the setter does no format or
        /// length check.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 39b: SSN or other TIN")]
        public string Individual17Tin
        {
            get { return individual17Tin; }
            set
            {
                if (string.Equals(individual17Tin, value, StringComparison.Ordinal)) return;
                individual17Tin = value;
                OnPropertyChanged(nameof(Individual17Name));
                OnPropertyChanged(nameof(Individual17Dob));
                OnPropertyChanged(nameof(Individual17Months));
                OnPropertyChanged(nameof(Individual17All));
                OnPropertyChanged(nameof(Individual17Jan));
                OnPropertyChanged(nameof(Individual17Feb));
                OnPropertyChanged(nameof(Individual17Mar));
                OnPropertyChanged(nameof(Individual17Apr));
                OnPropertyChanged(nameof(Individual17May));
                OnPropertyChanged(nameof(Individual17Jun));
                OnPropertyChanged(nameof(Individual17Jul));
                OnPropertyChanged(nameof(Individual17Aug));
                OnPropertyChanged(nameof(Individual17Sep));
                OnPropertyChanged(nameof(Individual17Oct));
                OnPropertyChanged(nameof(Individual17Nov));
                OnPropertyChanged(nameof(Individual17Dec));
                OnPropertyChanged(nameof(Individual17Tin));
            }
        }
        /// <summary>
        /// Date of birth of individual 17; null means no date is set.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 39c: DOB (MM/DD/YYYY)")]
        public DateTime? Individual17Dob
        {
            get { return individual17Dob; }
            set
            {
                // The lifted == on DateTime? counts two nulls as equal and null against a date as
                // different, so clearing an empty date raises nothing, while clearing a set date
                // notifies the whole group.
                if (individual17Dob == value) return;
                individual17Dob = value;
                OnPropertyChanged(nameof(Individual17Name));
                OnPropertyChanged(nameof(Individual17Tin));
                OnPropertyChanged(nameof(Individual17Months));
                OnPropertyChanged(nameof(Individual17All));
                OnPropertyChanged(nameof(Individual17Jan));
                OnPropertyChanged(nameof(Individual17Feb));
                OnPropertyChanged(nameof(Individual17Mar));
                OnPropertyChanged(nameof(Individual17Apr));
                OnPropertyChanged(nameof(Individual17May));
                OnPropertyChanged(nameof(Individual17Jun));
                OnPropertyChanged(nameof(Individual17Jul));
                OnPropertyChanged(nameof(Individual17Aug));
                OnPropertyChanged(nameof(Individual17Sep));
                OnPropertyChanged(nameof(Individual17Oct));
                OnPropertyChanged(nameof(Individual17Nov));
                OnPropertyChanged(nameof(Individual17Dec));
                OnPropertyChanged(nameof(Individual17Dob));
            }
        }
        /// <summary>
        /// Month-flag string of individual 17 in the GetMonth/SetMonth layout. Its setter is what a
        /// month or All change lands in, so it notifies All and every month as well as the name,
        /// TIN and DOB.
        /// </summary>
        public string Individual17Months
        {
            get { return individual17Months; }
            set
            {
                // A string equal to the stored one, such as SetMonth returning the same flags,
                // raises no events.
                if (string.Equals(individual17Months, value, StringComparison.Ordinal)) return;
                individual17Months = value;
                OnPropertyChanged(nameof(Individual17Name));
                OnPropertyChanged(nameof(Individual17Tin));
                OnPropertyChanged(nameof(Individual17Dob));
                OnPropertyChanged(nameof(Individual17All));
                OnPropertyChanged(nameof(Individual17Jan));
                OnPropertyChanged(nameof(Individual17Feb));
                OnPropertyChanged(nameof(Individual17Mar));
                OnPropertyChanged(nameof(Individual17Apr));
                OnPropertyChanged(nameof(Individual17May));
                OnPropertyChanged(nameof(Individual17Jun));
                OnPropertyChanged(nameof(Individual17Jul));
                OnPropertyChanged(nameof(Individual17Aug));
                OnPropertyChanged(nameof(Individual17Sep));
                OnPropertyChanged(nameof(Individual17Oct));
                OnPropertyChanged(nameof(Individual17Nov));
                OnPropertyChanged(nameof(Individual17Dec));
                OnPropertyChanged(nameof(Individual17Months));
            }
        }
        /// <summary>
        /// Name of individual 18. It follows the same notify-the-whole-group pattern as individual
        /// 17, with every event name taken from the Individual18 set.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 40a: Name")]
        public string Individual18Name
        {
            get { return individual18Name; }
            set
            {
                if (string.Equals(individual18Name, value, StringComparison.Ordinal)) return;
                individual18Name = value;
                OnPropertyChanged(nameof(Individual18Tin));
                OnPropertyChanged(nameof(Individual18Dob));
                OnPropertyChanged(nameof(Individual18Months));
                OnPropertyChanged(nameof(Individual18All));
                OnPropertyChanged(nameof(Individual18Jan));
                OnPropertyChanged(nameof(Individual18Feb));
                OnPropertyChanged(nameof(Individual18Mar));
                OnPropertyChanged(nameof(Individual18Apr));
                OnPropertyChanged(nameof(Individual18May));
                OnPropertyChanged(nameof(Individual18Jun));
                OnPropertyChanged(nameof(Individual18Jul));
                OnPropertyChanged(nameof(Individual18Aug));
                OnPropertyChanged(nameof(Individual18Sep));
                OnPropertyChanged(nameof(Individual18Oct));
                OnPropertyChanged(nameof(Individual18Nov));
                OnPropertyChanged(nameof(Individual18Dec));
                OnPropertyChanged(nameof(Individual18Name));
            }
        }
        /// <summary>
        /// TIN of individual 18, stored as given. A change notifies the other fields and month
        /// flags of individual 18.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 40b: SSN or other TIN")]
        public string Individual18Tin
        {
            get { return individual18Tin; }
            set
            {
                if (string.Equals(individual18Tin, value, StringComparison.Ordinal)) return;
                individual18Tin = value;
                OnPropertyChanged(nameof(Individual18Name));
                OnPropertyChanged(nameof(Individual18Dob));
                OnPropertyChanged(nameof(Individual18Months));
                OnPropertyChanged(nameof(Individual18All));
                OnPropertyChanged(nameof(Individual18Jan));
                OnPropertyChanged(nameof(Individual18Feb));
                OnPropertyChanged(nameof(Individual18Mar));
                OnPropertyChanged(nameof(Individual18Apr));
                OnPropertyChanged(nameof(Individual18May));
                OnPropertyChanged(nameof(Individual18Jun));
                OnPropertyChanged(nameof(Individual18Jul));
                OnPropertyChanged(nameof(Individual18Aug));
                OnPropertyChanged(nameof(Individual18Sep));
                OnPropertyChanged(nameof(Individual18Oct));
                OnPropertyChanged(nameof(Individual18Nov));
                OnPropertyChanged(nameof(Individual18Dec));
                OnPropertyChanged(nameof(Individual18Tin));
            }
        }
        /// <summary>
        /// Date of birth of individual 18; equal values, including two nulls, return early.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 40c: DOB (MM/DD/YYYY)")]
        public DateTime? Individual18Dob
        {
            get { return individual18Dob; }
            set
            {
                if (individual18Dob == value) return;
                individual18Dob = value;
                OnPropertyChanged(nameof(Individual18Name));
                OnPropertyChanged(nameof(Individual18Tin));
                OnPropertyChanged(nameof(Individual18Months));
                OnPropertyChanged(nameof(Individual18All));
                OnPropertyChanged(nameof(Individual18Jan));
                OnPropertyChanged(nameof(Individual18Feb));
                OnPropertyChanged(nameof(Individual18Mar));
                OnPropertyChanged(nameof(Individual18Apr));
                OnPropertyChanged(nameof(Individual18May));
                OnPropertyChanged(nameof(Individual18Jun));
                OnPropertyChanged(nameof(Individual18Jul));
                OnPropertyChanged(nameof(Individual18Aug));
                OnPropertyChanged(nameof(Individual18Sep));
                OnPropertyChanged(nameof(Individual18Oct));
                OnPropertyChanged(nameof(Individual18Nov));
                OnPropertyChanged(nameof(Individual18Dec));
                OnPropertyChanged(nameof(Individual18Dob));
            }
        }
        /// <summary>
        /// Month-flag string of individual 18. Its setter notifies name, TIN, DOB, All and each
        /// month so that the flags bound to it refresh.
        /// </summary>
        public string Individual18Months
        {
            get { return individual18Months; }
            set
            {
                if (string.Equals(individual18Months, value, StringComparison.Ordinal)) return;
                individual18Months = value;
                OnPropertyChanged(nameof(Individual18Name));
                OnPropertyChanged(nameof(Individual18Tin));
                OnPropertyChanged(nameof(Individual18Dob));
                OnPropertyChanged(nameof(Individual18All));
                OnPropertyChanged(nameof(Individual18Jan));
                OnPropertyChanged(nameof(Individual18Feb));
                OnPropertyChanged(nameof(Individual18Mar));
                OnPropertyChanged(nameof(Individual18Apr));
                OnPropertyChanged(nameof(Individual18May));
                OnPropertyChanged(nameof(Individual18Jun));
                OnPropertyChanged(nameof(Individual18Jul));
                OnPropertyChanged(nameof(Individual18Aug));
                OnPropertyChanged(nameof(Individual18Sep));
                OnPropertyChanged(nameof(Individual18Oct));
                OnPropertyChanged(nameof(Individual18Nov));
                OnPropertyChanged(nameof(Individual18Dec));
                OnPropertyChanged(nameof(Individual18Months));
            }
        }
        /// <summary>
        /// Overload for boolean callers: true becomes "Y" and false becomes "N" before the string
        /// version does the work, so both paths share the same padding and exclusivity rules.
        /// </summary>
        protected string SetMonth(byte indIdx, string months, byte month, bool value)
        {
            return SetMonth(indIdx, months, month, value ? "Y" : "N");
        }
        /// <summary>
        /// Returns a new month-flag string with one slot changed and does not store it; the caller
        /// assigns the result. indIdx is used only to build event names such as "Individual2All".
        /// Example: months "NY", month 5, value "Y" gives "NYNNNY" when the converted character is
        /// 'Y', because All is already 'N'.
        /// </summary>
        protected string SetMonth(byte indIdx, string months, byte month, string value)
        {
            // Building from a StringBuilder lets a null months string count as empty, so a missing
            // string is padded like a short one.
            StringBuilder sb = new StringBuilder(months);
            // A string too short to hold index month is padded first; otherwise the indexed write
            // below would throw.
            if (sb.Length <= month)
            {// add sufficient characters if necessary
                // Appends month - Length + 1 'N' characters. For "NY" and month 5 that is 5 - 2 +
                // 1 = 4, giving length 6 so index 5 exists.
                sb.Append("N"[0], month - sb.Length + 1);
            }
            // Only the first character of ConvertValueToYesNo's result is written at the slot; the
            // exclusivity rules below act only when that character is 'Y'.
            sb[month] = ConvertValueToYesNo(value)[0];
            // Unchecking, meaning any character other than 'Y', changes just this slot and leaves
            // All and the other months as they are.
            if (sb[month] == "Y"[0])
            {
                // Checking All clears the months by cutting the string back to its first
                // character, since GetMonth reports "N" for any index past the end.
                if (month == 0)
                {// "All" is checked, so make sure that the "rest" are off
                    // Each pass removes the last character, whose index equals the new length, so
                    // the month notified always matches the slot removed. Example: "YNYN" drops to
                    // length 3 (Mar), then 2 (Feb), then 1 (Jan), leaving "Y".
                    while (sb.Length > 1)
                    {
                        // The events inside this loop fire before the caller stores the returned
                        // string.
                        sb.Length--;
                        // A new length of 1 means index 1, January, was removed, up to 12 for
                        // December; a longer string loses extra characters with no event.
                        if (sb.Length == 1)
                            OnPropertyChanged(string.Format("Individual{0}Jan", indIdx));
                        else if (sb.Length == 2)
                            OnPropertyChanged(string.Format("Individual{0}Feb", indIdx));
                        else if (sb.Length == 3)
                            OnPropertyChanged(string.Format("Individual{0}Mar", indIdx));
                        else if (sb.Length == 4)
                            OnPropertyChanged(string.Format("Individual{0}Apr", indIdx));
                        else if (sb.Length == 5)
                            OnPropertyChanged(string.Format("Individual{0}May", indIdx));
                        else if (sb.Length == 6)
                            OnPropertyChanged(string.Format("Individual{0}Jun", indIdx));
                        else if (sb.Length == 7)
                            OnPropertyChanged(string.Format("Individual{0}Jul", indIdx));
                        else if (sb.Length == 8)
                            OnPropertyChanged(string.Format("Individual{0}Aug", indIdx));
                        else if (sb.Length == 9)
                            OnPropertyChanged(string.Format("Individual{0}Sep", indIdx));
                        else if (sb.Length == 10)
                            OnPropertyChanged(string.Format("Individual{0}Oct", indIdx));
                        else if (sb.Length == 11)
                            OnPropertyChanged(string.Format("Individual{0}Nov", indIdx));
                        else if (sb.Length == 12)
                            OnPropertyChanged(string.Format("Individual{0}Dec", indIdx));
                    }
                }
                else if (sb[0] != "N"[0])
                {// One of the "rest" was checked, so make sure that "All" is off
                    // Any first character other than 'N', not just 'Y', is reset to 'N' when a
                    // month is checked.
                    sb[0] = "N"[0];
                    // Only the All notification is raised here; the changed month is notified by
                    // the property that called SetMonth.
                    OnPropertyChanged(string.Format("Individual{0}All", indIdx));

                }
            }
            // The result may be longer than the input because of padding, or exactly one character
            // long after All was checked.
            return sb.ToString();
        }
        /// <summary>
        /// Reads one flag from a month-flag string: index 0 is All and 1 to 12 are the months. Only
        /// an exact 'Y' yields "Y"; null, a string too short to reach the index, lowercase 'y' or
        /// any other character all yield "N".
        /// </summary>
        protected string GetMonth(string months, byte month)
        {
            // The length check comes first, so the indexer below is never reached with an index
            // past the end of the string.
            if (months == null || (months != null && months.Length <= month))
                return "N";
            else if (months == null || months.Length < month || months[month] != "Y"[0])
                return "N";
            else
                return "Y";
        }
        /// <summary>
        /// NotMapped excludes this flag from mapping; the data lives only in Individual1Months,
        /// index 0.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23d: All 12 Months (Y/N)"), NotMapped]
        public string Individual1All
        {
            // Always returns "Y" or "N", even when Individual1Months is null or short.
            get { return GetMonth(Individual1Months, 0); }
            set
            {
                // The comparison is made with the normalized getter value. Setting "N" on a slot
                // that reads "N" returns here and leaves the string unpadded, while "y" differs
                // from "Y" and goes on to SetMonth.
                if (string.Equals(Individual1All, value, StringComparison.Ordinal)) return;
                // The rebuilt string is assigned through the Individual1Months property, not its
                // field, so that property's setter runs.
                Individual1Months = SetMonth(1, Individual1Months, 0, value);
                // Raised after the Months assignment, so a listener that reads Individual1All sees
                // the stored result.
                OnPropertyChanged(nameof(Individual1All));
            }
        }
        /// <summary>
        /// January of individual 1 is index 1. Checking it clears All through SetMonth.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23e: Jan (Y/N)"), NotMapped]
        public string Individual1Jan
        {
            get { return GetMonth(Individual1Months, 1); }
            set
            {
                if (string.Equals(Individual1Jan, value, StringComparison.Ordinal)) return;
                Individual1Months = SetMonth(1, Individual1Months, 1, value);
                OnPropertyChanged(nameof(Individual1Jan));
            }
        }
        /// <summary>
        /// February, index 2. Checking it on a string of length 1 pads the string to "NN" first, or
        /// "YN" if All was set, before All is cleared.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23e: Feb (Y/N)"), NotMapped]
        public string Individual1Feb
        {
            get { return GetMonth(Individual1Months, 2); }
            set
            {
                if (string.Equals(Individual1Feb, value, StringComparison.Ordinal)) return;
                Individual1Months = SetMonth(1, Individual1Months, 2, value);
                OnPropertyChanged(nameof(Individual1Feb));
            }
        }
        /// <summary>
        /// March of individual 1, index 3; it follows the same rules as January.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23e: Mar (Y/N)"), NotMapped]
        public string Individual1Mar
        {
            get { return GetMonth(Individual1Months, 3); }
            set
            {
                if (string.Equals(Individual1Mar, value, StringComparison.Ordinal)) return;
                Individual1Months = SetMonth(1, Individual1Months, 3, value);
                OnPropertyChanged(nameof(Individual1Mar));
            }
        }
        /// <summary>
        /// April of individual 1, index 4.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23e: Apr (Y/N)"), NotMapped]
        public string Individual1Apr
        {
            get { return GetMonth(Individual1Months, 4); }
            set
            {
                if (string.Equals(Individual1Apr, value, StringComparison.Ordinal)) return;
                Individual1Months = SetMonth(1, Individual1Months, 4, value);
                OnPropertyChanged(nameof(Individual1Apr));
            }
        }
        /// <summary>
        /// May of individual 1, index 5.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23e: May (Y/N)"), NotMapped]
        public string Individual1May
        {
            get { return GetMonth(Individual1Months, 5); }
            set
            {
                if (string.Equals(Individual1May, value, StringComparison.Ordinal)) return;
                Individual1Months = SetMonth(1, Individual1Months, 5, value);
                OnPropertyChanged(nameof(Individual1May));
            }
        }
        /// <summary>
        /// June of individual 1, index 6.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23e: Jun (Y/N)"), NotMapped]
        public string Individual1Jun
        {
            get { return GetMonth(Individual1Months, 6); }
            set
            {
                if (string.Equals(Individual1Jun, value, StringComparison.Ordinal)) return;
                Individual1Months = SetMonth(1, Individual1Months, 6, value);
                OnPropertyChanged(nameof(Individual1Jun));
            }
        }
        /// <summary>
        /// July of individual 1, index 7.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23e: Jul (Y/N)"), NotMapped]
        public string Individual1Jul
        {
            get { return GetMonth(Individual1Months, 7); }
            set
            {
                if (string.Equals(Individual1Jul, value, StringComparison.Ordinal)) return;
                Individual1Months = SetMonth(1, Individual1Months, 7, value);
                OnPropertyChanged(nameof(Individual1Jul));
            }
        }
        /// <summary>
        /// August of individual 1, index 8.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23e: Aug (Y/N)"), NotMapped]
        public string Individual1Aug
        {
            get { return GetMonth(Individual1Months, 8); }
            set
            {
                if (string.Equals(Individual1Aug, value, StringComparison.Ordinal)) return;
                Individual1Months = SetMonth(1, Individual1Months, 8, value);
                OnPropertyChanged(nameof(Individual1Aug));
            }
        }
        /// <summary>
        /// September of individual 1, index 9.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23e: Sep (Y/N)"), NotMapped]
        public string Individual1Sep
        {
            get { return GetMonth(Individual1Months, 9); }
            set
            {
                if (string.Equals(Individual1Sep, value, StringComparison.Ordinal)) return;
                Individual1Months = SetMonth(1, Individual1Months, 9, value);
                OnPropertyChanged(nameof(Individual1Sep));
            }
        }
        /// <summary>
        /// October of individual 1, index 10.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23e: Oct (Y/N)"), NotMapped]
        public string Individual1Oct
        {
            get { return GetMonth(Individual1Months, 10); }
            set
            {
                if (string.Equals(Individual1Oct, value, StringComparison.Ordinal)) return;
                Individual1Months = SetMonth(1, Individual1Months, 10, value);
                OnPropertyChanged(nameof(Individual1Oct));
            }
        }
        /// <summary>
        /// November of individual 1, index 11.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23e: Nov (Y/N)"), NotMapped]
        public string Individual1Nov
        {
            get { return GetMonth(Individual1Months, 11); }
            set
            {
                if (string.Equals(Individual1Nov, value, StringComparison.Ordinal)) return;
                Individual1Months = SetMonth(1, Individual1Months, 11, value);
                OnPropertyChanged(nameof(Individual1Nov));
            }
        }
        /// <summary>
        /// December of individual 1 is the highest index, 12, so a full month-flag string is 13
        /// characters long.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 23e: Dec (Y/N)"), NotMapped]
        public string Individual1Dec
        {
            get { return GetMonth(Individual1Months, 12); }
            set
            {
                if (string.Equals(Individual1Dec, value, StringComparison.Ordinal)) return;
                Individual1Months = SetMonth(1, Individual1Months, 12, value);
                OnPropertyChanged(nameof(Individual1Dec));
            }
        }
        /// <summary>
        /// Individual 2 repeats the pattern of individual 1 over Individual2Months. The 2 passed to
        /// SetMonth names the events it raises, such as "Individual2Jan" when All is checked.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24d: All 12 Months (Y/N)"), NotMapped]
        public string Individual2All
        {
            // Index 0 of Individual2Months; "N" when the string is null or empty.
            get { return GetMonth(Individual2Months, 0); }
            set
            {
                if (string.Equals(Individual2All, value, StringComparison.Ordinal)) return;
                // When All is checked, SetMonth truncates the string and raises month events for
                // individual 2 before the result is stored here.
                Individual2Months = SetMonth(2, Individual2Months, 0, value);
                OnPropertyChanged(nameof(Individual2All));
            }
        }
        /// <summary>
        /// January of individual 2, index 1.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24e: Jan (Y/N)"), NotMapped]
        public string Individual2Jan
        {
            get { return GetMonth(Individual2Months, 1); }
            set
            {
                if (string.Equals(Individual2Jan, value, StringComparison.Ordinal)) return;
                Individual2Months = SetMonth(2, Individual2Months, 1, value);
                OnPropertyChanged(nameof(Individual2Jan));
            }
        }
        /// <summary>
        /// February of individual 2, index 2.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24e: Feb (Y/N)"), NotMapped]
        public string Individual2Feb
        {
            get { return GetMonth(Individual2Months, 2); }
            set
            {
                if (string.Equals(Individual2Feb, value, StringComparison.Ordinal)) return;
                Individual2Months = SetMonth(2, Individual2Months, 2, value);
                OnPropertyChanged(nameof(Individual2Feb));
            }
        }
        /// <summary>
        /// March of individual 2, index 3.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24e: Mar (Y/N)"), NotMapped]
        public string Individual2Mar
        {
            get { return GetMonth(Individual2Months, 3); }
            set
            {
                if (string.Equals(Individual2Mar, value, StringComparison.Ordinal)) return;
                Individual2Months = SetMonth(2, Individual2Months, 3, value);
                OnPropertyChanged(nameof(Individual2Mar));
            }
        }
        /// <summary>
        /// April of individual 2, index 4.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24e: Apr (Y/N)"), NotMapped]
        public string Individual2Apr
        {
            get { return GetMonth(Individual2Months, 4); }
            set
            {
                if (string.Equals(Individual2Apr, value, StringComparison.Ordinal)) return;
                Individual2Months = SetMonth(2, Individual2Months, 4, value);
                OnPropertyChanged(nameof(Individual2Apr));
            }
        }
        /// <summary>
        /// May of individual 2, index 5.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24e: May (Y/N)"), NotMapped]
        public string Individual2May
        {
            get { return GetMonth(Individual2Months, 5); }
            set
            {
                if (string.Equals(Individual2May, value, StringComparison.Ordinal)) return;
                Individual2Months = SetMonth(2, Individual2Months, 5, value);
                OnPropertyChanged(nameof(Individual2May));
            }
        }
        /// <summary>
        /// June of individual 2, index 6.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24e: Jun (Y/N)"), NotMapped]
        public string Individual2Jun
        {
            get { return GetMonth(Individual2Months, 6); }
            set
            {
                if (string.Equals(Individual2Jun, value, StringComparison.Ordinal)) return;
                Individual2Months = SetMonth(2, Individual2Months, 6, value);
                OnPropertyChanged(nameof(Individual2Jun));
            }
        }
        /// <summary>
        /// July of individual 2, index 7.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24e: Jul (Y/N)"), NotMapped]
        public string Individual2Jul
        {
            get { return GetMonth(Individual2Months, 7); }
            set
            {
                if (string.Equals(Individual2Jul, value, StringComparison.Ordinal)) return;
                Individual2Months = SetMonth(2, Individual2Months, 7, value);
                OnPropertyChanged(nameof(Individual2Jul));
            }
        }
        /// <summary>
        /// August of individual 2, index 8.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24e: Aug (Y/N)"), NotMapped]
        public string Individual2Aug
        {
            get { return GetMonth(Individual2Months, 8); }
            set
            {
                if (string.Equals(Individual2Aug, value, StringComparison.Ordinal)) return;
                Individual2Months = SetMonth(2, Individual2Months, 8, value);
                OnPropertyChanged(nameof(Individual2Aug));
            }
        }
        /// <summary>
        /// September of individual 2, index 9.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24e: Sep (Y/N)"), NotMapped]
        public string Individual2Sep
        {
            get { return GetMonth(Individual2Months, 9); }
            set
            {
                if (string.Equals(Individual2Sep, value, StringComparison.Ordinal)) return;
                Individual2Months = SetMonth(2, Individual2Months, 9, value);
                OnPropertyChanged(nameof(Individual2Sep));
            }
        }
        /// <summary>
        /// October of individual 2, index 10.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24e: Oct (Y/N)"), NotMapped]
        public string Individual2Oct
        {
            get { return GetMonth(Individual2Months, 10); }
            set
            {
                if (string.Equals(Individual2Oct, value, StringComparison.Ordinal)) return;
                Individual2Months = SetMonth(2, Individual2Months, 10, value);
                OnPropertyChanged(nameof(Individual2Oct));
            }
        }
        /// <summary>
        /// November of individual 2, index 11.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24e: Nov (Y/N)"), NotMapped]
        public string Individual2Nov
        {
            get { return GetMonth(Individual2Months, 11); }
            set
            {
                if (string.Equals(Individual2Nov, value, StringComparison.Ordinal)) return;
                Individual2Months = SetMonth(2, Individual2Months, 11, value);
                OnPropertyChanged(nameof(Individual2Nov));
            }
        }
        /// <summary>
        /// December of individual 2, index 12, the last slot in the string.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 24e: Dec (Y/N)"), NotMapped]
        public string Individual2Dec
        {
            get { return GetMonth(Individual2Months, 12); }
            set
            {
                if (string.Equals(Individual2Dec, value, StringComparison.Ordinal)) return;
                Individual2Months = SetMonth(2, Individual2Months, 12, value);
                OnPropertyChanged(nameof(Individual2Dec));
            }
        }
        /// <summary>
        /// Individual 3 follows the same layout over Individual3Months, with 3 passed to SetMonth
        /// for its event names.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 25d: All 12 Months (Y/N)"), NotMapped]
        public string Individual3All
        {
            get { return GetMonth(Individual3Months, 0); }
            set
            {
                if (string.Equals(Individual3All, value, StringComparison.Ordinal)) return;
                Individual3Months = SetMonth(3, Individual3Months, 0, value);
                OnPropertyChanged(nameof(Individual3All));
            }
        }
        /// <summary>
        /// January of individual 3, index 1.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 25e: Jan (Y/N)"), NotMapped]
        public string Individual3Jan
        {
            get { return GetMonth(Individual3Months, 1); }
            set
            {
                if (string.Equals(Individual3Jan, value, StringComparison.Ordinal)) return;
                Individual3Months = SetMonth(3, Individual3Months, 1, value);
                OnPropertyChanged(nameof(Individual3Jan));
            }
        }
        /// <summary>
        /// February of individual 3, index 2.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 25e: Feb (Y/N)"), NotMapped]
        public string Individual3Feb
        {
            get { return GetMonth(Individual3Months, 2); }
            set
            {
                if (string.Equals(Individual3Feb, value, StringComparison.Ordinal)) return;
                Individual3Months = SetMonth(3, Individual3Months, 2, value);
                OnPropertyChanged(nameof(Individual3Feb));
            }
        }
        /// <summary>
        /// March of individual 3, index 3.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 25e: Mar (Y/N)"), NotMapped]
        public string Individual3Mar
        {
            get { return GetMonth(Individual3Months, 3); }
            set
            {
                if (string.Equals(Individual3Mar, value, StringComparison.Ordinal)) return;
                Individual3Months = SetMonth(3, Individual3Months, 3, value);
                OnPropertyChanged(nameof(Individual3Mar));
            }
        }
        /// <summary>
        /// April of individual 3, index 4. Checking it clears the All flag of individual 3 if it
        /// was set.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 25e: Apr (Y/N)"), NotMapped]
        public string Individual3Apr
        {
            get { return GetMonth(Individual3Months, 4); }
            set
            {
                if (string.Equals(Individual3Apr, value, StringComparison.Ordinal)) return;
                Individual3Months = SetMonth(3, Individual3Months, 4, value);
                OnPropertyChanged(nameof(Individual3Apr));
            }
        }
    }
}

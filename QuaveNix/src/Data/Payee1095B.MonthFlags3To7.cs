/*
 * Exposes each month of several packed per-individual coverage values as its own string property,
 * so a form or grid can bind one Y/N cell per box. Every property here follows one pattern. The
 * getter passes the packed IndividualNMonths value and a slot index to GetMonth. The setter skips
 * unchanged input, builds a new packed value through SetMonth, stores it back and raises a change
 * notification. Slot 0 backs the All 12 Months box and slots 1 to 12 back January to December, and
 * the wrappers hold no field of their own.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
    public partial class Payee1095B : Payee
    {
        /// <summary>
        /// Individual3May works on slot 5 of Individual3Months. NotMapped, from the data
        /// annotations schema namespace, tells a mapper such as Entity Framework to skip this
        /// computed property, so writes reach storage only through the packed Individual3Months
        /// value it updates.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 25e: May (Y/N)")]
        public string Individual3May
        {
            // The slot index equals the calendar month number, so May is 5 with no offset. The
            // string returned is whatever GetMonth extracts; nothing here converts it to Y or N.
            get => GetMonth(Individual3Months, 5);
            set
            {
                // Compares the incoming value with the current one before any write. The static
                // string.Equals treats two nulls as equal and compares ordinally, so "y" and "Y"
                // differ and a case change still causes a write and a notification. When they are
                // equal the setter returns and raises nothing, which keeps bound views from
                // reacting to no-op edits.
                if (string.Equals(Individual3May, value, StringComparison.Ordinal)) return;
                // SetMonth receives the old packed value and returns a new one, which replaces
                // Individual3Months whole; the setter never edits the packed value in place. The
                // leading 2 is passed unchanged by every setter in this file.
                Individual3Months = SetMonth(2, Individual3Months, 5, value);
                // Raised after the assignment, so a listener that reads Individual3May in response
                // already sees the new packed value. Only this property's name is announced; the
                // sibling properties that read the same packed value are not named here.
                OnPropertyChanged(nameof(Individual3May));
            }
        }

        /// <summary>
        /// Same pattern as Individual3May, bound to slot 6 of Individual3Months for June.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 25e: Jun (Y/N)")]
        public string Individual3Jun
        {
            get => GetMonth(Individual3Months, 6);
            set
            {
                // Reading Individual3Jun goes back through the getter, so the comparison is
                // against GetMonth's current view of slot 6, not against a cached copy.
                if (string.Equals(Individual3Jun, value, StringComparison.Ordinal)) return;
                Individual3Months = SetMonth(2, Individual3Months, 6, value);
                OnPropertyChanged(nameof(Individual3Jun));
            }
        }

        [NotMapped]
        [QuaveNix(ShortDescription = "Box 25e: Jul (Y/N)")]
        public string Individual3Jul
        {
            get => GetMonth(Individual3Months, 7);
            set
            {
                if (string.Equals(Individual3Jul, value, StringComparison.Ordinal)) return;
                // Example: if slot 7 currently reads "N" and "Y" is assigned, the check fails,
                // SetMonth(2, Individual3Months, 7, "Y") yields the new packed value, that value
                // is stored, and the notification names Individual3Jul.
                Individual3Months = SetMonth(2, Individual3Months, 7, value);
                OnPropertyChanged(nameof(Individual3Jul));
            }
        }

        /// <summary>
        /// Slot 8 of Individual3Months for August.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 25e: Aug (Y/N)")]
        public string Individual3Aug
        {
            get => GetMonth(Individual3Months, 8);
            set
            {
                if (string.Equals(Individual3Aug, value, StringComparison.Ordinal)) return;
                Individual3Months = SetMonth(2, Individual3Months, 8, value);
                OnPropertyChanged(nameof(Individual3Aug));
            }
        }

        /// <summary>
        /// Slot 9 of Individual3Months for September.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 25e: Sep (Y/N)")]
        public string Individual3Sep
        {
            get => GetMonth(Individual3Months, 9);
            set
            {
                if (string.Equals(Individual3Sep, value, StringComparison.Ordinal)) return;
                Individual3Months = SetMonth(2, Individual3Months, 9, value);
                OnPropertyChanged(nameof(Individual3Sep));
            }
        }

        /// <summary>
        /// Slot 10 of Individual3Months for October; two-digit months use the same index rule as
        /// single-digit ones.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 25e: Oct (Y/N)")]
        public string Individual3Oct
        {
            get => GetMonth(Individual3Months, 10);
            set
            {
                if (string.Equals(Individual3Oct, value, StringComparison.Ordinal)) return;
                Individual3Months = SetMonth(2, Individual3Months, 10, value);
                OnPropertyChanged(nameof(Individual3Oct));
            }
        }

        /// <summary>
        /// Slot 11 of Individual3Months for November.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 25e: Nov (Y/N)")]
        public string Individual3Nov
        {
            get => GetMonth(Individual3Months, 11);
            set
            {
                if (string.Equals(Individual3Nov, value, StringComparison.Ordinal)) return;
                Individual3Months = SetMonth(2, Individual3Months, 11, value);
                OnPropertyChanged(nameof(Individual3Nov));
            }
        }

        /// <summary>
        /// Slot 12 of Individual3Months for December, the highest index any property here uses, so
        /// each group spans indexes 0 to 12.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 25e: Dec (Y/N)")]
        public string Individual3Dec
        {
            get => GetMonth(Individual3Months, 12);
            set
            {
                if (string.Equals(Individual3Dec, value, StringComparison.Ordinal)) return;
                // Any change to the indexes here must stay in step with the getter on the line
                // above, or reads and writes would address different slots.
                Individual3Months = SetMonth(2, Individual3Months, 12, value);
                OnPropertyChanged(nameof(Individual3Dec));
            }
        }


        /// <summary>
        /// Individual4All begins the Individual4Months group and uses slot 0, the All 12 Months box
        /// 26d, rather than a month. Box numbers follow the individual number plus 22: individual 4
        /// gives box 26, individual 3 gives 25 and individual 7 gives 29; d marks the all-year slot
        /// and e the single months.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26d: All 12 Months (Y/N)")]
        public string Individual4All
        {
            // Index 0 is not a month: GetMonth is asked for the all-year slot of
            // Individual4Months.
            get => GetMonth(Individual4Months, 0);
            set
            {
                if (string.Equals(Individual4All, value, StringComparison.Ordinal)) return;
                // This setter writes slot 0 only and notifies only Individual4All; it sets none of
                // the twelve month properties directly.
                Individual4Months = SetMonth(2, Individual4Months, 0, value);
                OnPropertyChanged(nameof(Individual4All));
            }
        }

        /// <summary>
        /// Slot 1 of Individual4Months, the first month slot, for January.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26e: Jan (Y/N)")]
        public string Individual4Jan
        {
            get => GetMonth(Individual4Months, 1);
            set
            {
                if (string.Equals(Individual4Jan, value, StringComparison.Ordinal)) return;
                // Same replace-whole step as elsewhere: the packed Individual4Months value is
                // rebuilt from its old self plus the new January text.
                Individual4Months = SetMonth(2, Individual4Months, 1, value);
                OnPropertyChanged(nameof(Individual4Jan));
            }
        }

        /// <summary>
        /// Slot 2 of Individual4Months for February.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26e: Feb (Y/N)")]
        public string Individual4Feb
        {
            get => GetMonth(Individual4Months, 2);
            set
            {
                if (string.Equals(Individual4Feb, value, StringComparison.Ordinal)) return;
                Individual4Months = SetMonth(2, Individual4Months, 2, value);
                OnPropertyChanged(nameof(Individual4Feb));
            }
        }

        /// <summary>
        /// Slot 3 of Individual4Months for March.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26e: Mar (Y/N)")]
        public string Individual4Mar
        {
            get => GetMonth(Individual4Months, 3);
            set
            {
                if (string.Equals(Individual4Mar, value, StringComparison.Ordinal)) return;
                Individual4Months = SetMonth(2, Individual4Months, 3, value);
                OnPropertyChanged(nameof(Individual4Mar));
            }
        }

        /// <summary>
        /// Slot 4 of Individual4Months for April.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26e: Apr (Y/N)")]
        public string Individual4Apr
        {
            get => GetMonth(Individual4Months, 4);
            set
            {
                if (string.Equals(Individual4Apr, value, StringComparison.Ordinal)) return;
                Individual4Months = SetMonth(2, Individual4Months, 4, value);
                OnPropertyChanged(nameof(Individual4Apr));
            }
        }

        /// <summary>
        /// Slot 5 of Individual4Months for May.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26e: May (Y/N)")]
        public string Individual4May
        {
            get => GetMonth(Individual4Months, 5);
            set
            {
                // Example: assigning "Y" when GetMonth(Individual4Months, 5) already returns "Y"
                // returns here, so Individual4Months is not reassigned and no notification fires.
                if (string.Equals(Individual4May, value, StringComparison.Ordinal)) return;
                Individual4Months = SetMonth(2, Individual4Months, 5, value);
                OnPropertyChanged(nameof(Individual4May));
            }
        }

        /// <summary>
        /// Slot 6 of Individual4Months for June.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26e: Jun (Y/N)")]
        public string Individual4Jun
        {
            get => GetMonth(Individual4Months, 6);
            set
            {
                if (string.Equals(Individual4Jun, value, StringComparison.Ordinal)) return;
                Individual4Months = SetMonth(2, Individual4Months, 6, value);
                OnPropertyChanged(nameof(Individual4Jun));
            }
        }

        /// <summary>
        /// Slot 7 of Individual4Months for July.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26e: Jul (Y/N)")]
        public string Individual4Jul
        {
            get => GetMonth(Individual4Months, 7);
            set
            {
                if (string.Equals(Individual4Jul, value, StringComparison.Ordinal)) return;
                Individual4Months = SetMonth(2, Individual4Months, 7, value);
                OnPropertyChanged(nameof(Individual4Jul));
            }
        }

        /// <summary>
        /// Slot 8 of Individual4Months for August.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26e: Aug (Y/N)")]
        public string Individual4Aug
        {
            get => GetMonth(Individual4Months, 8);
            set
            {
                if (string.Equals(Individual4Aug, value, StringComparison.Ordinal)) return;
                Individual4Months = SetMonth(2, Individual4Months, 8, value);
                OnPropertyChanged(nameof(Individual4Aug));
            }
        }

        /// <summary>
        /// Slot 9 of Individual4Months for September.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26e: Sep (Y/N)")]
        public string Individual4Sep
        {
            get => GetMonth(Individual4Months, 9);
            set
            {
                if (string.Equals(Individual4Sep, value, StringComparison.Ordinal)) return;
                Individual4Months = SetMonth(2, Individual4Months, 9, value);
                OnPropertyChanged(nameof(Individual4Sep));
            }
        }

        /// <summary>
        /// Slot 10 of Individual4Months for October.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26e: Oct (Y/N)")]
        public string Individual4Oct
        {
            get => GetMonth(Individual4Months, 10);
            set
            {
                if (string.Equals(Individual4Oct, value, StringComparison.Ordinal)) return;
                Individual4Months = SetMonth(2, Individual4Months, 10, value);
                OnPropertyChanged(nameof(Individual4Oct));
            }
        }

        /// <summary>
        /// Slot 11 of Individual4Months for November.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26e: Nov (Y/N)")]
        public string Individual4Nov
        {
            get => GetMonth(Individual4Months, 11);
            set
            {
                if (string.Equals(Individual4Nov, value, StringComparison.Ordinal)) return;
                Individual4Months = SetMonth(2, Individual4Months, 11, value);
                OnPropertyChanged(nameof(Individual4Nov));
            }
        }

        /// <summary>
        /// Slot 12 of Individual4Months for December, closing the individual 4 group.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 26e: Dec (Y/N)")]
        public string Individual4Dec
        {
            get => GetMonth(Individual4Months, 12);
            set
            {
                if (string.Equals(Individual4Dec, value, StringComparison.Ordinal)) return;
                Individual4Months = SetMonth(2, Individual4Months, 12, value);
                // The name passed is the property's own via nameof, so renaming the property keeps
                // the notification string in step.
                OnPropertyChanged(nameof(Individual4Dec));
            }
        }


        /// <summary>
        /// Individual5All uses slot 0 of Individual5Months, box 27d, the all-year flag for
        /// individual 5.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27d: All 12 Months (Y/N)")]
        public string Individual5All
        {
            get => GetMonth(Individual5Months, 0);
            set
            {
                if (string.Equals(Individual5All, value, StringComparison.Ordinal)) return;
                // Writes only the all-year slot of Individual5Months; the month properties below
                // keep reading their own slots of the rebuilt value.
                Individual5Months = SetMonth(2, Individual5Months, 0, value);
                OnPropertyChanged(nameof(Individual5All));
            }
        }

        /// <summary>
        /// Slot 1 of Individual5Months for January, box 27e.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27e: Jan (Y/N)")]
        public string Individual5Jan
        {
            get => GetMonth(Individual5Months, 1);
            set
            {
                if (string.Equals(Individual5Jan, value, StringComparison.Ordinal)) return;
                Individual5Months = SetMonth(2, Individual5Months, 1, value);
                OnPropertyChanged(nameof(Individual5Jan));
            }
        }

        /// <summary>
        /// Slot 2 of Individual5Months for February.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27e: Feb (Y/N)")]
        public string Individual5Feb
        {
            get => GetMonth(Individual5Months, 2);
            set
            {
                if (string.Equals(Individual5Feb, value, StringComparison.Ordinal)) return;
                Individual5Months = SetMonth(2, Individual5Months, 2, value);
                OnPropertyChanged(nameof(Individual5Feb));
            }
        }

        /// <summary>
        /// Slot 3 of Individual5Months for March.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27e: Mar (Y/N)")]
        public string Individual5Mar
        {
            get => GetMonth(Individual5Months, 3);
            set
            {
                if (string.Equals(Individual5Mar, value, StringComparison.Ordinal)) return;
                Individual5Months = SetMonth(2, Individual5Months, 3, value);
                OnPropertyChanged(nameof(Individual5Mar));
            }
        }

        /// <summary>
        /// Slot 4 of Individual5Months for April.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27e: Apr (Y/N)")]
        public string Individual5Apr
        {
            get => GetMonth(Individual5Months, 4);
            set
            {
                if (string.Equals(Individual5Apr, value, StringComparison.Ordinal)) return;
                Individual5Months = SetMonth(2, Individual5Months, 4, value);
                OnPropertyChanged(nameof(Individual5Apr));
            }
        }

        /// <summary>
        /// Slot 5 of Individual5Months for May.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27e: May (Y/N)")]
        public string Individual5May
        {
            get => GetMonth(Individual5Months, 5);
            set
            {
                if (string.Equals(Individual5May, value, StringComparison.Ordinal)) return;
                Individual5Months = SetMonth(2, Individual5Months, 5, value);
                OnPropertyChanged(nameof(Individual5May));
            }
        }

        /// <summary>
        /// Slot 6 of Individual5Months for June.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27e: Jun (Y/N)")]
        public string Individual5Jun
        {
            get => GetMonth(Individual5Months, 6);
            set
            {
                if (string.Equals(Individual5Jun, value, StringComparison.Ordinal)) return;
                Individual5Months = SetMonth(2, Individual5Months, 6, value);
                OnPropertyChanged(nameof(Individual5Jun));
            }
        }

        /// <summary>
        /// Slot 7 of Individual5Months for July.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27e: Jul (Y/N)")]
        public string Individual5Jul
        {
            get => GetMonth(Individual5Months, 7);
            set
            {
                if (string.Equals(Individual5Jul, value, StringComparison.Ordinal)) return;
                Individual5Months = SetMonth(2, Individual5Months, 7, value);
                OnPropertyChanged(nameof(Individual5Jul));
            }
        }

        /// <summary>
        /// Slot 8 of Individual5Months for August.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27e: Aug (Y/N)")]
        public string Individual5Aug
        {
            get => GetMonth(Individual5Months, 8);
            set
            {
                if (string.Equals(Individual5Aug, value, StringComparison.Ordinal)) return;
                Individual5Months = SetMonth(2, Individual5Months, 8, value);
                OnPropertyChanged(nameof(Individual5Aug));
            }
        }

        /// <summary>
        /// Slot 9 of Individual5Months for September.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27e: Sep (Y/N)")]
        public string Individual5Sep
        {
            get => GetMonth(Individual5Months, 9);
            set
            {
                if (string.Equals(Individual5Sep, value, StringComparison.Ordinal)) return;
                Individual5Months = SetMonth(2, Individual5Months, 9, value);
                OnPropertyChanged(nameof(Individual5Sep));
            }
        }

        /// <summary>
        /// Slot 10 of Individual5Months for October.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27e: Oct (Y/N)")]
        public string Individual5Oct
        {
            get => GetMonth(Individual5Months, 10);
            set
            {
                if (string.Equals(Individual5Oct, value, StringComparison.Ordinal)) return;
                Individual5Months = SetMonth(2, Individual5Months, 10, value);
                OnPropertyChanged(nameof(Individual5Oct));
            }
        }

        /// <summary>
        /// Slot 11 of Individual5Months for November.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27e: Nov (Y/N)")]
        public string Individual5Nov
        {
            get => GetMonth(Individual5Months, 11);
            set
            {
                if (string.Equals(Individual5Nov, value, StringComparison.Ordinal)) return;
                Individual5Months = SetMonth(2, Individual5Months, 11, value);
                OnPropertyChanged(nameof(Individual5Nov));
            }
        }

        /// <summary>
        /// Slot 12 of Individual5Months for December, closing the individual 5 group.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 27e: Dec (Y/N)")]
        public string Individual5Dec
        {
            get => GetMonth(Individual5Months, 12);
            set
            {
                if (string.Equals(Individual5Dec, value, StringComparison.Ordinal)) return;
                Individual5Months = SetMonth(2, Individual5Months, 12, value);
                OnPropertyChanged(nameof(Individual5Dec));
            }
        }


        /// <summary>
        /// Individual6All uses slot 0 of Individual6Months, box 28d, the all-year flag for
        /// individual 6.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28d: All 12 Months (Y/N)")]
        public string Individual6All
        {
            get => GetMonth(Individual6Months, 0);
            set
            {
                // A null assigned when the slot already reads null also stops here, since the
                // static string.Equals treats two nulls as equal.
                if (string.Equals(Individual6All, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 0, value);
                OnPropertyChanged(nameof(Individual6All));
            }
        }

        /// <summary>
        /// Slot 1 of Individual6Months for January, box 28e.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28e: Jan (Y/N)")]
        public string Individual6Jan
        {
            get => GetMonth(Individual6Months, 1);
            set
            {
                if (string.Equals(Individual6Jan, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 1, value);
                OnPropertyChanged(nameof(Individual6Jan));
            }
        }

        /// <summary>
        /// Slot 2 of Individual6Months for February.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28e: Feb (Y/N)")]
        public string Individual6Feb
        {
            get => GetMonth(Individual6Months, 2);
            set
            {
                if (string.Equals(Individual6Feb, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 2, value);
                OnPropertyChanged(nameof(Individual6Feb));
            }
        }

        /// <summary>
        /// Slot 3 of Individual6Months for March.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28e: Mar (Y/N)")]
        public string Individual6Mar
        {
            get => GetMonth(Individual6Months, 3);
            set
            {
                if (string.Equals(Individual6Mar, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 3, value);
                OnPropertyChanged(nameof(Individual6Mar));
            }
        }

        /// <summary>
        /// Slot 4 of Individual6Months for April.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28e: Apr (Y/N)")]
        public string Individual6Apr
        {
            get => GetMonth(Individual6Months, 4);
            set
            {
                if (string.Equals(Individual6Apr, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 4, value);
                OnPropertyChanged(nameof(Individual6Apr));
            }
        }

        /// <summary>
        /// Slot 5 of Individual6Months for May.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28e: May (Y/N)")]
        public string Individual6May
        {
            get => GetMonth(Individual6Months, 5);
            set
            {
                if (string.Equals(Individual6May, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 5, value);
                OnPropertyChanged(nameof(Individual6May));
            }
        }

        /// <summary>
        /// Slot 6 of Individual6Months for June.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28e: Jun (Y/N)")]
        public string Individual6Jun
        {
            get => GetMonth(Individual6Months, 6);
            set
            {
                if (string.Equals(Individual6Jun, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 6, value);
                OnPropertyChanged(nameof(Individual6Jun));
            }
        }

        /// <summary>
        /// Slot 7 of Individual6Months for July.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28e: Jul (Y/N)")]
        public string Individual6Jul
        {
            get => GetMonth(Individual6Months, 7);
            set
            {
                if (string.Equals(Individual6Jul, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 7, value);
                OnPropertyChanged(nameof(Individual6Jul));
            }
        }

        /// <summary>
        /// Slot 8 of Individual6Months for August.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28e: Aug (Y/N)")]
        public string Individual6Aug
        {
            get => GetMonth(Individual6Months, 8);
            set
            {
                if (string.Equals(Individual6Aug, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 8, value);
                OnPropertyChanged(nameof(Individual6Aug));
            }
        }

        /// <summary>
        /// Slot 9 of Individual6Months for September.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28e: Sep (Y/N)")]
        public string Individual6Sep
        {
            get => GetMonth(Individual6Months, 9);
            set
            {
                if (string.Equals(Individual6Sep, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 9, value);
                OnPropertyChanged(nameof(Individual6Sep));
            }
        }

        /// <summary>
        /// Slot 10 of Individual6Months for October.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28e: Oct (Y/N)")]
        public string Individual6Oct
        {
            get => GetMonth(Individual6Months, 10);
            set
            {
                if (string.Equals(Individual6Oct, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 10, value);
                OnPropertyChanged(nameof(Individual6Oct));
            }
        }

        /// <summary>
        /// Slot 11 of Individual6Months for November.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28e: Nov (Y/N)")]
        public string Individual6Nov
        {
            get => GetMonth(Individual6Months, 11);
            set
            {
                if (string.Equals(Individual6Nov, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 11, value);
                OnPropertyChanged(nameof(Individual6Nov));
            }
        }

        /// <summary>
        /// Slot 12 of Individual6Months for December, closing the individual 6 group.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 28e: Dec (Y/N)")]
        public string Individual6Dec
        {
            get => GetMonth(Individual6Months, 12);
            set
            {
                if (string.Equals(Individual6Dec, value, StringComparison.Ordinal)) return;
                Individual6Months = SetMonth(2, Individual6Months, 12, value);
                OnPropertyChanged(nameof(Individual6Dec));
            }
        }


        /// <summary>
        /// Individual7All uses slot 0 of Individual7Months, box 29d, the all-year flag for
        /// individual 7.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 29d: All 12 Months (Y/N)")]
        public string Individual7All
        {
            get => GetMonth(Individual7Months, 0);
            set
            {
                if (string.Equals(Individual7All, value, StringComparison.Ordinal)) return;
                // As with the other groups, the assignment targets Individual7Months, so the group
                // number in the property name, the packed field and the box label must match when
                // copying this pattern.
                Individual7Months = SetMonth(2, Individual7Months, 0, value);
                OnPropertyChanged(nameof(Individual7All));
            }
        }

        /// <summary>
        /// Slot 1 of Individual7Months for January, box 29e.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 29e: Jan (Y/N)")]
        public string Individual7Jan
        {
            get => GetMonth(Individual7Months, 1);
            set
            {
                if (string.Equals(Individual7Jan, value, StringComparison.Ordinal)) return;
                Individual7Months = SetMonth(2, Individual7Months, 1, value);
                OnPropertyChanged(nameof(Individual7Jan));
            }
        }

        /// <summary>
        /// Slot 2 of Individual7Months for February.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 29e: Feb (Y/N)")]
        public string Individual7Feb
        {
            get => GetMonth(Individual7Months, 2);
            set
            {
                if (string.Equals(Individual7Feb, value, StringComparison.Ordinal)) return;
                Individual7Months = SetMonth(2, Individual7Months, 2, value);
                OnPropertyChanged(nameof(Individual7Feb));
            }
        }

        /// <summary>
        /// Slot 3 of Individual7Months for March.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 29e: Mar (Y/N)")]
        public string Individual7Mar
        {
            get => GetMonth(Individual7Months, 3);
            set
            {
                if (string.Equals(Individual7Mar, value, StringComparison.Ordinal)) return;
                Individual7Months = SetMonth(2, Individual7Months, 3, value);
                OnPropertyChanged(nameof(Individual7Mar));
            }
        }

        /// <summary>
        /// Slot 4 of Individual7Months for April.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 29e: Apr (Y/N)")]
        public string Individual7Apr
        {
            get => GetMonth(Individual7Months, 4);
            set
            {
                if (string.Equals(Individual7Apr, value, StringComparison.Ordinal)) return;
                Individual7Months = SetMonth(2, Individual7Months, 4, value);
                OnPropertyChanged(nameof(Individual7Apr));
            }
        }

        /// <summary>
        /// Slot 5 of Individual7Months for May.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 29e: May (Y/N)")]
        public string Individual7May
        {
            get => GetMonth(Individual7Months, 5);
            set
            {
                if (string.Equals(Individual7May, value, StringComparison.Ordinal)) return;
                Individual7Months = SetMonth(2, Individual7Months, 5, value);
                OnPropertyChanged(nameof(Individual7May));
            }
        }

        /// <summary>
        /// Slot 6 of Individual7Months for June.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 29e: Jun (Y/N)")]
        public string Individual7Jun
        {
            get => GetMonth(Individual7Months, 6);
            set
            {
                if (string.Equals(Individual7Jun, value, StringComparison.Ordinal)) return;
                Individual7Months = SetMonth(2, Individual7Months, 6, value);
                OnPropertyChanged(nameof(Individual7Jun));
            }
        }

        /// <summary>
        /// Slot 7 of Individual7Months for July.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 29e: Jul (Y/N)")]
        public string Individual7Jul
        {
            get => GetMonth(Individual7Months, 7);
            set
            {
                if (string.Equals(Individual7Jul, value, StringComparison.Ordinal)) return;
                Individual7Months = SetMonth(2, Individual7Months, 7, value);
                OnPropertyChanged(nameof(Individual7Jul));
            }
        }

        /// <summary>
        /// Slot 8 of Individual7Months for August, the last property in this part of the class.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 29e: Aug (Y/N)")]
        public string Individual7Aug
        {
            get => GetMonth(Individual7Months, 8);
            set
            {
                // Example: assigning "N" when slot 8 reads "Y" fails the check, stores SetMonth(2,
                // Individual7Months, 8, "N"), then names Individual7Aug in the notification.
                if (string.Equals(Individual7Aug, value, StringComparison.Ordinal)) return;
                Individual7Months = SetMonth(2, Individual7Months, 8, value);
                // The notification comes last so listeners never observe the old packed value
                // after being told of a change.
                OnPropertyChanged(nameof(Individual7Aug));
            }
        }
    }
}

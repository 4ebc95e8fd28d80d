/*
 * Exposes Y/N flags as separate string properties: one all-12-months flag and one flag per month
 * for individuals 8 to 11, plus September to December for individual 7. Each flag is a view over
 * one shared value per individual, from Individual7Months to Individual11Months. Reading a flag
 * passes that value and a slot number to GetMonth: 0 for the all-months flag, and 1 to 12 for
 * January to December. Writing a flag first compares the new text with the current flag, then
 * passes the slot and text to SetMonth. It stores the returned value back into the shared property
 * and raises a change notification. All flags of one individual read and write the same shared
 * value, so each write replaces it for all of them.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
	public partial class Payee1095B : Payee
	{
		/// <summary>
		/// Every property here carries the same pair of attributes. NotMapped keeps Entity
		/// Framework from mapping the property to a column of its own. ShortDescription holds the
		/// box label for the flag; labels ending in d belong to the all-months slot and labels
		/// ending in e to the month slots.
		/// </summary>
		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 29e: Sep (Y/N)")]
		public string Individual7Sep
		{
			// Nothing is cached. Each read decodes slot 9 of Individual7Months again, so the
			// result always follows the current shared value.
			get { return GetMonth(Individual7Months, 9); }
			set
			{
				// The comparison reads the current flag through the getter, so it sees what
				// GetMonth decodes, not a stored copy. The static string.Equals accepts null on
				// either side without throwing, and two nulls count as equal. The comparison is
				// ordinal and case-sensitive: if Sep reads "Y", assigning "y" does not match and
				// goes on to rewrite the shared value.
				if (string.Equals(Individual7Sep, value, StringComparison.Ordinal))
					return;
				// SetMonth gets the current shared value and returns a new one, which replaces
				// Individual7Months as a whole. The leading 2 is the same in every setter in this
				// file.
				Individual7Months = SetMonth(2, Individual7Months, 9, value);
				// The notification is raised only after the shared value is replaced, so a
				// listener that reads Individual7Sep in response sees the new flag. The name is a
				// string literal. Renaming the property means editing this string by hand, or
				// listeners matching on the name stop seeing changes.
				OnPropertyChanged("Individual7Sep");
			}
		}

		/// <summary>
		/// The slot number equals the calendar month, so October is slot 10. Jan=1 through Dec=12
		/// holds in every group below.
		/// </summary>
		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 29e: Oct (Y/N)")]
		public string Individual7Oct
		{
			get { return GetMonth(Individual7Months, 10); }
			set
			{
				// When the values match, the early return skips both SetMonth and
				// OnPropertyChanged. Reassigning the same text leaves Individual7Months untouched
				// and raises no notification.
				if (string.Equals(Individual7Oct, value, StringComparison.Ordinal))
					return;
				Individual7Months = SetMonth(2, Individual7Months, 10, value);
				// Only "Individual7Oct" is passed here. The other flags that read
				// Individual7Months are not named by this setter, even though their shared value
				// was just replaced.
				OnPropertyChanged("Individual7Oct");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 29e: Nov (Y/N)")]
		public string Individual7Nov
		{
			get { return GetMonth(Individual7Months, 11); }
			set
			{
				if (string.Equals(Individual7Nov, value, StringComparison.Ordinal))
					return;
				Individual7Months = SetMonth(2, Individual7Months, 11, value);
				OnPropertyChanged("Individual7Nov");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 29e: Dec (Y/N)")]
		public string Individual7Dec
		{
			// Slot 12 is the highest slot any property in this file passes to GetMonth or
			// SetMonth.
			get { return GetMonth(Individual7Months, 12); }
			set
			{
				if (string.Equals(Individual7Dec, value, StringComparison.Ordinal))
					return;
				Individual7Months = SetMonth(2, Individual7Months, 12, value);
				OnPropertyChanged("Individual7Dec");
			}
		}

		/// <summary>
		/// Individual 8's all-months flag uses slot 0 of Individual8Months, ahead of the month
		/// slots. Thirteen properties in this file use that value, covering slots 0 to 12.
		/// </summary>
		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30d: All 12 Months (Y/N)")]
		public string Individual8All
		{
			// Slot 0 is read on its own. Nothing here derives it from the twelve month flags or
			// checks it against them.
			get { return GetMonth(Individual8Months, 0); }
			set
			{
				if (string.Equals(Individual8All, value, StringComparison.Ordinal))
					return;
				// Setting the all-months flag writes only slot 0 through SetMonth. This setter
				// assigns none of the month properties below.
				Individual8Months = SetMonth(2, Individual8Months, 0, value);
				OnPropertyChanged("Individual8All");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30e: Jan (Y/N)")]
		public string Individual8Jan
		{
			get { return GetMonth(Individual8Months, 1); }
			set
			{
				if (string.Equals(Individual8Jan, value, StringComparison.Ordinal))
					return;
				// Setting Individual8Jan to "Y" calls SetMonth(2, current, 1, "Y"), and the result
				// becomes the new Individual8Months. A later read of Individual8Feb then decodes
				// slot 2 from that new value.
				Individual8Months = SetMonth(2, Individual8Months, 1, value);
				OnPropertyChanged("Individual8Jan");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30e: Feb (Y/N)")]
		public string Individual8Feb
		{
			get { return GetMonth(Individual8Months, 2); }
			set
			{
				if (string.Equals(Individual8Feb, value, StringComparison.Ordinal))
					return;
				Individual8Months = SetMonth(2, Individual8Months, 2, value);
				// Each setter announces only its own property. A listener bound to several months
				// of individual 8 gets a separate notification for each month that actually
				// changes.
				OnPropertyChanged("Individual8Feb");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30e: Mar (Y/N)")]
		public string Individual8Mar
		{
			get { return GetMonth(Individual8Months, 3); }
			set
			{
				if (string.Equals(Individual8Mar, value, StringComparison.Ordinal))
					return;
				Individual8Months = SetMonth(2, Individual8Months, 3, value);
				OnPropertyChanged("Individual8Mar");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30e: Apr (Y/N)")]
		public string Individual8Apr
		{
			get { return GetMonth(Individual8Months, 4); }
			set
			{
				if (string.Equals(Individual8Apr, value, StringComparison.Ordinal))
					return;
				Individual8Months = SetMonth(2, Individual8Months, 4, value);
				OnPropertyChanged("Individual8Apr");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30e: May (Y/N)")]
		public string Individual8May
		{
			get { return GetMonth(Individual8Months, 5); }
			set
			{
				if (string.Equals(Individual8May, value, StringComparison.Ordinal))
					return;
				Individual8Months = SetMonth(2, Individual8Months, 5, value);
				OnPropertyChanged("Individual8May");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30e: Jun (Y/N)")]
		public string Individual8Jun
		{
			get { return GetMonth(Individual8Months, 6); }
			set
			{
				if (string.Equals(Individual8Jun, value, StringComparison.Ordinal))
					return;
				// Assigning null reaches SetMonth unless the June flag already reads as null. In
				// that case the ordinal check treats the two as equal and returns early.
				Individual8Months = SetMonth(2, Individual8Months, 6, value);
				OnPropertyChanged("Individual8Jun");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30e: Jul (Y/N)")]
		public string Individual8Jul
		{
			get { return GetMonth(Individual8Months, 7); }
			set
			{
				if (string.Equals(Individual8Jul, value, StringComparison.Ordinal))
					return;
				Individual8Months = SetMonth(2, Individual8Months, 7, value);
				OnPropertyChanged("Individual8Jul");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30e: Aug (Y/N)")]
		public string Individual8Aug
		{
			get { return GetMonth(Individual8Months, 8); }
			set
			{
				if (string.Equals(Individual8Aug, value, StringComparison.Ordinal))
					return;
				Individual8Months = SetMonth(2, Individual8Months, 8, value);
				OnPropertyChanged("Individual8Aug");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30e: Sep (Y/N)")]
		public string Individual8Sep
		{
			get { return GetMonth(Individual8Months, 9); }
			set
			{
				if (string.Equals(Individual8Sep, value, StringComparison.Ordinal))
					return;
				Individual8Months = SetMonth(2, Individual8Months, 9, value);
				OnPropertyChanged("Individual8Sep");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30e: Oct (Y/N)")]
		public string Individual8Oct
		{
			get { return GetMonth(Individual8Months, 10); }
			set
			{
				if (string.Equals(Individual8Oct, value, StringComparison.Ordinal))
					return;
				Individual8Months = SetMonth(2, Individual8Months, 10, value);
				OnPropertyChanged("Individual8Oct");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30e: Nov (Y/N)")]
		public string Individual8Nov
		{
			get { return GetMonth(Individual8Months, 11); }
			set
			{
				if (string.Equals(Individual8Nov, value, StringComparison.Ordinal))
					return;
				Individual8Months = SetMonth(2, Individual8Months, 11, value);
				OnPropertyChanged("Individual8Nov");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 30e: Dec (Y/N)")]
		public string Individual8Dec
		{
			get { return GetMonth(Individual8Months, 12); }
			set
			{
				if (string.Equals(Individual8Dec, value, StringComparison.Ordinal))
					return;
				Individual8Months = SetMonth(2, Individual8Months, 12, value);
				OnPropertyChanged("Individual8Dec");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31d: All 12 Months (Y/N)")]
		public string Individual9All
		{
			// Individual 9 uses the same slot layout, against Individual9Months. A property copied
			// from another group must change the shared value in the getter, the comparison, the
			// assignment and the notification string. Missing one would make it read one
			// individual and write or announce another.
			get { return GetMonth(Individual9Months, 0); }
			set
			{
				// The equality test goes through the getter, so each assignment costs one GetMonth
				// call before any SetMonth call, even when it ends in the early return.
				if (string.Equals(Individual9All, value, StringComparison.Ordinal))
					return;
				// Because the assignment replaces Individual9Months whole, any later read of
				// another individual-9 flag decodes from the value SetMonth returned here.
				Individual9Months = SetMonth(2, Individual9Months, 0, value);
				OnPropertyChanged("Individual9All");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31e: Jan (Y/N)")]
		public string Individual9Jan
		{
			get { return GetMonth(Individual9Months, 1); }
			set
			{
				if (string.Equals(Individual9Jan, value, StringComparison.Ordinal))
					return;
				Individual9Months = SetMonth(2, Individual9Months, 1, value);
				OnPropertyChanged("Individual9Jan");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31e: Feb (Y/N)")]
		public string Individual9Feb
		{
			get { return GetMonth(Individual9Months, 2); }
			set
			{
				if (string.Equals(Individual9Feb, value, StringComparison.Ordinal))
					return;
				Individual9Months = SetMonth(2, Individual9Months, 2, value);
				OnPropertyChanged("Individual9Feb");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31e: Mar (Y/N)")]
		public string Individual9Mar
		{
			get { return GetMonth(Individual9Months, 3); }
			set
			{
				if (string.Equals(Individual9Mar, value, StringComparison.Ordinal))
					return;
				Individual9Months = SetMonth(2, Individual9Months, 3, value);
				OnPropertyChanged("Individual9Mar");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31e: Apr (Y/N)")]
		public string Individual9Apr
		{
			get { return GetMonth(Individual9Months, 4); }
			set
			{
				if (string.Equals(Individual9Apr, value, StringComparison.Ordinal))
					return;
				Individual9Months = SetMonth(2, Individual9Months, 4, value);
				OnPropertyChanged("Individual9Apr");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31e: May (Y/N)")]
		public string Individual9May
		{
			get { return GetMonth(Individual9Months, 5); }
			set
			{
				if (string.Equals(Individual9May, value, StringComparison.Ordinal))
					return;
				Individual9Months = SetMonth(2, Individual9Months, 5, value);
				OnPropertyChanged("Individual9May");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31e: Jun (Y/N)")]
		public string Individual9Jun
		{
			// Only this read is tied to June. The month-to-slot match comes from the literal 6
			// here and in the setter, and both must change together.
			get { return GetMonth(Individual9Months, 6); }
			set
			{
				if (string.Equals(Individual9Jun, value, StringComparison.Ordinal))
					return;
				Individual9Months = SetMonth(2, Individual9Months, 6, value);
				OnPropertyChanged("Individual9Jun");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31e: Jul (Y/N)")]
		public string Individual9Jul
		{
			get { return GetMonth(Individual9Months, 7); }
			set
			{
				if (string.Equals(Individual9Jul, value, StringComparison.Ordinal))
					return;
				Individual9Months = SetMonth(2, Individual9Months, 7, value);
				OnPropertyChanged("Individual9Jul");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31e: Aug (Y/N)")]
		public string Individual9Aug
		{
			get { return GetMonth(Individual9Months, 8); }
			set
			{
				if (string.Equals(Individual9Aug, value, StringComparison.Ordinal))
					return;
				Individual9Months = SetMonth(2, Individual9Months, 8, value);
				OnPropertyChanged("Individual9Aug");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31e: Sep (Y/N)")]
		public string Individual9Sep
		{
			get { return GetMonth(Individual9Months, 9); }
			set
			{
				if (string.Equals(Individual9Sep, value, StringComparison.Ordinal))
					return;
				Individual9Months = SetMonth(2, Individual9Months, 9, value);
				OnPropertyChanged("Individual9Sep");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31e: Oct (Y/N)")]
		public string Individual9Oct
		{
			get { return GetMonth(Individual9Months, 10); }
			set
			{
				if (string.Equals(Individual9Oct, value, StringComparison.Ordinal))
					return;
				Individual9Months = SetMonth(2, Individual9Months, 10, value);
				OnPropertyChanged("Individual9Oct");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31e: Nov (Y/N)")]
		public string Individual9Nov
		{
			get { return GetMonth(Individual9Months, 11); }
			set
			{
				if (string.Equals(Individual9Nov, value, StringComparison.Ordinal))
					return;
				Individual9Months = SetMonth(2, Individual9Months, 11, value);
				OnPropertyChanged("Individual9Nov");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 31e: Dec (Y/N)")]
		public string Individual9Dec
		{
			get { return GetMonth(Individual9Months, 12); }
			set
			{
				if (string.Equals(Individual9Dec, value, StringComparison.Ordinal))
					return;
				Individual9Months = SetMonth(2, Individual9Months, 12, value);
				OnPropertyChanged("Individual9Dec");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32d: All 12 Months (Y/N)")]
		public string Individual10All
		{
			// Individual 10 mirrors the groups above: slot 0 of Individual10Months for the
			// all-months flag, slots 1 to 12 for the months.
			get { return GetMonth(Individual10Months, 0); }
			set
			{
				// The early return also keeps the ordering rule intact. A notification is raised
				// only after a write, so listeners never hear about a change that never reached
				// Individual10Months.
				if (string.Equals(Individual10All, value, StringComparison.Ordinal))
					return;
				Individual10Months = SetMonth(2, Individual10Months, 0, value);
				OnPropertyChanged("Individual10All");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32e: Jan (Y/N)")]
		public string Individual10Jan
		{
			get { return GetMonth(Individual10Months, 1); }
			set
			{
				if (string.Equals(Individual10Jan, value, StringComparison.Ordinal))
					return;
				Individual10Months = SetMonth(2, Individual10Months, 1, value);
				// The string must stay identical to the property name Individual10Jan. With a
				// mismatch, the value still changes, but listeners matching on the name never see
				// it.
				OnPropertyChanged("Individual10Jan");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32e: Feb (Y/N)")]
		public string Individual10Feb
		{
			get { return GetMonth(Individual10Months, 2); }
			set
			{
				if (string.Equals(Individual10Feb, value, StringComparison.Ordinal))
					return;
				Individual10Months = SetMonth(2, Individual10Months, 2, value);
				OnPropertyChanged("Individual10Feb");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32e: Mar (Y/N)")]
		public string Individual10Mar
		{
			get { return GetMonth(Individual10Months, 3); }
			set
			{
				if (string.Equals(Individual10Mar, value, StringComparison.Ordinal))
					return;
				Individual10Months = SetMonth(2, Individual10Months, 3, value);
				OnPropertyChanged("Individual10Mar");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32e: Apr (Y/N)")]
		public string Individual10Apr
		{
			get { return GetMonth(Individual10Months, 4); }
			set
			{
				if (string.Equals(Individual10Apr, value, StringComparison.Ordinal))
					return;
				Individual10Months = SetMonth(2, Individual10Months, 4, value);
				OnPropertyChanged("Individual10Apr");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32e: May (Y/N)")]
		public string Individual10May
		{
			get { return GetMonth(Individual10Months, 5); }
			set
			{
				if (string.Equals(Individual10May, value, StringComparison.Ordinal))
					return;
				Individual10Months = SetMonth(2, Individual10Months, 5, value);
				OnPropertyChanged("Individual10May");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32e: Jun (Y/N)")]
		public string Individual10Jun
		{
			get { return GetMonth(Individual10Months, 6); }
			set
			{
				if (string.Equals(Individual10Jun, value, StringComparison.Ordinal))
					return;
				// As in every setter here, the new shared value comes only from SetMonth's return.
				// Individual10Months is never edited in place by this code.
				Individual10Months = SetMonth(2, Individual10Months, 6, value);
				OnPropertyChanged("Individual10Jun");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32e: Jul (Y/N)")]
		public string Individual10Jul
		{
			get { return GetMonth(Individual10Months, 7); }
			set
			{
				if (string.Equals(Individual10Jul, value, StringComparison.Ordinal))
					return;
				Individual10Months = SetMonth(2, Individual10Months, 7, value);
				OnPropertyChanged("Individual10Jul");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32e: Aug (Y/N)")]
		public string Individual10Aug
		{
			get { return GetMonth(Individual10Months, 8); }
			set
			{
				if (string.Equals(Individual10Aug, value, StringComparison.Ordinal))
					return;
				Individual10Months = SetMonth(2, Individual10Months, 8, value);
				OnPropertyChanged("Individual10Aug");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32e: Sep (Y/N)")]
		public string Individual10Sep
		{
			get { return GetMonth(Individual10Months, 9); }
			set
			{
				if (string.Equals(Individual10Sep, value, StringComparison.Ordinal))
					return;
				Individual10Months = SetMonth(2, Individual10Months, 9, value);
				OnPropertyChanged("Individual10Sep");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32e: Oct (Y/N)")]
		public string Individual10Oct
		{
			get { return GetMonth(Individual10Months, 10); }
			set
			{
				if (string.Equals(Individual10Oct, value, StringComparison.Ordinal))
					return;
				Individual10Months = SetMonth(2, Individual10Months, 10, value);
				OnPropertyChanged("Individual10Oct");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32e: Nov (Y/N)")]
		public string Individual10Nov
		{
			get { return GetMonth(Individual10Months, 11); }
			set
			{
				if (string.Equals(Individual10Nov, value, StringComparison.Ordinal))
					return;
				Individual10Months = SetMonth(2, Individual10Months, 11, value);
				OnPropertyChanged("Individual10Nov");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 32e: Dec (Y/N)")]
		public string Individual10Dec
		{
			get { return GetMonth(Individual10Months, 12); }
			// December for individual 10 uses slot 12, like every other Dec property in this file.
			set
			{
				if (string.Equals(Individual10Dec, value, StringComparison.Ordinal))
					return;
				Individual10Months = SetMonth(2, Individual10Months, 12, value);
				OnPropertyChanged("Individual10Dec");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33d: All 12 Months (Y/N)")]
		public string Individual11All
		{
			// The last group, individual 11, reads and writes Individual11Months with the same
			// slot numbers: 0 for all months, 1 to 12 for January to December.
			get { return GetMonth(Individual11Months, 0); }
			set
			{
				// The comparison is ordinal, so "N" and "n" count as different and the second one
				// goes through to SetMonth. Any leniency about case or extra spaces would have to
				// come from GetMonth or SetMonth, not from this check.
				if (string.Equals(Individual11All, value, StringComparison.Ordinal))
					return;
				Individual11Months = SetMonth(2, Individual11Months, 0, value);
				OnPropertyChanged("Individual11All");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33e: Jan (Y/N)")]
		public string Individual11Jan
		{
			get { return GetMonth(Individual11Months, 1); }
			set
			{
				if (string.Equals(Individual11Jan, value, StringComparison.Ordinal))
					return;
				// The notification follows the assignment for January just as for every other
				// slot. Reordering these two lines would let listeners read the old flag.
				Individual11Months = SetMonth(2, Individual11Months, 1, value);
				OnPropertyChanged("Individual11Jan");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33e: Feb (Y/N)")]
		public string Individual11Feb
		{
			get { return GetMonth(Individual11Months, 2); }
			set
			{
				if (string.Equals(Individual11Feb, value, StringComparison.Ordinal))
					return;
				Individual11Months = SetMonth(2, Individual11Months, 2, value);
				OnPropertyChanged("Individual11Feb");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33e: Mar (Y/N)")]
		public string Individual11Mar
		{
			get { return GetMonth(Individual11Months, 3); }
			set
			{
				if (string.Equals(Individual11Mar, value, StringComparison.Ordinal))
					return;
				Individual11Months = SetMonth(2, Individual11Months, 3, value);
				OnPropertyChanged("Individual11Mar");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33e: Apr (Y/N)")]
		public string Individual11Apr
		{
			get { return GetMonth(Individual11Months, 4); }
			set
			{
				if (string.Equals(Individual11Apr, value, StringComparison.Ordinal))
					return;
				Individual11Months = SetMonth(2, Individual11Months, 4, value);
				OnPropertyChanged("Individual11Apr");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33e: May (Y/N)")]
		public string Individual11May
		{
			get { return GetMonth(Individual11Months, 5); }
			set
			{
				if (string.Equals(Individual11May, value, StringComparison.Ordinal))
					return;
				Individual11Months = SetMonth(2, Individual11Months, 5, value);
				OnPropertyChanged("Individual11May");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33e: Jun (Y/N)")]
		public string Individual11Jun
		{
			get { return GetMonth(Individual11Months, 6); }
			set
			{
				if (string.Equals(Individual11Jun, value, StringComparison.Ordinal))
					return;
				// June for individual 11 changes only what SetMonth writes at slot 6. The rest of
				// the shared value is whatever SetMonth returns for the other slots.
				Individual11Months = SetMonth(2, Individual11Months, 6, value);
				OnPropertyChanged("Individual11Jun");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33e: Jul (Y/N)")]
		public string Individual11Jul
		{
			get { return GetMonth(Individual11Months, 7); }
			set
			{
				if (string.Equals(Individual11Jul, value, StringComparison.Ordinal))
					return;
				Individual11Months = SetMonth(2, Individual11Months, 7, value);
				OnPropertyChanged("Individual11Jul");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33e: Aug (Y/N)")]
		public string Individual11Aug
		{
			get { return GetMonth(Individual11Months, 8); }
			set
			{
				if (string.Equals(Individual11Aug, value, StringComparison.Ordinal))
					return;
				Individual11Months = SetMonth(2, Individual11Months, 8, value);
				OnPropertyChanged("Individual11Aug");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33e: Sep (Y/N)")]
		public string Individual11Sep
		{
			get { return GetMonth(Individual11Months, 9); }
			set
			{
				if (string.Equals(Individual11Sep, value, StringComparison.Ordinal))
					return;
				Individual11Months = SetMonth(2, Individual11Months, 9, value);
				OnPropertyChanged("Individual11Sep");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33e: Oct (Y/N)")]
		public string Individual11Oct
		{
			get { return GetMonth(Individual11Months, 10); }
			set
			{
				if (string.Equals(Individual11Oct, value, StringComparison.Ordinal))
					return;
				Individual11Months = SetMonth(2, Individual11Months, 10, value);
				OnPropertyChanged("Individual11Oct");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33e: Nov (Y/N)")]
		public string Individual11Nov
		{
			get { return GetMonth(Individual11Months, 11); }
			set
			{
				if (string.Equals(Individual11Nov, value, StringComparison.Ordinal))
					return;
				Individual11Months = SetMonth(2, Individual11Months, 11, value);
				OnPropertyChanged("Individual11Nov");
			}
		}

		[NotMapped, QuaveNix.Data.QuaveNix(ShortDescription = "Box 33e: Dev (Y/N)")]
		public string Individual11Dec
		{
			// The getter and setter both use slot 12 here. This property's label is the only one
			// whose month text differs from the property name's month.
			get { return GetMonth(Individual11Months, 12); }
			set
			{
				if (string.Equals(Individual11Dec, value, StringComparison.Ordinal))
					return;
				// This is the last write in the file. Like the others, it replaces
				// Individual11Months with SetMonth's result and passes the same leading 2.
				Individual11Months = SetMonth(2, Individual11Months, 12, value);
				// The notification names Individual11Dec alone. Listeners for other individual-11
				// flags get no notification from this setter.
				OnPropertyChanged("Individual11Dec");
			}
		}
	}
}

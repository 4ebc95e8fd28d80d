/*
 * For covered individuals 16 to 18, exposes one Y/N text property per month plus an All 12 Months
 * property, and normalizes the form's text before saving. Each month property reads from and
 * writes back into a single IndividualNMonths string through GetMonth and SetMonth, so the
 * properties hold no state of their own. Every get re-reads the packed string, and every effective
 * set rewrites it and raises a change notification. BeforeSave runs the base class's cleanup
 * first, then rewrites each changed field into its stored form. It then calls
 * RemoveEmptyIndividuals for at most one individual number, chosen from the change list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Windows;

namespace QuaveNix.Data
{
	/// <summary>
	/// Represents a Form 1095-B - Health Coverage.
	/// </summary>
	public partial class Payee1095B : Payee
	{
		/// <summary>
		/// Each month property maps to one slot of Individual16Months, passing the same index to
		/// GetMonth and SetMonth: 4 for Apr here, 12 for Dec. The setter compares the new text with
		/// the current get result using ordinal, case-sensitive comparison. When they are equal it
		/// returns early, so assigning the same text leaves the packed string alone and raises no
		/// notification. "y" and "Y" count as different, so switching between them still goes
		/// through SetMonth. NotMapped keeps Entity Framework from treating the property as a
		/// column, so the value lives only in the months string.
		/// </summary>
		[NotMapped, QuaveNix(ShortDescription = "Box 38e: Apr (Y/N)")]							public string Individual16Apr { get { return GetMonth(Individual16Months, 4); } set { if (string.Equals(Individual16Apr, value, StringComparison.Ordinal)) { return; } Individual16Months = SetMonth(2, Individual16Months, 4, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 38e: May (Y/N)")]							public string Individual16May { get { return GetMonth(Individual16Months, 5); } set { if (string.Equals(Individual16May, value, StringComparison.Ordinal)) { return; } Individual16Months = SetMonth(2, Individual16Months, 5, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 38e: Jun (Y/N)")]							public string Individual16Jun { get { return GetMonth(Individual16Months, 6); } set { if (string.Equals(Individual16Jun, value, StringComparison.Ordinal)) { return; } Individual16Months = SetMonth(2, Individual16Months, 6, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 38e: Jul (Y/N)")]							public string Individual16Jul { get { return GetMonth(Individual16Months, 7); } set { if (string.Equals(Individual16Jul, value, StringComparison.Ordinal)) { return; } Individual16Months = SetMonth(2, Individual16Months, 7, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 38e: Aug (Y/N)")]							public string Individual16Aug { get { return GetMonth(Individual16Months, 8); } set { if (string.Equals(Individual16Aug, value, StringComparison.Ordinal)) { return; } Individual16Months = SetMonth(2, Individual16Months, 8, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 38e: Sep (Y/N)")]							public string Individual16Sep { get { return GetMonth(Individual16Months, 9); } set { if (string.Equals(Individual16Sep, value, StringComparison.Ordinal)) { return; } Individual16Months = SetMonth(2, Individual16Months, 9, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 38e: Oct (Y/N)")]							public string Individual16Oct { get { return GetMonth(Individual16Months, 10); } set { if (string.Equals(Individual16Oct, value, StringComparison.Ordinal)) { return; } Individual16Months = SetMonth(2, Individual16Months, 10, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 38e: Nov (Y/N)")]							public string Individual16Nov { get { return GetMonth(Individual16Months, 11); } set { if (string.Equals(Individual16Nov, value, StringComparison.Ordinal)) { return; } Individual16Months = SetMonth(2, Individual16Months, 11, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 38e: Dec (Y/N)")]							public string Individual16Dec { get { return GetMonth(Individual16Months, 12); } set { if (string.Equals(Individual16Dec, value, StringComparison.Ordinal)) { return; } Individual16Months = SetMonth(2, Individual16Months, 12, value); OnPropertyChanged(); } }
		/// <summary>
		/// Slot 0 of Individual17Months backs the All 12 Months flag, and slots 1 to 12 back Jan to
		/// Dec, so Individual17Apr reads slot 4. Whatever SetMonth returns replaces the whole
		/// Individual17Months string, not only the slot being set.
		/// </summary>
		[NotMapped, QuaveNix(ShortDescription = "Box 39d: All 12 Months (Y/N)")]				public string Individual17All { get { return GetMonth(Individual17Months, 0); } set { if (string.Equals(Individual17All, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 0, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 39e: Jan (Y/N)")]							public string Individual17Jan { get { return GetMonth(Individual17Months, 1); } set { if (string.Equals(Individual17Jan, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 1, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 39e: Feb (Y/N)")]							public string Individual17Feb { get { return GetMonth(Individual17Months, 2); } set { if (string.Equals(Individual17Feb, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 2, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 39e: Mar (Y/N)")]							public string Individual17Mar { get { return GetMonth(Individual17Months, 3); } set { if (string.Equals(Individual17Mar, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 3, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 39e: Apr (Y/N)")]							public string Individual17Apr { get { return GetMonth(Individual17Months, 4); } set { if (string.Equals(Individual17Apr, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 4, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 39e: May (Y/N)")]							public string Individual17May { get { return GetMonth(Individual17Months, 5); } set { if (string.Equals(Individual17May, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 5, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 39e: Jun (Y/N)")]							public string Individual17Jun { get { return GetMonth(Individual17Months, 6); } set { if (string.Equals(Individual17Jun, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 6, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 39e: Jul (Y/N)")]							public string Individual17Jul { get { return GetMonth(Individual17Months, 7); } set { if (string.Equals(Individual17Jul, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 7, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 39e: Aug (Y/N)")]							public string Individual17Aug { get { return GetMonth(Individual17Months, 8); } set { if (string.Equals(Individual17Aug, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 8, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 39e: Sep (Y/N)")]							public string Individual17Sep { get { return GetMonth(Individual17Months, 9); } set { if (string.Equals(Individual17Sep, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 9, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 39e: Oct (Y/N)")]							public string Individual17Oct { get { return GetMonth(Individual17Months, 10); } set { if (string.Equals(Individual17Oct, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 10, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 39e: Nov (Y/N)")]							public string Individual17Nov { get { return GetMonth(Individual17Months, 11); } set { if (string.Equals(Individual17Nov, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 11, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 39e: Dec (Y/N)")]							public string Individual17Dec { get { return GetMonth(Individual17Months, 12); } set { if (string.Equals(Individual17Dec, value, StringComparison.Ordinal)) { return; } Individual17Months = SetMonth(2, Individual17Months, 12, value); OnPropertyChanged(); } }
		/// <summary>
		/// Individual 18 uses the same layout on Individual18Months. A new or edited month property
		/// must pass the same index to both GetMonth and SetMonth, or reads and writes would land
		/// on different slots.
		/// </summary>
		[NotMapped, QuaveNix(ShortDescription = "Box 40d: All 12 Months (Y/N)")]				public string Individual18All { get { return GetMonth(Individual18Months, 0); } set { if (string.Equals(Individual18All, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 0, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 40e: Jan (Y/N)")]							public string Individual18Jan { get { return GetMonth(Individual18Months, 1); } set { if (string.Equals(Individual18Jan, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 1, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 40e: Feb (Y/N)")]							public string Individual18Feb { get { return GetMonth(Individual18Months, 2); } set { if (string.Equals(Individual18Feb, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 2, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 40e: Mar (Y/N)")]							public string Individual18Mar { get { return GetMonth(Individual18Months, 3); } set { if (string.Equals(Individual18Mar, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 3, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 40e: Apr (Y/N)")]							public string Individual18Apr { get { return GetMonth(Individual18Months, 4); } set { if (string.Equals(Individual18Apr, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 4, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 40e: May (Y/N)")]							public string Individual18May { get { return GetMonth(Individual18Months, 5); } set { if (string.Equals(Individual18May, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 5, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 40e: Jun (Y/N)")]							public string Individual18Jun { get { return GetMonth(Individual18Months, 6); } set { if (string.Equals(Individual18Jun, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 6, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 40e: Jul (Y/N)")]							public string Individual18Jul { get { return GetMonth(Individual18Months, 7); } set { if (string.Equals(Individual18Jul, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 7, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 40e: Aug (Y/N)")]							public string Individual18Aug { get { return GetMonth(Individual18Months, 8); } set { if (string.Equals(Individual18Aug, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 8, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 40e: Sep (Y/N)")]							public string Individual18Sep { get { return GetMonth(Individual18Months, 9); } set { if (string.Equals(Individual18Sep, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 9, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 40e: Oct (Y/N)")]							public string Individual18Oct { get { return GetMonth(Individual18Months, 10); } set { if (string.Equals(Individual18Oct, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 10, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 40e: Nov (Y/N)")]							public string Individual18Nov { get { return GetMonth(Individual18Months, 11); } set { if (string.Equals(Individual18Nov, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 11, value); OnPropertyChanged(); } }
		[NotMapped, QuaveNix(ShortDescription = "Box 40e: Dec (Y/N)")]							public string Individual18Dec { get { return GetMonth(Individual18Months, 12); } set { if (string.Equals(Individual18Dec, value, StringComparison.Ordinal)) { return; } Individual18Months = SetMonth(2, Individual18Months, 12, value); OnPropertyChanged(); } }

		/// <summary>
		/// Built on first access by GetFields over the Payee1095B type and cached in the static
		/// fields field, so later reads return that same object. The new modifier hides the base
		/// class's Fields, so code that names Payee.Fields gets the base member rather than this
		/// one.
		/// </summary>
		[NotMapped] public new static Fields Fields { get { if (fields == null) { fields = GetFields(typeof(Payee1095B)); } return fields; } }

		/// <summary>
		/// Cleans the data before saving in the database.
		/// </summary>
		public override void BeforeSave(IEnumerable<ChangeItem> Changes)
		{
			// Base cleanup runs first with the same change list. The per-field normalizing below
			// therefore sees values the base has already handled, and it decides the final value
			// of any field that both touch.
			base.BeforeSave(Changes);
			// Only properties named in Changes are normalized; a field edited without a matching
			// change item is saved as it stands. A property listed twice is processed twice, and a
			// second pass of ToUpper, Trim or TrimEnd leaves the text unchanged.
			foreach (var item in Changes)
			{
				// The match is on the exact property name. A name with no case here, including
				// every month-flag property such as Individual16Apr, is skipped by this switch,
				// but it still takes part in the prefix tests further down.
				switch (item.PropertyName)
				{
					// The null-conditional leaves a null value as null. Otherwise the text is
					// upper-cased and stripped of leading and trailing white space, so " north
					// clinic " is stored as "NORTH CLINIC".
					case nameof(EmployerName): EmployerName = EmployerName?.ToUpper().Trim(); break;
					case nameof(EmployerAddress): EmployerAddress = EmployerAddress?.ToUpper().Trim(); break;
					case nameof(EmployerCity): EmployerCity = EmployerCity?.ToUpper().Trim(); break;
					case nameof(EmployerState): EmployerState = EmployerState?.ToUpper().Trim(); break;
					// The whole ZIP text goes to Utilities.FormatZipForDatabase, and its result
					// replaces the stored value.
					case nameof(EmployerZip): EmployerZip = Utilities.FormatZipForDatabase(EmployerZip); break;
					// The employer number is formatted with the fixed type argument "1". Each
					// individual's number below instead gets its type from Utilities.GetTinType,
					// with "2" passed as the second argument.
					case nameof(EmployerEin): EmployerEin = Utilities.FormatTin(EmployerEin, "1"); break;

					// Each of the eighteen individual blocks repeats the same three steps for
					// name, TIN and months. A new field for individuals therefore needs a case
					// added in every block.
					case nameof(Individual1Name): Individual1Name = Individual1Name?.ToUpper().Trim(); break;
					// GetTinType reads Individual1Tin before FormatTin's result overwrites it, so
					// the type comes from the value as it was entered.
					case nameof(Individual1Tin): Individual1Tin = Utilities.FormatTin(Individual1Tin, Utilities.GetTinType(Individual1Tin, "2")); break;
					// TrimEnd drops only trailing N characters, so "YNNYNN" becomes "YNNY" and an
					// all-N string becomes empty rather than null. N flags that come before the
					// last non-N character stay in place, and any slots past the end of the
					// shortened string are left for GetMonth to read.
					case nameof(Individual1Months): Individual1Months = Individual1Months?.TrimEnd('N'); break;

					case nameof(Individual2Name): Individual2Name = Individual2Name?.ToUpper().Trim(); break;
					case nameof(Individual2Tin): Individual2Tin = Utilities.FormatTin(Individual2Tin, Utilities.GetTinType(Individual2Tin, "2")); break;
					case nameof(Individual2Months): Individual2Months = Individual2Months?.TrimEnd('N'); break;

					case nameof(Individual3Name): Individual3Name = Individual3Name?.ToUpper().Trim(); break;
					case nameof(Individual3Tin): Individual3Tin = Utilities.FormatTin(Individual3Tin, Utilities.GetTinType(Individual3Tin, "2")); break;
					case nameof(Individual3Months): Individual3Months = Individual3Months?.TrimEnd('N'); break;

					case nameof(Individual4Name): Individual4Name = Individual4Name?.ToUpper().Trim(); break;
					case nameof(Individual4Tin): Individual4Tin = Utilities.FormatTin(Individual4Tin, Utilities.GetTinType(Individual4Tin, "2")); break;
					case nameof(Individual4Months): Individual4Months = Individual4Months?.TrimEnd('N'); break;

					case nameof(Individual5Name): Individual5Name = Individual5Name?.ToUpper().Trim(); break;
					case nameof(Individual5Tin): Individual5Tin = Utilities.FormatTin(Individual5Tin, Utilities.GetTinType(Individual5Tin, "2")); break;
					case nameof(Individual5Months): Individual5Months = Individual5Months?.TrimEnd('N'); break;

					case nameof(Individual6Name): Individual6Name = Individual6Name?.ToUpper().Trim(); break;
					case nameof(Individual6Tin): Individual6Tin = Utilities.FormatTin(Individual6Tin, Utilities.GetTinType(Individual6Tin, "2")); break;
					case nameof(Individual6Months): Individual6Months = Individual6Months?.TrimEnd('N'); break;

					case nameof(Individual7Name): Individual7Name = Individual7Name?.ToUpper().Trim(); break;
					case nameof(Individual7Tin): Individual7Tin = Utilities.FormatTin(Individual7Tin, Utilities.GetTinType(Individual7Tin, "2")); break;
					case nameof(Individual7Months): Individual7Months = Individual7Months?.TrimEnd('N'); break;

					case nameof(Individual8Name): Individual8Name = Individual8Name?.ToUpper().Trim(); break;
					case nameof(Individual8Tin): Individual8Tin = Utilities.FormatTin(Individual8Tin, Utilities.GetTinType(Individual8Tin, "2")); break;
					case nameof(Individual8Months): Individual8Months = Individual8Months?.TrimEnd('N'); break;

					case nameof(Individual9Name): Individual9Name = Individual9Name?.ToUpper().Trim(); break;
					case nameof(Individual9Tin): Individual9Tin = Utilities.FormatTin(Individual9Tin, Utilities.GetTinType(Individual9Tin, "2")); break;
					case nameof(Individual9Months): Individual9Months = Individual9Months?.TrimEnd('N'); break;

					case nameof(Individual10Name): Individual10Name = Individual10Name?.ToUpper().Trim(); break;
					case nameof(Individual10Tin): Individual10Tin = Utilities.FormatTin(Individual10Tin, Utilities.GetTinType(Individual10Tin, "2")); break;
					case nameof(Individual10Months): Individual10Months = Individual10Months?.TrimEnd('N'); break;

					case nameof(Individual11Name): Individual11Name = Individual11Name?.ToUpper().Trim(); break;
					case nameof(Individual11Tin): Individual11Tin = Utilities.FormatTin(Individual11Tin, Utilities.GetTinType(Individual11Tin, "2")); break;
					case nameof(Individual11Months): Individual11Months = Individual11Months?.TrimEnd('N'); break;

					case nameof(Individual12Name): Individual12Name = Individual12Name?.ToUpper().Trim(); break;
					case nameof(Individual12Tin): Individual12Tin = Utilities.FormatTin(Individual12Tin, Utilities.GetTinType(Individual12Tin, "2")); break;
					case nameof(Individual12Months): Individual12Months = Individual12Months?.TrimEnd('N'); break;

					case nameof(Individual13Name): Individual13Name = Individual13Name?.ToUpper().Trim(); break;
					case nameof(Individual13Tin): Individual13Tin = Utilities.FormatTin(Individual13Tin, Utilities.GetTinType(Individual13Tin, "2")); break;
					case nameof(Individual13Months): Individual13Months = Individual13Months?.TrimEnd('N'); break;

					case nameof(Individual14Name): Individual14Name = Individual14Name?.ToUpper().Trim(); break;
					case nameof(Individual14Tin): Individual14Tin = Utilities.FormatTin(Individual14Tin, Utilities.GetTinType(Individual14Tin, "2")); break;
					case nameof(Individual14Months): Individual14Months = Individual14Months?.TrimEnd('N'); break;

					case nameof(Individual15Name): Individual15Name = Individual15Name?.ToUpper().Trim(); break;
					case nameof(Individual15Tin): Individual15Tin = Utilities.FormatTin(Individual15Tin, Utilities.GetTinType(Individual15Tin, "2")); break;
					case nameof(Individual15Months): Individual15Months = Individual15Months?.TrimEnd('N'); break;

					case nameof(Individual16Name): Individual16Name = Individual16Name?.ToUpper().Trim(); break;
					case nameof(Individual16Tin): Individual16Tin = Utilities.FormatTin(Individual16Tin, Utilities.GetTinType(Individual16Tin, "2")); break;
					// This case runs only when Individual16Months itself is named in Changes. A
					// change item that names only Individual16Apr or another month property
					// matches no case in this switch.
					case nameof(Individual16Months): Individual16Months = Individual16Months?.TrimEnd('N'); break;

					case nameof(Individual17Name): Individual17Name = Individual17Name?.ToUpper().Trim(); break;
					case nameof(Individual17Tin): Individual17Tin = Utilities.FormatTin(Individual17Tin, Utilities.GetTinType(Individual17Tin, "2")); break;
					case nameof(Individual17Months): Individual17Months = Individual17Months?.TrimEnd('N'); break;

					case nameof(Individual18Name): Individual18Name = Individual18Name?.ToUpper().Trim(); break;
					case nameof(Individual18Tin): Individual18Tin = Utilities.FormatTin(Individual18Tin, Utilities.GetTinType(Individual18Tin, "2")); break;
					// TrimEnd returns a new string, and assigning it back through the property is
					// what updates the stored value. A null Months value stays null.
					case nameof(Individual18Months): Individual18Months = Individual18Months?.TrimEnd('N'); break;
				}
			}
			// Remove empty Individual records.
			if (Changes.Any(c => c.PropertyName.StartsWith("Individual1")))
			{
				// The else-if chain picks one number: the first prefix test, in the order written,
				// that matches any change name decides the call, and later tests are not
				// evaluated. For example, changes to Individual3Name and Individual5Tin call
				// RemoveEmptyIndividuals(3) only.
				RemoveEmptyIndividuals(1);
			}
			else if (Changes.Any(c => c.PropertyName.StartsWith("Individual2")))
			{
				// Reached only when no change name starts with Individual1. Each later test is
				// likewise tried only after every earlier prefix has failed to match.
				RemoveEmptyIndividuals(2);
			}
			else if (Changes.Any(c => c.PropertyName.StartsWith("Individual3")))
			{
				RemoveEmptyIndividuals(3);
			}
			else if (Changes.Any(c => c.PropertyName.StartsWith("Individual4")))
			{
				RemoveEmptyIndividuals(4);
			}
			else if (Changes.Any(c => c.PropertyName.StartsWith("Individual5")))
			{
				RemoveEmptyIndividuals(5);
			}
			else if (Changes.Any(c => c.PropertyName.StartsWith("Individual6")))
			{
				RemoveEmptyIndividuals(6);
			}
			else if (Changes.Any(c => c.PropertyName.StartsWith("Individual7")))
			{
				RemoveEmptyIndividuals(7);
			}
			else if (Changes.Any(c => c.PropertyName.StartsWith("Individual8")))
			{
				RemoveEmptyIndividuals(8);
			}
			else if (Changes.Any(c => c.PropertyName.StartsWith("Individual9")))
			{
				RemoveEmptyIndividuals(9);
			}
			else if (Changes.Any(c => c.PropertyName.StartsWith("Individual10")))
			{
				RemoveEmptyIndividuals(10);
			}
			else if (Changes.Any(c => c.PropertyName.StartsWith("Individual11")))
			{
				RemoveEmptyIndividuals(11);
			}
			else if (Changes.Any(c => c.PropertyName.StartsWith("Individual12")))
			{
				RemoveEmptyIndividuals(12);
			}
			else if (Changes.Any(c => c.PropertyName.StartsWith("Individual13")))
			{
				// The chain ends at 13. A change set whose names match none of the prefix tests,
				// such as one touching only employer fields, makes no RemoveEmptyIndividuals call
				// at all.
				RemoveEmptyIndividuals(13);
			}
		}
	}
}

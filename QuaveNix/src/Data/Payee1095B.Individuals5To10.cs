/*
 * Holds the per-person fields for individuals 5 through 10 of a Payee1095B, plus the Months field
 * of individual 4, as properties that raise change notifications. Each property wraps one backing
 * field. The getter returns that field. The setter returns early when the new value equals the
 * stored one; otherwise it stores the value and raises OnPropertyChanged for that individual's
 * whole group: the other identity fields, All, and the twelve month names, with its own name last.
 * One real change therefore raises seventeen notifications, and assigning the same value again
 * raises none. Name, Tin and Dob carry a QuaveNix attribute with a box label; Months properties
 * carry none.
 */
using System;

namespace QuaveNix.Data {
	public partial class Payee1095B: Payee {
		/// <summary>
		/// Months for individual 4 follows the same pattern as the individual 5 to 10 properties
		/// below. It notifies Individual4Name, Tin, Dob, All and Jan through Dec before its own
		/// name, so a listener bound to any individual 4 name re-reads after this field changes.
		/// </summary>
		public string Individual4Months {
			get { return individual4Months; }
			set {
				// The static string.Equals compares ordinally and treats two nulls as equal. Going
				// from null to "" counts as a change, and so does "jan" to "Jan". Either one
				// stores the value and raises all seventeen notifications.
				if (string.Equals (individual4Months, value))
					return;
				// The field is assigned before any event is raised, so a handler that reads
				// Individual4Months or a related property during a notification already sees the
				// new value.
				individual4Months = value;
				// The sibling names are raised as well as this one. Anything listening for a
				// specific name in the individual 4 group, such as All or a month, is told to
				// re-query even though only Months was written.
				OnPropertyChanged ("Individual4Name");
				OnPropertyChanged ("Individual4Tin");
				OnPropertyChanged ("Individual4Dob");
				OnPropertyChanged ("Individual4All");
				OnPropertyChanged ("Individual4Jan");
				OnPropertyChanged ("Individual4Feb");
				OnPropertyChanged ("Individual4Mar");
				OnPropertyChanged ("Individual4Apr");
				OnPropertyChanged ("Individual4May");
				OnPropertyChanged ("Individual4Jun");
				OnPropertyChanged ("Individual4Jul");
				OnPropertyChanged ("Individual4Aug");
				OnPropertyChanged ("Individual4Sep");
				OnPropertyChanged ("Individual4Oct");
				OnPropertyChanged ("Individual4Nov");
				OnPropertyChanged ("Individual4Dec");
				// The property's own name is raised last. By the time a listener keyed on
				// Individual4Months runs, every other name in the group has already been notified.
				OnPropertyChanged ("Individual4Months");
			}
		}

		/// <summary>
		/// The QuaveNix attribute attaches the text "Box 27a: Name" to this property through
		/// ShortDescription. The setter then notifies Tin, Dob, Months, All and the twelve month
		/// names for individual 5, with Individual5Name itself last.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 27a: Name")]
		public string Individual5Name {
			get { return individual5Name; }
			set {
				// An unchanged name returns before the assignment, so no event fires and listeners
				// are not woken for a no-op write. Case matters here: "Smith" replacing "smith"
				// passes the check and notifies.
				if (string.Equals (individual5Name, value))
					return;
				// The value is stored as given, with no trimming or validation, so whitespace or
				// an empty string is kept as is.
				individual5Name = value;
				OnPropertyChanged ("Individual5Tin");
				OnPropertyChanged ("Individual5Dob");
				OnPropertyChanged ("Individual5Months");
				OnPropertyChanged ("Individual5All");
				OnPropertyChanged ("Individual5Jan");
				OnPropertyChanged ("Individual5Feb");
				OnPropertyChanged ("Individual5Mar");
				OnPropertyChanged ("Individual5Apr");
				OnPropertyChanged ("Individual5May");
				OnPropertyChanged ("Individual5Jun");
				OnPropertyChanged ("Individual5Jul");
				OnPropertyChanged ("Individual5Aug");
				OnPropertyChanged ("Individual5Sep");
				OnPropertyChanged ("Individual5Oct");
				OnPropertyChanged ("Individual5Nov");
				OnPropertyChanged ("Individual5Dec");
				// This is the seventeenth and last notification for this setter: Tin, Dob, Months,
				// All and Jan through Dec come first.
				OnPropertyChanged ("Individual5Name");
			}
		}

		/// <summary>
		/// The TIN is held as a plain string. The setter only decides whether it differs ordinally
		/// from the stored value, and applies no length, digit or format rule.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 27b: SSN or other TIN")]
		public string Individual5Tin {
			get { return individual5Tin; }
			set {
				// "123-45-6789" and "123456789" are different strings, so switching between them
				// counts as a change and raises the full group of notifications.
				if (string.Equals (individual5Tin, value))
					return;
				individual5Tin = value;
				OnPropertyChanged ("Individual5Name");
				OnPropertyChanged ("Individual5Dob");
				OnPropertyChanged ("Individual5Months");
				OnPropertyChanged ("Individual5All");
				OnPropertyChanged ("Individual5Jan");
				OnPropertyChanged ("Individual5Feb");
				OnPropertyChanged ("Individual5Mar");
				OnPropertyChanged ("Individual5Apr");
				OnPropertyChanged ("Individual5May");
				OnPropertyChanged ("Individual5Jun");
				OnPropertyChanged ("Individual5Jul");
				OnPropertyChanged ("Individual5Aug");
				OnPropertyChanged ("Individual5Sep");
				OnPropertyChanged ("Individual5Oct");
				OnPropertyChanged ("Individual5Nov");
				OnPropertyChanged ("Individual5Dec");
				OnPropertyChanged ("Individual5Tin");
			}
		}

		/// <summary>
		/// The attribute text gives an MM/DD/YYYY date, but the property holds a full nullable
		/// DateTime, time of day included. How it is shown or written out is left to whatever reads
		/// ShortDescription and the value.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 27c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual5Dob {
			get { return individual5Dob; }
			set {
				// Nullable.Equals treats two nulls as equal and otherwise compares the DateTime
				// values, which compare by ticks and ignore Kind. For example, 1990-05-01 local
				// and 1990-05-01 UTC with the same ticks count as equal and raise nothing.
				// 1990-05-01 00:00 and 1990-05-01 08:00 differ and raise all seventeen names.
				if (Nullable.Equals (individual5Dob, value))
					return;
				// Clearing the date by assigning null is an ordinary change when a date was
				// stored. It runs the same notification sequence.
				individual5Dob = value;
				OnPropertyChanged ("Individual5Name");
				OnPropertyChanged ("Individual5Tin");
				OnPropertyChanged ("Individual5Months");
				OnPropertyChanged ("Individual5All");
				OnPropertyChanged ("Individual5Jan");
				OnPropertyChanged ("Individual5Feb");
				OnPropertyChanged ("Individual5Mar");
				OnPropertyChanged ("Individual5Apr");
				OnPropertyChanged ("Individual5May");
				OnPropertyChanged ("Individual5Jun");
				OnPropertyChanged ("Individual5Jul");
				OnPropertyChanged ("Individual5Aug");
				OnPropertyChanged ("Individual5Sep");
				OnPropertyChanged ("Individual5Oct");
				OnPropertyChanged ("Individual5Nov");
				OnPropertyChanged ("Individual5Dec");
				OnPropertyChanged ("Individual5Dob");
			}
		}

		/// <summary>
		/// Months properties carry no QuaveNix attribute, so unlike Name, Tin and Dob they have no
		/// ShortDescription. Their setters still notify the same related set as the boxed fields.
		/// </summary>
		public string Individual5Months {
			get { return individual5Months; }
			// Like every setter here, this one raises names only within individual 5. Nothing for
			// individuals 4 or 6 is touched, so each group's notifications stay independent.
			set {
				if (string.Equals (individual5Months, value))
					return;
				individual5Months = value;
				OnPropertyChanged ("Individual5Name");
				OnPropertyChanged ("Individual5Tin");
				OnPropertyChanged ("Individual5Dob");
				OnPropertyChanged ("Individual5All");
				OnPropertyChanged ("Individual5Jan");
				OnPropertyChanged ("Individual5Feb");
				OnPropertyChanged ("Individual5Mar");
				OnPropertyChanged ("Individual5Apr");
				OnPropertyChanged ("Individual5May");
				OnPropertyChanged ("Individual5Jun");
				OnPropertyChanged ("Individual5Jul");
				OnPropertyChanged ("Individual5Aug");
				OnPropertyChanged ("Individual5Sep");
				OnPropertyChanged ("Individual5Oct");
				OnPropertyChanged ("Individual5Nov");
				OnPropertyChanged ("Individual5Dec");
				OnPropertyChanged ("Individual5Months");
			}
		}

		/// <summary>
		/// Individual 6 mirrors individual 5, with the box label moved to 28a. Only the number
		/// inside every raised name changes. Any new property added to the group must be added to
		/// each setter's list for its own individual.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 28a: Name")]
		public string Individual6Name {
			get { return individual6Name; }
			set {
				// With the same name assigned twice, the second call returns here, so exactly
				// seventeen events are raised across both calls, not thirty-four.
				if (string.Equals (individual6Name, value))
					return;
				individual6Name = value;
				OnPropertyChanged ("Individual6Tin");
				OnPropertyChanged ("Individual6Dob");
				OnPropertyChanged ("Individual6Months");
				OnPropertyChanged ("Individual6All");
				OnPropertyChanged ("Individual6Jan");
				OnPropertyChanged ("Individual6Feb");
				OnPropertyChanged ("Individual6Mar");
				OnPropertyChanged ("Individual6Apr");
				OnPropertyChanged ("Individual6May");
				OnPropertyChanged ("Individual6Jun");
				OnPropertyChanged ("Individual6Jul");
				OnPropertyChanged ("Individual6Aug");
				OnPropertyChanged ("Individual6Sep");
				OnPropertyChanged ("Individual6Oct");
				OnPropertyChanged ("Individual6Nov");
				OnPropertyChanged ("Individual6Dec");
				// The own-name notification comes after Dec, matching the ordering used by every
				// other setter in this file.
				OnPropertyChanged ("Individual6Name");
			}
		}

		/// <summary>
		/// Box 28b label. Notification order: Name, Dob, Months, All, Jan through Dec, then
		/// Individual6Tin.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 28b: SSN or other TIN")]
		public string Individual6Tin {
			get { return individual6Tin; }
			set {
				if (string.Equals (individual6Tin, value))
					return;
				individual6Tin = value;
				OnPropertyChanged ("Individual6Name");
				OnPropertyChanged ("Individual6Dob");
				OnPropertyChanged ("Individual6Months");
				OnPropertyChanged ("Individual6All");
				OnPropertyChanged ("Individual6Jan");
				OnPropertyChanged ("Individual6Feb");
				OnPropertyChanged ("Individual6Mar");
				OnPropertyChanged ("Individual6Apr");
				OnPropertyChanged ("Individual6May");
				OnPropertyChanged ("Individual6Jun");
				OnPropertyChanged ("Individual6Jul");
				OnPropertyChanged ("Individual6Aug");
				OnPropertyChanged ("Individual6Sep");
				OnPropertyChanged ("Individual6Oct");
				OnPropertyChanged ("Individual6Nov");
				OnPropertyChanged ("Individual6Dec");
				OnPropertyChanged ("Individual6Tin");
			}
		}

		/// <summary>
		/// Box 28c label. Setting Individual6Dob from null to a date passes the check, stores the
		/// value, and raises Name, Tin, Months, All and the twelve months before Individual6Dob.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 28c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual6Dob {
			get { return individual6Dob; }
			set {
				// Two nulls are equal here, so assigning null to an unset date is a no-op with no
				// events.
				if (Nullable.Equals (individual6Dob, value))
					return;
				individual6Dob = value;
				OnPropertyChanged ("Individual6Name");
				OnPropertyChanged ("Individual6Tin");
				OnPropertyChanged ("Individual6Months");
				OnPropertyChanged ("Individual6All");
				OnPropertyChanged ("Individual6Jan");
				OnPropertyChanged ("Individual6Feb");
				OnPropertyChanged ("Individual6Mar");
				OnPropertyChanged ("Individual6Apr");
				OnPropertyChanged ("Individual6May");
				OnPropertyChanged ("Individual6Jun");
				OnPropertyChanged ("Individual6Jul");
				OnPropertyChanged ("Individual6Aug");
				OnPropertyChanged ("Individual6Sep");
				OnPropertyChanged ("Individual6Oct");
				OnPropertyChanged ("Individual6Nov");
				OnPropertyChanged ("Individual6Dec");
				OnPropertyChanged ("Individual6Dob");
			}
		}

		/// <summary>
		/// This property carries no attribute, so it has no box label. Its setter still raises
		/// Name, Tin, Dob, All and the twelve month names for individual 6, then its own name.
		/// </summary>
		public string Individual6Months {
			get { return individual6Months; }
			set {
				// The months value is compared as an opaque string. No parsing into months happens
				// in this setter, so any text that differs ordinally triggers the full
				// notification set.
				if (string.Equals (individual6Months, value))
					return;
				individual6Months = value;
				OnPropertyChanged ("Individual6Name");
				OnPropertyChanged ("Individual6Tin");
				OnPropertyChanged ("Individual6Dob");
				OnPropertyChanged ("Individual6All");
				OnPropertyChanged ("Individual6Jan");
				OnPropertyChanged ("Individual6Feb");
				OnPropertyChanged ("Individual6Mar");
				OnPropertyChanged ("Individual6Apr");
				OnPropertyChanged ("Individual6May");
				OnPropertyChanged ("Individual6Jun");
				OnPropertyChanged ("Individual6Jul");
				OnPropertyChanged ("Individual6Aug");
				OnPropertyChanged ("Individual6Sep");
				OnPropertyChanged ("Individual6Oct");
				OnPropertyChanged ("Individual6Nov");
				OnPropertyChanged ("Individual6Dec");
				OnPropertyChanged ("Individual6Months");
			}
		}

		/// <summary>
		/// Individual 7 repeats the pattern under box 29a. The setter notifies the rest of the
		/// individual 7 group and raises Individual7Name last.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 29a: Name")]
		public string Individual7Name {
			get { return individual7Name; }
			set {
				if (string.Equals (individual7Name, value))
					return;
				individual7Name = value;
				OnPropertyChanged ("Individual7Tin");
				OnPropertyChanged ("Individual7Dob");
				OnPropertyChanged ("Individual7Months");
				OnPropertyChanged ("Individual7All");
				OnPropertyChanged ("Individual7Jan");
				OnPropertyChanged ("Individual7Feb");
				OnPropertyChanged ("Individual7Mar");
				OnPropertyChanged ("Individual7Apr");
				OnPropertyChanged ("Individual7May");
				OnPropertyChanged ("Individual7Jun");
				OnPropertyChanged ("Individual7Jul");
				OnPropertyChanged ("Individual7Aug");
				OnPropertyChanged ("Individual7Sep");
				OnPropertyChanged ("Individual7Oct");
				OnPropertyChanged ("Individual7Nov");
				OnPropertyChanged ("Individual7Dec");
				OnPropertyChanged ("Individual7Name");
			}
		}

		/// <summary>
		/// Box 29b label. The TIN is compared ordinally and stored without formatting before the
		/// group's names are raised.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 29b: SSN or other TIN")]
		public string Individual7Tin {
			get { return individual7Tin; }
			set {
				if (string.Equals (individual7Tin, value))
					return;
				individual7Tin = value;
				OnPropertyChanged ("Individual7Name");
				OnPropertyChanged ("Individual7Dob");
				OnPropertyChanged ("Individual7Months");
				OnPropertyChanged ("Individual7All");
				OnPropertyChanged ("Individual7Jan");
				OnPropertyChanged ("Individual7Feb");
				OnPropertyChanged ("Individual7Mar");
				OnPropertyChanged ("Individual7Apr");
				OnPropertyChanged ("Individual7May");
				OnPropertyChanged ("Individual7Jun");
				OnPropertyChanged ("Individual7Jul");
				OnPropertyChanged ("Individual7Aug");
				OnPropertyChanged ("Individual7Sep");
				OnPropertyChanged ("Individual7Oct");
				OnPropertyChanged ("Individual7Nov");
				OnPropertyChanged ("Individual7Dec");
				OnPropertyChanged ("Individual7Tin");
			}
		}

		/// <summary>
		/// Box 29c label. Equality uses Nullable.Equals, so a change only in DateTime Kind, with
		/// the same ticks, is ignored.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 29c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual7Dob {
			get { return individual7Dob; }
			set {
				if (Nullable.Equals (individual7Dob, value))
					return;
				individual7Dob = value;
				OnPropertyChanged ("Individual7Name");
				OnPropertyChanged ("Individual7Tin");
				OnPropertyChanged ("Individual7Months");
				OnPropertyChanged ("Individual7All");
				OnPropertyChanged ("Individual7Jan");
				OnPropertyChanged ("Individual7Feb");
				OnPropertyChanged ("Individual7Mar");
				OnPropertyChanged ("Individual7Apr");
				OnPropertyChanged ("Individual7May");
				OnPropertyChanged ("Individual7Jun");
				OnPropertyChanged ("Individual7Jul");
				OnPropertyChanged ("Individual7Aug");
				OnPropertyChanged ("Individual7Sep");
				OnPropertyChanged ("Individual7Oct");
				OnPropertyChanged ("Individual7Nov");
				OnPropertyChanged ("Individual7Dec");
				OnPropertyChanged ("Individual7Dob");
			}
		}

		/// <summary>
		/// No attribute. The setter raises the same seventeen names as the other individual 7
		/// setters, with Individual7Months in last place instead of one of the identity fields.
		/// </summary>
		public string Individual7Months {
			get { return individual7Months; }
			set {
				if (string.Equals (individual7Months, value))
					return;
				individual7Months = value;
				OnPropertyChanged ("Individual7Name");
				OnPropertyChanged ("Individual7Tin");
				OnPropertyChanged ("Individual7Dob");
				OnPropertyChanged ("Individual7All");
				OnPropertyChanged ("Individual7Jan");
				OnPropertyChanged ("Individual7Feb");
				OnPropertyChanged ("Individual7Mar");
				OnPropertyChanged ("Individual7Apr");
				OnPropertyChanged ("Individual7May");
				OnPropertyChanged ("Individual7Jun");
				OnPropertyChanged ("Individual7Jul");
				OnPropertyChanged ("Individual7Aug");
				OnPropertyChanged ("Individual7Sep");
				OnPropertyChanged ("Individual7Oct");
				OnPropertyChanged ("Individual7Nov");
				OnPropertyChanged ("Individual7Dec");
				OnPropertyChanged ("Individual7Months");
			}
		}

		/// <summary>
		/// Box 30a label for individual 8. The flow is the same: the equality check, then
		/// assignment, then Tin, Dob, Months, All and Jan through Dec, then Individual8Name.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 30a: Name")]
		public string Individual8Name {
			get { return individual8Name; }
			set {
				if (string.Equals (individual8Name, value))
					return;
				individual8Name = value;
				OnPropertyChanged ("Individual8Tin");
				OnPropertyChanged ("Individual8Dob");
				OnPropertyChanged ("Individual8Months");
				OnPropertyChanged ("Individual8All");
				OnPropertyChanged ("Individual8Jan");
				OnPropertyChanged ("Individual8Feb");
				OnPropertyChanged ("Individual8Mar");
				OnPropertyChanged ("Individual8Apr");
				OnPropertyChanged ("Individual8May");
				OnPropertyChanged ("Individual8Jun");
				OnPropertyChanged ("Individual8Jul");
				OnPropertyChanged ("Individual8Aug");
				OnPropertyChanged ("Individual8Sep");
				OnPropertyChanged ("Individual8Oct");
				OnPropertyChanged ("Individual8Nov");
				OnPropertyChanged ("Individual8Dec");
				OnPropertyChanged ("Individual8Name");
			}
		}

		/// <summary>
		/// Box 30b label. An empty string replacing null counts as a change here, the same as for
		/// the other TIN properties.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 30b: SSN or other TIN")]
		public string Individual8Tin {
			get { return individual8Tin; }
			set {
				if (string.Equals (individual8Tin, value))
					return;
				individual8Tin = value;
				OnPropertyChanged ("Individual8Name");
				OnPropertyChanged ("Individual8Dob");
				OnPropertyChanged ("Individual8Months");
				OnPropertyChanged ("Individual8All");
				OnPropertyChanged ("Individual8Jan");
				OnPropertyChanged ("Individual8Feb");
				OnPropertyChanged ("Individual8Mar");
				OnPropertyChanged ("Individual8Apr");
				OnPropertyChanged ("Individual8May");
				OnPropertyChanged ("Individual8Jun");
				OnPropertyChanged ("Individual8Jul");
				OnPropertyChanged ("Individual8Aug");
				OnPropertyChanged ("Individual8Sep");
				OnPropertyChanged ("Individual8Oct");
				OnPropertyChanged ("Individual8Nov");
				OnPropertyChanged ("Individual8Dec");
				OnPropertyChanged ("Individual8Tin");
			}
		}

		/// <summary>
		/// Box 30c label. Moving from one date to another on the same day but at a different time
		/// still counts as a change, because ticks differ.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 30c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual8Dob {
			get { return individual8Dob; }
			set {
				if (Nullable.Equals (individual8Dob, value))
					return;
				individual8Dob = value;
				OnPropertyChanged ("Individual8Name");
				OnPropertyChanged ("Individual8Tin");
				OnPropertyChanged ("Individual8Months");
				OnPropertyChanged ("Individual8All");
				OnPropertyChanged ("Individual8Jan");
				OnPropertyChanged ("Individual8Feb");
				OnPropertyChanged ("Individual8Mar");
				OnPropertyChanged ("Individual8Apr");
				OnPropertyChanged ("Individual8May");
				OnPropertyChanged ("Individual8Jun");
				OnPropertyChanged ("Individual8Jul");
				OnPropertyChanged ("Individual8Aug");
				OnPropertyChanged ("Individual8Sep");
				OnPropertyChanged ("Individual8Oct");
				OnPropertyChanged ("Individual8Nov");
				OnPropertyChanged ("Individual8Dec");
				OnPropertyChanged ("Individual8Dob");
			}
		}

		/// <summary>
		/// No attribute. Individual 8's months string drives the same notification fan-out as the
		/// boxed fields of individual 8.
		/// </summary>
		public string Individual8Months {
			get { return individual8Months; }
			set {
				if (string.Equals (individual8Months, value))
					return;
				individual8Months = value;
				OnPropertyChanged ("Individual8Name");
				OnPropertyChanged ("Individual8Tin");
				OnPropertyChanged ("Individual8Dob");
				OnPropertyChanged ("Individual8All");
				OnPropertyChanged ("Individual8Jan");
				OnPropertyChanged ("Individual8Feb");
				OnPropertyChanged ("Individual8Mar");
				OnPropertyChanged ("Individual8Apr");
				OnPropertyChanged ("Individual8May");
				OnPropertyChanged ("Individual8Jun");
				OnPropertyChanged ("Individual8Jul");
				OnPropertyChanged ("Individual8Aug");
				OnPropertyChanged ("Individual8Sep");
				OnPropertyChanged ("Individual8Oct");
				OnPropertyChanged ("Individual8Nov");
				OnPropertyChanged ("Individual8Dec");
				OnPropertyChanged ("Individual8Months");
			}
		}

		/// <summary>
		/// Box 31a label for individual 9. The setter raises the individual 9 group in the usual
		/// order, ending with Individual9Name.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 31a: Name")]
		public string Individual9Name {
			get { return individual9Name; }
			set {
				if (string.Equals (individual9Name, value))
					return;
				individual9Name = value;
				OnPropertyChanged ("Individual9Tin");
				OnPropertyChanged ("Individual9Dob");
				OnPropertyChanged ("Individual9Months");
				OnPropertyChanged ("Individual9All");
				OnPropertyChanged ("Individual9Jan");
				OnPropertyChanged ("Individual9Feb");
				OnPropertyChanged ("Individual9Mar");
				OnPropertyChanged ("Individual9Apr");
				OnPropertyChanged ("Individual9May");
				OnPropertyChanged ("Individual9Jun");
				OnPropertyChanged ("Individual9Jul");
				OnPropertyChanged ("Individual9Aug");
				OnPropertyChanged ("Individual9Sep");
				OnPropertyChanged ("Individual9Oct");
				OnPropertyChanged ("Individual9Nov");
				OnPropertyChanged ("Individual9Dec");
				OnPropertyChanged ("Individual9Name");
			}
		}

		/// <summary>
		/// Box 31b label. The ordinal string comparison means letter case and separators in the TIN
		/// all count toward deciding whether it changed.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 31b: SSN or other TIN")]
		public string Individual9Tin {
			get { return individual9Tin; }
			set {
				if (string.Equals (individual9Tin, value))
					return;
				individual9Tin = value;
				OnPropertyChanged ("Individual9Name");
				OnPropertyChanged ("Individual9Dob");
				OnPropertyChanged ("Individual9Months");
				OnPropertyChanged ("Individual9All");
				OnPropertyChanged ("Individual9Jan");
				OnPropertyChanged ("Individual9Feb");
				OnPropertyChanged ("Individual9Mar");
				OnPropertyChanged ("Individual9Apr");
				OnPropertyChanged ("Individual9May");
				OnPropertyChanged ("Individual9Jun");
				OnPropertyChanged ("Individual9Jul");
				OnPropertyChanged ("Individual9Aug");
				OnPropertyChanged ("Individual9Sep");
				OnPropertyChanged ("Individual9Oct");
				OnPropertyChanged ("Individual9Nov");
				OnPropertyChanged ("Individual9Dec");
				OnPropertyChanged ("Individual9Tin");
			}
		}

		/// <summary>
		/// Box 31c label. A null date is allowed and equal to another null, so repeated clears
		/// raise nothing.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 31c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual9Dob {
			get { return individual9Dob; }
			set {
				if (Nullable.Equals (individual9Dob, value))
					return;
				individual9Dob = value;
				OnPropertyChanged ("Individual9Name");
				OnPropertyChanged ("Individual9Tin");
				OnPropertyChanged ("Individual9Months");
				OnPropertyChanged ("Individual9All");
				OnPropertyChanged ("Individual9Jan");
				OnPropertyChanged ("Individual9Feb");
				OnPropertyChanged ("Individual9Mar");
				OnPropertyChanged ("Individual9Apr");
				OnPropertyChanged ("Individual9May");
				OnPropertyChanged ("Individual9Jun");
				OnPropertyChanged ("Individual9Jul");
				OnPropertyChanged ("Individual9Aug");
				OnPropertyChanged ("Individual9Sep");
				OnPropertyChanged ("Individual9Oct");
				OnPropertyChanged ("Individual9Nov");
				OnPropertyChanged ("Individual9Dec");
				OnPropertyChanged ("Individual9Dob");
			}
		}

		/// <summary>
		/// No attribute. Changing this string tells listeners on every individual 9 name, including
		/// All and the months, to re-query.
		/// </summary>
		public string Individual9Months {
			get { return individual9Months; }
			set {
				if (string.Equals (individual9Months, value))
					return;
				individual9Months = value;
				OnPropertyChanged ("Individual9Name");
				OnPropertyChanged ("Individual9Tin");
				OnPropertyChanged ("Individual9Dob");
				OnPropertyChanged ("Individual9All");
				OnPropertyChanged ("Individual9Jan");
				OnPropertyChanged ("Individual9Feb");
				OnPropertyChanged ("Individual9Mar");
				OnPropertyChanged ("Individual9Apr");
				OnPropertyChanged ("Individual9May");
				OnPropertyChanged ("Individual9Jun");
				OnPropertyChanged ("Individual9Jul");
				OnPropertyChanged ("Individual9Aug");
				OnPropertyChanged ("Individual9Sep");
				OnPropertyChanged ("Individual9Oct");
				OnPropertyChanged ("Individual9Nov");
				OnPropertyChanged ("Individual9Dec");
				OnPropertyChanged ("Individual9Months");
			}
		}

		/// <summary>
		/// Box 32a label for individual 10. After the equality check, the setter raises Tin, Dob,
		/// Months, All and Jan through Dec for individual 10, then Individual10Name.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 32a: Name")]
		public string Individual10Name {
			get { return individual10Name; }
			set {
				if (string.Equals (individual10Name, value))
					return;
				individual10Name = value;
				OnPropertyChanged ("Individual10Tin");
				OnPropertyChanged ("Individual10Dob");
				OnPropertyChanged ("Individual10Months");
				OnPropertyChanged ("Individual10All");
				OnPropertyChanged ("Individual10Jan");
				OnPropertyChanged ("Individual10Feb");
				OnPropertyChanged ("Individual10Mar");
				OnPropertyChanged ("Individual10Apr");
				OnPropertyChanged ("Individual10May");
				OnPropertyChanged ("Individual10Jun");
				OnPropertyChanged ("Individual10Jul");
				OnPropertyChanged ("Individual10Aug");
				OnPropertyChanged ("Individual10Sep");
				OnPropertyChanged ("Individual10Oct");
				OnPropertyChanged ("Individual10Nov");
				OnPropertyChanged ("Individual10Dec");
				OnPropertyChanged ("Individual10Name");
			}
		}

		/// <summary>
		/// Box 32b label. As elsewhere, the TIN is stored exactly as given once it differs
		/// ordinally from the current value.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 32b: SSN or other TIN")]
		public string Individual10Tin {
			get { return individual10Tin; }
			set {
				if (string.Equals (individual10Tin, value))
					return;
				individual10Tin = value;
				OnPropertyChanged ("Individual10Name");
				OnPropertyChanged ("Individual10Dob");
				OnPropertyChanged ("Individual10Months");
				OnPropertyChanged ("Individual10All");
				OnPropertyChanged ("Individual10Jan");
				OnPropertyChanged ("Individual10Feb");
				OnPropertyChanged ("Individual10Mar");
				OnPropertyChanged ("Individual10Apr");
				OnPropertyChanged ("Individual10May");
				OnPropertyChanged ("Individual10Jun");
				OnPropertyChanged ("Individual10Jul");
				OnPropertyChanged ("Individual10Aug");
				OnPropertyChanged ("Individual10Sep");
				OnPropertyChanged ("Individual10Oct");
				OnPropertyChanged ("Individual10Nov");
				OnPropertyChanged ("Individual10Dec");
				OnPropertyChanged ("Individual10Tin");
			}
		}

		/// <summary>
		/// Box 32c label. The Dob setter for individual 10 also raises Individual10Months along
		/// with the other group names, before raising Individual10Dob last.
		/// </summary>
		[QuaveNix (ShortDescription = "Box 32c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual10Dob {
			get { return individual10Dob; }
			set {
				// Nullable.Equals returns true for two nulls or for two dates with equal ticks.
				// Only a real difference reaches the assignment and the seventeen notifications
				// below.
				if (Nullable.Equals (individual10Dob, value))
					return;
				individual10Dob = value;
				OnPropertyChanged ("Individual10Name");
				OnPropertyChanged ("Individual10Tin");
				OnPropertyChanged ("Individual10Months");
				OnPropertyChanged ("Individual10All");
				OnPropertyChanged ("Individual10Jan");
				OnPropertyChanged ("Individual10Feb");
				OnPropertyChanged ("Individual10Mar");
				OnPropertyChanged ("Individual10Apr");
				OnPropertyChanged ("Individual10May");
				OnPropertyChanged ("Individual10Jun");
				OnPropertyChanged ("Individual10Jul");
				OnPropertyChanged ("Individual10Aug");
				OnPropertyChanged ("Individual10Sep");
				OnPropertyChanged ("Individual10Oct");
				OnPropertyChanged ("Individual10Nov");
				OnPropertyChanged ("Individual10Dec");
				OnPropertyChanged ("Individual10Dob");
			}
		}
	}
}

/*
 * Holds the name, taxpayer number and date of birth of covered individuals 11 to 16 of a
 * Payee1095B, along with the month strings of individuals 10 to 15, each kept in its own backing
 * field behind a public property. Every setter takes the same path. It compares the incoming value
 * with the stored one and returns at once if they are equal. Otherwise it stores the value and
 * calls OnPropertyChanged for each other stored property of the same individual, then for that
 * individual's All property and its Jan to Dec properties, and last for itself. The properties of
 * different individuals share no state, so a change to one individual never raises events for
 * another. Name, Tin and Dob carry a QuaveNix attribute whose ShortDescription gives a box label,
 * and the Months properties carry none.
 */
using System;

namespace QuaveNix.Data {
	public partial class Payee1095B : Payee {
		/// <summary>
		/// Month string of individual 10, stored in individual10Months. It follows the same
		/// compare, store and notify sequence as the individual 11 to 16 properties, raising
		/// sixteen events for individual 10 before the one for itself.
		/// </summary>
		public string Individual10Months {
			get { return individual10Months; }
			set {
				// Ordinal comparison counts a change of case alone, such as "abc" to "ABC", as a
				// change that fires all seventeen events. Assigning null over null, or the same
				// characters again, returns without any event.
				if (string.Equals(individual10Months, value, StringComparison.Ordinal))
					return;
				// The field is written before any event is raised, so a handler that reads any
				// Individual10 property during the notifications already sees the new month
				// string.
				individual10Months = value;
				// Name, Tin and Dob are announced although their values are untouched here, so
				// anything bound to them re-reads its getter whenever the month string changes.
				OnPropertyChanged(nameof(Individual10Name));
				OnPropertyChanged(nameof(Individual10Tin));
				OnPropertyChanged(nameof(Individual10Dob));
				// All and the twelve month properties are raised on every change to this value, so
				// a listener on any of them learns of the change without watching
				// Individual10Months itself.
				OnPropertyChanged(nameof(Individual10All));
				OnPropertyChanged(nameof(Individual10Jan));
				OnPropertyChanged(nameof(Individual10Feb));
				OnPropertyChanged(nameof(Individual10Mar));
				OnPropertyChanged(nameof(Individual10Apr));
				OnPropertyChanged(nameof(Individual10May));
				OnPropertyChanged(nameof(Individual10Jun));
				OnPropertyChanged(nameof(Individual10Jul));
				OnPropertyChanged(nameof(Individual10Aug));
				OnPropertyChanged(nameof(Individual10Sep));
				OnPropertyChanged(nameof(Individual10Oct));
				OnPropertyChanged(nameof(Individual10Nov));
				OnPropertyChanged(nameof(Individual10Dec));
				// The property's own name is raised last, after the sixteen dependent names. A
				// listener keyed only to Individual10Months therefore hears about the change after
				// every other one has been notified.
				OnPropertyChanged(nameof(Individual10Months));
			}
		}
		/// <summary>
		/// The suffix in the description follows the property: a for Name, b for Tin and c for Dob.
		/// For individual 11 the three boxes read 33a, 33b and 33c.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 33a: Name")]
		public string Individual11Name {
			// The backing fields run in sequence, one per property, in the order Name, Tin, Dob,
			// Months. For individual 11 these are individual11Name, individual11Tin, individual11Dob and individual11Months, and individual 12
			// continues with individual12Name. A setter that writes a neighbouring field would update another
			// property or another individual without any matching event.
			get { return individual11Name; }
			// Setting the name raises seventeen events in a fixed order: Tin, Dob and Months of
			// individual 11, then All, then Jan through Dec, and finally Name itself.
			set {
				// A null name stored over a null name compares equal and leaves the setter silent.
				// Changing null to an empty string does not compare equal, so it fires every
				// event.
				if (string.Equals(individual11Name, value, StringComparison.Ordinal))
					return;
				individual11Name = value;
				OnPropertyChanged(nameof(Individual11Tin));
				OnPropertyChanged(nameof(Individual11Dob));
				OnPropertyChanged(nameof(Individual11Months));
				// All and the months of individual 11 are notified on a name change even though
				// the name is a separate field from individual11Months.
				OnPropertyChanged(nameof(Individual11All));
				OnPropertyChanged(nameof(Individual11Jan));
				OnPropertyChanged(nameof(Individual11Feb));
				OnPropertyChanged(nameof(Individual11Mar));
				OnPropertyChanged(nameof(Individual11Apr));
				OnPropertyChanged(nameof(Individual11May));
				OnPropertyChanged(nameof(Individual11Jun));
				OnPropertyChanged(nameof(Individual11Jul));
				OnPropertyChanged(nameof(Individual11Aug));
				OnPropertyChanged(nameof(Individual11Sep));
				OnPropertyChanged(nameof(Individual11Oct));
				OnPropertyChanged(nameof(Individual11Nov));
				OnPropertyChanged(nameof(Individual11Dec));
				// Raising Name after the sixteen others keeps the same order as every other setter
				// in this class: dependents first, self last.
				OnPropertyChanged(nameof(Individual11Name));
			}
		}
		/// <summary>
		/// Box 33b: the TIN is kept as a plain string, so its content passes to the property
		/// exactly as assigned.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 33b: SSN or other TIN")]
		public string Individual11Tin {
			get { return individual11Tin; }
			set {
				// Because the check is ordinal and character by character, "012-34" and "01234"
				// count as different values and the second assignment fires the full set of
				// events.
				if (string.Equals(individual11Tin, value, StringComparison.Ordinal))
					return;
				individual11Tin = value;
				// The Tin setter announces Name, Dob and Months, which mirrors the Name setter
				// announcing Tin, so either change refreshes all bindings of individual 11.
				OnPropertyChanged(nameof(Individual11Name));
				OnPropertyChanged(nameof(Individual11Dob));
				OnPropertyChanged(nameof(Individual11Months));
				OnPropertyChanged(nameof(Individual11All));
				OnPropertyChanged(nameof(Individual11Jan));
				OnPropertyChanged(nameof(Individual11Feb));
				OnPropertyChanged(nameof(Individual11Mar));
				OnPropertyChanged(nameof(Individual11Apr));
				OnPropertyChanged(nameof(Individual11May));
				OnPropertyChanged(nameof(Individual11Jun));
				OnPropertyChanged(nameof(Individual11Jul));
				OnPropertyChanged(nameof(Individual11Aug));
				OnPropertyChanged(nameof(Individual11Sep));
				OnPropertyChanged(nameof(Individual11Oct));
				OnPropertyChanged(nameof(Individual11Nov));
				OnPropertyChanged(nameof(Individual11Dec));
				OnPropertyChanged(nameof(Individual11Tin));
			}
		}
		/// <summary>
		/// The MM/DD/YYYY in the description is only text. The property itself stores a DateTime?
		/// and nothing here formats or parses it.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 33c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual11Dob {
			get { return individual11Dob; }
			set {
				// The lifted == on DateTime? is true for two nulls and false when only one side is
				// null. Clearing an empty date fires nothing, while clearing a set date fires all
				// seventeen events.
				if (individual11Dob == value)
					return;
				// When both sides hold dates, == compares ticks only. A value that differs from
				// the stored one only in DateTimeKind returns early, and the stored Kind is kept.
				individual11Dob = value;
				OnPropertyChanged(nameof(Individual11Name));
				OnPropertyChanged(nameof(Individual11Tin));
				OnPropertyChanged(nameof(Individual11Months));
				OnPropertyChanged(nameof(Individual11All));
				OnPropertyChanged(nameof(Individual11Jan));
				OnPropertyChanged(nameof(Individual11Feb));
				OnPropertyChanged(nameof(Individual11Mar));
				OnPropertyChanged(nameof(Individual11Apr));
				OnPropertyChanged(nameof(Individual11May));
				OnPropertyChanged(nameof(Individual11Jun));
				OnPropertyChanged(nameof(Individual11Jul));
				OnPropertyChanged(nameof(Individual11Aug));
				OnPropertyChanged(nameof(Individual11Sep));
				OnPropertyChanged(nameof(Individual11Oct));
				OnPropertyChanged(nameof(Individual11Nov));
				OnPropertyChanged(nameof(Individual11Dec));
				// Dob is raised last, after Name, Tin, Months, All and the twelve months, which
				// matches the order of the string setters.
				OnPropertyChanged(nameof(Individual11Dob));
			}
		}
		/// <summary>
		/// Months carries no QuaveNix attribute, unlike Name, Tin and Dob of the same individual.
		/// Its setter still refreshes All and the twelve monthly properties, along with the
		/// identity fields.
		/// </summary>
		public string Individual11Months {
			get { return individual11Months; }
			set {
				// An empty month string and null are different under ordinal comparison, so
				// switching between them stores the new value and raises every event.
				if (string.Equals(individual11Months, value, StringComparison.Ordinal))
					return;
				individual11Months = value;
				// Months notifies Name, Tin and Dob. Together with the identity setters notifying
				// Months, each of the four stored values of individual 11 announces the other
				// three.
				OnPropertyChanged(nameof(Individual11Name));
				OnPropertyChanged(nameof(Individual11Tin));
				OnPropertyChanged(nameof(Individual11Dob));
				OnPropertyChanged(nameof(Individual11All));
				OnPropertyChanged(nameof(Individual11Jan));
				OnPropertyChanged(nameof(Individual11Feb));
				OnPropertyChanged(nameof(Individual11Mar));
				OnPropertyChanged(nameof(Individual11Apr));
				OnPropertyChanged(nameof(Individual11May));
				OnPropertyChanged(nameof(Individual11Jun));
				OnPropertyChanged(nameof(Individual11Jul));
				OnPropertyChanged(nameof(Individual11Aug));
				OnPropertyChanged(nameof(Individual11Sep));
				OnPropertyChanged(nameof(Individual11Oct));
				OnPropertyChanged(nameof(Individual11Nov));
				OnPropertyChanged(nameof(Individual11Dec));
				OnPropertyChanged(nameof(Individual11Months));
			}
		}
		/// <summary>
		/// Box 34 belongs to individual 12. Its Name, Tin and Dob use suffixes a, b and c, like
		/// every individual here.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 34a: Name")]
		public string Individual12Name {
			get { return individual12Name; }
			set {
				// The early return keeps repeated assignments of the same name from flooding
				// listeners with seventeen events each time.
				if (string.Equals(individual12Name, value, StringComparison.Ordinal))
					return;
				individual12Name = value;
				// Only Individual12 names appear in this list, so a change to individual 12 never
				// reaches bindings on individual 11 or 13.
				OnPropertyChanged(nameof(Individual12Tin));
				OnPropertyChanged(nameof(Individual12Dob));
				OnPropertyChanged(nameof(Individual12Months));
				OnPropertyChanged(nameof(Individual12All));
				OnPropertyChanged(nameof(Individual12Jan));
				OnPropertyChanged(nameof(Individual12Feb));
				OnPropertyChanged(nameof(Individual12Mar));
				OnPropertyChanged(nameof(Individual12Apr));
				OnPropertyChanged(nameof(Individual12May));
				OnPropertyChanged(nameof(Individual12Jun));
				OnPropertyChanged(nameof(Individual12Jul));
				OnPropertyChanged(nameof(Individual12Aug));
				OnPropertyChanged(nameof(Individual12Sep));
				OnPropertyChanged(nameof(Individual12Oct));
				OnPropertyChanged(nameof(Individual12Nov));
				OnPropertyChanged(nameof(Individual12Dec));
				OnPropertyChanged(nameof(Individual12Name));
			}
		}
		[QuaveNix(ShortDescription = "Box 34b: SSN or other TIN")]
		public string Individual12Tin {
			get { return individual12Tin; }
			set {
				// Same guard as the other string setters: ordinal equality, with null equal only
				// to null.
				if (string.Equals(individual12Tin, value, StringComparison.Ordinal))
					return;
				individual12Tin = value;
				OnPropertyChanged(nameof(Individual12Name));
				OnPropertyChanged(nameof(Individual12Dob));
				OnPropertyChanged(nameof(Individual12Months));
				OnPropertyChanged(nameof(Individual12All));
				OnPropertyChanged(nameof(Individual12Jan));
				OnPropertyChanged(nameof(Individual12Feb));
				OnPropertyChanged(nameof(Individual12Mar));
				OnPropertyChanged(nameof(Individual12Apr));
				OnPropertyChanged(nameof(Individual12May));
				OnPropertyChanged(nameof(Individual12Jun));
				OnPropertyChanged(nameof(Individual12Jul));
				OnPropertyChanged(nameof(Individual12Aug));
				OnPropertyChanged(nameof(Individual12Sep));
				OnPropertyChanged(nameof(Individual12Oct));
				OnPropertyChanged(nameof(Individual12Nov));
				OnPropertyChanged(nameof(Individual12Dec));
				OnPropertyChanged(nameof(Individual12Tin));
			}
		}
		[QuaveNix(ShortDescription = "Box 34c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual12Dob {
			get { return individual12Dob; }
			set {
				// Two dates with the same ticks are equal here regardless of Kind, so this setter
				// ignores assignments that change only DateTimeKind.
				if (individual12Dob == value)
					return;
				individual12Dob = value;
				OnPropertyChanged(nameof(Individual12Name));
				OnPropertyChanged(nameof(Individual12Tin));
				OnPropertyChanged(nameof(Individual12Months));
				OnPropertyChanged(nameof(Individual12All));
				OnPropertyChanged(nameof(Individual12Jan));
				OnPropertyChanged(nameof(Individual12Feb));
				OnPropertyChanged(nameof(Individual12Mar));
				OnPropertyChanged(nameof(Individual12Apr));
				OnPropertyChanged(nameof(Individual12May));
				OnPropertyChanged(nameof(Individual12Jun));
				OnPropertyChanged(nameof(Individual12Jul));
				OnPropertyChanged(nameof(Individual12Aug));
				OnPropertyChanged(nameof(Individual12Sep));
				OnPropertyChanged(nameof(Individual12Oct));
				OnPropertyChanged(nameof(Individual12Nov));
				OnPropertyChanged(nameof(Individual12Dec));
				OnPropertyChanged(nameof(Individual12Dob));
			}
		}
		/// <summary>
		/// The month string of individual 12 has no QuaveNix attribute, so anything that selects
		/// properties by that attribute will not see it.
		/// </summary>
		public string Individual12Months {
			get { return individual12Months; }
			set {
				if (string.Equals(individual12Months, value, StringComparison.Ordinal))
					return;
				individual12Months = value;
				OnPropertyChanged(nameof(Individual12Name));
				OnPropertyChanged(nameof(Individual12Tin));
				OnPropertyChanged(nameof(Individual12Dob));
				// All is raised before the twelve month names and after the three identity names,
				// the same position it holds in every setter of this class.
				OnPropertyChanged(nameof(Individual12All));
				OnPropertyChanged(nameof(Individual12Jan));
				OnPropertyChanged(nameof(Individual12Feb));
				OnPropertyChanged(nameof(Individual12Mar));
				OnPropertyChanged(nameof(Individual12Apr));
				OnPropertyChanged(nameof(Individual12May));
				OnPropertyChanged(nameof(Individual12Jun));
				OnPropertyChanged(nameof(Individual12Jul));
				OnPropertyChanged(nameof(Individual12Aug));
				OnPropertyChanged(nameof(Individual12Sep));
				OnPropertyChanged(nameof(Individual12Oct));
				OnPropertyChanged(nameof(Individual12Nov));
				OnPropertyChanged(nameof(Individual12Dec));
				// Individual12Months is announced only after its sixteen dependents, so a handler
				// on it sees All and the months already notified.
				OnPropertyChanged(nameof(Individual12Months));
			}
		}
		/// <summary>
		/// Box 35 for individual 13: 13 + 22 = 35, giving 35a for Name, 35b for Tin and 35c for
		/// Dob.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 35a: Name")]
		public string Individual13Name {
			get { return individual13Name; }
			set {
				if (string.Equals(individual13Name, value, StringComparison.Ordinal))
					return;
				// Storing before notifying means a handler reading Individual13Tin, or any other
				// sibling, during these events sees the name already replaced.
				individual13Name = value;
				OnPropertyChanged(nameof(Individual13Tin));
				OnPropertyChanged(nameof(Individual13Dob));
				OnPropertyChanged(nameof(Individual13Months));
				OnPropertyChanged(nameof(Individual13All));
				OnPropertyChanged(nameof(Individual13Jan));
				OnPropertyChanged(nameof(Individual13Feb));
				OnPropertyChanged(nameof(Individual13Mar));
				OnPropertyChanged(nameof(Individual13Apr));
				OnPropertyChanged(nameof(Individual13May));
				OnPropertyChanged(nameof(Individual13Jun));
				OnPropertyChanged(nameof(Individual13Jul));
				OnPropertyChanged(nameof(Individual13Aug));
				OnPropertyChanged(nameof(Individual13Sep));
				OnPropertyChanged(nameof(Individual13Oct));
				OnPropertyChanged(nameof(Individual13Nov));
				OnPropertyChanged(nameof(Individual13Dec));
				OnPropertyChanged(nameof(Individual13Name));
			}
		}
		[QuaveNix(ShortDescription = "Box 35b: SSN or other TIN")]
		public string Individual13Tin {
			get { return individual13Tin; }
			set {
				// Case and whitespace differences count as changes here, because string.Equals
				// with StringComparison.Ordinal does no normalisation.
				if (string.Equals(individual13Tin, value, StringComparison.Ordinal))
					return;
				individual13Tin = value;
				OnPropertyChanged(nameof(Individual13Name));
				OnPropertyChanged(nameof(Individual13Dob));
				OnPropertyChanged(nameof(Individual13Months));
				OnPropertyChanged(nameof(Individual13All));
				OnPropertyChanged(nameof(Individual13Jan));
				OnPropertyChanged(nameof(Individual13Feb));
				OnPropertyChanged(nameof(Individual13Mar));
				OnPropertyChanged(nameof(Individual13Apr));
				OnPropertyChanged(nameof(Individual13May));
				OnPropertyChanged(nameof(Individual13Jun));
				OnPropertyChanged(nameof(Individual13Jul));
				OnPropertyChanged(nameof(Individual13Aug));
				OnPropertyChanged(nameof(Individual13Sep));
				OnPropertyChanged(nameof(Individual13Oct));
				OnPropertyChanged(nameof(Individual13Nov));
				OnPropertyChanged(nameof(Individual13Dec));
				OnPropertyChanged(nameof(Individual13Tin));
			}
		}
		[QuaveNix(ShortDescription = "Box 35c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual13Dob {
			get { return individual13Dob; }
			set {
				// A nullable date allows an empty birth date. Setting null when a date is stored
				// changes the value and raises all seventeen events.
				if (individual13Dob == value)
					return;
				individual13Dob = value;
				OnPropertyChanged(nameof(Individual13Name));
				OnPropertyChanged(nameof(Individual13Tin));
				OnPropertyChanged(nameof(Individual13Months));
				OnPropertyChanged(nameof(Individual13All));
				OnPropertyChanged(nameof(Individual13Jan));
				OnPropertyChanged(nameof(Individual13Feb));
				OnPropertyChanged(nameof(Individual13Mar));
				OnPropertyChanged(nameof(Individual13Apr));
				OnPropertyChanged(nameof(Individual13May));
				OnPropertyChanged(nameof(Individual13Jun));
				OnPropertyChanged(nameof(Individual13Jul));
				OnPropertyChanged(nameof(Individual13Aug));
				OnPropertyChanged(nameof(Individual13Sep));
				OnPropertyChanged(nameof(Individual13Oct));
				OnPropertyChanged(nameof(Individual13Nov));
				OnPropertyChanged(nameof(Individual13Dec));
				OnPropertyChanged(nameof(Individual13Dob));
			}
		}
		/// <summary>
		/// Like the other month strings, individual13Months is stored exactly as given and is never
		/// checked or parsed in this setter.
		/// </summary>
		public string Individual13Months {
			get { return individual13Months; }
			set {
				if (string.Equals(individual13Months, value, StringComparison.Ordinal))
					return;
				individual13Months = value;
				// Dependents of individual 13 are raised even when the new month string differs
				// only in case from the old one.
				OnPropertyChanged(nameof(Individual13Name));
				OnPropertyChanged(nameof(Individual13Tin));
				OnPropertyChanged(nameof(Individual13Dob));
				OnPropertyChanged(nameof(Individual13All));
				OnPropertyChanged(nameof(Individual13Jan));
				OnPropertyChanged(nameof(Individual13Feb));
				OnPropertyChanged(nameof(Individual13Mar));
				OnPropertyChanged(nameof(Individual13Apr));
				OnPropertyChanged(nameof(Individual13May));
				OnPropertyChanged(nameof(Individual13Jun));
				OnPropertyChanged(nameof(Individual13Jul));
				OnPropertyChanged(nameof(Individual13Aug));
				OnPropertyChanged(nameof(Individual13Sep));
				OnPropertyChanged(nameof(Individual13Oct));
				OnPropertyChanged(nameof(Individual13Nov));
				OnPropertyChanged(nameof(Individual13Dec));
				OnPropertyChanged(nameof(Individual13Months));
			}
		}
		/// <summary>
		/// Box 36 for individual 14, with a, b and c marking Name, Tin and Dob.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 36a: Name")]
		public string Individual14Name {
			get { return individual14Name; }
			set {
				if (string.Equals(individual14Name, value, StringComparison.Ordinal))
					return;
				// An assignment that changes the name raises exactly seventeen OnPropertyChanged
				// calls, one for each of the four stored values, All and the twelve months.
				individual14Name = value;
				OnPropertyChanged(nameof(Individual14Tin));
				OnPropertyChanged(nameof(Individual14Dob));
				OnPropertyChanged(nameof(Individual14Months));
				OnPropertyChanged(nameof(Individual14All));
				OnPropertyChanged(nameof(Individual14Jan));
				OnPropertyChanged(nameof(Individual14Feb));
				OnPropertyChanged(nameof(Individual14Mar));
				OnPropertyChanged(nameof(Individual14Apr));
				OnPropertyChanged(nameof(Individual14May));
				OnPropertyChanged(nameof(Individual14Jun));
				OnPropertyChanged(nameof(Individual14Jul));
				OnPropertyChanged(nameof(Individual14Aug));
				OnPropertyChanged(nameof(Individual14Sep));
				OnPropertyChanged(nameof(Individual14Oct));
				OnPropertyChanged(nameof(Individual14Nov));
				OnPropertyChanged(nameof(Individual14Dec));
				OnPropertyChanged(nameof(Individual14Name));
			}
		}
		[QuaveNix(ShortDescription = "Box 36b: SSN or other TIN")]
		public string Individual14Tin {
			get { return individual14Tin; }
			set {
				// A repeated assignment of the same TIN string returns before the field write, so
				// nothing is stored and no events are raised.
				if (string.Equals(individual14Tin, value, StringComparison.Ordinal))
					return;
				individual14Tin = value;
				OnPropertyChanged(nameof(Individual14Name));
				OnPropertyChanged(nameof(Individual14Dob));
				OnPropertyChanged(nameof(Individual14Months));
				OnPropertyChanged(nameof(Individual14All));
				OnPropertyChanged(nameof(Individual14Jan));
				OnPropertyChanged(nameof(Individual14Feb));
				OnPropertyChanged(nameof(Individual14Mar));
				OnPropertyChanged(nameof(Individual14Apr));
				OnPropertyChanged(nameof(Individual14May));
				OnPropertyChanged(nameof(Individual14Jun));
				OnPropertyChanged(nameof(Individual14Jul));
				OnPropertyChanged(nameof(Individual14Aug));
				OnPropertyChanged(nameof(Individual14Sep));
				OnPropertyChanged(nameof(Individual14Oct));
				OnPropertyChanged(nameof(Individual14Nov));
				OnPropertyChanged(nameof(Individual14Dec));
				OnPropertyChanged(nameof(Individual14Tin));
			}
		}
		[QuaveNix(ShortDescription = "Box 36c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual14Dob {
			get { return individual14Dob; }
			// Comparison happens on the whole nullable value, so any tick difference, including a
			// time of day on an otherwise equal date, counts as a change.
			set {
				if (individual14Dob == value)
					return;
				individual14Dob = value;
				OnPropertyChanged(nameof(Individual14Name));
				OnPropertyChanged(nameof(Individual14Tin));
				OnPropertyChanged(nameof(Individual14Months));
				OnPropertyChanged(nameof(Individual14All));
				OnPropertyChanged(nameof(Individual14Jan));
				OnPropertyChanged(nameof(Individual14Feb));
				OnPropertyChanged(nameof(Individual14Mar));
				OnPropertyChanged(nameof(Individual14Apr));
				OnPropertyChanged(nameof(Individual14May));
				OnPropertyChanged(nameof(Individual14Jun));
				OnPropertyChanged(nameof(Individual14Jul));
				OnPropertyChanged(nameof(Individual14Aug));
				OnPropertyChanged(nameof(Individual14Sep));
				OnPropertyChanged(nameof(Individual14Oct));
				OnPropertyChanged(nameof(Individual14Nov));
				OnPropertyChanged(nameof(Individual14Dec));
				OnPropertyChanged(nameof(Individual14Dob));
			}
		}
		/// <summary>
		/// Month string for individual 14, with no box attribute; its setter notifies the same
		/// sixteen names as the individual 14 identity setters, with Months in place of the
		/// setter's own name.
		/// </summary>
		public string Individual14Months {
			get { return individual14Months; }
			set {
				if (string.Equals(individual14Months, value, StringComparison.Ordinal))
					return;
				individual14Months = value;
				OnPropertyChanged(nameof(Individual14Name));
				OnPropertyChanged(nameof(Individual14Tin));
				OnPropertyChanged(nameof(Individual14Dob));
				OnPropertyChanged(nameof(Individual14All));
				OnPropertyChanged(nameof(Individual14Jan));
				OnPropertyChanged(nameof(Individual14Feb));
				OnPropertyChanged(nameof(Individual14Mar));
				OnPropertyChanged(nameof(Individual14Apr));
				OnPropertyChanged(nameof(Individual14May));
				OnPropertyChanged(nameof(Individual14Jun));
				OnPropertyChanged(nameof(Individual14Jul));
				OnPropertyChanged(nameof(Individual14Aug));
				OnPropertyChanged(nameof(Individual14Sep));
				OnPropertyChanged(nameof(Individual14Oct));
				OnPropertyChanged(nameof(Individual14Nov));
				OnPropertyChanged(nameof(Individual14Dec));
				// Months is announced last, keeping the dependents-first order shared by every
				// setter in this class.
				OnPropertyChanged(nameof(Individual14Months));
			}
		}
		/// <summary>
		/// Box 37 for individual 15, with suffix a on Name, b on Tin and c on Dob.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 37a: Name")]
		public string Individual15Name {
			get { return individual15Name; }
			set {
				if (string.Equals(individual15Name, value, StringComparison.Ordinal))
					return;
				// The name is written before notifications, so All and the month getters of
				// individual 15 see the new name if they read it.
				individual15Name = value;
				OnPropertyChanged(nameof(Individual15Tin));
				OnPropertyChanged(nameof(Individual15Dob));
				OnPropertyChanged(nameof(Individual15Months));
				OnPropertyChanged(nameof(Individual15All));
				OnPropertyChanged(nameof(Individual15Jan));
				OnPropertyChanged(nameof(Individual15Feb));
				OnPropertyChanged(nameof(Individual15Mar));
				OnPropertyChanged(nameof(Individual15Apr));
				OnPropertyChanged(nameof(Individual15May));
				OnPropertyChanged(nameof(Individual15Jun));
				OnPropertyChanged(nameof(Individual15Jul));
				OnPropertyChanged(nameof(Individual15Aug));
				OnPropertyChanged(nameof(Individual15Sep));
				OnPropertyChanged(nameof(Individual15Oct));
				OnPropertyChanged(nameof(Individual15Nov));
				OnPropertyChanged(nameof(Individual15Dec));
				OnPropertyChanged(nameof(Individual15Name));
			}
		}
		[QuaveNix(ShortDescription = "Box 37b: SSN or other TIN")]
		public string Individual15Tin {
			get { return individual15Tin; }
			set {
				// Ordinal equality treats null and an empty string as different, so clearing a TIN
				// to an empty string fires every event.
				if (string.Equals(individual15Tin, value, StringComparison.Ordinal))
					return;
				individual15Tin = value;
				OnPropertyChanged(nameof(Individual15Name));
				OnPropertyChanged(nameof(Individual15Dob));
				OnPropertyChanged(nameof(Individual15Months));
				OnPropertyChanged(nameof(Individual15All));
				OnPropertyChanged(nameof(Individual15Jan));
				OnPropertyChanged(nameof(Individual15Feb));
				OnPropertyChanged(nameof(Individual15Mar));
				OnPropertyChanged(nameof(Individual15Apr));
				OnPropertyChanged(nameof(Individual15May));
				OnPropertyChanged(nameof(Individual15Jun));
				OnPropertyChanged(nameof(Individual15Jul));
				OnPropertyChanged(nameof(Individual15Aug));
				OnPropertyChanged(nameof(Individual15Sep));
				OnPropertyChanged(nameof(Individual15Oct));
				OnPropertyChanged(nameof(Individual15Nov));
				OnPropertyChanged(nameof(Individual15Dec));
				OnPropertyChanged(nameof(Individual15Tin));
			}
		}
		[QuaveNix(ShortDescription = "Box 37c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual15Dob {
			get { return individual15Dob; }
			set {
				// Equal dates return early. This guard is the only thing stopping a repeated date
				// assignment from raising seventeen notifications.
				if (individual15Dob == value)
					return;
				individual15Dob = value;
				OnPropertyChanged(nameof(Individual15Name));
				OnPropertyChanged(nameof(Individual15Tin));
				OnPropertyChanged(nameof(Individual15Months));
				OnPropertyChanged(nameof(Individual15All));
				OnPropertyChanged(nameof(Individual15Jan));
				OnPropertyChanged(nameof(Individual15Feb));
				OnPropertyChanged(nameof(Individual15Mar));
				OnPropertyChanged(nameof(Individual15Apr));
				OnPropertyChanged(nameof(Individual15May));
				OnPropertyChanged(nameof(Individual15Jun));
				OnPropertyChanged(nameof(Individual15Jul));
				OnPropertyChanged(nameof(Individual15Aug));
				OnPropertyChanged(nameof(Individual15Sep));
				OnPropertyChanged(nameof(Individual15Oct));
				OnPropertyChanged(nameof(Individual15Nov));
				OnPropertyChanged(nameof(Individual15Dec));
				OnPropertyChanged(nameof(Individual15Dob));
			}
		}
		/// <summary>
		/// Months of individual 15 sits in individual15Months, the last field of that individual's group.
		/// Individual 16 starts again at individual16Name.
		/// </summary>
		public string Individual15Months {
			get { return individual15Months; }
			set {
				// An unchanged month string returns here, before the field write and before any of
				// the seventeen events.
				if (string.Equals(individual15Months, value, StringComparison.Ordinal))
					return;
				individual15Months = value;
				OnPropertyChanged(nameof(Individual15Name));
				OnPropertyChanged(nameof(Individual15Tin));
				OnPropertyChanged(nameof(Individual15Dob));
				OnPropertyChanged(nameof(Individual15All));
				OnPropertyChanged(nameof(Individual15Jan));
				OnPropertyChanged(nameof(Individual15Feb));
				OnPropertyChanged(nameof(Individual15Mar));
				OnPropertyChanged(nameof(Individual15Apr));
				OnPropertyChanged(nameof(Individual15May));
				OnPropertyChanged(nameof(Individual15Jun));
				OnPropertyChanged(nameof(Individual15Jul));
				OnPropertyChanged(nameof(Individual15Aug));
				OnPropertyChanged(nameof(Individual15Sep));
				OnPropertyChanged(nameof(Individual15Oct));
				OnPropertyChanged(nameof(Individual15Nov));
				OnPropertyChanged(nameof(Individual15Dec));
				// Individual15Months is raised after its sixteen dependents, and individual 16
				// follows with its own Name field.
				OnPropertyChanged(nameof(Individual15Months));
			}
		}
		/// <summary>
		/// Individual 16 maps to Box 38, which is 16 + 22. Its Name, Tin and Dob use individual16Name, individual16Tin and
		/// individual16Dob.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 38a: Name")]
		public string Individual16Name {
			get { return individual16Name; }
			// The Name setter of individual 16 names Individual16Months in its event list, so a
			// month change for individual 16 and a name change raise the same set of dependents.
			set {
				if (string.Equals(individual16Name, value, StringComparison.Ordinal))
					return;
				individual16Name = value;
				// nameof ties each event name to a member at compile time. Renaming any of these
				// seventeen properties without updating this list stops the build rather than
				// sending a stale name.
				OnPropertyChanged(nameof(Individual16Tin));
				OnPropertyChanged(nameof(Individual16Dob));
				OnPropertyChanged(nameof(Individual16Months));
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
				OnPropertyChanged(nameof(Individual16Name));
			}
		}
		/// <summary>
		/// Box 38b: the TIN of individual 16 follows the same ordinal, store, then notify sequence
		/// as the TINs of individuals 11 to 15.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 38b: SSN or other TIN")]
		public string Individual16Tin {
			get { return individual16Tin; }
			set {
				// Identical strings, including two nulls, return early, so no events are raised
				// and individual16Tin is left untouched.
				if (string.Equals(individual16Tin, value, StringComparison.Ordinal))
					return;
				individual16Tin = value;
				OnPropertyChanged(nameof(Individual16Name));
				OnPropertyChanged(nameof(Individual16Dob));
				OnPropertyChanged(nameof(Individual16Months));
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
				OnPropertyChanged(nameof(Individual16Tin));
			}
		}
		/// <summary>
		/// Box 38c: the date of birth of individual 16, stored as DateTime? and compared with the
		/// lifted == operator.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 38c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual16Dob {
			get { return individual16Dob; }
			set {
				// A date that matches the stored one in ticks returns here even if its
				// DateTimeKind differs, so the Kind already stored is kept.
				if (individual16Dob == value)
					return;
				individual16Dob = value;
				OnPropertyChanged(nameof(Individual16Name));
				OnPropertyChanged(nameof(Individual16Tin));
				OnPropertyChanged(nameof(Individual16Months));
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
				// Dob is raised last, after Name, Tin, Months, All and Jan to Dec of individual
				// 16, closing the same seventeen-event sequence used by every setter here.
				OnPropertyChanged(nameof(Individual16Dob));
			}
		}
	}
}

using System;

namespace QuaveNix.Data {
	public partial class Payee1095B : Payee {
		/// <summary>
		/// Each individual has seventeen bound properties: Name, Tin, Dob, Months, All and one for
		/// each month from Jan to Dec. Every setter of an individual raises all seventeen: first
		/// the sixteen siblings, then its own name last. A new per-individual property must be
		/// added to the lists in all of that individual's setters, or screens bound to it will not
		/// refresh when the other fields are edited.
		/// </summary>
		public string Individual10Months {
			get { return cfu; }
			set {
				// Ordinal comparison counts a change of letter case as a real edit. It also counts
				// null and the empty string as different values, so clearing a field from null to
				// empty still stores the value and raises every event below. Equal values return
				// here before any event fires, so a handler that writes the same value back cannot
				// start a loop of notifications.
				if (string.Equals(cfu, value, StringComparison.Ordinal))
					return;
				cfu = value;
				OnPropertyChanged(nameof(Individual10Name));
				OnPropertyChanged(nameof(Individual10Tin));
				OnPropertyChanged(nameof(Individual10Dob));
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
				OnPropertyChanged(nameof(Individual10Months));
			}
		}
		/// <summary>
		/// The box numbers keep a fixed offset of individual number plus 22. For example, 11 + 22
		/// gives Box 33 and 16 + 22 gives Box 38. The letters a, b and c always mark Name, TIN and
		/// DOB.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 33a: Name")]
		public string Individual11Name {
			// The backing fields run in sequence, one per property, in the order Name, Tin, Dob,
			// Months. For individual 11 these are cfv, cfw, cfx and cfy, and individual 12
			// continues with cfz. A setter that writes a neighbouring field would update another
			// property or another individual without any matching event.
			get { return cfv; }
			set {
				if (string.Equals(cfv, value, StringComparison.Ordinal))
					return;
				cfv = value;
				// The Name setter leaves Name out of the sibling list and raises it last, so the
				// same property is never raised twice per edit.
				OnPropertyChanged(nameof(Individual11Tin));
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
				OnPropertyChanged(nameof(Individual11Name));
			}
		}
		/// <summary>
		/// The TIN is stored as typed and compared ordinally. The same number entered with and
		/// without separators counts as two different values.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 33b: SSN or other TIN")]
		public string Individual11Tin {
			get { return cfw; }
			set {
				if (string.Equals(cfw, value, StringComparison.Ordinal))
					return;
				cfw = value;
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
		/// The stored value is a plain nullable date with no format of its own. The MM/DD/YYYY text
		/// is only part of the attribute's description string. Null means no date has been entered.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 33c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual11Dob {
			get { return cfx; }
			set {
				// Nullable DateTime equality compares only ticks when both sides hold a date. A
				// new date that differs only in its Kind counts as unchanged and is not stored.
				// Two nulls are equal, and null against any date is a change.
				if (cfx == value)
					return;
				cfx = value;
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
				OnPropertyChanged(nameof(Individual11Dob));
			}
		}
		/// <summary>
		/// Months carries no QuaveNix attribute, unlike Name, Tin and Dob of the same individual.
		/// Its setter still refreshes All and the twelve monthly properties, along with the
		/// identity fields.
		/// </summary>
		public string Individual11Months {
			get { return cfy; }
			set {
				if (string.Equals(cfy, value, StringComparison.Ordinal))
					return;
				cfy = value;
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
		/// Individual 12 maps to Box 34, which is 12 + 22, in the same a, b, c order.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 34a: Name")]
		public string Individual12Name {
			get { return cfz; }
			set {
				if (string.Equals(cfz, value, StringComparison.Ordinal))
					return;
				cfz = value;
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
			get { return cga; }
			set {
				if (string.Equals(cga, value, StringComparison.Ordinal))
					return;
				cga = value;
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
			get { return cgb; }
			set {
				// The equality check on the nullable date follows the same rules as for individual
				// 11. Ticks decide the result, and null differs from any date.
				if (cgb == value)
					return;
				cgb = value;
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
		/// As with individual 11, an edit here refreshes all of individual 12's properties, ending
		/// with Months itself.
		/// </summary>
		public string Individual12Months {
			get { return cgc; }
			set {
				if (string.Equals(cgc, value, StringComparison.Ordinal))
					return;
				cgc = value;
				OnPropertyChanged(nameof(Individual12Name));
				OnPropertyChanged(nameof(Individual12Tin));
				OnPropertyChanged(nameof(Individual12Dob));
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
				OnPropertyChanged(nameof(Individual12Months));
			}
		}
		/// <summary>
		/// Individual 13 maps to Box 35, which is 13 + 22.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 35a: Name")]
		public string Individual13Name {
			get { return cgd; }
			set {
				if (string.Equals(cgd, value, StringComparison.Ordinal))
					return;
				cgd = value;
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
		/// <summary>
		/// Setting an equal TIN string returns before any event fires. A different one raises the
		/// sixteen sibling events and then its own.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 35b: SSN or other TIN")]
		public string Individual13Tin {
			get { return cge; }
			set {
				if (string.Equals(cge, value, StringComparison.Ordinal))
					return;
				cge = value;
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
			get { return cgf; }
			set {
				if (cgf == value)
					return;
				cgf = value;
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
		/// An identical Months string raises nothing. Any other string, including a change between
		/// null and empty, raises all seventeen events.
		/// </summary>
		public string Individual13Months {
			get { return cgg; }
			set {
				if (string.Equals(cgg, value, StringComparison.Ordinal))
					return;
				cgg = value;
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
		/// Individual 14 maps to Box 36, which is 14 + 22.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 36a: Name")]
		public string Individual14Name {
			get { return cgh; }
			set {
				if (string.Equals(cgh, value, StringComparison.Ordinal))
					return;
				cgh = value;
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
			get { return cgi; }
			set {
				if (string.Equals(cgi, value, StringComparison.Ordinal))
					return;
				cgi = value;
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
			get { return cgj; }
			set {
				// The same-value guard also stops a repeated null from raising events.
				if (cgj == value)
					return;
				cgj = value;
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
		public string Individual14Months {
			get { return cgk; }
			set {
				if (string.Equals(cgk, value, StringComparison.Ordinal))
					return;
				cgk = value;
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
				OnPropertyChanged(nameof(Individual14Months));
			}
		}
		/// <summary>
		/// Individual 15 maps to Box 37, which is 15 + 22.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 37a: Name")]
		public string Individual15Name {
			get { return cgl; }
			set {
				if (string.Equals(cgl, value, StringComparison.Ordinal))
					return;
				cgl = value;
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
			get { return cgm; }
			set {
				if (string.Equals(cgm, value, StringComparison.Ordinal))
					return;
				cgm = value;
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
			get { return cgn; }
			set {
				if (cgn == value)
					return;
				cgn = value;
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
		/// Months of individual 15 sits in cgo, the last field of that individual's group.
		/// Individual 16 starts again at cgp.
		/// </summary>
		public string Individual15Months {
			get { return cgo; }
			set {
				if (string.Equals(cgo, value, StringComparison.Ordinal))
					return;
				cgo = value;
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
				OnPropertyChanged(nameof(Individual15Months));
			}
		}
		/// <summary>
		/// Individual 16 maps to Box 38, which is 16 + 22. Its Name, Tin and Dob use cgp, cgq and
		/// cgr.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 38a: Name")]
		public string Individual16Name {
			get { return cgp; }
			set {
				if (string.Equals(cgp, value, StringComparison.Ordinal))
					return;
				cgp = value;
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
		[QuaveNix(ShortDescription = "Box 38b: SSN or other TIN")]
		public string Individual16Tin {
			get { return cgq; }
			set {
				if (string.Equals(cgq, value, StringComparison.Ordinal))
					return;
				cgq = value;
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
		[QuaveNix(ShortDescription = "Box 38c: DOB (MM/DD/YYYY)")]
		public DateTime? Individual16Dob {
			// The date guard matches the other individuals. Ticks alone decide equality, so a
			// value that differs only in Kind is neither stored nor announced.
			get { return cgr; }
			set {
				if (cgr == value)
					return;
				cgr = value;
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
				OnPropertyChanged(nameof(Individual16Dob));
			}
		}
	}
}

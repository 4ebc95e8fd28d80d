/*
 * Holds one payee's amounts for a 1099-MISC record, stored in the 1099MISCs table. Each amount
 * setter stores its value and calls OnPropertyChanged only when the value actually changes, so
 * assigning an equal value raises nothing. GetPaymentAmountNames and GetPaymentAmounts return
 * parallel 16-slot arrays that must stay aligned slot for slot, and Get1096Values reads amounts
 * back by those slot indexes. CreateSecondCorrection moves the current amounts into a new copy and
 * zeroes the non-null ones here. Validate2 reports negative amounts and a state pairing conflict
 * under combined federal/state filing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data
{
#pragma warning disable CS0660, CS0661
	[Serializable()]
	[Table(TableName)]
	public class Payee1099MISC : Payee, IFIRESystemPayee<Payee1099MISC>
	{
		#region TableName, FileType
		public const string TableName = "1099MISCs";
		public const string FileType = "1099MISC";
		#endregion

		#region Backing fields
		/// <summary>
		/// Backing stores for the properties below; null means the box was left blank, and
		/// CreateSecondCorrection keeps null distinct from zero.
		/// </summary>
		private decimal? _Rents;
		private decimal? _Royalties;
		private decimal? _OtherIncome;
		private decimal? _FedTax;
		private decimal? _Boat;
		private decimal? _Med;
		/// <summary>
		/// Backs the private _Sales property, which maps to the Sales column.
		/// </summary>
		private string _Sales_;
		private decimal? _SubPmt;
		private decimal? _Crop;
		private decimal? _PmtAttorney;
		private decimal? _Sec409ADeferral;
		private decimal? _GPara;
		private decimal? _NQDC;
		private string _St1;
		private decimal? _StTax1;
		private decimal? _StIncome1;
		private string _St2;
		private decimal? _StTax2;
		private decimal? _StIncome2;
		#endregion

		#region Fields, constructor, SetDefaultValues
		/// <summary>
		/// Filled on the first read of Fields and then shared by every instance, because the field
		/// metadata depends only on the type.
		/// </summary>
		protected static Fields fields; // Initialized when needed
		[NotMapped]
		public static Fields Fields { get { if (fields == null) fields = Item.GetFields(typeof(Payee1099MISC)); return fields; } }

		/// <summary>
		/// Runs the SetDefaultValues override below, so a new instance starts with Sales set to
		/// "N".
		/// </summary>
		public Payee1099MISC()
		{
			SetDefaultValues();
		}
		#endregion

		#region Payment Amounts
		[QuaveNix(ShortDescription = "Box 1: Rents")]
		public decimal? Rents { get { return _Rents; } set { if (_Rents == value) return; _Rents = value; OnPropertyChanged("Rents"); } }
		[QuaveNix(ShortDescription = "Box 2: Royalties")]
		public decimal? Royalties { get { return _Royalties; } set { if (_Royalties == value) return; _Royalties = value; OnPropertyChanged("Royalties"); } }
		[QuaveNix(ShortDescription = "Box 3: Other income")]
		public decimal? OtherIncome { get { return _OtherIncome; } set { if (_OtherIncome == value) return; _OtherIncome = value; OnPropertyChanged("OtherIncome"); } }
		[QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
		public decimal? FedTax { get { return _FedTax; } set { if (_FedTax == value) return; _FedTax = value; OnPropertyChanged("FedTax"); } }
		[QuaveNix(ShortDescription = "Box 5: Fishing boat proceeds")]
		public decimal? Boat { get { return _Boat; } set { if (_Boat == value) return; _Boat = value; OnPropertyChanged("Boat"); } }
		[QuaveNix(ShortDescription = "Box 6: Med/Healthcare payments")]
		public decimal? Med { get { return _Med; } set { if (_Med == value) return; _Med = value; OnPropertyChanged("Med"); } }
		/// <summary>
		/// Holds the value actually stored in the Sales column, limited to one character; its
		/// setter notifies both "Sales" and "_Sales" so listeners on either name refresh.
		/// </summary>
		[MaxLength(1)] // This restricts the displayed values
		[Column("Sales")]
		private string _Sales
		{
			get { return _Sales_; }
			set { if (_Sales_ == value) return; _Sales_ = value; OnPropertyChanged("Sales"); OnPropertyChanged("_Sales"); }
		}
		/// <summary>
		/// Unmapped public face of the Sales column: the setter compares with the current value,
		/// stores ConvertValueToYesNo(value) through _Sales, and then notifies "Sales" again.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 7: Direct sales of $5000 (Y/N)")]
		[NotMapped]
		public string Sales { get { return _Sales; } set { if (Sales == value) return; _Sales = ConvertValueToYesNo(value); OnPropertyChanged("Sales"); } }
		[QuaveNix(ShortDescription = "Box 8: Sub payment in lieu of dividend")]
		public decimal? SubPmt { get { return _SubPmt; } set { if (_SubPmt == value) return; _SubPmt = value; OnPropertyChanged("SubPmt"); } }
		[QuaveNix(ShortDescription = "Box 9: Crop insurance proceeds")]
		public decimal? Crop { get { return _Crop; } set { if (_Crop == value) return; _Crop = value; OnPropertyChanged("Crop"); } }
		[QuaveNix(ShortDescription = "Box 10: Payments to attorneys")]
		public decimal? PmtAttorney { get { return _PmtAttorney; } set { if (_PmtAttorney == value) return; _PmtAttorney = value; OnPropertyChanged("PmtAttorney"); } }
		[QuaveNix(ShortDescription = "Box 12: Section 409A deferral")]
		public decimal? Sec409ADeferral { get { return _Sec409ADeferral; } set { if (_Sec409ADeferral == value) return; _Sec409ADeferral = value; OnPropertyChanged("Sec409ADeferral"); } }
		[QuaveNix(ShortDescription = "Box 13: Excess golden parachute pmt")]
		public decimal? GPara { get { return _GPara; } set { if (_GPara == value) return; _GPara = value; OnPropertyChanged("GPara"); } }
		[QuaveNix(ShortDescription = "Box 14: Nonqualified deferred comp")]
		public decimal? NQDC { get { return _NQDC; } set { if (_NQDC == value) return; _NQDC = value; OnPropertyChanged("NQDC"); } }

		/// <summary>
		/// Changing St1 also notifies St2, StTax2 and StIncome2 before St1 itself, so anything
		/// bound to the second-state fields re-reads them whenever the first state changes.
		/// </summary>
		[QuaveNix(ShortDescription = "Box 16: State 1")]
		[MaxLength(2)]
		public string St1
		{
			get { return _St1; }
			set { if (_St1 == value) return; _St1 = value; OnPropertyChanged(nameof(St2)); OnPropertyChanged(nameof(StTax2)); OnPropertyChanged(nameof(StIncome2)); OnPropertyChanged("St1"); }
		}
		[QuaveNix(ShortDescription = "Box 15: State tax 1")]
		public decimal? StTax1 { get { return _StTax1; } set { if (_StTax1 == value) return; _StTax1 = value; OnPropertyChanged("StTax1"); } }
		[QuaveNix(ShortDescription = "Box 17: State income 1")]
		public decimal? StIncome1 { get { return _StIncome1; } set { if (_StIncome1 == value) return; _StIncome1 = value; OnPropertyChanged("StIncome1"); } }
		/// <summary>
		/// Changing St2 likewise notifies its own tax and income amounts before itself.
		/// </summary>
		[MaxLength(2)]
		[QuaveNix(ShortDescription = "Box 16: State 2")]
		public string St2 { get { return _St2; } set { if (_St2 == value) return; _St2 = value; OnPropertyChanged(nameof(StTax2)); OnPropertyChanged(nameof(StIncome2)); OnPropertyChanged("St2"); } }
		[QuaveNix(ShortDescription = "Box 15: State tax 2")]
		public decimal? StTax2 { get { return _StTax2; } set { if (_StTax2 == value) return; _StTax2 = value; OnPropertyChanged("StTax2"); } }
		[QuaveNix(ShortDescription = "Box 17: State income 2")]
		public decimal? StIncome2 { get { return _StIncome2; } set { if (_StIncome2 == value) return; _StIncome2 = value; OnPropertyChanged("StIncome2"); } }

		#endregion

		#region Item methods

		// This must return the payment amount names in the order of pageX (and in the reverse order of FXD mappings)
		public static string[] GetPaymentAmountNames()
		{
			// Slot map shared with GetPaymentAmounts: 0 Rents, 1 Royalties, 2 OtherIncome, 3
			// FedTax, 4 Boat, 5 Med, 6 NQDC, 7 SubPmt, 9 Crop, 10 GPara, 11 PmtAttorney, 12
			// Sec409ADeferral; slots 8 and 13 to 15 are null, and Sales and the state fields have
			// no slot. Moving an entry here without moving its partner there would label an amount
			// with the wrong box.
			return new string[] { Fields[nameof(Rents)].ShortDescription, Fields[nameof(Royalties)].ShortDescription, Fields[nameof(OtherIncome)].ShortDescription,
							  Fields[nameof(FedTax)].ShortDescription, Fields[nameof(Boat)].ShortDescription, Fields[nameof(Med)].ShortDescription,
							  Fields[nameof(NQDC)].ShortDescription,
							  Fields[nameof(SubPmt)].ShortDescription, null, Fields[nameof(Crop)].ShortDescription,
							  Fields[nameof(GPara)].ShortDescription, Fields[nameof(PmtAttorney)].ShortDescription,
							  Fields[nameof(Sec409ADeferral)].ShortDescription, null, null, null };
		}

		public decimal?[] GetPaymentAmounts()
		{
			// Same 16 slots in the same order as GetPaymentAmountNames, so names[i] labels
			// amounts[i]; blank boxes stay null rather than 0.
			return new decimal?[] { Rents, Royalties, OtherIncome, FedTax, Boat, Med, NQDC, SubPmt, null, Crop, GPara, PmtAttorney, Sec409ADeferral, null, null, null };
		}

		// 2020 support
		public Tuple<decimal?, decimal?, bool> Get1096Values()
		{
            // Return data in the format: 2020 "MiscellaneousIncome1st", 2020 "MiscellaneousIncome2nd", IsSecondTIN
            var values = GetPaymentAmounts();
            // The first value is FedTax (slot 3) alone, kept nullable.
            var miscIncome1st = values[3];
			// The second value adds slots 0, 1, 2, 4, 5, 6, 7, 9, 10 and 11, counting null as 0
			// and leaving out FedTax and Sec409ADeferral (slot 12). Example: Rents 100, Crop 50,
			// FedTax 20 and all else null gives (20, 150, false).
			var miscIncome2nd = (values[0] ?? 0) + (values[1] ?? 0) + (values[2] ?? 0) + (values[4] ?? 0) + (values[5] ?? 0) + (values[6] ?? 0) + (values[7] ?? 0) + (values[9] ?? 0) + (values[10] ?? 0) + (values[11] ?? 0);
            // The flag is true only when NQDC (slot 6) is above zero; a null NQDC compares as
            // false.
            var other = values[6];
            return new Tuple<decimal?, decimal?, bool>(miscIncome1st, miscIncome2nd, other > 0);
        }

        public Payee1099MISC CreateSecondCorrection()
		{
			// The copy is made first so it can take this payee's current amounts before they are
			// zeroed below.
			var p = Utilities.CopyPayeeForSecondCorrection(this);
			p.Rents = Rents;
			p.Royalties = Royalties;
			p.OtherIncome = OtherIncome;
			p.FedTax = FedTax;
			p.Boat = Boat;
			p.Med = Med;
			p.NQDC = NQDC;
			p.GPara = GPara;
			// Rest are payment amounts co-mingled in the same fields
			p.SubPmt = SubPmt;
			// Sales goes through the public setter, so the copy stores the ConvertValueToYesNo
			// result of this value.
			p.Sales = Sales;
			p.Crop = Crop;
			p.PmtAttorney = PmtAttorney;
			p.Sec409ADeferral = Sec409ADeferral;
			// State fields
			p.St1 = St1;
			p.StTax1 = StTax1;
			p.StIncome1 = StIncome1;
			p.St2 = St2;
			p.StTax2 = StTax2;
			p.StIncome2 = StIncome2;
			// Amounts that hold a value are reset to 0 here while blank ones stay null, so
			// afterwards this payee carries zeros and p carries the amounts. Example: Rents 100
			// and Royalties null leave this with Rents 0 and Royalties null, and p with Rents 100.
			if (Rents != null) Rents = 0;
			if (Royalties != null) Royalties = 0;
			if (OtherIncome != null) OtherIncome = 0;
			if (FedTax != null) FedTax = 0;
			if (Boat != null) Boat = 0;
			if (Med != null) Med = 0;
			if (NQDC != null) NQDC = 0;
			if (GPara != null) GPara = 0;
			if (SubPmt != null) SubPmt = 0;
			if (Crop != null) Crop = 0;
			if (PmtAttorney != null) PmtAttorney = 0;
			if (Sec409ADeferral != null) Sec409ADeferral = 0;
			if (StTax1 != null) StTax1 = 0;
			if (StIncome1 != null) StIncome1 = 0;
			if (StTax2 != null) StTax2 = 0;
			if (StIncome2 != null) StIncome2 = 0;
			return p;
		}

		/// <summary>
		/// Base defaults run first, then Sales is set to "N" through the public setter.
		/// </summary>
		public override void SetDefaultValues()
        {
            base.SetDefaultValues();
			Sales = "N";
        }

		/// <summary>
		/// Results are produced lazily as the caller enumerates; each names the offending property
		/// so the message can attach to it, and several can be reported together.
		/// </summary>
		public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
		{
			if (ValueIsNegative(Rents)) yield return new ValidationResult("Rents must be a positive amount", new string[] { nameof(Rents) });
			if (ValueIsNegative(Royalties)) yield return new ValidationResult("Royalties must be a positive amount", new string[] { nameof(Royalties) });
			if (ValueIsNegative(OtherIncome)) yield return new ValidationResult("Other Income must be a positive amount", new string[] { nameof(OtherIncome) });
			if (ValueIsNegative(FedTax)) yield return new ValidationResult("Federal income tax withheld must be a positive amount", new string[] { nameof(FedTax) });
			if (ValueIsNegative(Boat)) yield return new ValidationResult("Fishing boat proceeds must be a positive amount", new string[] { nameof(Boat) });
			if (ValueIsNegative(Med)) yield return new ValidationResult("Med/Healthcare payments must be a positive amount", new string[] { nameof(Med) });
			if (ValueIsNegative(NQDC)) yield return new ValidationResult("Nonqualified deferred compensation must be a positive amount", new string[] { nameof(NQDC) });
			if (ValueIsNegative(SubPmt)) yield return new ValidationResult("Sub payment... must be a positive amount", new string[] { nameof(SubPmt) });
			if (ValueIsNegative(Boat)) yield return new ValidationResult("Fishing boat proceeds must be a positive amount", new string[] { nameof(Boat)});
			if (ValueIsNegative(Crop)) yield return new ValidationResult("Crop insurance proceeds must be a positive amount", new string[] { nameof(Crop) });
			if (ValueIsNegative(GPara)) yield return new ValidationResult("Golden Parachute must be a positive amount", new string[] { nameof(GPara) });
			if (ValueIsNegative(PmtAttorney)) yield return new ValidationResult("Payments to attorneys must be a positive amount", new string[] { nameof(PmtAttorney) });
			if (ValueIsNegative(Sec409ADeferral)) yield return new ValidationResult("Section 409A deferral must be a positive amount", new string[] { nameof(Sec409ADeferral) });

            // Reports a conflict only when a payer is present with FedStateFiling "Y", St1 and St2
            // differ ignoring case, and both appear as values in GetIRSStateCodes; two null states
            // compare equal and pass. The error is tied to the second-state fields.
            if (Payer?.FedStateFiling == "Y" && !string.Equals(St1, St2, StringComparison.CurrentCultureIgnoreCase) && Utilities.GetIRSStateCodes().ContainsValue(St1) && Utilities.GetIRSStateCodes().ContainsValue(St2))
                yield return new ValidationResult($"{St1} and {St2} can't be on the same form when using Combined Federal/State Filing", new string[] { nameof(St2), nameof(StIncome2), nameof(StTax2) });
        }
		#endregion
	}
}

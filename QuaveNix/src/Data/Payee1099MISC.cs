/*
 * Holds one payee's 1099-MISC box amounts and state data as a database-mapped entity built on
 * Payee. Each setter raises a property-change notice only when the value actually changes. Amounts
 * leave the record along three paths: GetPaymentAmounts and GetPaymentAmountNames give arrays
 * matched by position, Get1096Values condenses those arrays into summary values, and GetAmounts
 * yields labeled, coded rows per box and per state. CreateSecondCorrection and Copy build new
 * records from this one through the generic Copy extension. Before a save, BeforeSave fills or
 * clears each state code to follow its amounts, and Validate2 reports problems with signs, state
 * pairing, filing year and correction routing.
 */
using CsvHelper.Configuration.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace QuaveNix.Data
{
    [Serializable]
    [Table(TableName)]
    public class Payee1099MISC : Payee, IFIRESystemPayee<Payee1099MISC>
    {
        public const string TableName = "1099MISCs";
        public const string FileType = "1099MISC";

        /// <summary>
        /// Backing fields for the box properties; each public setter compares against its field
        /// first, so assigning an equal value raises no notification.
        /// </summary>
        private decimal? _Rents;
        private decimal? _Royalties;
        private decimal? _OtherIncome;
        private decimal? _FedTax;
        private decimal? _Boat;
        private decimal? _Med;
        /// <summary>
        /// Sales_ is the storage behind the private _Sales column property, which in turn backs the
        /// public Sales.
        /// </summary>
        private string Sales_;
        private decimal? _SubPmt;
        private decimal? _Crop;
        private decimal? _PmtAttorney;
        private decimal? _FishResale;
        private decimal? _Sec409ADeferral;
        private decimal? _NQDC;
        private string _St1;
        private decimal? _StTax1;
        private decimal? _StIncome1;
        private string _St2;
        private decimal? _StTax2;
        private decimal? _StIncome2;
        private decimal? _NonEE;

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
        /// _Sales is the persisted form. Column(nameof(Sales)) names its column Sales, MaxLength(1)
        /// limits it to one character, and its setter raises notices under both names so bindings
        /// on Sales also see direct changes.
        /// </summary>
        [MaxLength(1)]
        [Column(nameof(Sales))]
        private string _Sales { get { return Sales_; } set { if (string.Equals(Sales_, value)) return; Sales_ = value; OnPropertyChanged("Sales"); OnPropertyChanged("_Sales"); } }
        /// <summary>
        /// Sales is excluded from mapping and routes every write through ConvertValueToYesNo into
        /// _Sales. The early return compares the raw incoming value with the stored one, so passing
        /// the stored text again does nothing.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 7: Direct sales of $5000 (Y/N)")]
        public string Sales { get { return _Sales; } set { if (string.Equals(Sales, value)) return; _Sales = ConvertValueToYesNo(value); OnPropertyChanged("Sales"); } }
        [QuaveNix(ShortDescription = "Box 8: Sub payment in lieu of dividend")]
        public decimal? SubPmt { get { return _SubPmt; } set { if (_SubPmt == value) return; _SubPmt = value; OnPropertyChanged("SubPmt"); } }
        [QuaveNix(ShortDescription = "Box 9: Crop insurance proceeds")]
        public decimal? Crop { get { return _Crop; } set { if (_Crop == value) return; _Crop = value; OnPropertyChanged("Crop"); } }
        [QuaveNix(ShortDescription = "Box 10: Payments to attorneys")]
        public decimal? PmtAttorney { get { return _PmtAttorney; } set { if (_PmtAttorney == value) return; _PmtAttorney = value; OnPropertyChanged("PmtAttorney"); } }
        [QuaveNix(ShortDescription = "Box 11: Fish purchased for resale")]
        public decimal? FishResale { get { return _FishResale; } set { if (_FishResale == value) return; _FishResale = value; OnPropertyChanged("FishResale"); } }
        [QuaveNix(ShortDescription = "Box 12: Section 409A deferral")]
        public decimal? Sec409ADeferral { get { return _Sec409ADeferral; } set { if (_Sec409ADeferral == value) return; _Sec409ADeferral = value; OnPropertyChanged("Sec409ADeferral"); } }
        [QuaveNix(ShortDescription = "Box 15: Nonqualified deferred comp")]
        public decimal? NQDC { get { return _NQDC; } set { if (_NQDC == value) return; _NQDC = value; OnPropertyChanged("NQDC"); } }
        /// <summary>
        /// Changing St1 also raises notices for the second-state properties before its own, so
        /// anything bound to them re-reads.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 17: State 1")]
        [MaxLength(2)]
        public string St1 { get { return _St1; } set { if (string.Equals(_St1, value)) return; _St1 = value; OnPropertyChanged("St2"); OnPropertyChanged("StTax2"); OnPropertyChanged("StIncome2"); OnPropertyChanged("St1"); } }
        [QuaveNix(ShortDescription = "Box 16: State tax 1")]
        public decimal? StTax1 { get { return _StTax1; } set { if (_StTax1 == value) return; _StTax1 = value; OnPropertyChanged("StTax1"); } }
        [QuaveNix(ShortDescription = "Box 18: State income 1")]
        public decimal? StIncome1 { get { return _StIncome1; } set { if (_StIncome1 == value) return; _StIncome1 = value; OnPropertyChanged("StIncome1"); } }
        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 17: State 2")]
        public string St2 { get { return _St2; } set { if (string.Equals(_St2, value)) return; _St2 = value; OnPropertyChanged("StTax2"); OnPropertyChanged("StIncome2"); OnPropertyChanged("St2"); } }
        [QuaveNix(ShortDescription = "Box 16: State tax 2")]
        public decimal? StTax2 { get { return _StTax2; } set { if (_StTax2 == value) return; _StTax2 = value; OnPropertyChanged("StTax2"); } }
        [QuaveNix(ShortDescription = "Box 18: State income 2")]
        public decimal? StIncome2 { get { return _StIncome2; } set { if (_StIncome2 == value) return; _StIncome2 = value; OnPropertyChanged("StIncome2"); } }
        /// <summary>
        /// Any non-null value here, zero included, makes Validate2 report a message about the
        /// filing year.
        /// </summary>
        [QuaveNix(ShortDescription = "Nonemployee comp (2019 AND EARLIER ONLY)")]
        public decimal? NonEE { get { return _NonEE; } set { if (_NonEE == value) return; _NonEE = value; OnPropertyChanged("NonEE"); } }

        /// <summary>
        /// Runs SetDefaultValues after the base constructor, so a fresh record starts with Sales
        /// set to N on top of the Payee defaults.
        /// </summary>
        public Payee1099MISC() : base()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Field metadata is read once through GetFields and cached in this static, which every
        /// instance shares; the ShortDescription texts from the attributes above come out of it.
        /// </summary>
        protected static Fields fields;
        [NotMapped]
        public static Fields Fields => fields ?? (fields = GetFields(typeof(Payee1099MISC)));
        /// <summary>
        /// Names line up by index with GetPaymentAmounts, 18 slots each, so a caller can pair
        /// names[i] with amounts[i]. Null entries hold places that carry no box here. The order is
        /// by position, not by box number: Sec409ADeferral and NQDC come before FishResale, and
        /// both arrays must keep the same order.
        /// </summary>
        public static string[] GetPaymentAmountNames() => [Fields["Rents"].ShortDescription, Fields["Royalties"].ShortDescription, Fields["OtherIncome"].ShortDescription, Fields["FedTax"].ShortDescription, Fields["Boat"].ShortDescription,
            Fields["Med"].ShortDescription, null, Fields["SubPmt"].ShortDescription, null, Fields["Crop"].ShortDescription, null, Fields["PmtAttorney"].ShortDescription, Fields["Sec409ADeferral"].ShortDescription, Fields["NQDC"].ShortDescription,
            Fields["FishResale"].ShortDescription, Fields["NonEE"].ShortDescription, null, null];
        public decimal?[] GetPaymentAmounts() => [Rents, Royalties, OtherIncome, FedTax, Boat, Med, null, SubPmt, null, Crop, null, PmtAttorney, Sec409ADeferral, NQDC, FishResale, NonEE, null, null];
        /// <summary>
        /// Returns FedTax, the sum of the other income slots, and whether slot 6 is positive.
        /// Enumerable.Sum skips nulls and gives 0 when every slot is null; for example, Rents 100,
        /// Crop 50 and the rest null give 150. FedTax, Sec409ADeferral, NQDC and NonEE stay out of
        /// the sum. Slot 6 holds null, and a lifted comparison with null is false.
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            var amounts = GetPaymentAmounts();
            return new Tuple<decimal?, decimal?, bool>(amounts[3], new[] { amounts[0], amounts[1], amounts[2], amounts[4], amounts[5], amounts[7], amounts[8], amounts[9], amounts[11], amounts[14] }.Sum(), amounts[6] > 0);
        }

        /// <summary>
        /// Builds a follow-up correction from the generic copy and marks it Corrected Y. Each
        /// amount that is non-null on this record is set to 0, while null amounts are left as the
        /// copy holds them. Sales and both state codes are carried over unchanged. For example,
        /// Rents 500 and Royalties null give Rents 0 with Royalties untouched.
        /// </summary>
        public Payee1099MISC CreateSecondCorrection()
        {
            var newRec = this.Copy<Payee1099MISC>();
            
            newRec.Corrected = "Y";
            if (Rents != null) newRec.Rents = 0;
            if (Royalties != null) newRec.Royalties = 0;
            if (OtherIncome != null) newRec.OtherIncome = 0;
            if (FedTax != null) newRec.FedTax = 0;
            if (Boat != null) newRec.Boat = 0;
            if (FishResale != null) newRec.FishResale = 0;
            if (Med != null) newRec.Med = 0;
            if (NQDC != null) newRec.NQDC = 0;
            if (SubPmt != null) newRec.SubPmt = 0;
            newRec.Sales = Sales;
            if (Crop != null) newRec.Crop = 0;
            if (PmtAttorney != null) newRec.PmtAttorney = 0;
            if (Sec409ADeferral != null) newRec.Sec409ADeferral = 0;
            newRec.St1 = St1;
            if (StTax1 != null) newRec.StTax1 = 0;
            if (StIncome1 != null) newRec.StIncome1 = 0;
            newRec.St2 = St2;
            if (StTax2 != null) newRec.StTax2 = 0;
            if (StIncome2 != null) newRec.StIncome2 = 0;
            if (NonEE != null) newRec.NonEE = 0;

            return newRec;
        }

        /// <summary>
        /// Applies the base defaults first, then sets Sales, which passes through
        /// ConvertValueToYesNo like any other write.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            Sales = "N";
        }

        /// <summary>
        /// Yields one printable row per box with a fixed letter code, A through O, then the state
        /// rows P-1 to P-4. When a state code is set, two more rows follow for it, with the state
        /// folded into both the label and the code.
        /// </summary>
        public override IEnumerable<QuaveNix.Printing.Amount> GetAmounts()
        {
            var fields = Fields;
            StatesList states = StatesList.Default;
            yield return new QuaveNix.Printing.Amount("Rents", fields["Rents"].ShortDescription, Rents, "A");
            yield return new QuaveNix.Printing.Amount("Royalties", fields["Royalties"].ShortDescription, Royalties, "B");
            yield return new QuaveNix.Printing.Amount("OtherIncome", fields["OtherIncome"].ShortDescription, OtherIncome, "C");
            yield return new QuaveNix.Printing.Amount("FedTax", fields["FedTax"].ShortDescription, FedTax, "D");
            yield return new QuaveNix.Printing.Amount("Boat", fields["Boat"].ShortDescription, Boat, "E");
            yield return new QuaveNix.Printing.Amount("Med", fields["Med"].ShortDescription, Med, "F");
            yield return new QuaveNix.Printing.Amount("SubPmt", fields["SubPmt"].ShortDescription, SubPmt, "H");
            yield return new QuaveNix.Printing.Amount("Crop", fields["Crop"].ShortDescription, Crop, "I");
            yield return new QuaveNix.Printing.Amount("PmtAttorney", fields["PmtAttorney"].ShortDescription, PmtAttorney, "J");
            yield return new QuaveNix.Printing.Amount("FishResale", fields["FishResale"].ShortDescription, FishResale, "K");
            yield return new QuaveNix.Printing.Amount("Sec409ADeferral", fields["Sec409ADeferral"].ShortDescription, Sec409ADeferral, "L");
            yield return new QuaveNix.Printing.Amount("NQDC", fields["NQDC"].ShortDescription, NQDC, "N");
            yield return new QuaveNix.Printing.Amount("NonEE", fields["NonEE"].ShortDescription, NonEE, "O");
            yield return new QuaveNix.Printing.Amount("StTax1", fields["StTax1"].ShortDescription ?? "", StTax1, "P-1");
            yield return new QuaveNix.Printing.Amount("StIncome1", fields["StIncome1"].ShortDescription ?? "", StIncome1, "P-2");
            if (!string.IsNullOrEmpty(St1))
            {
                // Uses the StatesList entry for the code when there is one, and the raw code
                // otherwise. TrimEnd strips the trailing digit and spaces from the description.
                // With St1 of XX and no entry, "Box 16: State tax 1" becomes "Box 16: State tax -
                // XX" with code Q-XX-1.
                var state = states.ContainsKey(St1) ? states[St1] : St1;
                yield return new QuaveNix.Printing.Amount("StTax1", fields["StTax1"].ShortDescription.TrimEnd('1', ' ') + " - " + state, StTax1, $"Q-{state}-1");
                yield return new QuaveNix.Printing.Amount("StIncome1", fields["StIncome1"].ShortDescription.TrimEnd('1', ' ') + " - " + state, StIncome1, $"Q-{state}-2");
            }
            yield return new QuaveNix.Printing.Amount("StTax2", fields["StTax2"].ShortDescription ?? "", StTax2, "P-3");
            yield return new QuaveNix.Printing.Amount("StIncome2", fields["StIncome2"].ShortDescription ?? "", StIncome2, "P-4");
            if (!string.IsNullOrEmpty(St2))
            {
                var state = states.ContainsKey(St2) ? states[St2] : St2;
                // Works the same as the first state, with the trailing 2 trimmed instead. The Q
                // codes reuse the -1 and -2 suffixes, so the state text is what tells the two sets
                // apart.
                yield return new QuaveNix.Printing.Amount("StTax2", fields["StTax2"].ShortDescription.TrimEnd('2', ' ') + " - " + state, StTax2, $"Q-{state}-1");
                yield return new QuaveNix.Printing.Amount("StIncome2", fields["StIncome2"].ShortDescription.TrimEnd('2', ' ') + " - " + state, StIncome2, $"Q-{state}-2");
            }
            yield break;
        }

        /// <summary>
        /// Looks up the record whose Id equals ParentId through Context on every read, with no
        /// caching. A blank ParentId gives null without a query.
        /// </summary>
        [NotMapped]
        public virtual Payee1099MISC Parent => string.IsNullOrWhiteSpace(ParentId) ? null : Context.Payee1099MISCs.FirstOrDefault(p => p.Id == ParentId);

        /// <summary>
        /// Unlike CreateSecondCorrection, this keeps every amount as it is. After the generic copy,
        /// each 1099-MISC field is assigned again from this record, so the result holds these
        /// values whatever the generic copy carries.
        /// </summary>
        public Payee1099MISC Copy()
        {
            var retVal = this.Copy<Payee1099MISC>();
            retVal.Rents = Rents;
            retVal.Royalties = Royalties;
            retVal.OtherIncome = OtherIncome;
            retVal.FedTax = FedTax;
            retVal.Boat = Boat;
            retVal.FishResale = FishResale;
            retVal.Med = Med;
            retVal.NQDC = NQDC;
            retVal.SubPmt = SubPmt;
            retVal.Sales = Sales;
            retVal.Crop = Crop;
            retVal.PmtAttorney = PmtAttorney;
            retVal.Sec409ADeferral = Sec409ADeferral;
            retVal.St1 = St1;
            retVal.StTax1 = StTax1;
            retVal.StIncome1 = StIncome1;
            retVal.St2 = St2;
            retVal.StTax2 = StTax2;
            retVal.StIncome2 = StIncome2;
            retVal.NonEE = NonEE;
            return retVal;
        }

        /// <summary>
        /// Runs after the base hook and walks each changed property; a change to any field of a
        /// state group re-derives that group's code. When either amount is set and the code is
        /// blank, the payee's State is used; when both amounts are null, a set code is cleared. For
        /// example, StTax1 25 with St1 empty and State TX gives St1 TX. Several changes in one
        /// group repeat the check, which then finds the code set and does nothing.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);

            foreach (ChangeItem Change in Changes)
            {
                switch (Change.PropertyName)
                {
                    case nameof(Payee1099MISC.St1):
                    case nameof(Payee1099MISC.StTax1):
                    case nameof(Payee1099MISC.StIncome1):
                        if (StTax1 != null || StIncome1 != null)
                        {
                            // Keeps a code that was already entered; only a blank one is filled
                            // from State.
                            if (!string.IsNullOrWhiteSpace(St1)) break;
                            St1 = State;
                        }
                        else if (!string.IsNullOrWhiteSpace(St1))
                        {
                            St1 = null;
                        }
                        break;
                    case nameof(Payee1099MISC.St2):
                    case nameof(Payee1099MISC.StTax2):
                    case nameof(Payee1099MISC.StIncome2):
                        if (StTax2 != null || StIncome2 != null)
                        {
                            if (string.IsNullOrWhiteSpace(St2)) St2 = State;
                        }
                        else if (!string.IsNullOrWhiteSpace(St2))
                        {
                            St2 = null;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Yields one result per problem instead of stopping at the first. Each sign check passes
        /// the property name, so its message attaches to that field.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (ValueIsNegative(Rents)) yield return new ValidationResult("Rents must be a positive amount", new string[] { nameof(Payee1099MISC.Rents) });
            if (ValueIsNegative(Royalties)) yield return new ValidationResult("Royalties must be a positive amount", new string[] { nameof(Payee1099MISC.Royalties) });
            if (ValueIsNegative(OtherIncome)) yield return new ValidationResult("Other Income must be a positive amount", new string[] { nameof(Payee1099MISC.OtherIncome) });
            if (ValueIsNegative(FedTax)) yield return new ValidationResult("Federal income tax withheld must be a positive amount", new string[] { nameof(Payee1099MISC.FedTax) });
            if (ValueIsNegative(Boat)) yield return new ValidationResult("Fishing boat proceeds must be a positive amount", new string[] { nameof(Payee1099MISC.Boat) });
            if (ValueIsNegative(Med)) yield return new ValidationResult("Med/Healthcare payments must be a positive amount", new string[] { nameof(Payee1099MISC.Med) });
            if (ValueIsNegative(NQDC)) yield return new ValidationResult("Nonqualified deferred compensation must be a positive amount", new string[] { nameof(Payee1099MISC.NQDC) });
            if (ValueIsNegative(SubPmt)) yield return new ValidationResult("Sub payment... must be a positive amount", new string[] { nameof(Payee1099MISC.SubPmt) });
            if (ValueIsNegative(Boat)) yield return new ValidationResult("Fishing boat proceeds must be a positive amount", new string[] { nameof(Payee1099MISC.Boat) });
            if (ValueIsNegative(Crop)) yield return new ValidationResult("Crop insurance proceeds must be a positive amount", new string[] { nameof(Payee1099MISC.Crop) });
            if (ValueIsNegative(PmtAttorney)) yield return new ValidationResult("Payments to attorneys must be a positive amount", new string[] { nameof(Payee1099MISC.PmtAttorney) });
            if (ValueIsNegative(Sec409ADeferral)) yield return new ValidationResult("Section 409A deferral must be a positive amount", new string[] { nameof(Payee1099MISC.Sec409ADeferral) });
            

            // Under combined federal/state filing, two different state codes are refused only when
            // both appear among the values of the IRS state code map. The case-insensitive compare
            // treats CA and ca as the same, and a blank or unlisted code skips the check.
            if (Payer?.FedStateFiling == "Y" && !string.Equals(St1, St2, StringComparison.CurrentCultureIgnoreCase))
            {
                if (Utilities.GetIRSStateCodes().ContainsValue(St1) && Utilities.GetIRSStateCodes().ContainsValue(St2))
                {
                    yield return new ValidationResult($"{St1} and {St2} can't be on the same form when using Combined Federal/State Filing", new string[] { nameof(Payee1099MISC.St2), nameof(Payee1099MISC.StIncome2), nameof(Payee1099MISC.StTax2)});
                }
            }
            // Zero counts as entered here, since only null passes.
            if (NonEE != null)
            {
                yield return new ValidationResult("Nonemployee comp should be entered ONLY when E-Filing 2019 and earlier", new string[] { nameof(QuaveNix.Data.Payee1099MISC.NonEE) });
            }
            // An e-file message stored on the record is surfaced as a result attached to
            // EfileStatus.
            if (!string.IsNullOrWhiteSpace(EfileDescription))
            {
                yield return new ValidationResult(EfileDescription, new string[] { nameof(Payee.EfileStatus) });
            }
            if (Globals.ValidateForIRIS)
            {
                // Applies to corrections not yet filed; a null Corrected also differs from N and
                // counts. The result is raised unless the parent is known to be in IRIS, so a
                // missing parent or a null flag raises it too.
                if (Corrected != "N" && EfileStatus != "Filed")
                {
                    if (Parent?.InterfaceIdIsIris != true)
                    {
                        yield return new ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", new string[] { "Corrected" });
                    }
                }
            }
        }
    }
}

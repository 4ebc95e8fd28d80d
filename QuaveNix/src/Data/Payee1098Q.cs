/*
 * Holds one 1098Q payee record as an Entity Framework row in table "1098Qs", extending Payee with
 * the annuity, premium, fair market value, twelve monthly amount/day pairs and plan details. Each
 * property setter returns early on an equal value, so OnPropertyChanged fires only on a real
 * change. Amounts leave the class in three shapes: the parallel 18-slot arrays from
 * GetPaymentAmountNames and GetPaymentAmounts, the lettered Amount items from GetAmounts, and the
 * single value Get1096Values picks from slot 14. Copy and CreateSecondCorrection build new records
 * from this one. BeforeSave upper-cases the plan text, and Validate2 checks the premium total
 * against the monthly sum.
 */
using QuaveNix.Printing;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;

namespace QuaveNix.Data
{
    /// <summary>
    /// The Table name must match TableName below. Both are the string "1098Qs".
    /// </summary>
    [Serializable]
    [Table("1098Qs")]
    public class Payee1098Q : Payee, IFIRESystemPayee<Payee1098Q>
    {
        /// <summary>
        /// Backing fields for the box properties. Amounts are nullable so an empty box stays
        /// distinct from an explicit zero, and CreateSecondCorrection relies on that difference.
        /// </summary>
        private decimal? annuityAmount;
        private DateTime? annuityDate;
        /// <summary>
        /// Kept as a one-character string, not a bool. It defaults to "N" through SetDefaultValues.
        /// </summary>
        private string dateAccelerated;
        private decimal? totalPremium;
        private decimal? fmvQlac;
        /// <summary>
        /// Each month has an amount field and a day field. The day is a string of at most two
        /// characters, for example "15", and is never parsed in this class.
        /// </summary>
        private decimal? janAmt;
        private string janDay;
        private decimal? febAmt;
        private string febDay;
        private decimal? marAmt;
        private string marDay;
        private decimal? aprAmt;
        private string aprDay;
        private decimal? mayAmt;
        private string mayDay;
        private decimal? junAmt;
        private string junDay;
        private decimal? julAmt;
        private string julDay;
        private decimal? augAmt;
        private string augDay;
        private decimal? sepAmt;
        private string sepDay;
        private decimal? octAmt;
        private string octDay;
        private decimal? novAmt;
        private string novDay;
        private decimal? decAmt;
        private string decDay;
        private string planNo;
        private string planName;
        private string sponsorEin;

        /// <summary>
        /// FileType names the record kind. TableName repeats the Table attribute string.
        /// </summary>
        public const string TableName = "1098Qs", FileType = "1098Q";
        /// <summary>
        /// A static cache shared by every Payee1098Q instance. It stays null until the Fields
        /// getter first fills it.
        /// </summary>
        protected static Fields fields;
        [QuaveNixAttribute(ShortDescription = "Box 1a: Annuity amount on start date")]
        public decimal? AnnuityAmount { get => annuityAmount; set { if (annuityAmount == value) { return; } annuityAmount = value; OnPropertyChanged(nameof(AnnuityAmount)); } }
        [QuaveNixAttribute(ShortDescription = "Box 1b: Annuity start date")]
        public DateTime? AnnuityDate { get => annuityDate; set { if (annuityDate == value) { return; } annuityDate = value; OnPropertyChanged(nameof(AnnuityDate)); } }
        [QuaveNixAttribute(ShortDescription = "Box 2: Start date may be accelerated")]
        [MaxLength(1)]
        public string DateAccelerated { get => dateAccelerated; set { if (dateAccelerated == value) { return; } dateAccelerated = value; OnPropertyChanged(nameof(DateAccelerated)); } }
        [QuaveNixAttribute(ShortDescription = "Box 3: Total premiums")]
        public decimal? TotalPremium { get => totalPremium; set { if (totalPremium == value) { return; } totalPremium = value; OnPropertyChanged(nameof(TotalPremium)); } }
        [QuaveNixAttribute(ShortDescription = "Box 4: FMV of QLAC")]
        public decimal? FMVQLAC { get => fmvQlac; set { if (fmvQlac == value) { return; } fmvQlac = value; OnPropertyChanged(nameof(FMVQLAC)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5a: January Amount")]
        public decimal? JanAmt { get => janAmt; set { if (janAmt == value) { return; } janAmt = value; OnPropertyChanged(nameof(JanAmt)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5a: January Day")]
        [MaxLength(2)]
        public string JanDay { get => janDay; set { if (janDay == value) { return; } janDay = value; OnPropertyChanged(nameof(JanDay)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5b: February Amount")]
        public decimal? FebAmt { get => febAmt; set { if (febAmt == value) { return; } febAmt = value; OnPropertyChanged(nameof(FebAmt)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5b: February Day")]
        [MaxLength(2)]
        public string FebDay { get => febDay; set { if (febDay == value) { return; } febDay = value; OnPropertyChanged(nameof(FebDay)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5c: March Amount")]
        public decimal? MarAmt { get => marAmt; set { if (marAmt == value) { return; } marAmt = value; OnPropertyChanged(nameof(MarAmt)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5c: March Day")]
        [MaxLength(2)]
        public string MarDay { get => marDay; set { if (marDay == value) { return; } marDay = value; OnPropertyChanged(nameof(MarDay)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5d: April Amount")]
        public decimal? AprAmt { get => aprAmt; set { if (aprAmt == value) { return; } aprAmt = value; OnPropertyChanged(nameof(AprAmt)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5d: April Day")]
        [MaxLength(2)]
        public string AprDay { get => aprDay; set { if (aprDay == value) { return; } aprDay = value; OnPropertyChanged(nameof(AprDay)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5e: May Amount")]
        public decimal? MayAmt { get => mayAmt; set { if (mayAmt == value) { return; } mayAmt = value; OnPropertyChanged(nameof(MayAmt)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5e: May Day")]
        [MaxLength(2)]
        public string MayDay { get => mayDay; set { if (mayDay == value) { return; } mayDay = value; OnPropertyChanged(nameof(MayDay)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5f: June Amount")]
        public decimal? JunAmt { get => junAmt; set { if (junAmt == value) { return; } junAmt = value; OnPropertyChanged(nameof(JunAmt)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5f: June Day")]
        [MaxLength(2)]
        public string JunDay { get => junDay; set { if (junDay == value) { return; } junDay = value; OnPropertyChanged(nameof(JunDay)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5g: July Amount")]
        public decimal? JulAmt { get => julAmt; set { if (julAmt == value) { return; } julAmt = value; OnPropertyChanged(nameof(JulAmt)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5g: July Day")]
        [MaxLength(2)]
        public string JulDay { get => julDay; set { if (julDay == value) { return; } julDay = value; OnPropertyChanged(nameof(JulDay)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5h: August Amount")]
        public decimal? AugAmt { get => augAmt; set { if (augAmt == value) { return; } augAmt = value; OnPropertyChanged(nameof(AugAmt)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5h: August Day")]
        [MaxLength(2)]
        public string AugDay { get => augDay; set { if (augDay == value) { return; } augDay = value; OnPropertyChanged(nameof(AugDay)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5i: September Amount")]
        public decimal? SepAmt { get => sepAmt; set { if (sepAmt == value) { return; } sepAmt = value; OnPropertyChanged(nameof(SepAmt)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5i: September Day")]
        [MaxLength(2)]
        public string SepDay { get => sepDay; set { if (sepDay == value) { return; } sepDay = value; OnPropertyChanged(nameof(SepDay)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5j: October Amount")]
        public decimal? OctAmt { get => octAmt; set { if (octAmt == value) { return; } octAmt = value; OnPropertyChanged(nameof(OctAmt)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5j: October Day")]
        [MaxLength(2)]
        public string OctDay { get => octDay; set { if (octDay == value) { return; } octDay = value; OnPropertyChanged(nameof(OctDay)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5k: November Amount")]
        public decimal? NovAmt { get => novAmt; set { if (novAmt == value) { return; } novAmt = value; OnPropertyChanged(nameof(NovAmt)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5k: November Day")]
        [MaxLength(2)]
        public string NovDay { get => novDay; set { if (novDay == value) { return; } novDay = value; OnPropertyChanged(nameof(NovDay)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5l: December Amount")]
        public decimal? DecAmt { get => decAmt; set { if (decAmt == value) { return; } decAmt = value; OnPropertyChanged(nameof(DecAmt)); } }
        [QuaveNixAttribute(ShortDescription = "Box 5l: December Day")]
        [MaxLength(2)]
        public string DecDay { get => decDay; set { if (decDay == value) { return; } decDay = value; OnPropertyChanged(nameof(DecDay)); } }
        [MaxLength(40)]
        [QuaveNixAttribute(ShortDescription = "Plan Number")]
        public string PlanNo { get => planNo; set { if (planNo == value) { return; } planNo = value; OnPropertyChanged(nameof(PlanNo)); } }
        [MaxLength(40)]
        [QuaveNixAttribute(ShortDescription = "Name of plan")]
        public string PlanName { get => planName; set { if (planName == value) { return; } planName = value; OnPropertyChanged(nameof(PlanName)); } }
        [QuaveNixAttribute(ShortDescription = "Plan sponsor's EIN")]
        [MaxLength(12)]
        public string SponsorEIN { get => sponsorEin; set { if (sponsorEin == value) { return; } sponsorEin = value; OnPropertyChanged(nameof(SponsorEIN)); } }
        /// <summary>
        /// The base constructor runs first, then the overridden SetDefaultValues. Every new
        /// instance therefore starts with DateAccelerated set to "N".
        /// </summary>
        public Payee1098Q() : base() => this.SetDefaultValues();

        /// <summary>
        /// The new keyword hides the base Fields with this type's field set. Code that reaches it
        /// through the base type gets the base version instead. NotMapped keeps it out of the table
        /// schema.
        /// </summary>
        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                // The first access builds the field set from this type's attributes. Later calls
                // reuse the cached object.
                if (fields == null)
                    fields = Item.GetFields(typeof(Payee1098Q));
                return fields;
            }
        }

        /// <summary>
        /// Returns the display names in the same 18 slots as GetPaymentAmounts: 0–11 are January to
        /// December, 12 is TotalPremium, 13 is AnnuityAmount, 14 is FMVQLAC, and 15–17 are null.
        /// The two arrays must stay aligned. The lookups use string keys, not nameof, so renaming a
        /// property does not update them.
        /// </summary>
        public static string[] GetPaymentAmountNames() =>
            new string[] { Fields["JanAmt"].ShortDescription, Fields["FebAmt"].ShortDescription, Fields["MarAmt"].ShortDescription, Fields["AprAmt"].ShortDescription, Fields["MayAmt"].ShortDescription, Fields["JunAmt"].ShortDescription, Fields["JulAmt"].ShortDescription, Fields["AugAmt"].ShortDescription, Fields["SepAmt"].ShortDescription, Fields["OctAmt"].ShortDescription, Fields["NovAmt"].ShortDescription, Fields["DecAmt"].ShortDescription, Fields["TotalPremium"].ShortDescription, Fields["AnnuityAmount"].ShortDescription, Fields["FMVQLAC"].ShortDescription, null, null, null };
        /// <summary>
        /// Slot order matches GetPaymentAmountNames. Month amounts come first, so index 0 is JanAmt
        /// and index 11 is DecAmt. Get1096Values reads index 14.
        /// </summary>
        public decimal?[] GetPaymentAmounts() => new decimal?[] { JanAmt, FebAmt, MarAmt, AprAmt, MayAmt, JunAmt, JulAmt, AugAmt, SepAmt, OctAmt, NovAmt, DecAmt, TotalPremium, AnnuityAmount, FMVQLAC, null, null, null };
        /// <summary>
        /// The tuple always has null as its first item and false as its third. Only the second item
        /// carries data from this record.
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            var paymentAmounts = GetPaymentAmounts();
            // Index 14 is FMVQLAC in the order built by GetPaymentAmounts, so the second tuple value
            // is the Box 4 fair market value. Reordering that array changes what this returns.
            return new Tuple<decimal?, decimal?, bool>(null, paymentAmounts[14], false);
        }

        /// <summary>
        /// Builds a corrected record from this one and sets Corrected to "Y". Each amount that
        /// holds a value becomes 0, and each null amount stays null. For example, JanAmt 150 gives
        /// 0 and FebAmt null gives null. Dates, day strings, the accelerated flag and plan details
        /// carry over unchanged. Each field is assigned explicitly, so the result does not depend
        /// on what the generic Copy copies.
        /// </summary>
        public Payee1098Q CreateSecondCorrection()
        {
            var newPayee = this.Copy<Payee1098Q>();
            newPayee.Corrected = "Y";
            if (AnnuityAmount.HasValue)
                newPayee.AnnuityAmount = 0;
            newPayee.AnnuityDate = AnnuityDate;
            newPayee.DateAccelerated = DateAccelerated;
            if (TotalPremium.HasValue)
                newPayee.TotalPremium = 0;
            if (FMVQLAC.HasValue)
                newPayee.FMVQLAC = 0;
            if (JanAmt.HasValue)
                newPayee.JanAmt = 0;
            newPayee.JanDay = JanDay;
            if (FebAmt.HasValue)
                newPayee.FebAmt = 0;
            newPayee.FebDay = FebDay;
            if (MarAmt.HasValue)
                newPayee.MarAmt = 0;
            newPayee.MarDay = MarDay;
            if (AprAmt.HasValue)
                newPayee.AprAmt = 0;
            newPayee.AprDay = AprDay;
            if (MayAmt.HasValue)
                newPayee.MayAmt = 0;
            newPayee.MayDay = MayDay;
            if (JunAmt.HasValue)
                newPayee.JunAmt = 0;
            newPayee.JunDay = JunDay;
            if (JulAmt.HasValue)
                newPayee.JulAmt = 0;
            newPayee.JulDay = JulDay;
            if (AugAmt.HasValue)
                newPayee.AugAmt = 0;
            newPayee.AugDay = AugDay;
            if (SepAmt.HasValue)
                newPayee.SepAmt = 0;
            newPayee.SepDay = SepDay;
            if (OctAmt.HasValue)
                newPayee.OctAmt = 0;
            newPayee.OctDay = OctDay;
            if (NovAmt.HasValue)
                newPayee.NovAmt = 0;
            newPayee.NovDay = NovDay;
            if (DecAmt.HasValue)
                newPayee.DecAmt = 0;
            newPayee.DecDay = DecDay;
            newPayee.PlanNo = PlanNo;
            newPayee.PlanName = PlanName;
            newPayee.SponsorEIN = SponsorEIN;
            return newPayee;
        }

        /// <summary>
        /// The base handling runs first. Then only the properties named in Changes are upper-cased,
        /// so "abc plan" is stored as "ABC PLAN". A null value stays null through the ?. operator.
        /// Assigning the property raises OnPropertyChanged again when the case actually changes.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);
            foreach (var change in Changes)
            {
                switch (change.PropertyName)
                {
                    case nameof(this.PlanName):
                        this.PlanName = this.PlanName?.ToUpper();
                        break;
                    case nameof(this.PlanNo):
                        this.PlanNo = this.PlanNo?.ToUpper();
                        break;
                }
            }
        }

        /// <summary>
        /// Calls the base defaults first, then sets DateAccelerated to "N". The constructor relies
        /// on this method, so changing it changes every new record.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            DateAccelerated = "N";
        }

        /// <summary>
        /// A lazy iterator that yields 15 amounts. The codes are fixed: A is AnnuityAmount, B is
        /// TotalPremium, C is FMVQLAC, and D through O are January through December. Values are
        /// read when the sequence is enumerated, not when the method is called. This order differs
        /// from the slot order in GetPaymentAmounts.
        /// </summary>
        public override IEnumerable<Amount> GetAmounts()
        {
            var fields = Fields;
            yield return new Amount(nameof(AnnuityAmount), fields[nameof(AnnuityAmount)].ShortDescription, AnnuityAmount, "A");
            yield return new Amount(nameof(TotalPremium), fields[nameof(TotalPremium)].ShortDescription, TotalPremium, "B");
            yield return new Amount(nameof(FMVQLAC), fields[nameof(FMVQLAC)].ShortDescription, FMVQLAC, "C");
            yield return new Amount(nameof(JanAmt), fields[nameof(JanAmt)].ShortDescription, JanAmt, "D");
            yield return new Amount(nameof(FebAmt), fields[nameof(FebAmt)].ShortDescription, FebAmt, "E");
            yield return new Amount(nameof(MarAmt), fields[nameof(MarAmt)].ShortDescription, MarAmt, "F");
            yield return new Amount(nameof(AprAmt), fields[nameof(AprAmt)].ShortDescription, AprAmt, "G");
            yield return new Amount(nameof(MayAmt), fields[nameof(MayAmt)].ShortDescription, MayAmt, "H");
            yield return new Amount(nameof(JunAmt), fields[nameof(JunAmt)].ShortDescription, JunAmt, "I");
            yield return new Amount(nameof(JulAmt), fields[nameof(JulAmt)].ShortDescription, JulAmt, "J");
            yield return new Amount(nameof(AugAmt), fields[nameof(AugAmt)].ShortDescription, AugAmt, "K");
            yield return new Amount(nameof(SepAmt), fields[nameof(SepAmt)].ShortDescription, SepAmt, "L");
            yield return new Amount(nameof(OctAmt), fields[nameof(OctAmt)].ShortDescription, OctAmt, "M");
            yield return new Amount(nameof(NovAmt), fields[nameof(NovAmt)].ShortDescription, NovAmt, "N");
            yield return new Amount(nameof(DecAmt), fields[nameof(DecAmt)].ShortDescription, DecAmt, "O");
        }

        /// <summary>
        /// Runs a query against Context on every access and nothing is cached. It returns null for
        /// a blank ParentId, and also when no row has that Id, through FirstOrDefault. NotMapped
        /// keeps it out of the table schema.
        /// </summary>
        [NotMapped]
        public virtual Payee1098Q Parent => (string.IsNullOrWhiteSpace(ParentId))? null : Context.Payee1098Qs.FirstOrDefault(p => p.Id == ParentId);

        /// <summary>
        /// Unlike CreateSecondCorrection, this copies every amount as it stands and leaves
        /// Corrected alone. It first calls the generic base Copy, then assigns every 1098Q-specific
        /// property explicitly.
        /// </summary>
        public Payee1098Q Copy()
        {
            var newItem = base.Copy<Payee1098Q>();
            newItem.AnnuityAmount = AnnuityAmount;
            newItem.AnnuityDate = AnnuityDate;
            newItem.DateAccelerated = DateAccelerated;
            newItem.TotalPremium = TotalPremium;
            newItem.FMVQLAC = FMVQLAC;
            newItem.JanAmt = JanAmt;
            newItem.JanDay = JanDay;
            newItem.FebAmt = FebAmt;
            newItem.FebDay = FebDay;
            newItem.MarAmt = MarAmt;
            newItem.MarDay = MarDay;
            newItem.AprAmt = AprAmt;
            newItem.AprDay = AprDay;
            newItem.MayAmt = MayAmt;
            newItem.MayDay = MayDay;
            newItem.JunAmt = JunAmt;
            newItem.JunDay = JunDay;
            newItem.JulAmt = JulAmt;
            newItem.JulDay = JulDay;
            newItem.AugAmt = AugAmt;
            newItem.AugDay = AugDay;
            newItem.SepAmt = SepAmt;
            newItem.SepDay = SepDay;
            newItem.OctAmt = OctAmt;
            newItem.OctDay = OctDay;
            newItem.NovAmt = NovAmt;
            newItem.NovDay = NovDay;
            newItem.DecAmt = DecAmt;
            newItem.DecDay = DecDay;
            newItem.PlanNo = PlanNo;
            newItem.PlanName = PlanName;
            newItem.SponsorEIN = SponsorEIN;
            return newItem;
        }

        /// <summary>
        /// The twelve monthly amounts go through LINQ Sum, which skips nulls, so 100, null and 50
        /// give 150. It yields at most one result, and that result points at TotalPremium.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            var total = TotalPremium;
            var sum = new decimal?[] { JanAmt, FebAmt, MarAmt, AprAmt, MayAmt, JunAmt, JulAmt, AugAmt, SepAmt, OctAmt, NovAmt, DecAmt }.Sum();
            // A null TotalPremium never fails, because a lifted < with a null operand is false.
            // For example, a total of 1000 against months of 600 and 500 gives a sum of 1100, so
            // the error is returned.
            if (total < sum && (total.HasValue && sum.HasValue))
            {
                yield return new ValidationResult("Total premiums must be equal or greater than the sum of monthly premiums", new string[] { nameof(TotalPremium) });
            }
        }
    }
}

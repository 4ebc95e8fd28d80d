/*
 * Holds one payee record for the 1098C form: vehicle details, six yes/no box flags and two
 * amounts, and each settable property raises a change notification when its value changes. Each
 * yes/no box has a public unmapped property that converts input through ConvertValueToYesNo and a
 * private property mapped to the database column. The constructor calls SetDefaultValues, which
 * starts every flag at "N". The payment-amount arrays, Get1096Values and GetAmounts expose
 * Proceeds and ServValue to other code, Copy and CreateSecondCorrection build new records from
 * this one, and BeforeSave and Validate2 uppercase text and check dates and amounts before
 * storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QuaveNix.Data {
    /// <summary>
    /// Mapped to the "1098Cs" table, the same string as TableName, so the two have to match if
    /// either changes.
    /// </summary>
    [Serializable]
    [Table("1098Cs")]
    public class Payee1098C : Payee, IFIRESystemPayee<Payee1098C> {
        public const string TableName = "1098Cs";
        public const string FileType = "1098C";

        /// <summary>
        /// The six flag fields (armsLength through limit500) are written only by the private mapped
        /// properties, so they hold values that have already passed through ConvertValueToYesNo.
        /// </summary>
        private DateTime? contributionDate;
        private string odometer;
        private string vehicleYear;
        private string vehicleMake;
        private string vehicleModel;
        private string vin;
        private string armsLength;
        private DateTime? saleDate;
        private decimal? proceeds;
        private string improvements;
        private string belowFMV;
        private string description;
        private string servExchange;
        private decimal? servValue;
        private string servDescription;
        private string servReligious;
        private string limit500;

        public Payee1098C() {
            SetDefaultValues();
        }

        #region Fields

        /// <summary>
        /// Static, so one cache is shared by every Payee1098C instance; it starts null and is
        /// filled on the first read of Fields.
        /// </summary>
        protected static Fields fields;

        /// <summary>
        /// Built from GetFields(typeof(Payee1098C)) on first access and reused afterwards;
        /// GetPaymentAmountNames and GetAmounts look entries up by property-name string, so those
        /// strings must follow any property rename.
        /// </summary>
        [NotMapped]
        public static Fields Fields {
            get {
                if (fields == null) {
                    fields = GetFields(typeof(Payee1098C));
                }

                return fields;
            }
        }
        #endregion

        #region Properties

        [QuaveNix(ShortDescription = "Box 1: Date of contribution")]
        public DateTime? ContributionDate
        {
            get { return contributionDate; }
            set
            {
                // Stores and notifies only when the value differs, so assigning the same date
                // again sends no notification; the other plain properties follow the same rule.
                if (contributionDate != value) {
                    contributionDate = value;
                    OnPropertyChanged();
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 2a: Odometer mileage")]
        [MaxLength(12)]
        public string Odometer
        {
            get { return odometer; }
            set
            {
                if (odometer != value) {
                    odometer = value;
                    OnPropertyChanged();
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 2b: Year")]
        [MaxLength(4)]
        public string VehicleYear
        {
            get { return vehicleYear; }
            set
            {
                if (vehicleYear != value) {
                    vehicleYear = value;
                    OnPropertyChanged();
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 2c: Make")]
        [MaxLength(40)]
        public string VehicleMake
        {
            get { return vehicleMake; }
            set
            {
                if (vehicleMake != value) {
                    vehicleMake = value;
                    OnPropertyChanged();
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 2d: Model")]
        [MaxLength(40)]
        public string VehicleModel
        {
            get { return vehicleModel; }
            set
            {
                if (vehicleModel != value) {
                    vehicleModel = value;
                    OnPropertyChanged();
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 3: Vehicle or other identification number")]
        [MaxLength(25)]
        public string VIN
        {
            get { return vin; }
            set
            {
                if (vin != value) {
                    vin = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Box 4a as seen by callers, with no column of its own. The setter compares the raw input
        /// with the stored value and then writes ConvertValueToYesNo(value) through _ArmsLength;
        /// because that comparison uses unconverted input, the private setter's own check is what
        /// stops a write when the converted value is already stored.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 4a: Vehicle sold in arm's length transaction to unrelated party")]
        public string ArmsLength
        {
            get { return _ArmsLength; }
            set
            {
                if (ArmsLength != value) {
                    _ArmsLength = ConvertValueToYesNo(value);
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Column maps this private property to the ArmsLength column, one character at most. It
        /// raises notifications under both the public name and its own, so bindings to ArmsLength
        /// update whenever the stored flag changes.
        /// </summary>
        [Column("ArmsLength")]
        [MaxLength(1)]
        private string _ArmsLength
        { 
            get { return armsLength; }
            set
            {
                if (armsLength != value) {
                    armsLength = value;
                    OnPropertyChanged("ArmsLength");
                    OnPropertyChanged();
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 4b: Date of sale")]
        public DateTime? SaleDate
        {
            get { return saleDate; }
            set
            {
                if (saleDate != value) {
                    saleDate = value;
                    OnPropertyChanged();
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 4c: Gross proceeds from sale")]
        public decimal? Proceeds
        {
            get { return proceeds; }
            set
            {
                if (proceeds != value) {
                    proceeds = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Improvements, BelowFMV, ServExchange, ServReligious and Limit500 repeat the ArmsLength
        /// split: conversion on the public setter, the one-character column on the private one.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 5a: Vehicle will not be transferred for money or other")]
        public string Improvements
        {
            get { return _Improvements; }
            set
            {
                if (Improvements != value) {
                    _Improvements = ConvertValueToYesNo(value);
                    OnPropertyChanged();
                }
            }
        }
        [Column("Improvements")]
        [MaxLength(1)]
        private string _Improvements
        {
            get { return improvements; }
            set
            {
                if (improvements != value) {
                    improvements = value;
                    OnPropertyChanged("Improvements");
                    OnPropertyChanged();
                }
            }
        }

        [NotMapped]
        [QuaveNix(ShortDescription = "Box 5b: Vehicle transferred below FMV for charitable purpose")]
        public string BelowFMV
        {
            get { return _BelowFMV; }
            set
            {
                if (BelowFMV != value) {
                    _BelowFMV = ConvertValueToYesNo(value);
                    OnPropertyChanged();
                }
            }
        }
        [Column("BelowFMV")]
        [MaxLength(1)]
        private string _BelowFMV
        {
            get { return belowFMV; }
            set
            {
                if (belowFMV != value) {
                    belowFMV = value;
                    OnPropertyChanged("BelowFMV");
                    OnPropertyChanged();
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 5c: Detailed description of material improvements")]
        [MaxLength(200)]
        public string Description
        {
            get { return description; }
            set
            {
                if (description != value) {
                    description = value;
                    OnPropertyChanged();
                }
            }
        }

        [NotMapped]
        [QuaveNix(ShortDescription = "Box 6a: Goods or services provided?")]
        public string ServExchange
        {
            get { return _ServExchange; }
            set
            {
                if (ServExchange != value) {
                    _ServExchange = ConvertValueToYesNo(value);
                    OnPropertyChanged();
                }
            }
        }
        [Column("ServExchange")]
        [MaxLength(1)]
        private string _ServExchange
        { 
            get { return servExchange; }
            set
            {
                if (servExchange != value) {
                    servExchange = value;
                    OnPropertyChanged("ServExchange");
                    OnPropertyChanged();
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 6b: Value of goods and services provided")]
        public decimal? ServValue
        {
            get { return servValue; }
            set
            {
                if (servValue != value) {
                    servValue = value;
                    OnPropertyChanged();
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 6c: Describe the goods and services")]
        [MaxLength(200)]
        public string ServDescription
        {
            get { return servDescription; }
            set
            {
                if (servDescription != value) {
                    servDescription = value;
                    OnPropertyChanged();
                }
            }
        }

        [NotMapped]
        [QuaveNix(ShortDescription = "Box 6c: Intangible religious benefits")]
        public string ServReligious
        {
            get { return _ServReligious; }
            set
            {
                if (ServReligious != value) {
                    _ServReligious = ConvertValueToYesNo(value);
                    OnPropertyChanged();
                }
            }
        }
        [Column("ServReligious")]
        [MaxLength(1)]
        private string _ServReligious
        { 
            get { return servReligious; }
            set
            {
                if (servReligious != value) {
                    servReligious = value;
                    OnPropertyChanged("ServReligious");
                    OnPropertyChanged();
                }
            }
        }

        [NotMapped]
        [QuaveNix(ShortDescription = "Box 7: If checked, donor may not claim a deduction of more than $500")]
        public string Limit500
        {
            get { return _Limit500; }
            set
            {
                if (Limit500 != value) {
                    _Limit500 = ConvertValueToYesNo(value);
                    OnPropertyChanged();
                }
            }
        }
        [Column("Limit500")]
        [MaxLength(1)]
        private string _Limit500
        { 
            get { return limit500; }
            set
            {
                if (limit500 != value) {
                    limit500 = value;
                    OnPropertyChanged("Limit500");
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns 18 label slots aligned by index with GetPaymentAmounts: slot 3 holds the
        /// Proceeds description, slot 5 the ServValue description, and all others are null. Being
        /// static, it needs only the shared Fields cache.
        /// </summary>
        public static string[] GetPaymentAmountNames() {
            return new string[] { null, null, null, Fields["Proceeds"].ShortDescription, null, Fields["ServValue"].ShortDescription, null, null, null, null, null, null, null, null, null, null, null, null };
        }

        /// <summary>
        /// Uses the same 18 slots as GetPaymentAmountNames, with Proceeds at index 3 and ServValue
        /// at index 5; moving one without the other breaks the pairing of label and amount.
        /// </summary>
        public decimal?[] GetPaymentAmounts() {
            return new decimal?[] { null, null, null, Proceeds, null, ServValue, null, null, null, null, null, null, null, null, null, null, null, null };
        }

        public Tuple<decimal?, decimal?, bool> Get1096Values() {
            var amounts = GetPaymentAmounts();

            // Reads index 3 of the array rather than the property, so the result is (0, Proceeds,
            // false): with Proceeds 1500 and ServValue 200 it returns (0, 1500, false), and
            // ServValue does not appear.
            return new Tuple<decimal?, decimal?, bool>(0, amounts[3], false);
        }

        /// <summary>
        /// Starts from Copy&lt;Payee1098C&gt;(), sets Corrected to "Y" and copies every form field
        /// except the two amounts. An amount that has a value here becomes 0 on the copy, while a
        /// null amount is not assigned, so the copy keeps what Copy&lt;Payee1098C&gt;() gave it.
        /// Example: Proceeds 1500 and ServValue null give a copy with Proceeds 0 and ServValue
        /// untouched by this method.
        /// </summary>
        public Payee1098C CreateSecondCorrection() {
            var copy = Copy<Payee1098C>();

            copy.Corrected = "Y";
            copy.ContributionDate = ContributionDate;
            copy.Odometer = Odometer;
            copy.VehicleYear = VehicleYear;
            copy.VehicleMake = VehicleMake;
            copy.VehicleModel = VehicleModel;
            copy.VIN = VIN;
            copy.ArmsLength = ArmsLength;
            copy.SaleDate = SaleDate;
            if (Proceeds.HasValue) copy.Proceeds = 0;
            copy.Improvements = Improvements;
            copy.BelowFMV = BelowFMV;
            copy.Description = Description;
            copy.ServExchange = ServExchange;
            if (ServValue.HasValue) copy.ServValue = 0;
            copy.ServDescription = ServDescription;
            copy.ServReligious = ServReligious;
            copy.Limit500 = Limit500;

            return copy;
        }

        /// <summary>
        /// Runs the base step first, then uppercases the text property named by each change record.
        /// Assigning through the setter notifies only when uppercasing alters the text; null stays
        /// null through ?., a repeated change entry just uppercases text that is already uppercase,
        /// and properties not listed in the switch are kept as entered.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes) {
            base.BeforeSave(Changes);

            foreach (var c in Changes) {
                switch (c.PropertyName) {
                    case "Description":
                        Description = Description?.ToUpper();
                        break;
                    case "ServDescription":
                        ServDescription = ServDescription?.ToUpper();
                        break;
                    case "VehicleMake":
                        VehicleMake = VehicleMake?.ToUpper();
                        break;
                    case "VehicleModel":
                        VehicleModel = VehicleModel?.ToUpper();
                        break;
                    case "VIN":
                        VIN = VIN?.ToUpper();
                        break;
                }
            }
        }

        /// <summary>
        /// After the base defaults, all six flags are set to "N" through the public setters, so
        /// these values also pass through ConvertValueToYesNo.
        /// </summary>
        public override void SetDefaultValues() {
            base.SetDefaultValues();

            ArmsLength = "N";
            Improvements = "N";
            BelowFMV = "N";
            ServExchange = "N";
            ServReligious = "N";
            Limit500 = "N";
        }

        /// <summary>
        /// Yields Proceeds tagged "A" and ServValue tagged "B", with labels from the shared Fields
        /// cache. As an iterator it runs only when the caller enumerates it.
        /// </summary>
        public override IEnumerable<Printing.Amount> GetAmounts() {
            var fields = Fields;

            yield return new Printing.Amount("Proceeds", fields["Proceeds"].ShortDescription, Proceeds, "A");
            yield return new Printing.Amount("ServValue", fields["ServValue"].ShortDescription, ServValue, "B");
        }

        /// <summary>
        /// Queries Context.Payee1098Cs on every read, and nothing is cached. A null, empty or
        /// whitespace ParentId returns null without a query, and an Id with no match also gives
        /// null through FirstOrDefault.
        /// </summary>
        [NotMapped]
        public virtual Payee1098C Parent
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ParentId)) {
                    return Context.Payee1098Cs.FirstOrDefault(p => p.Id == ParentId);
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Like CreateSecondCorrection, but it keeps both amounts as they are and leaves Corrected
        /// unset.
        /// </summary>
        public Payee1098C Copy() {
            var copy = Copy<Payee1098C>();

            copy.ContributionDate = ContributionDate;
            copy.Odometer = Odometer;
            copy.VehicleYear = VehicleYear;
            copy.VehicleMake = VehicleMake;
            copy.VehicleModel = VehicleModel;
            copy.VIN = VIN;
            copy.ArmsLength = ArmsLength;
            copy.SaleDate = SaleDate;
            copy.Proceeds = Proceeds;
            copy.Improvements = Improvements;
            copy.BelowFMV = BelowFMV;
            copy.Description = Description;
            copy.ServExchange = ServExchange;
            copy.ServValue = ServValue;
            copy.ServDescription = ServDescription;
            copy.ServReligious = ServReligious;
            copy.Limit500 = Limit500;

            return copy;
        }

        /// <summary>
        /// The contribution date is always required, the sale date only when box 4a is "Y". A null
        /// amount passes, and so does zero; only negative amounts are rejected.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext) {            
            // Each failing check yields its own result tagged with the property name, so a caller
            // that enumerates fully sees every problem, not just the first one.
            if (!ContributionDate.HasValue) {
                yield return new ValidationResult("Contribution Date must be a valid date", new [] { "ContributionDate" });
            }

            // Compares against the stored converted flag, so only an exact "Y" makes the sale date
            // required.
            if (ArmsLength == "Y" && !SaleDate.HasValue) {
                yield return new ValidationResult("Sale Date must be a valid date", new [] { "SaleDate" });
            }

            if (ValueIsNegative(Proceeds)) {
                yield return new ValidationResult("Proceeds must be a positive amount", new[] { "Proceeds" });
            }

            if (ValueIsNegative(ServValue)) {
                yield return new ValidationResult("Goods and Service Value must be a positive amount", new[] { "ServValue" });
            }
        }
    }
}

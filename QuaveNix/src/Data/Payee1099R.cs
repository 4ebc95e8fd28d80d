/*
 * Models one 1099-R payee record stored in the "1099Rs" table. It keeps box amounts, codes and two
 * state/locality slots as nullable backing fields, and every setter raises a change notification
 * only when the value really changes. Three yes/no flags are stored through private mapped
 * properties, and public unmapped wrappers pass incoming values through ConvertValueToYesNo. The
 * same amounts are exposed in three shapes: two index-aligned 18-slot arrays, a 1096 tuple built
 * from one of those arrays, and a printing sequence from GetAmounts. BeforeSave uppercases codes,
 * Validate2 reports every failed rule, and CreateSecondCorrection and Copy derive new records from
 * this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Documents;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using QuaveNix.Printing;

namespace QuaveNix.Data
{
    /// <summary>
    ///     1099-R file
    /// </summary>
    [global::System.Serializable, Table("1099Rs")]
    public class Payee1099R : Payee, IFIRESystemPayee<Payee1099R>
    {
        /// <summary>
        /// Backing fields for the public properties below; code outside the setters that writes
        /// these directly raises no change notification.
        /// </summary>
        private decimal? gDist;
        private decimal? taxAmt;
        private string taNotDet;
        /// <summary>
        /// taNotDet, totDist and iraSep hold the one-character stored flag values, reached only
        /// through the private mapped properties _TaNotDet, _TotDist and _IraSep.
        /// </summary>
        private string totDist;
        private decimal? capGain;
        private decimal? fedTax;
        private decimal? eeContrib;
        private decimal? erSec;
        private string category;
        private string rothYear;
        private string iraSep;
        private decimal? otherAmt;
        private double? otherPerc;
        private double? perc;
        private decimal? totalEmpContrib;
        private decimal? irr;
        private DateTime? dateOfPayment;
        private string st1;
        private decimal? stDist1;
        private decimal? stTax1;
        private string local1;
        private decimal? localDist1;
        private decimal? localTax1;
        private string st2;
        private decimal? stDist2;
        private decimal? stTax2;
        private string local2;
        private decimal? localDist2;
        private decimal? localTax2;
        /// <summary>
        /// "new" hides the base Payee constants, so code that reads TableName or FileType through
        /// the Payee type gets the base values, not these.
        /// </summary>
        public new const string TableName = "1099Rs";
        public new const string FileType = "1099R";
        /// <summary>
        /// Cache for the Fields property, filled on first read and shared by all instances.
        /// </summary>
        protected static Fields fields;

        /// <summary>
        /// Every nullable-decimal property follows this pattern: Nullable.Equals treats two nulls
        /// as equal and null against a value as different, so assigning null over null raises
        /// nothing.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 1: Gross Distribution")]
        public decimal? GDist
        {
            get
            {
                return this.gDist;
            }
            set
            {
                // Decimal equality ignores scale, so assigning 5.00m over a stored 5.0m counts as
                // no change: the field keeps 5.0m and no event is raised.
                if (!global::System.Nullable.Equals<decimal>(this.gDist, value))
                {
                    this.gDist = value;
                    // The field is written before the event is raised, so handlers that read GDist
                    // during the event already see the new value.
                    this.OnPropertyChanged("GDist");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 2a: Taxable Amount")]
        public decimal? TaxAmt
        {
            get
            {
                return this.taxAmt;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.taxAmt, value))
                {
                    this.taxAmt = value;
                    this.OnPropertyChanged("TaxAmt");
                }
            }
        }

        /// <summary>
        /// This is the persisted column for box 2b (one character, column "TaNotDet"); the public
        /// TaNotDet wrapper below is unmapped and reads and writes through it.
        /// </summary>
        [MaxLength(1)]
        [Column("TaNotDet")]
        private string _TaNotDet
        {
            get
            {
                return this.taNotDet;
            }
            set
            {
                // The comparison is ordinal and case-sensitive, so "y" replacing "Y" counts as a
                // change and is stored.
                if (!string.Equals(this.taNotDet, value, global::System.StringComparison.Ordinal))
                {
                    this.taNotDet = value;
                    this.OnPropertyChanged("TaNotDet");
                    // Both the public and the private names are raised, so bindings to either one
                    // refresh.
                    this.OnPropertyChanged("_TaNotDet");
                }
            }
        }

        /// <summary>
        /// The value passed in is compared raw against the stored value, then converted by
        /// ConvertValueToYesNo before storage. The stored value can therefore differ from what the
        /// caller assigned.
        /// </summary>
        [NotMapped, QuaveNix(ShortDescription = "Box 2b: Taxable amount not determined")]
        public string TaNotDet
        {
            get
            {
                return this._TaNotDet;
            }
            set
            {
                if (!string.Equals(this.TaNotDet, value, global::System.StringComparison.Ordinal))
                {
                    // When the converted value equals the stored one, the inner setter raises
                    // nothing, but the line below still raises "TaNotDet" once. On a real change
                    // "TaNotDet" is raised twice, once from the inner setter and once here.
                    this._TaNotDet = Payee1099R.ConvertValueToYesNo(value);
                    this.OnPropertyChanged("TaNotDet");
                }
            }
        }

        /// <summary>
        /// Persisted one-character column for the total-distribution flag; it works exactly like
        /// _TaNotDet above.
        /// </summary>
        [Column("TotDist"), MaxLength(1)]
        private string _TotDist
        {
            get
            {
                return this.totDist;
            }
            set
            {
                if (!string.Equals(this.totDist, value, global::System.StringComparison.Ordinal))
                {
                    this.totDist = value;
                    this.OnPropertyChanged("TotDist");
                    this.OnPropertyChanged("_TotDist");
                }
            }
        }

        /// <summary>
        /// Unmapped wrapper that converts through ConvertValueToYesNo before storing in _TotDist;
        /// notifications behave as in TaNotDet.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 2b: Total distribution"), NotMapped]
        public string TotDist
        {
            get
            {
                return this._TotDist;
            }
            set
            {
                if (!string.Equals(this.TotDist, value, global::System.StringComparison.Ordinal))
                {
                    this._TotDist = Payee1099R.ConvertValueToYesNo(value);
                    this.OnPropertyChanged("TotDist");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 3: Capital gain (included in box 2a)")]
        public decimal? CapGain
        {
            get
            {
                return this.capGain;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.capGain, value))
                {
                    this.capGain = value;
                    this.OnPropertyChanged("CapGain");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 4: Federal income tax withheld")]
        public decimal? FedTax
        {
            get
            {
                return this.fedTax;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.fedTax, value))
                {
                    this.fedTax = value;
                    this.OnPropertyChanged("FedTax");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 5: Employee contributions / Designated Roth contributions or insurance premiums")]
        public decimal? EEContrib
        {
            get
            {
                return this.eeContrib;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.eeContrib, value))
                {
                    this.eeContrib = value;
                    this.OnPropertyChanged("EEContrib");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 6: Net unrealized appreciation in employer's securities")]
        public decimal? ErSec
        {
            get
            {
                return this.erSec;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.erSec, value))
                {
                    this.erSec = value;
                    this.OnPropertyChanged("ErSec");
                }
            }
        }

        /// <summary>
        /// Box 7 code of up to two characters. Validate2 accepts it only when it is a key of
        /// DistibutionCodesList.Default, and BeforeSave uppercases it when it appears among the
        /// saved changes.
        /// </summary>
        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 7: Distribution code(s)")]
        public string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                if (!string.Equals(this.category, value, global::System.StringComparison.Ordinal))
                {
                    this.category = value;
                    this.OnPropertyChanged("Category");
                }
            }
        }

        /// <summary>
        /// Free text of up to four characters; no rule in this type checks it.
        /// </summary>
        [MaxLength(4)]
        [QuaveNix(ShortDescription = "Box 11: 1st year of desig Roth contrib")]
        public string RothYear
        {
            get
            {
                return this.rothYear;
            }
            set
            {
                if (!string.Equals(this.rothYear, value, global::System.StringComparison.Ordinal))
                {
                    this.rothYear = value;
                    this.OnPropertyChanged("RothYear");
                }
            }
        }

        /// <summary>
        /// Persisted one-character column for the IRA/SEP/SIMPLE flag, read by GetPaymentAmounts
        /// and GetAmounts.
        /// </summary>
        [Column("IraSep"), MaxLength(1)]
        private string _IraSep
        {
            get
            {
                return this.iraSep;
            }
            set
            {
                if (!string.Equals(this.iraSep, value, global::System.StringComparison.Ordinal))
                {
                    this.iraSep = value;
                    this.OnPropertyChanged("IraSep");
                    this.OnPropertyChanged("_IraSep");
                }
            }
        }

        /// <summary>
        /// When the stored value is exactly "Y", GetPaymentAmounts and GetAmounts repeat GDist in
        /// an extra slot. Any other stored value leaves that slot null or absent.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 7: IRA/SEP/SIMPLE"), NotMapped]
        public string IraSep
        {
            get
            {
                return this._IraSep;
            }
            set
            {
                if (!string.Equals(this.IraSep, value, global::System.StringComparison.Ordinal))
                {
                    this._IraSep = Payee1099R.ConvertValueToYesNo(value);
                    this.OnPropertyChanged("IraSep");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 8: Other Amount")]
        public decimal? OtherAmt
        {
            get
            {
                return this.otherAmt;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.otherAmt, value))
                {
                    this.otherAmt = value;
                    this.OnPropertyChanged("OtherAmt");
                }
            }
        }

        /// <summary>
        /// Stored as double, not decimal. Validate2 rejects values below 0 or above 99, and
        /// CreateSecondCorrection resets a set value to 0.0.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 8: Other Percentage")]
        public double? OtherPerc
        {
            get
            {
                return this.otherPerc;
            }
            set
            {
                if (!global::System.Nullable.Equals<double>(this.otherPerc, value))
                {
                    this.otherPerc = value;
                    this.OnPropertyChanged("OtherPerc");
                }
            }
        }

        /// <summary>
        /// Same 0–99 range check in Validate2 as OtherPerc; not included in the payment arrays or
        /// in GetAmounts.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 9a: Your percentage of total distribution")]
        public double? Perc
        {
            get
            {
                return this.perc;
            }
            set
            {
                if (!global::System.Nullable.Equals<double>(this.perc, value))
                {
                    this.perc = value;
                    this.OnPropertyChanged("Perc");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 9b: Total employee contributions")]
        public decimal? TotalEmpContrib
        {
            get
            {
                return this.totalEmpContrib;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.totalEmpContrib, value))
                {
                    this.totalEmpContrib = value;
                    this.OnPropertyChanged("TotalEmpContrib");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 10: Amount allocated to IRR within 5 years")]
        public decimal? Irr
        {
            get
            {
                return this.irr;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.irr, value))
                {
                    this.irr = value;
                    this.OnPropertyChanged("Irr");
                }
            }
        }

        /// <summary>
        /// Not part of any amount output here; CreateSecondCorrection clears it to null.
        /// </summary>
        [QuaveNix(ShortDescription = "Date of payment")]
        public DateTime? DateOfPayment
        {
            get
            {
                return this.dateOfPayment;
            }
            set
            {
                if (!global::System.Nullable.Equals<DateTime>(this.dateOfPayment, value))
                {
                    this.dateOfPayment = value;
                    this.OnPropertyChanged("DateOfPayment");
                }
            }
        }

        /// <summary>
        /// Two-character state code. BeforeSave uppercases it, GetAmounts resolves it through
        /// StatesList.Default, and Validate2 compares it with St2 under combined federal/state
        /// filing.
        /// </summary>
        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 13: State 1")]
        public string St1
        {
            get
            {
                return this.st1;
            }
            set
            {
                if (!string.Equals(this.st1, value, global::System.StringComparison.Ordinal))
                {
                    this.st1 = value;
                    this.OnPropertyChanged("St1");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 14: State distribution 1")]
        public decimal? StDist1
        {
            get
            {
                return this.stDist1;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.stDist1, value))
                {
                    this.stDist1 = value;
                    this.OnPropertyChanged("StDist1");
                }
            }
        }

        /// <summary>
        /// GetAmounts trims the trailing "1" and spaces from this description, giving "Box 12:
        /// State tax withheld" as the label shared with StTax2.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 12: State tax withheld 1")]
        public decimal? StTax1
        {
            get
            {
                return this.stTax1;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.stTax1, value))
                {
                    this.stTax1 = value;
                    this.OnPropertyChanged("StTax1");
                }
            }
        }

        /// <summary>
        /// Locality name of up to eleven characters; BeforeSave uppercases it when it appears among
        /// the saved changes.
        /// </summary>
        [MaxLength(11)]
        [QuaveNix(ShortDescription = "Box 16: Name of locality 1")]
        public string Local1
        {
            get
            {
                return this.local1;
            }
            set
            {
                if (!string.Equals(this.local1, value, global::System.StringComparison.Ordinal))
                {
                    this.local1 = value;
                    this.OnPropertyChanged("Local1");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 17: Local distribution 1")]
        public decimal? LocalDist1
        {
            get
            {
                return this.localDist1;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.localDist1, value))
                {
                    this.localDist1 = value;
                    this.OnPropertyChanged("LocalDist1");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 15: Local tax withheld 1")]
        public decimal? LocalTax1
        {
            get
            {
                return this.localTax1;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.localTax1, value))
                {
                    this.localTax1 = value;
                    this.OnPropertyChanged("LocalTax1");
                }
            }
        }

        /// <summary>
        /// Second state slot; it mirrors St1, and its fields are the ones flagged when Validate2
        /// finds two different IRS states under combined filing.
        /// </summary>
        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 13: State 2")]
        public string St2
        {
            get
            {
                return this.st2;
            }
            set
            {
                if (!string.Equals(this.st2, value, global::System.StringComparison.Ordinal))
                {
                    this.st2 = value;
                    this.OnPropertyChanged("St2");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 14: State distribution 2")]
        public decimal? StDist2
        {
            get
            {
                return this.stDist2;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.stDist2, value))
                {
                    this.stDist2 = value;
                    this.OnPropertyChanged("StDist2");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 12: State tax withheld 2")]
        public decimal? StTax2
        {
            get
            {
                return this.stTax2;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.stTax2, value))
                {
                    this.stTax2 = value;
                    this.OnPropertyChanged("StTax2");
                }
            }
        }

        /// <summary>
        /// Second locality name; it mirrors Local1.
        /// </summary>
        [MaxLength(11)]
        [QuaveNix(ShortDescription = "Box 16: Name of locality 2")]
        public string Local2
        {
            get
            {
                return this.local2;
            }
            set
            {
                if (!string.Equals(this.local2, value, global::System.StringComparison.Ordinal))
                {
                    this.local2 = value;
                    this.OnPropertyChanged("Local2");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 17: Local distribution 2")]
        public decimal? LocalDist2
        {
            get
            {
                return this.localDist2;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.localDist2, value))
                {
                    this.localDist2 = value;
                    this.OnPropertyChanged("LocalDist2");
                }
            }
        }

        [QuaveNix(ShortDescription = "Box 15: Local tax withheld 2")]
        public decimal? LocalTax2
        {
            get
            {
                return this.localTax2;
            }
            set
            {
                if (!global::System.Nullable.Equals<decimal>(this.localTax2, value))
                {
                    this.localTax2 = value;
                    this.OnPropertyChanged("LocalTax2");
                }
            }
        }

        /// <summary>
        /// Builds the field metadata table once through Item.GetFields and then returns the cached
        /// instance; GetPaymentAmountNames and GetAmounts read ShortDescription from it.
        /// </summary>
        [NotMapped]
        public static Fields Fields
        {
            get
            {
                bool flag = Payee1099R.fields == null;
                if (flag)
                {
                    Payee1099R.fields = Item.GetFields(typeof(Payee1099R));
                }
                return Payee1099R.fields;
            }
        }

        /// <summary>
        /// SetDefaultValues sets the three flags to "N" through their wrappers, so a new record
        /// always starts with those flags passed through ConvertValueToYesNo.
        /// </summary>
        public Payee1099R()
        {
            this.SetDefaultValues();
        }

        /// <summary>
        /// List of distribution codes and its descriptions
        /// </summary>
        public class DistibutionCodesList : Dictionary<string, string>
        {
            /// <summary>
            /// Shared instance built without the blank entry; Validate2 checks Category against it,
            /// so an empty code is never valid.
            /// </summary>
            public static DistibutionCodesList Default { get; } = new DistibutionCodesList();

            public DistibutionCodesList() : this(false) { }

            /// <summary>
            /// With includeBlank true, an empty key with an empty description is added ahead of
            /// every code; otherwise the list holds only real codes.
            /// </summary>
            public DistibutionCodesList(bool includeBlank)
            {
                if (includeBlank)
                {
                    Add(string.Empty, string.Empty);
                }
                Add("1", "Early distribution, no known exception");
                // Combination codes such as "18" are valid keys for Category even though their
                // description is empty.
                Add("18", "");
                Add("1B", "");
                Add("1D", "");
                Add("1K", "");
                Add("1L", "");
                Add("1M", "");
                Add("1P", "");
                Add("2", "Early distribution, exception applies");
                Add("28", "");
                Add("2B", "");
                Add("2D", "");
                Add("2K", "");
                Add("2L", "");
                Add("2M", "");
                Add("2P", "");
                Add("3", "Disability");
                Add("3D", "");
                Add("4", "Death");
                Add("48", "");
                Add("4A", "");
                Add("4B", "");
                Add("4D", "");
                Add("4G", "");
                Add("4H", "");
                Add("4K", "");
                Add("4L", "");
                Add("4M", "");
                Add("4P", "");
                Add("5", "Prohibited transaction");
                Add("6", "Section 1035 exchange");
                Add("6W", "");
                Add("7", "Normal distribution");
                Add("7A", "");
                Add("7B", "");
                Add("7D", "");
                Add("7K", "");
                Add("7L", "");
                Add("7M", "");
                Add("8", "Excess contributions plus earnings/excess deferrals (and/or earnings) taxable this year");
                Add("81", "");
                Add("82", "");
                Add("84", "");
                Add("8B", "");
                Add("8J", "");
                Add("8K", "");
                Add("9", "Cost of current life insurance protection");
                Add("A", "May be eligible for 10-year tax option");
                Add("A4", "");
                Add("A7", "");
                Add("B", "Designated Roth account distribution");
                Add("B1", "");
                Add("B2", "");
                Add("B4", "");
                Add("B7", "");
                Add("B8", "");
                Add("BG", "");
                Add("BL", "");
                Add("BM", "");
                Add("BP", "");
                Add("BU", "");
                Add("C", "Reportable death benefits under section 6050Y");
                Add("CD", "");
                Add("D", "Annuity payments from nonqualified annuities and distributions from life insurance contracts that may be subject to tax under section 1411");
                Add("D1", "");
                Add("D2", "");
                Add("D3", "");
                Add("D4", "");
                Add("D7", "");
                Add("DC", "");
                Add("E", "Distributions under Employee Plans Compliance Resolution System (EPCRS)");
                Add("F", "Charitable gift annuity");
                Add("G", "Direct rollover and direct payment");
                Add("G4", "");
                Add("GB", "");
                Add("GK", "");
                Add("H", "Direct rollover of a designated Roth account distribution to a Roth IRA");
                Add("H4", "");
                Add("J", "Early distribution from a Roth IRA");
                Add("J8", "");
                Add("JP", "");
                Add("K", "Distribution of traditional IRA assets not having a readily available FMV");
                Add("K1", "");
                Add("K2", "");
                Add("K4", "");
                Add("K7", "");
                Add("K8", "");
                Add("KG", "");
                Add("L", "Loans treated as deemed distributions under section 72(p)." );
                Add("L1", "");
                Add("L2", "");
                Add("L4", "");
                Add("L7", "");
                Add("LB", "");
                Add("M", "Qualified plan loan offset");
                Add("M1", "");
                Add("M2", "");
                Add("M4", "");
                Add("M7", "");
                Add("MB", "");
                Add("N", "Recharacterized IRA contribution made");
                Add("P", "Excess contributions plus earnings/excess deferrals taxable last year");
                Add("P1", "");
                Add("P2", "");
                Add("P4", "");
                Add("PB", "");
                Add("PJ", "");
                Add("Q", "Qualified distribution from a Roth IRA");
                Add("R", "Recharacterized IRA contribution made for last year");
                Add("S", "Early distribution from a SIMPLE IRA in the\r\nfirst 2 years, no known exception");
                Add("T", "Roth IRA distribution, exception applies");
                Add("U", "Dividends distributed from an ESOP under section 404(k)");
                Add("UB", "");
                Add("W", "Charges or payments for purchasing qualified long-term care insurance contracts under combined arrangements.");
                Add("W6", "");
                Add("Y", "Qualified charitable distribution (QCD) claimed by taxpayer under section 408(d)(8)");
                Add("Y4", "");
                Add("Y7", "");
                Add("YK", "");
            }
        }


        /// <summary>
        /// Returns 18 labels aligned index for index with GetPaymentAmounts: 0 GDist, 1 TaxAmt, 2
        /// CapGain, 3 FedTax, 4 EEContrib, 5 ErSec, 7 OtherAmt, 8 TotalEmpContrib, 9 GDist again,
        /// 10 Irr. Null marks the unused slots 6 and 11–17, and any change here has to be mirrored
        /// there.
        /// </summary>
        public static string[] GetPaymentAmountNames()
        {
            return new string[]{
                Fields["GDist"].ShortDescription,
                Fields["TaxAmt"].ShortDescription,
                Fields["CapGain"].ShortDescription,
                Fields["FedTax"].ShortDescription,
                Fields["EEContrib"].ShortDescription,
                Fields["ErSec"].ShortDescription,
                null,
                Fields["OtherAmt"].ShortDescription, 
                Fields["TotalEmpContrib"].ShortDescription,
                Fields["GDist"].ShortDescription,
                Fields["Irr"].ShortDescription,
                null,
                null,
                null,
                null,
                null,
                null,
                null
            };
        }

        /// <summary>
        /// Slot 9 carries GDist only when IraSep is exactly "Y". For example, GDist 1000 with
        /// IraSep "Y" gives 1000 in slots 0 and 9, while IraSep "N" leaves slot 9 null.
        /// </summary>
        public decimal? [] GetPaymentAmounts()
        {
            return new decimal?[] {
                GDist,
                TaxAmt,
                CapGain,
                FedTax,
                EEContrib,
                ErSec,
                null,
                OtherAmt,
                TotalEmpContrib,
                IraSep == "Y" ? GDist : null,
                Irr,
                null,
                null,
                null,
                null,
                null,
                null,
                null
            };
        }

        /// <summary>
        /// Numbers for the 1096 box1 and box 2
        /// </summary>
        public Tuple<decimal?, decimal?, bool> Get1096Values()
        {
            // Takes FedTax from slot 3 as the first item and GDist from slot 0 as the second, with
            // the flag always false. For example, FedTax 150 and GDist 1000 yield (150, 1000,
            // false).
            var amounts = GetPaymentAmounts();
            return new Tuple<decimal?, decimal?, bool> (amounts[3], amounts[0], false);
        }

        /// <summary>
        ///     Creates the correction to correct a mistake
        /// </summary>
        public Payee1099R CreateSecondCorrection()
        {
            // Starts from the generic Copy<Payee1099R>, not the parameterless Copy defined below,
            // and marks the result as corrected.
            var correction = this.Copy<Payee1099R>();
            correction.Corrected = "Y";
            // Every amount or percentage that has a value here is set to zero on the correction.
            // One that is null here keeps whatever the copy step gave it. For example, GDist 1000
            // with TaxAmt null gives GDist 0 and leaves TaxAmt untouched.
            if (this.GDist.HasValue)
            {
                correction.GDist = 0m;
            }
            if (this.TaxAmt.HasValue)
            {
                correction.TaxAmt = 0m;
            }
            // Flags and codes are reassigned from this record rather than zeroed; the flags pass
            // through ConvertValueToYesNo again in their wrappers.
            correction.TaNotDet = this.TaNotDet;
            correction.TotDist = this.TotDist;
            if (this.CapGain.HasValue)
            {
                correction.CapGain = 0m;
            }
            if (this.FedTax.HasValue)
            {
                correction.FedTax = 0m;
            }
            if (this.EEContrib.HasValue)
            {
                correction.EEContrib = 0m;
            }
            if (this.ErSec.HasValue)
            {
                correction.ErSec = 0m;
            }
            correction.Category = this.Category;
            correction.RothYear = this.RothYear;
            correction.IraSep = this.IraSep;
            if (this.OtherAmt.HasValue)
            {
                correction.OtherAmt = 0m;
            }
            if (this.OtherPerc.HasValue)
            {
                correction.OtherPerc = 0.0;
            }
            if (this.Perc.HasValue)
            {
                correction.Perc = 0.0;
            }
            if (this.TotalEmpContrib.HasValue)
            {
                correction.TotalEmpContrib = 0m;
            }
            if (this.Irr.HasValue)
            {
                correction.Irr = 0m;
            }
            // The payment date is cleared rather than zeroed, because a DateTime has no zero
            // amount.
            if (this.DateOfPayment.HasValue)
            {
                correction.DateOfPayment = null;
            }
            // State and locality names stay as in this record while their amounts are zeroed, so
            // the correction still names the same jurisdictions.
            correction.St1 = this.St1;
            if (this.StDist1.HasValue)
            {
                correction.StDist1 = 0m;
            }
            if (this.StTax1.HasValue)
            {
                correction.StTax1 = 0m;
            }
            correction.Local1 = this.Local1;
            if (this.LocalDist1.HasValue)
            {
                correction.LocalDist1 = 0m;
            }
            if (this.LocalTax1.HasValue)
            {
                correction.LocalTax1 = 0m;
            }
            correction.St2 = this.St2;
            if (this.StDist2.HasValue)
            {
                correction.StDist2 = 0m;
            }
            if (this.StTax2.HasValue)
            {
                correction.StTax2 = 0m;
            }
            correction.Local2 = this.Local2;
            if (this.LocalDist2.HasValue)
            {
                correction.LocalDist2 = 0m;
            }
            if (this.LocalTax2.HasValue)
            {
                correction.LocalTax2 = 0m;
            }
            return correction;
        }

        /// <summary>
        /// Runs the base handling first, then uppercases each code field named among the changes;
        /// fields not listed in the changes are left as they are.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            base.BeforeSave(Changes);
            foreach (ChangeItem change in Changes)
            {
                var s = change.PropertyName;
                switch (s)
                {
                    case "Category":
                        // A null code stays null; otherwise the uppercase value goes back through
                        // the setter, which raises a notification only when the case actually
                        // changed.
                        this.Category = this.Category == null ? this.Category : this.Category.ToUpper();
                        break;

                    case "Local1":
                        this.Local1 = this.Local1 == null ? this.Local1 : this.Local1.ToUpper();
                        break;

                    case "Local2":
                        this.Local2 = this.Local2 == null ? this.Local2 : this.Local2.ToUpper();
                        break;

                    case "St1":
                        this.St1 = this.St1 == null ? this.St1 : this.St1.ToUpper();
                        break;

                    case "St2":
                        this.St2 = this.St2 == null ? this.St2 : this.St2.ToUpper();
                        break;

                    default:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Base defaults are applied first, then the three flags are set to "N" through their
        /// wrappers.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            this.TaNotDet = "N";
            this.TotDist = "N";
            this.IraSep = "N";
        }

        /// <summary>
        /// One constant per single-character key of DistibutionCodesList; there are no constants
        /// for the two-character combinations.
        /// </summary>
        public static class DistributionCodes
        {
            public const string EarlyDistributionNoKnownException = "1";
            public const string EarlyDistributionExceptionsApply = "2";
            public const string Disability = "3";
            public const string Death = "4";
            public const string ProhibitedTransaction = "5";
            public const string Section1035Exchange = "6";
            public const string NormalDistribution = "7";
            public const string ExcessContributionsThisYear = "8";
            public const string CostOfCurrentLifeInsuranceProtection = "9";
            public const string MayBeEligible = "A";
            public const string DesignatedRothAccountDistribution = "B";
            public const string ReportableDeathBenefits = "C";
            public const string AnnuityPayments = "D";
            public const string DistributionsUnderEPCRS = "E";
            public const string CharitableGiftAnnuity = "F";
            public const string DirectRolloverAndDirectPayment = "G";
            public const string DirectRolloverOfRoth = "H";
            public const string EarlyDistributionFromRoth = "J";
            public const string DistributionsNoFMV = "K";
            public const string LoansTreatedAsDistributions = "L";
            public const string QualifiedPlanLoanOffset = "M";
            public const string RecharacterizedIRAContributionMade = "N";
            public const string ExcessContributionsLastYear = "P";
            public const string QualifiedDistributionFromRoth = "Q";
            public const string RecharacterizedContributionForLastYear = "R";
            public const string EarlyDistributionFirst2Years = "S";
            public const string RothDistributionExceptionApplies = "T";
            public const string DividendsDistributedFromESOP = "U";
            public const string ChargesOrPaymentsForLTC = "W";
            public const string QualifiedCharitableDistribution = "Y";
        }


        /// <summary>
        /// Lazily yields printable amounts, each with a property name, a label and a grouping code.
        /// Federal boxes use the letters A–J, and "G" appears only when IraSep is "Y", carrying
        /// GDist. Each state slot always yields "K-1" to "K-4" entries whose labels have the slot
        /// digit trimmed, so both slots share those codes.
        /// </summary>
        public override IEnumerable<Printing.Amount> GetAmounts()
        {
            Fields fields = Fields;
            // State codes that StatesList.Default does not contain are shown as the raw code.
            var states = StatesList.Default;

            yield return new Amount("GDist", fields["GDist"].ShortDescription, GDist, "A");
            yield return new Amount("TaxAmt", fields["TaxAmt"].ShortDescription, TaxAmt, "B");
            yield return new Amount("CapGain", fields["CapGain"].ShortDescription, CapGain, "C");
            yield return new Amount("FedTax", fields["FedTax"].ShortDescription, FedTax, "D");
            yield return new Amount("EEContrib", fields["EEContrib"].ShortDescription, EEContrib, "E");
            yield return new Amount("ErSec", fields["ErSec"].ShortDescription, ErSec, "F");

            if (IraSep == "Y")
                yield return new Amount("IraSep", fields["IraSep"].ShortDescription, GDist, "G");

            yield return new Amount("OtherAmt", fields["OtherAmt"].ShortDescription, OtherAmt, "H");
            yield return new Amount("TotalEmpContrib", fields["TotalEmpContrib"].ShortDescription, TotalEmpContrib, "I");
            yield return new Amount("Irr", fields["Irr"].ShortDescription, Irr, "J");
            // TrimEnd strips every trailing '1' and space, so "Box 12: State tax withheld 1"
            // becomes "Box 12: State tax withheld".
            yield return new Amount("StTax1", fields["StTax1"].ShortDescription.TrimEnd(new [] { '1', ' ' }) ?? "", StTax1, "K-1");
            yield return new Amount("StDist1", fields["StDist1"].ShortDescription.TrimEnd(new [] { '1', ' ' }) ?? "", StDist1, "K-2");
            yield return new Amount("LocalTax1", fields["LocalTax1"].ShortDescription.TrimEnd(new [] { '1', ' ' }) ?? "", LocalTax1, "K-3");
            yield return new Amount("LocalDist1", fields["LocalDist1"].ShortDescription.TrimEnd(new [] { '1', ' ' }) ?? "", LocalDist1, "K-4");

            string state;
            // A filled St1 adds state-specific entries with codes "L-<state>-1" to "-4" and the
            // label suffix " - <state>". For example, an unlisted code "XX" gives "L-XX-1" and the
            // label "Box 12: State tax withheld - XX".
            if (!string.IsNullOrEmpty(St1))
            {
                state = states.ContainsKey(St1) ? states[St1] : St1;
                yield return new Amount("StTax1", fields["StTax1"].ShortDescription.TrimEnd(new [] { '1', ' ' }) + " - " + state, StTax1, "L-" + state + "-1");
                yield return new Amount("StDist1", fields["StDist1"].ShortDescription.TrimEnd(new [] { '1', ' ' }) + " - " + state, StDist1, "L-" + state + "-2");
                yield return new Amount("LocalTax1", fields["LocalTax1"].ShortDescription.TrimEnd(new [] { '1', ' ' }) + " - " + state, LocalTax1, "L-" + state + "-3");
                yield return new Amount("LocalDist1", fields["LocalDist1"].ShortDescription.TrimEnd(new [] { '1', ' ' }) + " - " + state, LocalDist1, "L-" + state + "-4");
            }

            yield return new Amount("StTax2", fields["StTax2"].ShortDescription.TrimEnd(new [] { '2', ' ' }) ?? "", StTax2, "K-1");
            yield return new Amount("StDist2", fields["StDist2"].ShortDescription.TrimEnd(new [] { '2', ' ' }) ?? "", StDist2, "K-2");
            yield return new Amount("LocalTax2", fields["LocalTax2"].ShortDescription.TrimEnd(new [] { '2', ' ' }) ?? "", LocalTax2, "K-3");
            yield return new Amount("LocalDist2", fields["LocalDist2"].ShortDescription.TrimEnd(new [] { '2', ' ' }) ?? "", LocalDist2, "K-4");

            // Slot 2 repeats the slot-1 pattern. If both state codes resolve to the same name, the
            // two slots also produce identical L codes.
            if (!string.IsNullOrEmpty(St2))
            {
                state = states.ContainsKey(St2) ? states[St2] : St2;
                yield return new Amount("StTax2", fields["StTax2"].ShortDescription.TrimEnd(new [] { '2', ' ' }) + " - " + state, StTax2, "L-" + state + "-1");
                yield return new Amount("StDist2", fields["StDist2"].ShortDescription.TrimEnd(new [] { '2', ' ' }) + " - " + state, StDist2, "L-" + state + "-2");
                yield return new Amount("LocalTax2", fields["LocalTax2"].ShortDescription.TrimEnd(new [] { '2', ' ' }) + " - " + state, LocalTax2, "L-" + state + "-3");
                yield return new Amount("LocalDist2", fields["LocalDist2"].ShortDescription.TrimEnd(new [] { '2', ' ' }) + " - " + state, LocalDist2, "L-" + state + "-4");
            }
        }

        /// <summary>
        /// Runs a query each time it is read, returning the first record whose Id equals ParentId.
        /// It returns null when ParentId is blank or no record matches.
        /// </summary>
        [NotMapped]
        public virtual Payee1099R Parent
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ParentId)) return null;
                return Context.Payee1099Rs.FirstOrDefault(p => p.Id == ParentId);
            }
        }

        /// <summary>
        /// Unlike CreateSecondCorrection, this copies every 1099-R property explicitly from this
        /// record, whatever the generic copy set. It neither marks the result corrected nor zeroes
        /// anything, and the flags pass through ConvertValueToYesNo again.
        /// </summary>
        public Payee1099R Copy()
        {
            var d = this.Copy<Payee1099R>();
            d.GDist = GDist;
            d.TaxAmt = TaxAmt;
            d.TaNotDet = TaNotDet;
            d.TotDist = TotDist;
            d.CapGain = CapGain;
            d.FedTax = FedTax;
            d.EEContrib = EEContrib;
            d.ErSec = ErSec;
            d.Category = Category;
            d.RothYear = RothYear;
            d.IraSep = IraSep;
            d.OtherAmt = OtherAmt;
            d.OtherPerc = OtherPerc;
            d.Perc = Perc;
            d.TotalEmpContrib = TotalEmpContrib;
            d.Irr = Irr;
            d.DateOfPayment = DateOfPayment;
            d.St1 = St1;
            d.StDist1 = StDist1;
            d.StTax1 = StTax1;
            d.Local1 = Local1;
            d.LocalDist1 = LocalDist1;
            d.LocalTax1 = LocalTax1;
            d.St2 = St2;
            d.StDist2 = StDist2;
            d.StTax2 = StTax2;
            d.Local2 = Local2;
            d.LocalDist2 = LocalDist2;
            d.LocalTax2 = LocalTax2;

            return d;
        }

        /// <summary>
        /// An iterator that yields every failed rule rather than stopping at the first. Each result
        /// names the members it applies to, so the errors can be shown next to the right fields.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            if (ValueIsNegative(GDist))
            {
                yield return new ValidationResult("Gross distribution must be a positive amount", new [] { nameof(GDist) });
            }
            if (ValueIsNegative(TaxAmt))
            {
                yield return new ValidationResult("Taxable amount must be a positive amount", new [] { nameof(TaxAmt) });
            }
            if (ValueIsNegative(CapGain))
            {
                yield return new ValidationResult("Cap gains amount must be a positive amount", new [] { nameof(CapGain) });
            }
            if (ValueIsNegative(FedTax))
            {
                yield return new ValidationResult("Federal income tax withheld must be a positive amount", new [] { nameof(FedTax) });
            }
            if (ValueIsNegative(EEContrib))
            {
                yield return new ValidationResult("Empl contrib... must be a positive amount", new [] { nameof(EEContrib) });
            }
            if (ValueIsNegative(ErSec))
            {
                yield return new ValidationResult("Unrealized appr in emp securities must be a positive amount", new [] { nameof(ErSec) });
            }
            if (ValueIsNegative(OtherAmt))
            {
                yield return new ValidationResult("Other amount must be a positive amount", new [] { nameof(OtherAmt) });
            }
            if (ValueIsNegative(TotalEmpContrib))
            {
                yield return new ValidationResult("Total employee contribution must be a positive amount", new [] { nameof(TotalEmpContrib) });
            }
            // The lifted comparisons are false for null, so an empty percentage passes. For
            // example, 100 or 99.5 fails, while 0 and 99 pass.
            if (OtherPerc < 0 || OtherPerc > 99)
            {
                yield return new ValidationResult("Other % must be between 0 and 99", new[] { nameof(OtherPerc) });
            }
            if (Perc < 0 || Perc > 99)
            {
                yield return new ValidationResult("Other % must be between 0 and 99", new[] { nameof(Perc) });
            }
            // The key lookup uses the dictionary's default case-sensitive comparison, so "7a" is
            // rejected while "7A" is accepted.
            if (string.IsNullOrEmpty(Category) || !DistibutionCodesList.Default.ContainsKey(Category))
            {
                yield return new ValidationResult("Valid distribution code is required", new[] { nameof(Category) });
            }
            // This only applies when the payer uses combined federal/state filing. It fails when
            // the two states differ ignoring case and both appear among the IRS state code values;
            // the error lands on every slot-2 field.
            if (Payer.FedStateFiling == "Y" && !string.Equals(St1, St2, StringComparison.CurrentCultureIgnoreCase) && Utilities.GetIRSStateCodes().ContainsValue(St1) && Utilities.GetIRSStateCodes().ContainsValue(St2))
            {
                yield return new ValidationResult($"{St1} and {St2} can't be on the same form when using Combined Federal/State Filing", new[] { nameof(St2), nameof(StDist2), nameof(StTax2), nameof(Local2), nameof(LocalDist2), nameof(LocalTax2) });
            }
            // A stored e-file message is surfaced as a validation error against the e-file status.
            if (!string.IsNullOrWhiteSpace(EfileDescription))
            {
                yield return new ValidationResult(EfileDescription, new[] { nameof(EfileStatus) });
            }

            // Applies to IRIS validation for any record whose Corrected value is not "N", a null
            // value included, and that is not yet filed.
            if (Globals.ValidateForIRIS && Corrected != "N" && EfileStatus != "Filed")
            {
                // This fails when the parent is missing or its IRIS flag is false or null. The
                // Parent query runs only when the conditions above already hold.
                if (Parent?.InterfaceIdIsIris != true)
                {
                    yield return new ValidationResult("This is a correction where the original filing was not made in the IRIS System.  You must file this correction using the FIRE Site.", new[] { nameof(Corrected) });
                }
            }
        }
    }
}

/*
 * Holds one W-2 wage statement as a Payee subclass mapped to the W2s table. Each box has a backing
 * field and a property whose setter ignores equal values and raises change notifications,
 * sometimes for related boxes as well. The three Box 13 flags are stored through private
 * properties mapped to columns. Their public unmapped twins pass input through ConvertValueToYesNo
 * first. BeforeSave trims and uppercases changed codes, switches the retirement-plan flag on for
 * certain Box 12 codes and reserves a Box 14 slot for the Oregon transit tax. Validate2 checks Box
 * 12 pairs, Social Security and Medicare math and that Oregon slot, and GetAmounts flattens the
 * record into keyed Amount entries.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using QuaveNix.Printing;
using System.Collections;

namespace QuaveNix.Data
{
    [Serializable]
    [Table(TableName)]
    public class PayeeW2 : Payee
    {
        /// <summary>
        /// Uses new to hide the Payee constant, so the Table attribute on this class and any code
        /// that names PayeeW2.TableName get this value and not the base one.
        /// </summary>
        public new const string TableName = "W2s";
        /// <summary>
        /// Kind label for this payee type. Nothing else in this class reads it.
        /// </summary>
        public const string FileType = "W2";

        /// <summary>
        /// Storage for Stat. It is reached only through the private _Stat property, which is the
        /// member mapped to the database column.
        /// </summary>
        private string statValue;
        private string _Deceased;
        private string _LegRep;
        private string _EMP942;
        private string pPlanValue;
        private string _DefComp;
        private string sickPayValue;
        private decimal? _AllocTip;
        private decimal? _FedTax;
        private decimal? _Wages;
        private decimal? _SSTax;
        private decimal? _SSWage;
        private decimal? _SSTip;
        private decimal? _MediWage;
        private decimal? _MediTax;
        private decimal? _NQP457;
        private decimal? _NQPNon457;
        private decimal? _DCB;
        private decimal? _Fringe;
        private string _BoxCode1;
        private decimal? _BoxAmt1;
        private string _BoxCode2;
        private decimal? _BoxAmt2;
        private string _BoxCode3;
        private decimal? _BoxAmt3;
        private string _BoxCode4;
        private decimal? _BoxAmt4;
        private string _OtherCode1;
        private decimal? _OtherAmt1;
        private string _OtherCode2;
        private decimal? _OtherAmt2;
        private string _OtherCode3;
        private decimal? _OtherAmt3;
        private string _OtherCode4;
        private decimal? _OtherAmt4;
        private string _St1;
        private decimal? _StWage1;
        private decimal? _StTax1;
        private string _St2;
        private decimal? _StWage2;
        private decimal? _StTax2;
        private string _Loc1;
        private decimal? _LocWage1;
        private decimal? _LocTax1;
        private string _Loc2;
        private decimal? _LocWage2;
        private decimal? _LocTax2;

        // CC is only available when manually entered
        private static Box12CodesList box12CodesList = new Box12CodesList { "CC" };

        /// <summary>
        /// This is the persisted half of the Stat pair. The Column attribute gives it the column
        /// name Stat, and the public Stat is NotMapped. It stores the value unchanged and raises
        /// notifications for both names so bindings on either one refresh.
        /// </summary>
        [MaxLength(1)]
        [Column(nameof(Stat))]
        private string _Stat
        {
            get
            {
                return statValue;
            }
            set
            {
                if (string.Equals(statValue, value)) return;
                statValue = value;
                OnPropertyChanged(nameof(Stat));
                OnPropertyChanged(nameof(_Stat));
            }
        }

        /// <summary>
        /// Public face of the Box 13 statutory-employee flag. The early-return check compares the
        /// raw incoming value with the stored one. Only a value that differs is passed through
        /// ConvertValueToYesNo and written to _Stat, which raises its own notifications as well.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 13: Statutory employee (Y/N)")]
        public string Stat
        {
            get
            {
                return _Stat;
            }
            set
            {
                if (string.Equals(Stat, value)) return;
                _Stat = ConvertValueToYesNo(value);
                OnPropertyChanged(nameof(Stat));
            }
        }

        /// <summary>
        /// Plain one-character flag with no conversion. SetDefaultValues sets it to N on
        /// construction.
        /// </summary>
        [MaxLength(1)]
        [QuaveNix(ShortDescription = "Deceased (Y/N)")]
        public string Deceased
        {
            get
            {
                return _Deceased;
            }
            set
            {
                if (string.Equals(_Deceased, value)) return;
                _Deceased = value;
                OnPropertyChanged(nameof(Deceased));
            }
        }

        /// <summary>
        /// One-character flag with no conversion. SetDefaultValues sets it to N.
        /// </summary>
        [MaxLength(1)]
        public string LegRep
        {
            get
            {
                return _LegRep;
            }
            set
            {
                if (string.Equals(_LegRep, value)) return;
                _LegRep = value;
                OnPropertyChanged(nameof(LegRep));
            }
        }

        /// <summary>
        /// One-character flag with no conversion. SetDefaultValues sets it to N.
        /// </summary>
        [MaxLength(1)]
        public string EMP942
        {
            get
            {
                return _EMP942;
            }
            set
            {
                if (string.Equals(_EMP942, value)) return;
                _EMP942 = value;
                OnPropertyChanged(nameof(EMP942));
            }
        }

        /// <summary>
        /// Persisted half of the PPlan pair, mapped to the PPlan column. It works the same way as
        /// _Stat: it stores the value unchanged and raises notifications for both names.
        /// </summary>
        [MaxLength(1)]
        [Column(nameof(PPlan))]
        private string _PPlan
        {
            get
            {
                return pPlanValue;
            }
            set
            {
                if (string.Equals(pPlanValue, value)) return;
                pPlanValue = value;
                OnPropertyChanged(nameof(PPlan));
                OnPropertyChanged(nameof(_PPlan));
            }
        }

        /// <summary>
        /// Box 13 retirement-plan flag. BeforeSave can set it to Y on its own when a
        /// retirement-related Box 12 code is present. Because of that, a user change to N is
        /// overridden at save time whenever such a code exists.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 13: Retirement plan (Y/N)")]
        public string PPlan
        {
            get
            {
                return _PPlan;
            }
            set
            {
                if (string.Equals(PPlan, value)) return;
                _PPlan = ConvertValueToYesNo(value);
                OnPropertyChanged(nameof(PPlan));
            }
        }

        /// <summary>
        /// One-character flag with no conversion. SetDefaultValues sets it to N.
        /// </summary>
        [MaxLength(1)]
        public string DefComp
        {
            get
            {
                return _DefComp;
            }
            set
            {
                if (string.Equals(_DefComp, value)) return;
                _DefComp = value;
                OnPropertyChanged(nameof(DefComp));
            }
        }

        /// <summary>
        /// Persisted half of the SickPay pair, mapped to the SickPay column. It follows the same
        /// pattern as _Stat and _PPlan.
        /// </summary>
        [MaxLength(1)]
        [Column(nameof(SickPay))]
        private string _SickPay
        {
            get
            {
                return sickPayValue;
            }
            set
            {
                if (string.Equals(sickPayValue, value)) return;
                sickPayValue = value;
                OnPropertyChanged(nameof(SickPay));
                OnPropertyChanged(nameof(_SickPay));
            }
        }

        /// <summary>
        /// Box 13 third-party sick pay flag. The value is normalized through ConvertValueToYesNo
        /// before it reaches the mapped _SickPay.
        /// </summary>
        [NotMapped]
        [QuaveNix(ShortDescription = "Box 13: Third-party sick pay")]
        public string SickPay
        {
            get
            {
                return _SickPay;
            }
            set
            {
                if (string.Equals(SickPay, value)) return;
                _SickPay = ConvertValueToYesNo(value);
                OnPropertyChanged(nameof(SickPay));
            }
        }

        [QuaveNix(ShortDescription = "Box 8: Allocated tips")]
        public decimal? AllocTip
        {
            get
            {
                return _AllocTip;
            }
            set
            {
                // Nullable.Equals treats two nulls as equal and null as unequal to any number.
                // Clearing an already-empty box therefore raises nothing, while 0 replacing null
                // does raise a notification. Every decimal box below uses the same guard.
                if (Nullable.Equals(_AllocTip, value)) return;
                _AllocTip = value;
                OnPropertyChanged(nameof(AllocTip));
            }
        }

        [QuaveNix(ShortDescription = "Box 2: Federal income tax withheld")]
        public decimal? FedTax
        {
            get
            {
                return _FedTax;
            }
            set
            {
                if (Nullable.Equals(_FedTax, value)) return;
                _FedTax = value;
                OnPropertyChanged(nameof(FedTax));
            }
        }

        [QuaveNix(ShortDescription = "Box 1: Wages, tips, other compensation")]
        public decimal? Wages
        {
            get
            {
                return _Wages;
            }
            set
            {
                if (Nullable.Equals(_Wages, value)) return;
                _Wages = value;
                OnPropertyChanged(nameof(Wages));
            }
        }

        [QuaveNix(ShortDescription = "Box 4: Soc sec taxes")]
        public decimal? SSTax
        {
            get
            {
                return _SSTax;
            }
            set
            {
                if (Nullable.Equals(_SSTax, value)) return;
                _SSTax = value;
                OnPropertyChanged(nameof(SSTax));
            }
        }

        [QuaveNix(ShortDescription = "Box 3: Soc sec wages")]
        public decimal? SSWage
        {
            get
            {
                return _SSWage;
            }
            set
            {
                if (Nullable.Equals(_SSWage, value)) return;
                _SSWage = value;
                // SSTax is notified too, because Validate2 checks SSTax against SSWage plus SSTip.
                // Bindings that show that error need to re-read SSTax whenever the wage changes.
                OnPropertyChanged(nameof(SSTax));
                OnPropertyChanged(nameof(SSWage));
            }
        }

        [QuaveNix(ShortDescription = "Box 7: Soc sec tips")]
        public decimal? SSTip
        {
            get
            {
                return _SSTip;
            }
            set
            {
                if (Nullable.Equals(_SSTip, value)) return;
                _SSTip = value;
                // SSTip also feeds the total that Validate2 checks SSTax against, so SSTax is
                // refreshed here as well.
                OnPropertyChanged(nameof(SSTax));
                OnPropertyChanged(nameof(SSTip));
            }
        }

        [QuaveNix(ShortDescription = "Box 5: Medicare wages")]
        public decimal? MediWage
        {
            get
            {
                return _MediWage;
            }
            set
            {
                if (Nullable.Equals(_MediWage, value)) return;
                _MediWage = value;
                // Validate2 derives the expected MediTax from MediWage, so a wage change raises
                // MediTax too and its validation state is re-read.
                OnPropertyChanged(nameof(MediTax));
                OnPropertyChanged(nameof(MediWage));
            }
        }

        [QuaveNix(ShortDescription = "Box 6: Medicare taxes")]
        public decimal? MediTax
        {
            get
            {
                return _MediTax;
            }
            set
            {
                if (Nullable.Equals(_MediTax, value)) return;
                _MediTax = value;
                OnPropertyChanged(nameof(MediTax));
            }
        }

        [QuaveNix(ShortDescription = "Box 11: NonQual 457")]
        public decimal? NQP457
        {
            get
            {
                return _NQP457;
            }
            set
            {
                if (Nullable.Equals(_NQP457, value)) return;
                _NQP457 = value;
                OnPropertyChanged(nameof(NQP457));
            }
        }

        [QuaveNix(ShortDescription = "Box 11: NonQual non-457")]
        public decimal? NQPNon457
        {
            get
            {
                return _NQPNon457;
            }
            set
            {
                if (Nullable.Equals(_NQPNon457, value)) return;
                _NQPNon457 = value;
                OnPropertyChanged(nameof(NQPNon457));
            }
        }

        [QuaveNix(ShortDescription = "Box 10: Depd care bene")]
        public decimal? DCB
        {
            get
            {
                return _DCB;
            }
            set
            {
                if (Nullable.Equals(_DCB, value)) return;
                _DCB = value;
                OnPropertyChanged(nameof(DCB));
            }
        }

        /// <summary>
        /// Fringe has no QuaveNix description attribute. GetAmounts does not emit it either, so it
        /// appears only where the property is read directly.
        /// </summary>
        public decimal? Fringe
        {
            get
            {
                return _Fringe;
            }
            set
            {
                if (Nullable.Equals(_Fringe, value)) return;
                _Fringe = value;
                OnPropertyChanged(nameof(Fringe));
            }
        }

        /// <summary>
        /// The MaxLength of 2 matches the longest entries in Box12CodesList, such as AA. BeforeSave
        /// trims and uppercases this value when it changes.
        /// </summary>
        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 12a: Code")]
        public string BoxCode1
        {
            get
            {
                return _BoxCode1;
            }
            set
            {
                if (string.Equals(_BoxCode1, value)) return;
                _BoxCode1 = value;
                // Code and amount are validated as a pair in Validate2, so changing the code also
                // notifies the matching amount. The other three Box 12 slots repeat this pattern.
                OnPropertyChanged(nameof(BoxAmt1));
                OnPropertyChanged(nameof(BoxCode1));
            }
        }

        [QuaveNix(ShortDescription = "Box 12a: Amount")]
        public decimal? BoxAmt1
        {
            get
            {
                return _BoxAmt1;
            }
            set
            {
                if (Nullable.Equals(_BoxAmt1, value)) return;
                _BoxAmt1 = value;
                // The mirror of the code setter: a new amount also notifies BoxCode1, because an
                // amount above zero with no valid code is a validation error on the code.
                OnPropertyChanged(nameof(BoxCode1));
                OnPropertyChanged(nameof(BoxAmt1));
            }
        }

        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 12b: Code")]
        public string BoxCode2
        {
            get
            {
                return _BoxCode2;
            }
            set
            {
                if (string.Equals(_BoxCode2, value)) return;
                _BoxCode2 = value;
                OnPropertyChanged(nameof(BoxAmt2));
                OnPropertyChanged(nameof(BoxCode2));
            }
        }

        [QuaveNix(ShortDescription = "Box 12b: Amount")]
        public decimal? BoxAmt2
        {
            get
            {
                return _BoxAmt2;
            }
            set
            {
                if (Nullable.Equals(_BoxAmt2, value)) return;
                _BoxAmt2 = value;
                OnPropertyChanged(nameof(BoxCode2));
                OnPropertyChanged(nameof(BoxAmt2));
            }
        }

        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 12c: Code")]
        public string BoxCode3
        {
            get
            {
                return _BoxCode3;
            }
            set
            {
                if (string.Equals(_BoxCode3, value)) return;
                _BoxCode3 = value;
                OnPropertyChanged(nameof(BoxAmt3));
                OnPropertyChanged(nameof(BoxCode3));
            }
        }

        [QuaveNix(ShortDescription = "Box 12c: Amount")]
        public decimal? BoxAmt3
        {
            get
            {
                return _BoxAmt3;
            }
            set
            {
                if (Nullable.Equals(_BoxAmt3, value)) return;
                _BoxAmt3 = value;
                OnPropertyChanged(nameof(BoxCode3));
                OnPropertyChanged(nameof(BoxAmt3));
            }
        }

        [MaxLength(2)]
        [QuaveNix(ShortDescription = "Box 12d: Code")]
        public string BoxCode4
        {
            get
            {
                return _BoxCode4;
            }
            set
            {
                if (string.Equals(_BoxCode4, value)) return;
                _BoxCode4 = value;
                OnPropertyChanged(nameof(BoxAmt4));
                OnPropertyChanged(nameof(BoxCode4));
            }
        }

        [QuaveNix(ShortDescription = "Box 12d: Amount")]
        public decimal? BoxAmt4
        {
            get
            {
                return _BoxAmt4;
            }
            set
            {
                if (Nullable.Equals(_BoxAmt4, value)) return;
                _BoxAmt4 = value;
                OnPropertyChanged(nameof(BoxCode4));
                OnPropertyChanged(nameof(BoxAmt4));
            }
        }

        /// <summary>
        /// Box 14 free-text code, up to 15 characters. SetOtherAmount and GetOtherAmount match it
        /// case-insensitively against codes such as OR STT WH.
        /// </summary>
        [MaxLength(15)]
        [QuaveNix(ShortDescription = "Box 14: Code 1")]
        public string OtherCode1
        {
            get
            {
                return _OtherCode1;
            }
            set
            {
                if (string.Equals(_OtherCode1, value)) return;
                _OtherCode1 = value;
                // Validate2 may attach the Oregon error to whichever Box 14 slot is first blank or
                // already holds an Oregon code. Editing one code can therefore move that error, so
                // all four code slots and this slot's amount are notified.
                OnPropertyChanged(nameof(OtherCode2));
                OnPropertyChanged(nameof(OtherCode3));
                OnPropertyChanged(nameof(OtherCode4));
                OnPropertyChanged(nameof(OtherAmt1));
                OnPropertyChanged(nameof(OtherCode1));
            }
        }

        /// <summary>
        /// The amount setter notifies only itself. Only the code setters fan out to their sibling
        /// slots.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 14: Amount 1")]
        public decimal? OtherAmt1
        {
            get
            {
                return _OtherAmt1;
            }
            set
            {
                if (Nullable.Equals(_OtherAmt1, value)) return;
                _OtherAmt1 = value;
                OnPropertyChanged(nameof(OtherAmt1));
            }
        }

        [MaxLength(15)]
        [QuaveNix(ShortDescription = "Box 14: Code 2")]
        public string OtherCode2
        {
            get
            {
                return _OtherCode2;
            }
            set
            {
                if (string.Equals(_OtherCode2, value)) return;
                _OtherCode2 = value;
                OnPropertyChanged(nameof(OtherCode1));
                OnPropertyChanged(nameof(OtherCode3));
                OnPropertyChanged(nameof(OtherCode4));
                OnPropertyChanged(nameof(OtherAmt2));
                OnPropertyChanged(nameof(OtherCode2));
            }
        }

        [QuaveNix(ShortDescription = "Box 14: Amount 2")]
        public decimal? OtherAmt2
        {
            get
            {
                return _OtherAmt2;
            }
            set
            {
                if (Nullable.Equals(_OtherAmt2, value)) return;
                _OtherAmt2 = value;
                OnPropertyChanged(nameof(OtherAmt2));
            }
        }

        [MaxLength(15)]
        [QuaveNix(ShortDescription = "Box 14: Code 3")]
        public string OtherCode3
        {
            get
            {
                return _OtherCode3;
            }
            set
            {
                if (string.Equals(_OtherCode3, value)) return;
                _OtherCode3 = value;
                OnPropertyChanged(nameof(OtherCode1));
                OnPropertyChanged(nameof(OtherCode2));
                OnPropertyChanged(nameof(OtherCode4));
                OnPropertyChanged(nameof(OtherAmt3));
                OnPropertyChanged(nameof(OtherCode3));
            }
        }

        [QuaveNix(ShortDescription = "Box 14: Amount 3")]
        public decimal? OtherAmt3
        {
            get
            {
                return _OtherAmt3;
            }
            set
            {
                if (Nullable.Equals(_OtherAmt3, value)) return;
                _OtherAmt3 = value;
                OnPropertyChanged(nameof(OtherAmt3));
            }
        }

        [MaxLength(15)]
        [QuaveNix(ShortDescription = "Box 14: Code 4")]
        public string OtherCode4
        {
            get
            {
                return _OtherCode4;
            }
            set
            {
                if (string.Equals(_OtherCode4, value)) return;
                _OtherCode4 = value;
                OnPropertyChanged(nameof(OtherCode1));
                OnPropertyChanged(nameof(OtherCode2));
                OnPropertyChanged(nameof(OtherCode3));
                OnPropertyChanged(nameof(OtherAmt4));
                OnPropertyChanged(nameof(OtherCode4));
            }
        }

        [QuaveNix(ShortDescription = "Box 14: Amount 4")]
        public decimal? OtherAmt4
        {
            get
            {
                return _OtherAmt4;
            }
            set
            {
                if (Nullable.Equals(_OtherAmt4, value)) return;
                _OtherAmt4 = value;
                OnPropertyChanged(nameof(OtherAmt4));
            }
        }

        /// <summary>
        /// Two-letter state code. Validate2 and BeforeSave compare it with OR ignoring case.
        /// GetAmounts maps it through StatesList.Default when building keys.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 15: State 1")]
        [StringLength(2)]
        public string St1
        {
            get
            {
                return _St1;
            }
            set
            {
                if (string.Equals(_St1, value)) return;
                _St1 = value;
                OnPropertyChanged(nameof(St1));
            }
        }

        /// <summary>
        /// Box 16 wage for the first state slot. GetAmounts emits it once under a generic key and
        /// again under a state-specific key when St1 is set.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 16: State wage 1")]
        public decimal? StWage1
        {
            get
            {
                return _StWage1;
            }
            set
            {
                if (Nullable.Equals(_StWage1, value)) return;
                _StWage1 = value;
                OnPropertyChanged(nameof(StWage1));
            }
        }

        [QuaveNix(ShortDescription = "Box 17: State tax 1")]
        public decimal? StTax1
        {
            get
            {
                return _StTax1;
            }
            set
            {
                if (Nullable.Equals(_StTax1, value)) return;
                _StTax1 = value;
                OnPropertyChanged(nameof(StTax1));
            }
        }

        [QuaveNix(ShortDescription = "Box 15: State 2")]
        [MaxLength(2)]
        public string St2
        {
            get
            {
                return _St2;
            }
            set
            {
                if (string.Equals(_St2, value)) return;
                _St2 = value;
                OnPropertyChanged(nameof(St2));
            }
        }

        [QuaveNix(ShortDescription = "Box 16: State wage 2")]
        public decimal? StWage2
        {
            get
            {
                return _StWage2;
            }
            set
            {
                if (Nullable.Equals(_StWage2, value)) return;
                _StWage2 = value;
                OnPropertyChanged(nameof(StWage2));
            }
        }

        [QuaveNix(ShortDescription = "Box 17: State tax 2")]
        public decimal? StTax2
        {
            get
            {
                return _StTax2;
            }
            set
            {
                if (Nullable.Equals(_StTax2, value)) return;
                _StTax2 = value;
                OnPropertyChanged(nameof(StTax2));
            }
        }

        /// <summary>
        /// Box 20 locality name, up to 20 characters. BeforeSave trims and uppercases it when it
        /// changes.
        /// </summary>
        [QuaveNix(ShortDescription = "Box 20: Locality name 1")]
        [MaxLength(20)]
        public string Loc1
        {
            get
            {
                return _Loc1;
            }
            set
            {
                if (string.Equals(_Loc1, value)) return;
                _Loc1 = value;
                OnPropertyChanged(nameof(Loc1));
            }
        }

        [QuaveNix(ShortDescription = "Box 18: Local wage 1")]
        public decimal? LocWage1
        {
            get
            {
                return _LocWage1;
            }
            set
            {
                if (Nullable.Equals(_LocWage1, value)) return;
                _LocWage1 = value;
                OnPropertyChanged(nameof(LocWage1));
            }
        }

        [QuaveNix(ShortDescription = "Box 19: Local tax 1")]
        public decimal? LocTax1
        {
            get
            {
                return _LocTax1;
            }
            set
            {
                if (Nullable.Equals(_LocTax1, value)) return;
                _LocTax1 = value;
                OnPropertyChanged(nameof(LocTax1));
            }
        }

        [QuaveNix(ShortDescription = "Box 20: Locality name 2")]
        [MaxLength(20)]
        public string Loc2
        {
            get
            {
                return _Loc2;
            }
            set
            {
                if (string.Equals(_Loc2, value)) return;
                _Loc2 = value;
                OnPropertyChanged(nameof(Loc2));
            }
        }

        [QuaveNix(ShortDescription = "Box 18: Local wage 2")]
        public decimal? LocWage2
        {
            get
            {
                return _LocWage2;
            }
            set
            {
                if (Nullable.Equals(_LocWage2, value)) return;
                _LocWage2 = value;
                OnPropertyChanged(nameof(LocWage2));
            }
        }

        [QuaveNix(ShortDescription = "Box 19: Local tax 2")]
        public decimal? LocTax2
        {
            get
            {
                return _LocTax2;
            }
            set
            {
                if (Nullable.Equals(_LocTax2, value)) return;
                _LocTax2 = value;
                OnPropertyChanged(nameof(LocTax2));
            }
        }

        /// <summary>
        /// SetDefaultValues runs after the base constructor, so a new W-2 starts with TinType 2 and
        /// all seven Y/N flags set to N. The same values are restored whenever SetDefaultValues is
        /// called again.
        /// </summary>
        public PayeeW2()
            : base()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Cache behind the Fields property. It stays null until first read.
        /// </summary>
        protected static Fields fields = null;

        /// <summary>
        /// Built once through Item.GetFields for this type and then reused. GetAmounts reads each
        /// box's ShortDescription from this cache. It hides the base Fields property, so
        /// PayeeW2.Fields describes W-2 members.
        /// </summary>
        [NotMapped]
        public static new Fields Fields
        {
            get
            {
                if (fields == null)
                {
                    fields = Item.GetFields(typeof(PayeeW2));
                }

                return fields;
            }
        }

        /// <summary>
        /// Walks the pending changes and normalizes each changed code or locality. It also records
        /// whether the Box 13 plan flag and the Box 14 Oregon slot need re-deriving. Both
        /// derivations run only after the loop, so they see every trimmed, uppercased code from
        /// this save.
        /// </summary>
        public override void BeforeSave(IEnumerable<ChangeItem> Changes)
        {
            // Base processing runs first so that anything it adjusts is in place before the
            // W-2-specific rules read the fields.
            base.BeforeSave(Changes);

            bool autoPPlan = false;
            bool autoOtherAmounts = false;
            // Only properties named in Changes are normalized. A code left untouched in this save
            // keeps whatever casing it already had.
            foreach (ChangeItem x in Changes)
            {
                switch (x.PropertyName)
                {
                    case nameof(BoxCode1):
                        // Trimming then uppercasing lets a typed d become D, so that it matches
                        // the retirement list below and the case-sensitive Box 12 list in
                        // Validate2. The null-conditional chain keeps null as null. Writing back
                        // through the setter is a no-op when nothing changed.
                        BoxCode1 = BoxCode1?.Trim()?.ToUpper();
                        autoPPlan = true;
                        autoOtherAmounts = true;
                        break;

                    case nameof(BoxCode2):
                        BoxCode2 = BoxCode2?.Trim()?.ToUpper();
                        autoPPlan = true;
                        autoOtherAmounts = true;
                        break;

                    case nameof(BoxCode3):
                        BoxCode3 = BoxCode3?.Trim()?.ToUpper();
                        autoPPlan = true;
                        autoOtherAmounts = true;
                        break;

                    case nameof(BoxCode4):
                        BoxCode4 = BoxCode4?.Trim()?.ToUpper();
                        autoPPlan = true;
                        autoOtherAmounts = true;
                        break;

                    // Localities are only normalized. They do not feed the PPlan or Oregon
                    // derivations.
                    case nameof(Loc1):
                        Loc1 = Loc1?.Trim()?.ToUpper();
                        break;

                    case nameof(Loc2):
                        Loc2 = Loc2?.Trim()?.ToUpper();
                        break;

                    case nameof(OtherCode1):
                        OtherCode1 = OtherCode1?.Trim()?.ToUpper();
                        autoOtherAmounts = true;
                        break;

                    case nameof(OtherCode2):
                        OtherCode2 = OtherCode2?.Trim()?.ToUpper();
                        autoOtherAmounts = true;
                        break;

                    case nameof(OtherCode3):
                        OtherCode3 = OtherCode3?.Trim()?.ToUpper();
                        autoOtherAmounts = true;
                        break;

                    case nameof(OtherCode4):
                        OtherCode4 = OtherCode4?.Trim()?.ToUpper();
                        autoOtherAmounts = true;
                        break;

                    // A direct edit to PPlan also triggers the check below. If a qualifying code
                    // is present, the flag goes straight back to Y.
                    case nameof(PPlan):
                        autoPPlan = true;
                        break;
                }
            }

            // The flag is only ever raised to Y here. Removing every qualifying code leaves PPlan
            // as it was.
            if (autoPPlan)
            {
                // Update the Pension Plan
                var boxesForPPlanIndicator = new string[] { "D", "E", "F", "G", "H", "S", "Y", "AA", "BB", "EE", "GG", "HH", "FF" };
                // Matching is exact and case-sensitive. For example, BoxCode3 = AA with the other
                // slots blank sets PPlan to Y, but a stored lowercase aa from an earlier save that
                // was not touched now would not match.
                if (boxesForPPlanIndicator.Contains(BoxCode1) ||
                    boxesForPPlanIndicator.Contains(BoxCode2) ||
                    boxesForPPlanIndicator.Contains(BoxCode3) ||
                    boxesForPPlanIndicator.Contains(BoxCode4))
                {
                    // This goes through the public PPlan setter, so the value passes through
                    // ConvertValueToYesNo and raises the usual notifications.
                    PPlan = "Y";
                }
            }

            // Runs only when a Box 12 or Box 14 code changed in this save. Edits limited to St1,
            // St2, StTax1 or StTax2 do not set the flag, so they never reach this step.
            if (autoOtherAmounts)
            {
                // The rule applies when either state slot is OR in any case and has withheld state
                // tax above zero. A null StTax compares as false, so OR with no tax entered does
                // not qualify.
                if ((string.Equals(St1, "OR", StringComparison.CurrentCultureIgnoreCase) && StTax1 > 0) ||
                    (string.Equals(St2, "OR", StringComparison.CurrentCultureIgnoreCase) && StTax2 > 0))
                {
                    // Oregon taxes withheld
                    if (!string.Equals(OtherCode1, "OR STT WH", StringComparison.CurrentCultureIgnoreCase) &&
                        !string.Equals(OtherCode1, "OR STT W/H", StringComparison.CurrentCultureIgnoreCase) &&
                        !string.Equals(OtherCode2, "OR STT WH", StringComparison.CurrentCultureIgnoreCase) &&
                        !string.Equals(OtherCode2, "OR STT W/H", StringComparison.CurrentCultureIgnoreCase) &&
                        !string.Equals(OtherCode3, "OR STT WH", StringComparison.CurrentCultureIgnoreCase) &&
                        !string.Equals(OtherCode3, "OR STT W/H", StringComparison.CurrentCultureIgnoreCase) &&
                        !string.Equals(OtherCode4, "OR STT WH", StringComparison.CurrentCultureIgnoreCase) &&
                        !string.Equals(OtherCode4, "OR STT W/H", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // No slot holds either spelling of the Oregon code, so SetOtherAmount puts
                        // OR STT WH into the first blank Box 14 slot with a null amount. If all
                        // four slots already hold other codes, nothing is added. The null amount
                        // is then reported by Validate2 as a required Oregon value on that slot.
                        SetOtherAmount("OR STT WH", null);
                    }
                } 
            }
        }

        /// <summary>
        /// Ordered list of accepted Box 12 codes, usable as a pick list. Each instance builds its
        /// own copy, so adding to one, as the static validation list does with CC, leaves the
        /// others unchanged.
        /// </summary>
        public class Box12CodesList : List<string>
        {
            public Box12CodesList() : this(false) { }
            /// <summary>
            /// With includeBlank set, an empty string is inserted first, ahead of A. This gives a
            /// pick list an empty choice, and indexes into the list shift by one.
            /// </summary>
            public Box12CodesList(bool includeBlank)
            {
                if (includeBlank) Add(string.Empty);
                Add("A"); // Uncollected SS or RRTA tax on tips
                Add("B"); // Uncollected Medicare tax on tips
                Add("C"); // Taxable life insurance over $50K
                Add("D"); // 401(k)
                Add("E"); // 403(b)
                Add("F"); // 408(k)(6)
                Add("G"); // 457 (b)
                Add("H"); // Elective deferrals to certain sector-wide  governmental employer plans
                Add("J"); // Non-taxable sick pay
                Add("K"); // 20% Excise tax on excess golden parachute  payments
                Add("L"); // Substantiated employee business expense  reimbursements (non-taxable)
                Add("M"); // Uncollected SS or RRTA tax on life insurance (Former Employee)
                Add("N"); // Uncollected Medicare tax on life insurance (Former Employee)
                Add("P"); // Excludable moving expenses
                Add("Q"); // Non-taxable combat pay
                Add("R"); // MSA
                Add("S"); // Employer contributions to SIMPLE
                Add("T"); // Adoption benefits
                Add("V"); // Income from exercise on nonstatutory stock  options (employment-related)
                Add("W"); // Employer contributions to HSA
                Add("Y"); // Section 457 nonqualified deferrals
                Add("Z"); // Section 409A nonqualified deferrals
                Add("AA"); // Employer contributions to designated Roth 401(k)
                Add("BB"); // Employer contributions to designated Roth 403(b)
                // The codes from DD onward have no description comment here. Box12Codes lists the
                // same set.
                Add("DD");
                Add("EE");
                Add("FF");
                Add("GG");
                Add("HH");
                Add("II");
            }

            /// <summary>
            /// Shared instance built without the blank entry or CC. It is created once per process,
            /// and because it is a List it can still be modified by any caller.
            /// </summary>
            public static Box12CodesList Default { get; } = new Box12CodesList();
        }

        /// <summary>
        /// Compile-time names for the same codes that Box12CodesList adds. The retirement list in
        /// BeforeSave uses bare literals rather than these constants, so a code change has to be
        /// made in both places.
        /// </summary>
        public static class Box12Codes
        {
            public const string A = "A"; // Uncollected SS or RRTA tax on tips
            public const string B = "B"; // Uncollected Medicare tax on tips
            public const string C = "C"; // Taxable life insurance over $50K
            public const string D = "D"; // 401(k)
            public const string E = "E"; // 403(b)
            public const string F = "F"; // 408(k)(6)
            public const string G = "G"; // 457 (b)
            public const string H = "H"; // Elective deferrals to certain sector-wide  governmental employer plans
            public const string J = "J"; // Non-taxable sick pay
            public const string K = "K"; // 20% Excise tax on excess golden parachute  payments
            public const string L = "L"; // Substantiated employee business expense  reimbursements (non-taxable)
            public const string M = "M"; // Uncollected SS or RRTA tax on life insurance (Former Employee)
            public const string N = "N"; // Uncollected Medicare tax on life insurance (Former Employee)
            public const string P = "P"; // Excludable moving expenses
            public const string Q = "Q"; // Non-taxable combat pay
            public const string R = "R"; // MSA
            public const string S = "S"; // Employer contributions to SIMPLE
            public const string T = "T"; // Adoption benefits
            public const string V = "V"; // Income from exercise on nonstatutory stock  options (employment-related)
            public const string W = "W"; // Employer contributions to HSA
            public const string Y = "Y"; // Section 457 nonqualified deferrals
            public const string Z = "Z"; // Section 409A nonqualified deferrals
            public const string AA = "AA"; // Employer contributions to designated Roth 401(k)
            public const string BB = "BB"; // Employer contributions to designated Roth 403(b)
            public const string DD = "DD";
            public const string EE = "EE";
            public const string FF = "FF"; 
            public const string GG = "GG"; 
            public const string HH = "HH";
            public const string II = "II";
        }

        /// <summary>
        /// Box 14 codes for the Oregon statewide transit tax. The two withheld spellings are
        /// treated as the same thing. BeforeSave and Validate2 spell them out as literals instead
        /// of using these constants.
        /// </summary>
        public static class OtherCodes
        {
            public const string OregonStatewideTransitTaxWithheld = "OR STT WH";
            public const string OregonStatewideTransitTaxWithheld2 = "OR STT W/H";
            /// <summary>
            /// Taxable-wages code. Neither BeforeSave nor Validate2 checks for it.
            /// </summary>
            public const string OregonStatewideTransitTaxableWages = "OR STT TW";
        }

        /// <summary>
        /// The Social Security wage cap, tax cap and tax rate, used by CalculateSSTax and Validate2.
        /// </summary>
        public const decimal MaxSSWage = 176100.00M;
        /// <summary>
        /// Equals MaxSSWage times SSTaxFactor: 176100.00 × 0.062 = 10918.20. CalculateSSTax
        /// therefore reaches this cap exactly at the wage cap.
        /// </summary>
        public const decimal MaxSSTax = 10918.20M;
        public const decimal SSTaxFactor = 0.062M;
        public const decimal MediTaxFactor = 0.0145M;
        /// <summary>
        /// Medicare wages above this threshold also pay MediTaxAditionalFactor on the excess.
        /// CalculateMediTax applies this.
        /// </summary>
        public const decimal MediWageAdditionalAmount = 200000M;
        public const decimal MediTaxAditionalFactor = 0.009M;

        /// <summary>
        /// Expected Social Security tax for a combined wage-plus-tip total. It multiplies by
        /// SSTaxFactor, rounds to cents, then caps at MaxSSTax. For example, 1000.00 gives 62.00,
        /// and 200000.00 gives 12400.00, which is capped to 10918.20. A null input returns null.
        /// </summary>
        public static decimal? CalculateSSTax(decimal? ssTotal)
        {
            // Math.Round with no mode uses banker's rounding, so an exact half cent goes to the
            // even cent.
            var rslt = ssTotal.HasValue ? Math.Round(ssTotal.Value * SSTaxFactor, 2) : default(decimal?);
            // Comparing null with a decimal is false, so a null result passes through unchanged.
            if (rslt > MaxSSTax) return MaxSSTax;
            return rslt;
        }
        /// <summary>
        /// Expected Medicare tax: MediTaxFactor on all wages plus MediTaxAditionalFactor on the
        /// part above MediWageAdditionalAmount, rounded once at the end. For example, 250000 gives
        /// 3625.00 + 50000 × 0.009 = 450.00, for 4075.00 in total.
        /// </summary>
        public static decimal? CalculateMediTax(decimal? mediWage)
        {
            // Lifted nullable arithmetic: a null wage makes rslt null. The comparison below is
            // then false, and null is returned.
            var rslt = mediWage * MediTaxFactor;
            // Calculate Additional Medicare Tax if Medicare Wages Paid above $200,000
            if (mediWage > MediWageAdditionalAmount)
            {
                rslt += (mediWage - MediWageAdditionalAmount) * MediTaxAditionalFactor;
            }
            // Rounding happens after the surcharge is added, so the two parts are not rounded
            // separately.
            return rslt.HasValue ? Math.Round(rslt.Value, 2) : rslt;
        }

        /// <summary>
        /// Called from the constructor and open to callers that want to reset the record. The base
        /// defaults are applied first, and then every W-2 flag is set to N and TinType to 2. Stat,
        /// PPlan and SickPay go through their converting public setters.
        /// </summary>
        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            TinType = "2";
            Stat = "N";
            PPlan = "N";
            SickPay = "N";
            Deceased = "N";
            LegRep = "N";
            EMP942 = "N";
            DefComp = "N";
        }

        /// <summary>
        /// Sums every Box 12 slot whose code matches, ignoring case. A matched slot with no amount
        /// counts as 0. For example, D with 100 in slot 1 and d with 50 in slot 3 gives 150. If no
        /// slot matches, it returns null, not 0. The code must not be null, because Equals is
        /// called on it.
        /// </summary>
        public decimal? GetBoxAmount(string code)
        {
            decimal? rslt = null;
            if (code.Equals(this.BoxCode1, StringComparison.CurrentCultureIgnoreCase)) rslt = (rslt ?? 0) + (this.BoxAmt1 ?? 0);
            if (code.Equals(this.BoxCode2, StringComparison.CurrentCultureIgnoreCase)) rslt = (rslt ?? 0) + (this.BoxAmt2 ?? 0);
            if (code.Equals(this.BoxCode3, StringComparison.CurrentCultureIgnoreCase)) rslt = (rslt ?? 0) + (this.BoxAmt3 ?? 0);
            if (code.Equals(this.BoxCode4, StringComparison.CurrentCultureIgnoreCase)) rslt = (rslt ?? 0) + (this.BoxAmt4 ?? 0);
            return rslt;
        }
        /// <summary>
        /// Works like GetBoxAmount for the four Box 14 slots. Validate2 uses it to total both
        /// Oregon spellings. A null return means no slot carries the code.
        /// </summary>
        public decimal? GetOtherAmount(string code)
        {
            decimal? rslt = null;
            if (code.Equals(this.OtherCode1, StringComparison.CurrentCultureIgnoreCase)) rslt = (rslt ?? 0) + (this.OtherAmt1 ?? 0);
            if (code.Equals(this.OtherCode2, StringComparison.CurrentCultureIgnoreCase)) rslt = (rslt ?? 0) + (this.OtherAmt2 ?? 0);
            if (code.Equals(this.OtherCode3, StringComparison.CurrentCultureIgnoreCase)) rslt = (rslt ?? 0) + (this.OtherAmt3 ?? 0);
            if (code.Equals(this.OtherCode4, StringComparison.CurrentCultureIgnoreCase)) rslt = (rslt ?? 0) + (this.OtherAmt4 ?? 0);
            return rslt;
        }
        /// <summary>
        /// Upsert into Box 14. A slot whose code already matches, ignoring case, gets its amount
        /// replaced. Otherwise the first blank or whitespace-only slot takes both code and amount.
        /// If all four slots hold other codes, the call silently does nothing. The code must not be
        /// null.
        /// </summary>
        public void SetOtherAmount(string code, decimal? value)
        {
            if (code.Equals(this.OtherCode1, StringComparison.CurrentCultureIgnoreCase))
            {
                this.OtherAmt1 = value;
                return;
            }
            if (code.Equals(this.OtherCode2, StringComparison.CurrentCultureIgnoreCase))
            {
                this.OtherAmt2 = value;
                return;
            }
            if (code.Equals(this.OtherCode3, StringComparison.CurrentCultureIgnoreCase))
            {
                this.OtherAmt3 = value;
                return;
            }
            if (code.Equals(this.OtherCode4, StringComparison.CurrentCultureIgnoreCase))
            {
                this.OtherAmt4 = value;
                return;
            }
            // Only reached when no slot matched. Slots are filled strictly in order 1 to 4, so the
            // existing codes keep their positions.
            if (string.IsNullOrWhiteSpace(OtherCode1))
            {
                this.OtherCode1 = code;
                this.OtherAmt1 = value;
                return;
            }
            if (string.IsNullOrWhiteSpace(OtherCode2))
            {
                this.OtherCode2 = code;
                this.OtherAmt2 = value;
                return;
            }
            if (string.IsNullOrWhiteSpace(OtherCode3))
            {
                this.OtherCode3 = code;
                this.OtherAmt3 = value;
                return;
            }
            if (string.IsNullOrWhiteSpace(OtherCode4))
            {
                this.OtherCode4 = code;
                this.OtherAmt4 = value;
                return;
            }
        }

        /// <summary>
        /// Lazily yields the record as Amount entries, in a fixed order, keyed by letter strings.
        /// The main boxes come first as A through K, then Box 12 as M-code and Box 14 as O-code.
        /// The state and local figures are emitted under generic keys P-1 to P-4 for each slot,
        /// plus Q-state-n keys when a state is set. Nothing runs until the result is enumerated.
        /// </summary>
        public override IEnumerable<Amount> GetAmounts()
        {
            // The Fields cache is read once per enumeration. Its ShortDescription entries provide
            // the labels that are rewritten below.
            var _fields = Fields;
            StatesList statesList = StatesList.Default;
            yield return new Amount(nameof(Wages), _fields[nameof(Wages)].ShortDescription, Wages, "A");
            yield return new Amount(nameof(FedTax), _fields[nameof(FedTax)].ShortDescription, FedTax, "B");
            yield return new Amount(nameof(SSWage), _fields[nameof(SSWage)].ShortDescription, SSWage, "C");
            yield return new Amount(nameof(SSTax), _fields[nameof(SSTax)].ShortDescription, SSTax, "D");
            yield return new Amount(nameof(MediWage), _fields[nameof(MediWage)].ShortDescription, MediWage, "E");
            yield return new Amount(nameof(MediTax), _fields[nameof(MediTax)].ShortDescription, MediTax, "F");
            yield return new Amount(nameof(SSTip), _fields[nameof(SSTip)].ShortDescription, SSTip, "G");
            yield return new Amount(nameof(AllocTip), _fields[nameof(AllocTip)].ShortDescription, AllocTip, "H");
            yield return new Amount(nameof(DCB), _fields[nameof(DCB)].ShortDescription, DCB, "I");
            yield return new Amount(nameof(NQP457), _fields[nameof(NQP457)].ShortDescription, NQP457, "J");
            yield return new Amount(nameof(NQPNon457), _fields[nameof(NQPNon457)].ShortDescription, NQPNon457, "K");
            // Check if 12 Other
            if (!string.IsNullOrEmpty(this.BoxCode1))
            {
                // The label becomes Box 12: Code plus the code, for example Box 12: Code D. The
                // entry is emitted whenever a code is present, even if the amount is null, and its
                // key is M-D.
                yield return new Amount(nameof(BoxAmt1), _fields[nameof(BoxCode1)].ShortDescription.Replace("12a", "12") + " " + this.BoxCode1, this.BoxAmt1, "M-" + this.BoxCode1);
            }
            if (!string.IsNullOrEmpty(this.BoxCode2))
            {
                yield return new Amount(nameof(BoxAmt2), _fields[nameof(BoxCode2)].ShortDescription.Replace("12b", "12") + " " + this.BoxCode2, this.BoxAmt2, "M-" + this.BoxCode2);
            }
            if (!string.IsNullOrEmpty(this.BoxCode3))
            {
                yield return new Amount(nameof(BoxAmt3), _fields[nameof(BoxCode3)].ShortDescription.Replace("12c", "12") + " " + this.BoxCode3, this.BoxAmt3, "M-" + this.BoxCode3);
            }
            if (!string.IsNullOrEmpty(this.BoxCode4))
            {
                yield return new Amount(nameof(BoxAmt4), _fields[nameof(BoxCode4)].ShortDescription.Replace("12d", "12") + " " + this.BoxCode4, this.BoxAmt4, "M-" + this.BoxCode4);
            }
            // Box 14 entries are emitted by amount, not by code, so a slot with an amount but a
            // blank code still yields one with key O-. A slot with only a code yields nothing. For
            // example, Box 14: Code 1 becomes Box 14: Desc OR STT WH.
            if (this.OtherAmt1.HasValue)
            {
                yield return new Amount(nameof(OtherAmt1), _fields[nameof(OtherCode1)].ShortDescription.Replace("Code 1", "Desc " + this.OtherCode1), this.OtherAmt1, "O-" + this.OtherCode1);
            }
            if (this.OtherAmt2.HasValue)
            {
                yield return new Amount(nameof(OtherAmt2), _fields[nameof(OtherCode2)].ShortDescription.Replace("Code 2", "Desc " + this.OtherCode2), this.OtherAmt2, "O-" + this.OtherCode2);
            }
            if (this.OtherAmt3.HasValue)
            {
                yield return new Amount(nameof(OtherAmt3), _fields[nameof(OtherCode3)].ShortDescription.Replace("Code 3", "Desc " + this.OtherCode3), this.OtherAmt3, "O-" + this.OtherCode3);
            }
            if (this.OtherAmt4.HasValue)
            {
                yield return new Amount(nameof(OtherAmt4), _fields[nameof(OtherCode4)].ShortDescription.Replace("Code 4", "Desc " + this.OtherCode4), this.OtherAmt4, "O-" + this.OtherCode4);
            }
            // TrimEnd strips trailing 1s and spaces, so Box 16: State wage 1 becomes Box 16: State
            // wage. These generic P keys are yielded for slot 1 whether or not a state is set.
            yield return new Amount(nameof(StWage1), _fields[nameof(StWage1)].ShortDescription.TrimEnd('1', ' '), StWage1, "P-1");
            yield return new Amount(nameof(StTax1), _fields[nameof(StTax1)].ShortDescription.TrimEnd('1', ' '), StTax1, "P-2");
            yield return new Amount(nameof(LocWage1), _fields[nameof(LocWage1)].ShortDescription.TrimEnd('1', ' '), LocWage1, "P-3");
            yield return new Amount(nameof(LocTax1), _fields[nameof(LocTax1)].ShortDescription.TrimEnd('1', ' '), LocTax1, "P-4");
            if (!string.IsNullOrEmpty(this.St1))
            {
                // StatesList.Default maps the two-letter code to an identifier when it knows it.
                // Otherwise the raw St1 text is used in both the label suffix and the Q key.
                var id = statesList.ContainsKey(this.St1) ? statesList[this.St1] : this.St1;
                yield return new Amount(nameof(StWage1), _fields[nameof(StWage1)].ShortDescription.TrimEnd('1', ' ') + " - " + id, StWage1, "Q-" + id + "-1");
                yield return new Amount(nameof(StTax1), _fields[nameof(StTax1)].ShortDescription.TrimEnd('1', ' ') + " - " + id, StTax1, "Q-" + id + "-2");
                yield return new Amount(nameof(LocWage1), _fields[nameof(LocWage1)].ShortDescription.TrimEnd('1', ' ') + " - " + id, LocWage1, "Q-" + id + "-3");
                yield return new Amount(nameof(LocTax1), _fields[nameof(LocTax1)].ShortDescription.TrimEnd('1', ' ') + " - " + id, LocTax1, "Q-" + id + "-4");
            }

            // The second slot reuses the same P-1 to P-4 keys as the first, so a consumer that
            // groups by key receives two entries for each.
            yield return new Amount(nameof(StWage2), _fields[nameof(StWage2)].ShortDescription.TrimEnd('2', ' '), StWage2, "P-1");
            yield return new Amount(nameof(StTax2), _fields[nameof(StTax2)].ShortDescription.TrimEnd('2', ' '), StTax2, "P-2");
            yield return new Amount(nameof(LocWage2), _fields[nameof(LocWage2)].ShortDescription.TrimEnd('2', ' '), LocWage2, "P-3");
            yield return new Amount(nameof(LocTax2), _fields[nameof(LocTax2)].ShortDescription.TrimEnd('2', ' '), LocTax2, "P-4");
            if (!string.IsNullOrEmpty(this.St2))
            {
                // Same lookup as for the first slot. If St1 and St2 resolve to the same id, their
                // Q keys collide as well.
                var id = statesList.ContainsKey(this.St2) ? statesList[this.St2] : this.St2;
                yield return new Amount(nameof(StWage2), _fields[nameof(StWage2)].ShortDescription.TrimEnd('2', ' ') + " - " + id, StWage2, "Q-" + id + "-1");
                yield return new Amount(nameof(StTax2), _fields[nameof(StTax2)].ShortDescription.TrimEnd('2', ' ') + " - " + id, StTax2, "Q-" + id + "-2");
                yield return new Amount(nameof(LocWage2), _fields[nameof(LocWage2)].ShortDescription.TrimEnd('2', ' ') + " - " + id, LocWage2, "Q-" + id + "-3");
                yield return new Amount(nameof(LocTax2), _fields[nameof(LocTax2)].ShortDescription.TrimEnd('2', ' ') + " - " + id, LocTax2, "Q-" + id + "-4");
            }

            yield break;
        }

        /// <summary>
        /// Resolves ParentId against the context on every read, with no caching. A null, empty or
        /// whitespace ParentId returns null without querying, and an id with no match also returns
        /// null.
        /// </summary>
        [NotMapped]
        public virtual PayeeW2 Parent
        {
            get
            {
                return !string.IsNullOrWhiteSpace(ParentId) ? this.Context.PayeeW2s.FirstOrDefault(p => p.Id == this.ParentId) : null;
            }
        }

        /// <summary>
        /// Yields validation errors lazily. For each Box 12 slot it checks the code and the amount.
        /// It then checks Social Security against the wage cap, the tax cap and the computed tax,
        /// and Medicare against its computed tax. Finally it checks that Oregon transit tax was
        /// reported when Oregon state tax was withheld.
        /// </summary>
        public override IEnumerable<ValidationResult> Validate2(ValidationContext validationContext)
        {
            // Any amount above zero, or any non-empty code, makes a valid code mandatory. The
            // lookup uses the static list that also allows CC, and List.Contains is exact and
            // case-sensitive, so a lowercase d fails here unless it was uppercased first. A
            // whitespace-only code fails too.
            if (BoxAmt1 > 0 || !string.IsNullOrEmpty(BoxCode1))
            {
                if (!box12CodesList.Contains(this.BoxCode1))
                {
                    yield return new ValidationResult("Box 12 code is required", new[] { nameof(BoxCode1) });
                }
            }
            // The reverse rule: a code needs an amount above zero. A null, zero or negative amount
            // is flagged on the amount field, so a bad code and a missing amount can both be
            // reported for the same slot.
            if (!string.IsNullOrEmpty(this.BoxCode1))
            {
                if (!BoxAmt1.HasValue || BoxAmt1 <= 0)
                {
                    yield return new ValidationResult("Box 12 amount is required", new[] { nameof(BoxAmt1) });
                }
            }

            if (BoxAmt2 > 0 || !string.IsNullOrEmpty(BoxCode2))
            {
                if (!box12CodesList.Contains(this.BoxCode2))
                {
                    yield return new ValidationResult("Box 12 code is required", new[] { nameof(BoxCode2) });
                }
            }
            if (!string.IsNullOrEmpty(this.BoxCode2))
            {
                if (!BoxAmt2.HasValue || BoxAmt2 <= 0)
                {
                    yield return new ValidationResult("Box 12 amount is required", new[] { nameof(BoxAmt2) });
                }
            }

            if (BoxAmt3 > 0 || !string.IsNullOrEmpty(BoxCode3))
            {
                if (!box12CodesList.Contains(this.BoxCode3))
                {
                    yield return new ValidationResult("Box 12 code is required", new[] { nameof(BoxCode3) });
                }
            }
            if (!string.IsNullOrEmpty(this.BoxCode3))
            {
                if (!BoxAmt3.HasValue || BoxAmt3 <= 0)
                {
                    yield return new ValidationResult("Box 12 amount is required", new[] { nameof(BoxAmt3) });
                }
            }

            if (BoxAmt4 > 0 || !string.IsNullOrEmpty(BoxCode4))
            {
                if (!box12CodesList.Contains(this.BoxCode4))
                {
                    yield return new ValidationResult("Box 12 code is required", new[] { nameof(BoxCode4) });
                }
            }
            if (!string.IsNullOrEmpty(this.BoxCode4))
            {
                if (!BoxAmt4.HasValue || BoxAmt4 <= 0)
                {
                    yield return new ValidationResult("Box 12 amount is required", new[] { nameof(BoxAmt4) });
                }
            }

            // A null SSWage or SSTip counts as 0. Only if both are null is total null, and then
            // both the cap check and the tax-math check below are skipped.
            decimal? total = Decimal.Add(SSWage, SSTip);
            // For example, SSWage 170000 plus SSTip 10000 gives 180000, which is over the 176100
            // cap, so the error is attached to both fields. The C format prints the cap as
            // currency in the current culture.
            if (total > MaxSSWage)
            {
                yield return new ValidationResult("Soc Sec Wages plus Soc Sec Tips is over the maximum value of " + $"{MaxSSWage:C}", new[] { nameof(SSWage), nameof(SSTip) });
            }
            if (SSTax > MaxSSTax)
            {
                yield return new ValidationResult("Soc Sec Tax is over the maximum value of " + $"{MaxSSTax:C}", new[] { nameof(SSTax) });
            }
            // The tax math is checked only when both a total and an SSTax exist. That keeps the
            // long casts below from ever seeing a null value.
            if (total.HasValue && SSTax != null)
            {
                var expectedSSTax = CalculateSSTax(total);
                // The cast to long truncates, so only whole dollars are compared. For example, an
                // entered 61.99 against an expected 62.00 compares 61 with 62 and fails, while
                // 62.40 against 62.00 passes. The expected value is already capped, so totals
                // above the cap expect exactly MaxSSTax.
                if ((long)SSTax != (long)expectedSSTax)
                {
                    // SSTaxFactor formatted with 0.0% prints 0.062 as 6.2%.
                    yield return new ValidationResult($"Soc Sec Tax is {SSTax} but expected {expectedSSTax} ({SSTaxFactor:0.0%} of Soc Sec Wage) - check your calculations", new[] { nameof(SSTax) });
                }
            }
            // Same whole-dollar comparison as for Social Security, but against CalculateMediTax,
            // which includes the surcharge above 200000. For example, a wage of 250000 expects
            // 4075.00, so an entered 3625.00 is flagged.
            if (MediWage.HasValue && MediTax != null)
            {
                var expectedMediTax = CalculateMediTax(MediWage);
                if ((long)MediTax != (long)expectedMediTax)
                {
                    yield return new ValidationResult($"Medicare Tax is {MediTax} but expected {expectedMediTax} - check your calculations", new[] { nameof(MediTax) });
                }
            }
            // Same trigger as in BeforeSave: either state slot is OR, ignoring case, with state
            // tax above zero.
            if ((string.Equals(St1, "OR", StringComparison.CurrentCultureIgnoreCase) &&
                StTax1 > 0) ||
                (string.Equals(St2, "OR", StringComparison.CurrentCultureIgnoreCase) &&
                StTax2 > 0))
            {
                // Chooses the field the error should point at. The first slot holding either
                // Oregon spelling is chosen by its amount name, such as OtherAmt2. With no such
                // slot, the first blank code slot is chosen by its code name, falling back to
                // OtherCode4.
                var targetId = string.Equals(OtherCode1, "OR STT WH", StringComparison.CurrentCultureIgnoreCase) ||
                        string.Equals(OtherCode1, "OR STT W/H", StringComparison.CurrentCultureIgnoreCase) ? "OtherAmt1" :
                        string.Equals(OtherCode2, "OR STT WH", StringComparison.CurrentCultureIgnoreCase) ||
                        string.Equals(OtherCode2, "OR STT W/H", StringComparison.CurrentCultureIgnoreCase) ? "OtherAmt2" :
                        string.Equals(OtherCode3, "OR STT WH", StringComparison.CurrentCultureIgnoreCase) ||
                        string.Equals(OtherCode3, "OR STT W/H", StringComparison.CurrentCultureIgnoreCase) ? "OtherAmt3" :
                        string.Equals(OtherCode4, "OR STT WH", StringComparison.CurrentCultureIgnoreCase) ||
                        string.Equals(OtherCode4, "OR STT W/H", StringComparison.CurrentCultureIgnoreCase) ? "OtherAmt4" :
                        GetEmptyOtherCode(1);
                // Both spellings are totalled, and a missing code counts as 0. The placeholder
                // that BeforeSave adds with a null amount totals 0, so it fails here until an
                // amount above zero is entered.
                if (((GetOtherAmount("OR STT WH") ?? 0) + (GetOtherAmount("OR STT W/H") ?? 0)) <= 0)
                {
                    yield return new ValidationResult("Oregon Statewide Transit Tax Withheld (OR STT WH) required",
                        new[] { targetId }
                        );
                }
            }
        }

        /// <summary>
        /// Returns the property name of the position-th blank or whitespace-only Box 14 code. For
        /// example, with OtherCode1 filled and OtherCode2 blank, position 1 returns OtherCode2.
        /// Once c reaches position, later slots are not examined.
        /// </summary>
        private string GetEmptyOtherCode(int position)
        {
            int c = 0;
            if (string.IsNullOrWhiteSpace(OtherCode1)) c++;
            if (c == position) return nameof(OtherCode1);

            if (string.IsNullOrWhiteSpace(OtherCode2)) c++;
            if (c == position) return nameof(OtherCode2);

            if (string.IsNullOrWhiteSpace(OtherCode3)) c++;
            if (c == position) return nameof(OtherCode3);

            // Reached when fewer blank slots than position were found before slot 4. OtherCode4 is
            // returned whether or not it is blank.
            return nameof(OtherCode4);
        }
    }
}

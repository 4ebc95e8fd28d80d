/*
 * Holds one filer record of the Payers table together with its payee records, one collection per
 * form type, and FileType decides which of those collections the payer's own operations read.
 * Every stored value sits in a private field behind a property whose setter returns early on an
 * equal value and otherwise calls OnPropertyChanged with the property's name. The string FileType
 * is turned by reflection into a property name and a type name (Payees2, Payees<T>,
 * GetPayeesType), and PayeeCount, GetPayeeStateFilings and the totals all build on that lookup.
 * The rest copies values between payers, sums payee amounts, checks required entries and
 * normalises withholding status codes.
 */
namespace QuaveNix.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using QuaveNix.Printing;

    /// <summary>
    /// A payer (filer) of one form type, with its payees in the collection of that type. The
    /// payer's Id is the key that encrypts its payees' TINs.
    /// </summary>
    [Serializable]
    [Table("Payers")]
    public class Payer : Item, IValidatableObject
    {
        /// <summary>
        /// Backing fields for the mapped properties below; apart from _PayeeCount, which the
        /// PayeeCount getter fills, each is written only through its property's setter, so every
        /// change made in this class goes through the equality check and the notification.
        /// </summary>
        private int _RecordNumber;
        private string _Id;
        private string _MagFile;
        private string _BatchPrint;
        private string _FileName;
        private string _FileType;
        private string _Name;
        private string _Name2;
        private string _Address;
        private string _Address2;
        private string _City;
        private string _State;
        private string _Zip;
        private string _TinType;
        private string _Ein;
        private string _Description;
        private string _Contact;
        private string _ContactTitle;
        private string _Email;
        private string _Phone;
        private string _PhoneExt;
        private string _Fax;
        private string _TransAgent;
        private string _NameControl;
        private string _OfficeCode;
        private string _ForeignCorp;
        private string _Fatca;
        private string _FedStateFiling;
        private string _EmpType;
        private string _EmployerKind;
        private string _EstablishNum;
        private string _OtherEIN;
        private decimal? _ThirdPartyAmt;
        private string _SickPay;
        private string _WHAgentChapter3;
        private string _WHAgentChapter4;
        private string _WHAgentStatus3;
        private string _WHAgentStatus4;
        private string _WHAgentCountryCode;
        private string _WHAgentCountryCodeOther;
        private string _WHAgentGIIN;
        private string _WHAgentForeignTin;
        private string _WHAgentEIN;
        private string _WHAgentTinTypeEIN;
        private string _WHAgentTinTypeQIEIN;
        private string _WHAgentTinTypeNQIEIN;
        private string _WHAgentProRata;
        private string _WHAgentNominee;
        private string _BtcIssuer;
        private string _KIssuer;
        private string _KPseName;
        private string _KPsePhone;
        private string _KindCheckbox1;
        private string _KindCheckbox2;
        private DateTime? _EFiled;
        /// <summary>
        /// Null means not counted yet; the PayeeCount getter fills it on first read and nothing in
        /// this class clears it afterwards.
        /// </summary>
        private int? _PayeeCount;
        /// <summary>
        /// The one double among the amounts; its setter compares with ==, and since NaN never
        /// equals itself, assigning NaN raises a notification every time.
        /// </summary>
        private double? _AmtTIN;
        /// <summary>
        /// Null and 0 are distinct values for these fifty amounts, so changing 0 to null, or null
        /// to 0, counts as a change and is announced.
        /// </summary>
        private decimal? _Amt1;
        private decimal? _Amt2;
        private decimal? _Amt3;
        private decimal? _Amt4;
        private decimal? _Amt5;
        private decimal? _Amt6;
        private decimal? _Amt7;
        private decimal? _Amt8;
        private decimal? _Amt9;
        private decimal? _Amt10;
        private decimal? _Amt11;
        private decimal? _Amt12;
        private decimal? _Amt13;
        private decimal? _Amt14;
        private decimal? _Amt15;
        private decimal? _Amt16;
        private decimal? _Amt17;
        private decimal? _Amt18;
        private decimal? _Amt19;
        private decimal? _Amt20;
        private decimal? _Amt21;
        private decimal? _Amt22;
        private decimal? _Amt23;
        private decimal? _Amt24;
        private decimal? _Amt25;
        private decimal? _Amt26;
        private decimal? _Amt27;
        private decimal? _Amt28;
        private decimal? _Amt29;
        private decimal? _Amt30;
        private decimal? _Amt31;
        private decimal? _Amt32;
        private decimal? _Amt33;
        private decimal? _Amt34;
        private decimal? _Amt35;
        private decimal? _Amt36;
        private decimal? _Amt37;
        private decimal? _Amt38;
        private decimal? _Amt39;
        private decimal? _Amt40;
        private decimal? _Amt41;
        private decimal? _Amt42;
        private decimal? _Amt43;
        private decimal? _Amt44;
        private decimal? _Amt45;
        private decimal? _Amt46;
        private decimal? _Amt47;
        private decimal? _Amt48;
        private decimal? _Amt49;
        private decimal? _Amt50;
        /// <summary>
        /// Sixty numbered pairs follow, each a state field beside the state number that goes with
        /// it; this class addresses them only by their numbered names, never as an array.
        /// </summary>
        private string _State1;
        private string _StateNum1;
        private string _State2;
        private string _StateNum2;
        private string _State3;
        private string _StateNum3;
        private string _State4;
        private string _StateNum4;
        private string _State5;
        private string _StateNum5;
        private string _State6;
        private string _StateNum6;
        private string _State7;
        private string _StateNum7;
        private string _State8;
        private string _StateNum8;
        private string _State9;
        private string _StateNum9;
        private string _State10;
        private string _StateNum10;
        private string _State11;
        private string _StateNum11;
        private string _State12;
        private string _StateNum12;
        private string _State13;
        private string _StateNum13;
        private string _State14;
        private string _StateNum14;
        private string _State15;
        private string _StateNum15;
        private string _State16;
        private string _StateNum16;
        private string _State17;
        private string _StateNum17;
        private string _State18;
        private string _StateNum18;
        private string _State19;
        private string _StateNum19;
        private string _State20;
        private string _StateNum20;
        private string _State21;
        private string _StateNum21;
        private string _State22;
        private string _StateNum22;
        private string _State23;
        private string _StateNum23;
        private string _State24;
        private string _StateNum24;
        private string _State25;
        private string _StateNum25;
        private string _State26;
        private string _StateNum26;
        private string _State27;
        private string _StateNum27;
        private string _State28;
        private string _StateNum28;
        private string _State29;
        private string _StateNum29;
        private string _State30;
        private string _StateNum30;
        private string _State31;
        private string _StateNum31;
        private string _State32;
        private string _StateNum32;
        private string _State33;
        private string _StateNum33;
        private string _State34;
        private string _StateNum34;
        private string _State35;
        private string _StateNum35;
        private string _State36;
        private string _StateNum36;
        private string _State37;
        private string _StateNum37;
        private string _State38;
        private string _StateNum38;
        private string _State39;
        private string _StateNum39;
        private string _State40;
        private string _StateNum40;
        private string _State41;
        private string _StateNum41;
        private string _State42;
        private string _StateNum42;
        private string _State43;
        private string _StateNum43;
        private string _State44;
        private string _StateNum44;
        private string _State45;
        private string _StateNum45;
        private string _State46;
        private string _StateNum46;
        private string _State47;
        private string _StateNum47;
        private string _State48;
        private string _StateNum48;
        private string _State49;
        private string _StateNum49;
        private string _State50;
        private string _StateNum50;
        private string _State51;
        private string _StateNum51;
        private string _State52;
        private string _StateNum52;
        private string _State53;
        private string _StateNum53;
        private string _State54;
        private string _StateNum54;
        private string _State55;
        private string _StateNum55;
        private string _State56;
        private string _StateNum56;
        private string _State57;
        private string _StateNum57;
        private string _State58;
        private string _StateNum58;
        private string _State59;
        private string _StateNum59;
        private string _State60;
        private string _StateNum60;
        private string _Extra;
        private string _Extra1;

        public Payer()
        {
            // Every new instance gets a fresh GUID string (36 characters, within the MaxLength of
            // 40) through the Id setter, so even an unsaved payer has an Id; any value assigned
            // later, such as one read from storage, replaces it.
            Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The key is generated by the database on insert, so it stays 0 on a payer that has not
        /// been saved; CountPayees and CalculateAmountsTotal use it to tie payees and totals to
        /// this payer.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity), QuaveNix(ShortDescription = "Record number")]
        public int RecordNumber { get { return _RecordNumber; } set { if (_RecordNumber == value) return; _RecordNumber = value; OnPropertyChanged("RecordNumber"); } }
        /// <summary>
        /// string.Equals here, as in every string setter below, is ordinal and case-sensitive:
        /// changing only the letter case counts as a change and is announced, while null compared
        /// with null counts as equal and raises nothing.
        /// </summary>
        [MaxLength(40), QuaveNix(ShortDescription = "Id")]
        public string Id { get { return _Id; } set { if (string.Equals(_Id, value)) return; _Id = value; OnPropertyChanged("Id"); } }
        [MaxLength(3), QuaveNix(ShortDescription = "E-file")]
        public string MagFile { get { return _MagFile; } set { if (string.Equals(_MagFile, value)) return; _MagFile = value; OnPropertyChanged("MagFile"); } }
        [MaxLength(3), QuaveNix(ShortDescription = "Batch Print")]
        public string BatchPrint { get { return _BatchPrint; } set { if (string.Equals(_BatchPrint, value)) return; _BatchPrint = value; OnPropertyChanged("BatchPrint"); } }
        [MaxLength(40), QuaveNix(ShortDescription = "File Name")]
        public string FileName { get { return _FileName; } set { if (string.Equals(_FileName, value)) return; _FileName = value; OnPropertyChanged("FileName"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "File type")]
        public string FileType { get { return _FileType; } set { if (string.Equals(_FileType, value)) return; _FileType = value; OnPropertyChanged("FileType"); } }
        /// <summary>
        /// Column maps Name to a column called Payer, and Name2 likewise to Payer2, so these two
        /// property names differ from their stored names.
        /// </summary>
        [Column("Payer"), MaxLength(40), QuaveNix(ShortDescription = "Name")]
        public string Name { get { return _Name; } set { if (string.Equals(_Name, value)) return; _Name = value; OnPropertyChanged("Name"); } }
        [Column("Payer2"), MaxLength(40), QuaveNix(ShortDescription = "Name 2")]
        public string Name2 { get { return _Name2; } set { if (string.Equals(_Name2, value)) return; _Name2 = value; OnPropertyChanged("Name2"); } }
        [MaxLength(40), QuaveNix(ShortDescription = "Address")]
        public string Address { get { return _Address; } set { if (string.Equals(_Address, value)) return; _Address = value; OnPropertyChanged("Address"); } }
        [MaxLength(40), QuaveNix(ShortDescription = "Address 2")]
        public string Address2 { get { return _Address2; } set { if (string.Equals(_Address2, value)) return; _Address2 = value; OnPropertyChanged("Address2"); } }
        [MaxLength(30), QuaveNix(ShortDescription = "City")]
        public string City { get { return _City; } set { if (string.Equals(_City, value)) return; _City = value; OnPropertyChanged("City"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State")]
        public string State { get { return _State; } set { if (string.Equals(_State, value)) return; _State = value; OnPropertyChanged("State"); } }
        [MaxLength(10), QuaveNix(ShortDescription = "Zip")]
        public string Zip { get { return _Zip; } set { if (string.Equals(_Zip, value)) return; _Zip = value; OnPropertyChanged("Zip"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "TIN type")]
        public string TinType { get { return _TinType; } set { if (string.Equals(_TinType, value)) return; _TinType = value; OnPropertyChanged("TinType"); } }
        [MaxLength(100), QuaveNix(ShortDescription = "EIN")]
        public string Ein { get { return _Ein; } set { if (string.Equals(_Ein, value)) return; _Ein = value; OnPropertyChanged("Ein"); } }
        [MaxLength(40), QuaveNix(ShortDescription = "Description")]
        public string Description { get { return _Description; } set { if (string.Equals(_Description, value)) return; _Description = value; OnPropertyChanged("Description"); } }
        [MaxLength(40), QuaveNix(ShortDescription = "Contact")]
        public string Contact { get { return _Contact; } set { if (string.Equals(_Contact, value)) return; _Contact = value; OnPropertyChanged("Contact"); } }
        [MaxLength(40), QuaveNix(ShortDescription = "Contact Title")]
        public string ContactTitle { get { return _ContactTitle; } set { if (string.Equals(_ContactTitle, value)) return; _ContactTitle = value; OnPropertyChanged("ContactTitle"); } }
        [MaxLength(255), QuaveNix(ShortDescription = "Email")]
        public string Email { get { return _Email; } set { if (string.Equals(_Email, value)) return; _Email = value; OnPropertyChanged("Email"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "Phone")]
        public string Phone { get { return _Phone; } set { if (string.Equals(_Phone, value)) return; _Phone = value; OnPropertyChanged("Phone"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "Phone Ext")]
        public string PhoneExt { get { return _PhoneExt; } set { if (string.Equals(_PhoneExt, value)) return; _PhoneExt = value; OnPropertyChanged("PhoneExt"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "Fax")]
        public string Fax { get { return _Fax; } set { if (string.Equals(_Fax, value)) return; _Fax = value; OnPropertyChanged("Fax"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "Trans Agent")]
        public string TransAgent { get { return _TransAgent; } set { if (string.Equals(_TransAgent, value)) return; _TransAgent = value; OnPropertyChanged("TransAgent"); } }
        [MaxLength(4), QuaveNix(ShortDescription = "Name Control")]
        public string NameControl { get { return _NameControl; } set { if (string.Equals(_NameControl, value)) return; _NameControl = value; OnPropertyChanged("NameControl"); } }
        [MaxLength(4), QuaveNix(ShortDescription = "Office Code")]
        public string OfficeCode { get { return _OfficeCode; } set { if (string.Equals(_OfficeCode, value)) return; _OfficeCode = value; OnPropertyChanged("OfficeCode"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "Foreign entity")]
        public string ForeignCorp { get { return _ForeignCorp; } set { if (string.Equals(_ForeignCorp, value)) return; _ForeignCorp = value; OnPropertyChanged("ForeignCorp"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "FATCA filing requirement")]
        public string Fatca { get { return _Fatca; } set { if (string.Equals(_Fatca, value)) return; _Fatca = value; OnPropertyChanged("Fatca"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "Combined federal/state filing")]
        public string FedStateFiling { get { return _FedStateFiling; } set { if (string.Equals(_FedStateFiling, value)) return; _FedStateFiling = value; OnPropertyChanged("FedStateFiling"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "Employer type")]
        public string EmpType { get { return _EmpType; } set { if (string.Equals(_EmpType, value)) return; _EmpType = value; OnPropertyChanged("EmpType"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "Kind of employer")]
        public string EmployerKind { get { return _EmployerKind; } set { if (string.Equals(_EmployerKind, value)) return; _EmployerKind = value; OnPropertyChanged("EmployerKind"); } }
        [MaxLength(4), QuaveNix(ShortDescription = "Establishment number")]
        public string EstablishNum { get { return _EstablishNum; } set { if (string.Equals(_EstablishNum, value)) return; _EstablishNum = value; OnPropertyChanged("EstablishNum"); } }
        [MaxLength(12), QuaveNix(ShortDescription = "Other EIN")]
        public string OtherEIN { get { return _OtherEIN; } set { if (string.Equals(_OtherEIN, value)) return; _OtherEIN = value; OnPropertyChanged("OtherEIN"); } }
        /// <summary>
        /// Nullable decimal setters compare with the lifted ==, which ignores trailing zeros: with
        /// 1.0 stored, assigning 1.00 returns early, so the stored value keeps the scale 1.0 and no
        /// notification is raised.
        /// </summary>
        [QuaveNix(ShortDescription = "Third-party sick pay")]
        public decimal? ThirdPartyAmt { get { return _ThirdPartyAmt; } set { if (_ThirdPartyAmt == value) return; _ThirdPartyAmt = value; OnPropertyChanged("ThirdPartyAmt"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "Sick Pay")]
        public string SickPay { get { return _SickPay; } set { if (string.Equals(_SickPay, value)) return; _SickPay = value; OnPropertyChanged("SickPay"); } }
        [MaxLength(12), QuaveNix(ShortDescription = "Withholding agent's chapter 3 status")]
        public string WHAgentChapter3 { get { return _WHAgentChapter3; } set { if (string.Equals(_WHAgentChapter3, value)) return; _WHAgentChapter3 = value; OnPropertyChanged("WHAgentChapter3"); } }
        [MaxLength(12), QuaveNix(ShortDescription = "Withholding agent's chapter 4 status")]
        public string WHAgentChapter4 { get { return _WHAgentChapter4; } set { if (string.Equals(_WHAgentChapter4, value)) return; _WHAgentChapter4 = value; OnPropertyChanged("WHAgentChapter4"); } }
        [MaxLength(60), QuaveNix(ShortDescription = "WHAgent Status 3")]
        public string WHAgentStatus3 { get { return _WHAgentStatus3; } set { if (string.Equals(_WHAgentStatus3, value)) return; _WHAgentStatus3 = value; OnPropertyChanged("WHAgentStatus3"); } }
        [MaxLength(60), QuaveNix(ShortDescription = "WHAgent Status 4")]
        public string WHAgentStatus4 { get { return _WHAgentStatus4; } set { if (string.Equals(_WHAgentStatus4, value)) return; _WHAgentStatus4 = value; OnPropertyChanged("WHAgentStatus4"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "Withholding agent's country code")]
        public string WHAgentCountryCode { get { return _WHAgentCountryCode; } set { if (string.Equals(_WHAgentCountryCode, value)) return; _WHAgentCountryCode = value; OnPropertyChanged("WHAgentCountryCode"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "WHAgent Country Code Other")]
        public string WHAgentCountryCodeOther { get { return _WHAgentCountryCodeOther; } set { if (string.Equals(_WHAgentCountryCodeOther, value)) return; _WHAgentCountryCodeOther = value; OnPropertyChanged("WHAgentCountryCodeOther"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "Withholding agent's GIIN")]
        public string WHAgentGIIN { get { return _WHAgentGIIN; } set { if (string.Equals(_WHAgentGIIN, value)) return; _WHAgentGIIN = value; OnPropertyChanged("WHAgentGIIN"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "Withholding agent's foreign TIN")]
        public string WHAgentForeignTin { get { return _WHAgentForeignTin; } set { if (string.Equals(_WHAgentForeignTin, value)) return; _WHAgentForeignTin = value; OnPropertyChanged("WHAgentForeignTin"); } }
        [MaxLength(12), QuaveNix(ShortDescription = "WHAgent EIN")]
        public string WHAgentEIN { get { return _WHAgentEIN; } set { if (string.Equals(_WHAgentEIN, value)) return; _WHAgentEIN = value; OnPropertyChanged("WHAgentEIN"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "WHAgent Tin Type EIN")]
        public string WHAgentTinTypeEIN { get { return _WHAgentTinTypeEIN; } set { if (string.Equals(_WHAgentTinTypeEIN, value)) return; _WHAgentTinTypeEIN = value; OnPropertyChanged("WHAgentTinTypeEIN"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "WHAgent Tin Type QIEIN")]
        public string WHAgentTinTypeQIEIN { get { return _WHAgentTinTypeQIEIN; } set { if (string.Equals(_WHAgentTinTypeQIEIN, value)) return; _WHAgentTinTypeQIEIN = value; OnPropertyChanged("WHAgentTinTypeQIEIN"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "WHAgent Tin Type NQIEIN")]
        public string WHAgentTinTypeNQIEIN { get { return _WHAgentTinTypeNQIEIN; } set { if (string.Equals(_WHAgentTinTypeNQIEIN, value)) return; _WHAgentTinTypeNQIEIN = value; OnPropertyChanged("WHAgentTinTypeNQIEIN"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "WHAgent Pro Rata")]
        public string WHAgentProRata { get { return _WHAgentProRata; } set { if (string.Equals(_WHAgentProRata, value)) return; _WHAgentProRata = value; OnPropertyChanged("WHAgentProRata"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "WHAgent Nominee")]
        public string WHAgentNominee { get { return _WHAgentNominee; } set { if (string.Equals(_WHAgentNominee, value)) return; _WHAgentNominee = value; OnPropertyChanged("WHAgentNominee"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "Btc Issuer")]
        public string BtcIssuer { get { return _BtcIssuer; } set { if (string.Equals(_BtcIssuer, value)) return; _BtcIssuer = value; OnPropertyChanged("BtcIssuer"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "KIssuer")]
        public string KIssuer { get { return _KIssuer; } set { if (string.Equals(_KIssuer, value)) return; _KIssuer = value; OnPropertyChanged("KIssuer"); } }
        [MaxLength(40), QuaveNix(ShortDescription = "KPse Name")]
        public string KPseName { get { return _KPseName; } set { if (string.Equals(_KPseName, value)) return; _KPseName = value; OnPropertyChanged("KPseName"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "KPse Phone")]
        public string KPsePhone { get { return _KPsePhone; } set { if (string.Equals(_KPsePhone, value)) return; _KPsePhone = value; OnPropertyChanged("KPsePhone"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "Kind Checkbox 1")]
        public string KindCheckbox1 { get { return _KindCheckbox1; } set { if (string.Equals(_KindCheckbox1, value)) return; _KindCheckbox1 = value; OnPropertyChanged("KindCheckbox1"); } }
        [MaxLength(1), QuaveNix(ShortDescription = "Kind Checkbox 2")]
        public string KindCheckbox2 { get { return _KindCheckbox2; } set { if (string.Equals(_KindCheckbox2, value)) return; _KindCheckbox2 = value; OnPropertyChanged("KindCheckbox2"); } }
        /// <summary>
        /// DateTime == compares ticks only, so values differing only in Kind count as equal; CopyTo
        /// skips this property, leaving the target's e-file date as it was.
        /// </summary>
        [QuaveNix(ShortDescription = "Date e-filed")]
        public DateTime? EFiled { get { return _EFiled; } set { if (_EFiled == value) return; _EFiled = value; OnPropertyChanged("EFiled"); } }
        /// <summary>
        /// The number of the payer's payees in the database, counted (with a context of its own) the
        /// first time it is read; the payees in memory when the payer belongs to no context.
        /// </summary>
        [NotMapped, QuaveNix(ShortDescription = "Number of payees")]
        public int PayeeCount
        {
            get
            {
                // Counted once per instance: the first read fills _PayeeCount and every later read
                // returns that number, even if payees are added or removed afterwards.
                if (_PayeeCount == null)
                {
                    // Context, inherited from Item, picks the source: with no context only the
                    // in-memory collection of this FileType is counted, so stored payees that were
                    // never loaded are not seen.
                    if (Context == null)
                    {
                        // Payees() yields nothing for an unknown, null or empty FileType, so such
                        // a payer counts 0 here.
                        _PayeeCount = Payees().Count();
                    }
                    else
                    {
                        // The extra context lives only for the one query and is disposed as soon
                        // as the count returns.
                        using (var countContext = new QuaveNixContext())
                        {
                            // CountPayees is generic, so it is looked up by name as a private
                            // instance method and closed over GetPayeesType() at run time; for
                            // FileType "1099NEC" this runs CountPayees<Payee1099NEC>. A FileType
                            // with no matching class makes GetPayeesType() return null and
                            // MakeGenericMethod throw, and an exception raised inside the query
                            // reaches the caller wrapped in a TargetInvocationException from
                            // Invoke.
                            _PayeeCount = (int)typeof(Payer).GetMethod(nameof(CountPayees), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                                .MakeGenericMethod(GetPayeesType()).Invoke(this, new object[] { countContext });
                        }
                    }
                }
                // Both branches assign _PayeeCount, so it has a value by this point unless one of
                // them threw.
                return _PayeeCount.Value;
            }
        }

        private int CountPayees<T>(QuaveNixContext countContext) where T : Payee
        {
            // Copied into a local so the query expression captures a plain int instead of this
            // payer object.
            int recordNumber = RecordNumber;
            // Count with a predicate on Set<T>() runs as a query against the store, so no payee
            // rows are loaded; payees added in memory but not yet saved are not part of this
            // count.
            return countContext.Set<T>().Count(p => p.PayerRecordNumber == recordNumber);
        }
        [QuaveNix(ShortDescription = "Amt TIN")]
        public double? AmtTIN { get { return _AmtTIN; } set { if (_AmtTIN == value) return; _AmtTIN = value; OnPropertyChanged("AmtTIN"); } }
        /// <summary>
        /// Amt1 to Amt50 carry no MaxLength and no rule in Validate; payer totals come from payee
        /// amounts in CalculateAmountsTotal, not from these properties, and CopyTo copies all
        /// fifty.
        /// </summary>
        [QuaveNix(ShortDescription = "Amt 1")]
        public decimal? Amt1 { get { return _Amt1; } set { if (_Amt1 == value) return; _Amt1 = value; OnPropertyChanged("Amt1"); } }
        [QuaveNix(ShortDescription = "Amt 2")]
        public decimal? Amt2 { get { return _Amt2; } set { if (_Amt2 == value) return; _Amt2 = value; OnPropertyChanged("Amt2"); } }
        [QuaveNix(ShortDescription = "Amt 3")]
        public decimal? Amt3 { get { return _Amt3; } set { if (_Amt3 == value) return; _Amt3 = value; OnPropertyChanged("Amt3"); } }
        [QuaveNix(ShortDescription = "Amt 4")]
        public decimal? Amt4 { get { return _Amt4; } set { if (_Amt4 == value) return; _Amt4 = value; OnPropertyChanged("Amt4"); } }
        [QuaveNix(ShortDescription = "Amt 5")]
        public decimal? Amt5 { get { return _Amt5; } set { if (_Amt5 == value) return; _Amt5 = value; OnPropertyChanged("Amt5"); } }
        [QuaveNix(ShortDescription = "Amt 6")]
        public decimal? Amt6 { get { return _Amt6; } set { if (_Amt6 == value) return; _Amt6 = value; OnPropertyChanged("Amt6"); } }
        [QuaveNix(ShortDescription = "Amt 7")]
        public decimal? Amt7 { get { return _Amt7; } set { if (_Amt7 == value) return; _Amt7 = value; OnPropertyChanged("Amt7"); } }
        [QuaveNix(ShortDescription = "Amt 8")]
        public decimal? Amt8 { get { return _Amt8; } set { if (_Amt8 == value) return; _Amt8 = value; OnPropertyChanged("Amt8"); } }
        [QuaveNix(ShortDescription = "Amt 9")]
        public decimal? Amt9 { get { return _Amt9; } set { if (_Amt9 == value) return; _Amt9 = value; OnPropertyChanged("Amt9"); } }
        [QuaveNix(ShortDescription = "Amt 10")]
        public decimal? Amt10 { get { return _Amt10; } set { if (_Amt10 == value) return; _Amt10 = value; OnPropertyChanged("Amt10"); } }
        [QuaveNix(ShortDescription = "Amt 11")]
        public decimal? Amt11 { get { return _Amt11; } set { if (_Amt11 == value) return; _Amt11 = value; OnPropertyChanged("Amt11"); } }
        [QuaveNix(ShortDescription = "Amt 12")]
        public decimal? Amt12 { get { return _Amt12; } set { if (_Amt12 == value) return; _Amt12 = value; OnPropertyChanged("Amt12"); } }
        [QuaveNix(ShortDescription = "Amt 13")]
        public decimal? Amt13 { get { return _Amt13; } set { if (_Amt13 == value) return; _Amt13 = value; OnPropertyChanged("Amt13"); } }
        [QuaveNix(ShortDescription = "Amt 14")]
        public decimal? Amt14 { get { return _Amt14; } set { if (_Amt14 == value) return; _Amt14 = value; OnPropertyChanged("Amt14"); } }
        [QuaveNix(ShortDescription = "Amt 15")]
        public decimal? Amt15 { get { return _Amt15; } set { if (_Amt15 == value) return; _Amt15 = value; OnPropertyChanged("Amt15"); } }
        [QuaveNix(ShortDescription = "Amt 16")]
        public decimal? Amt16 { get { return _Amt16; } set { if (_Amt16 == value) return; _Amt16 = value; OnPropertyChanged("Amt16"); } }
        [QuaveNix(ShortDescription = "Amt 17")]
        public decimal? Amt17 { get { return _Amt17; } set { if (_Amt17 == value) return; _Amt17 = value; OnPropertyChanged("Amt17"); } }
        [QuaveNix(ShortDescription = "Amt 18")]
        public decimal? Amt18 { get { return _Amt18; } set { if (_Amt18 == value) return; _Amt18 = value; OnPropertyChanged("Amt18"); } }
        [QuaveNix(ShortDescription = "Amt 19")]
        public decimal? Amt19 { get { return _Amt19; } set { if (_Amt19 == value) return; _Amt19 = value; OnPropertyChanged("Amt19"); } }
        [QuaveNix(ShortDescription = "Amt 20")]
        public decimal? Amt20 { get { return _Amt20; } set { if (_Amt20 == value) return; _Amt20 = value; OnPropertyChanged("Amt20"); } }
        [QuaveNix(ShortDescription = "Amt 21")]
        public decimal? Amt21 { get { return _Amt21; } set { if (_Amt21 == value) return; _Amt21 = value; OnPropertyChanged("Amt21"); } }
        [QuaveNix(ShortDescription = "Amt 22")]
        public decimal? Amt22 { get { return _Amt22; } set { if (_Amt22 == value) return; _Amt22 = value; OnPropertyChanged("Amt22"); } }
        [QuaveNix(ShortDescription = "Amt 23")]
        public decimal? Amt23 { get { return _Amt23; } set { if (_Amt23 == value) return; _Amt23 = value; OnPropertyChanged("Amt23"); } }
        [QuaveNix(ShortDescription = "Amt 24")]
        public decimal? Amt24 { get { return _Amt24; } set { if (_Amt24 == value) return; _Amt24 = value; OnPropertyChanged("Amt24"); } }
        [QuaveNix(ShortDescription = "Amt 25")]
        public decimal? Amt25 { get { return _Amt25; } set { if (_Amt25 == value) return; _Amt25 = value; OnPropertyChanged("Amt25"); } }
        [QuaveNix(ShortDescription = "Amt 26")]
        public decimal? Amt26 { get { return _Amt26; } set { if (_Amt26 == value) return; _Amt26 = value; OnPropertyChanged("Amt26"); } }
        [QuaveNix(ShortDescription = "Amt 27")]
        public decimal? Amt27 { get { return _Amt27; } set { if (_Amt27 == value) return; _Amt27 = value; OnPropertyChanged("Amt27"); } }
        [QuaveNix(ShortDescription = "Amt 28")]
        public decimal? Amt28 { get { return _Amt28; } set { if (_Amt28 == value) return; _Amt28 = value; OnPropertyChanged("Amt28"); } }
        [QuaveNix(ShortDescription = "Amt 29")]
        public decimal? Amt29 { get { return _Amt29; } set { if (_Amt29 == value) return; _Amt29 = value; OnPropertyChanged("Amt29"); } }
        [QuaveNix(ShortDescription = "Amt 30")]
        public decimal? Amt30 { get { return _Amt30; } set { if (_Amt30 == value) return; _Amt30 = value; OnPropertyChanged("Amt30"); } }
        [QuaveNix(ShortDescription = "Amt 31")]
        public decimal? Amt31 { get { return _Amt31; } set { if (_Amt31 == value) return; _Amt31 = value; OnPropertyChanged("Amt31"); } }
        [QuaveNix(ShortDescription = "Amt 32")]
        public decimal? Amt32 { get { return _Amt32; } set { if (_Amt32 == value) return; _Amt32 = value; OnPropertyChanged("Amt32"); } }
        [QuaveNix(ShortDescription = "Amt 33")]
        public decimal? Amt33 { get { return _Amt33; } set { if (_Amt33 == value) return; _Amt33 = value; OnPropertyChanged("Amt33"); } }
        [QuaveNix(ShortDescription = "Amt 34")]
        public decimal? Amt34 { get { return _Amt34; } set { if (_Amt34 == value) return; _Amt34 = value; OnPropertyChanged("Amt34"); } }
        [QuaveNix(ShortDescription = "Amt 35")]
        public decimal? Amt35 { get { return _Amt35; } set { if (_Amt35 == value) return; _Amt35 = value; OnPropertyChanged("Amt35"); } }
        [QuaveNix(ShortDescription = "Amt 36")]
        public decimal? Amt36 { get { return _Amt36; } set { if (_Amt36 == value) return; _Amt36 = value; OnPropertyChanged("Amt36"); } }
        [QuaveNix(ShortDescription = "Amt 37")]
        public decimal? Amt37 { get { return _Amt37; } set { if (_Amt37 == value) return; _Amt37 = value; OnPropertyChanged("Amt37"); } }
        [QuaveNix(ShortDescription = "Amt 38")]
        public decimal? Amt38 { get { return _Amt38; } set { if (_Amt38 == value) return; _Amt38 = value; OnPropertyChanged("Amt38"); } }
        [QuaveNix(ShortDescription = "Amt 39")]
        public decimal? Amt39 { get { return _Amt39; } set { if (_Amt39 == value) return; _Amt39 = value; OnPropertyChanged("Amt39"); } }
        [QuaveNix(ShortDescription = "Amt 40")]
        public decimal? Amt40 { get { return _Amt40; } set { if (_Amt40 == value) return; _Amt40 = value; OnPropertyChanged("Amt40"); } }
        [QuaveNix(ShortDescription = "Amt 41")]
        public decimal? Amt41 { get { return _Amt41; } set { if (_Amt41 == value) return; _Amt41 = value; OnPropertyChanged("Amt41"); } }
        [QuaveNix(ShortDescription = "Amt 42")]
        public decimal? Amt42 { get { return _Amt42; } set { if (_Amt42 == value) return; _Amt42 = value; OnPropertyChanged("Amt42"); } }
        [QuaveNix(ShortDescription = "Amt 43")]
        public decimal? Amt43 { get { return _Amt43; } set { if (_Amt43 == value) return; _Amt43 = value; OnPropertyChanged("Amt43"); } }
        [QuaveNix(ShortDescription = "Amt 44")]
        public decimal? Amt44 { get { return _Amt44; } set { if (_Amt44 == value) return; _Amt44 = value; OnPropertyChanged("Amt44"); } }
        [QuaveNix(ShortDescription = "Amt 45")]
        public decimal? Amt45 { get { return _Amt45; } set { if (_Amt45 == value) return; _Amt45 = value; OnPropertyChanged("Amt45"); } }
        [QuaveNix(ShortDescription = "Amt 46")]
        public decimal? Amt46 { get { return _Amt46; } set { if (_Amt46 == value) return; _Amt46 = value; OnPropertyChanged("Amt46"); } }
        [QuaveNix(ShortDescription = "Amt 47")]
        public decimal? Amt47 { get { return _Amt47; } set { if (_Amt47 == value) return; _Amt47 = value; OnPropertyChanged("Amt47"); } }
        [QuaveNix(ShortDescription = "Amt 48")]
        public decimal? Amt48 { get { return _Amt48; } set { if (_Amt48 == value) return; _Amt48 = value; OnPropertyChanged("Amt48"); } }
        [QuaveNix(ShortDescription = "Amt 49")]
        public decimal? Amt49 { get { return _Amt49; } set { if (_Amt49 == value) return; _Amt49 = value; OnPropertyChanged("Amt49"); } }
        [QuaveNix(ShortDescription = "Amt 50")]
        public decimal? Amt50 { get { return _Amt50; } set { if (_Amt50 == value) return; _Amt50 = value; OnPropertyChanged("Amt50"); } }
        /// <summary>
        /// Each State is capped at 2 characters and each StateNum at 20 by MaxLength; Validate
        /// checks none of the sixty pairs, and CopyTo carries all of them across.
        /// </summary>
        [MaxLength(2), QuaveNix(ShortDescription = "State 1")]
        public string State1 { get { return _State1; } set { if (string.Equals(_State1, value)) return; _State1 = value; OnPropertyChanged("State1"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 1")]
        public string StateNum1 { get { return _StateNum1; } set { if (string.Equals(_StateNum1, value)) return; _StateNum1 = value; OnPropertyChanged("StateNum1"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 2")]
        public string State2 { get { return _State2; } set { if (string.Equals(_State2, value)) return; _State2 = value; OnPropertyChanged("State2"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 2")]
        public string StateNum2 { get { return _StateNum2; } set { if (string.Equals(_StateNum2, value)) return; _StateNum2 = value; OnPropertyChanged("StateNum2"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 3")]
        public string State3 { get { return _State3; } set { if (string.Equals(_State3, value)) return; _State3 = value; OnPropertyChanged("State3"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 3")]
        public string StateNum3 { get { return _StateNum3; } set { if (string.Equals(_StateNum3, value)) return; _StateNum3 = value; OnPropertyChanged("StateNum3"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 4")]
        public string State4 { get { return _State4; } set { if (string.Equals(_State4, value)) return; _State4 = value; OnPropertyChanged("State4"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 4")]
        public string StateNum4 { get { return _StateNum4; } set { if (string.Equals(_StateNum4, value)) return; _StateNum4 = value; OnPropertyChanged("StateNum4"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 5")]
        public string State5 { get { return _State5; } set { if (string.Equals(_State5, value)) return; _State5 = value; OnPropertyChanged("State5"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 5")]
        public string StateNum5 { get { return _StateNum5; } set { if (string.Equals(_StateNum5, value)) return; _StateNum5 = value; OnPropertyChanged("StateNum5"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 6")]
        public string State6 { get { return _State6; } set { if (string.Equals(_State6, value)) return; _State6 = value; OnPropertyChanged("State6"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 6")]
        public string StateNum6 { get { return _StateNum6; } set { if (string.Equals(_StateNum6, value)) return; _StateNum6 = value; OnPropertyChanged("StateNum6"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 7")]
        public string State7 { get { return _State7; } set { if (string.Equals(_State7, value)) return; _State7 = value; OnPropertyChanged("State7"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 7")]
        public string StateNum7 { get { return _StateNum7; } set { if (string.Equals(_StateNum7, value)) return; _StateNum7 = value; OnPropertyChanged("StateNum7"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 8")]
        public string State8 { get { return _State8; } set { if (string.Equals(_State8, value)) return; _State8 = value; OnPropertyChanged("State8"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 8")]
        public string StateNum8 { get { return _StateNum8; } set { if (string.Equals(_StateNum8, value)) return; _StateNum8 = value; OnPropertyChanged("StateNum8"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 9")]
        public string State9 { get { return _State9; } set { if (string.Equals(_State9, value)) return; _State9 = value; OnPropertyChanged("State9"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 9")]
        public string StateNum9 { get { return _StateNum9; } set { if (string.Equals(_StateNum9, value)) return; _StateNum9 = value; OnPropertyChanged("StateNum9"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 10")]
        public string State10 { get { return _State10; } set { if (string.Equals(_State10, value)) return; _State10 = value; OnPropertyChanged("State10"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 10")]
        public string StateNum10 { get { return _StateNum10; } set { if (string.Equals(_StateNum10, value)) return; _StateNum10 = value; OnPropertyChanged("StateNum10"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 11")]
        public string State11 { get { return _State11; } set { if (string.Equals(_State11, value)) return; _State11 = value; OnPropertyChanged("State11"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 11")]
        public string StateNum11 { get { return _StateNum11; } set { if (string.Equals(_StateNum11, value)) return; _StateNum11 = value; OnPropertyChanged("StateNum11"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 12")]
        public string State12 { get { return _State12; } set { if (string.Equals(_State12, value)) return; _State12 = value; OnPropertyChanged("State12"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 12")]
        public string StateNum12 { get { return _StateNum12; } set { if (string.Equals(_StateNum12, value)) return; _StateNum12 = value; OnPropertyChanged("StateNum12"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 13")]
        public string State13 { get { return _State13; } set { if (string.Equals(_State13, value)) return; _State13 = value; OnPropertyChanged("State13"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 13")]
        public string StateNum13 { get { return _StateNum13; } set { if (string.Equals(_StateNum13, value)) return; _StateNum13 = value; OnPropertyChanged("StateNum13"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 14")]
        public string State14 { get { return _State14; } set { if (string.Equals(_State14, value)) return; _State14 = value; OnPropertyChanged("State14"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 14")]
        public string StateNum14 { get { return _StateNum14; } set { if (string.Equals(_StateNum14, value)) return; _StateNum14 = value; OnPropertyChanged("StateNum14"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 15")]
        public string State15 { get { return _State15; } set { if (string.Equals(_State15, value)) return; _State15 = value; OnPropertyChanged("State15"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 15")]
        public string StateNum15 { get { return _StateNum15; } set { if (string.Equals(_StateNum15, value)) return; _StateNum15 = value; OnPropertyChanged("StateNum15"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 16")]
        public string State16 { get { return _State16; } set { if (string.Equals(_State16, value)) return; _State16 = value; OnPropertyChanged("State16"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 16")]
        public string StateNum16 { get { return _StateNum16; } set { if (string.Equals(_StateNum16, value)) return; _StateNum16 = value; OnPropertyChanged("StateNum16"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 17")]
        public string State17 { get { return _State17; } set { if (string.Equals(_State17, value)) return; _State17 = value; OnPropertyChanged("State17"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 17")]
        public string StateNum17 { get { return _StateNum17; } set { if (string.Equals(_StateNum17, value)) return; _StateNum17 = value; OnPropertyChanged("StateNum17"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 18")]
        public string State18 { get { return _State18; } set { if (string.Equals(_State18, value)) return; _State18 = value; OnPropertyChanged("State18"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 18")]
        public string StateNum18 { get { return _StateNum18; } set { if (string.Equals(_StateNum18, value)) return; _StateNum18 = value; OnPropertyChanged("StateNum18"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 19")]
        public string State19 { get { return _State19; } set { if (string.Equals(_State19, value)) return; _State19 = value; OnPropertyChanged("State19"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 19")]
        public string StateNum19 { get { return _StateNum19; } set { if (string.Equals(_StateNum19, value)) return; _StateNum19 = value; OnPropertyChanged("StateNum19"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 20")]
        public string State20 { get { return _State20; } set { if (string.Equals(_State20, value)) return; _State20 = value; OnPropertyChanged("State20"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 20")]
        public string StateNum20 { get { return _StateNum20; } set { if (string.Equals(_StateNum20, value)) return; _StateNum20 = value; OnPropertyChanged("StateNum20"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 21")]
        public string State21 { get { return _State21; } set { if (string.Equals(_State21, value)) return; _State21 = value; OnPropertyChanged("State21"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 21")]
        public string StateNum21 { get { return _StateNum21; } set { if (string.Equals(_StateNum21, value)) return; _StateNum21 = value; OnPropertyChanged("StateNum21"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 22")]
        public string State22 { get { return _State22; } set { if (string.Equals(_State22, value)) return; _State22 = value; OnPropertyChanged("State22"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 22")]
        public string StateNum22 { get { return _StateNum22; } set { if (string.Equals(_StateNum22, value)) return; _StateNum22 = value; OnPropertyChanged("StateNum22"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 23")]
        public string State23 { get { return _State23; } set { if (string.Equals(_State23, value)) return; _State23 = value; OnPropertyChanged("State23"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 23")]
        public string StateNum23 { get { return _StateNum23; } set { if (string.Equals(_StateNum23, value)) return; _StateNum23 = value; OnPropertyChanged("StateNum23"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 24")]
        public string State24 { get { return _State24; } set { if (string.Equals(_State24, value)) return; _State24 = value; OnPropertyChanged("State24"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 24")]
        public string StateNum24 { get { return _StateNum24; } set { if (string.Equals(_StateNum24, value)) return; _StateNum24 = value; OnPropertyChanged("StateNum24"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 25")]
        public string State25 { get { return _State25; } set { if (string.Equals(_State25, value)) return; _State25 = value; OnPropertyChanged("State25"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 25")]
        public string StateNum25 { get { return _StateNum25; } set { if (string.Equals(_StateNum25, value)) return; _StateNum25 = value; OnPropertyChanged("StateNum25"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 26")]
        public string State26 { get { return _State26; } set { if (string.Equals(_State26, value)) return; _State26 = value; OnPropertyChanged("State26"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 26")]
        public string StateNum26 { get { return _StateNum26; } set { if (string.Equals(_StateNum26, value)) return; _StateNum26 = value; OnPropertyChanged("StateNum26"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 27")]
        public string State27 { get { return _State27; } set { if (string.Equals(_State27, value)) return; _State27 = value; OnPropertyChanged("State27"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 27")]
        public string StateNum27 { get { return _StateNum27; } set { if (string.Equals(_StateNum27, value)) return; _StateNum27 = value; OnPropertyChanged("StateNum27"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 28")]
        public string State28 { get { return _State28; } set { if (string.Equals(_State28, value)) return; _State28 = value; OnPropertyChanged("State28"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 28")]
        public string StateNum28 { get { return _StateNum28; } set { if (string.Equals(_StateNum28, value)) return; _StateNum28 = value; OnPropertyChanged("StateNum28"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 29")]
        public string State29 { get { return _State29; } set { if (string.Equals(_State29, value)) return; _State29 = value; OnPropertyChanged("State29"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 29")]
        public string StateNum29 { get { return _StateNum29; } set { if (string.Equals(_StateNum29, value)) return; _StateNum29 = value; OnPropertyChanged("StateNum29"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 30")]
        public string State30 { get { return _State30; } set { if (string.Equals(_State30, value)) return; _State30 = value; OnPropertyChanged("State30"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 30")]
        public string StateNum30 { get { return _StateNum30; } set { if (string.Equals(_StateNum30, value)) return; _StateNum30 = value; OnPropertyChanged("StateNum30"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 31")]
        public string State31 { get { return _State31; } set { if (string.Equals(_State31, value)) return; _State31 = value; OnPropertyChanged("State31"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 31")]
        public string StateNum31 { get { return _StateNum31; } set { if (string.Equals(_StateNum31, value)) return; _StateNum31 = value; OnPropertyChanged("StateNum31"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 32")]
        public string State32 { get { return _State32; } set { if (string.Equals(_State32, value)) return; _State32 = value; OnPropertyChanged("State32"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 32")]
        public string StateNum32 { get { return _StateNum32; } set { if (string.Equals(_StateNum32, value)) return; _StateNum32 = value; OnPropertyChanged("StateNum32"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 33")]
        public string State33 { get { return _State33; } set { if (string.Equals(_State33, value)) return; _State33 = value; OnPropertyChanged("State33"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 33")]
        public string StateNum33 { get { return _StateNum33; } set { if (string.Equals(_StateNum33, value)) return; _StateNum33 = value; OnPropertyChanged("StateNum33"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 34")]
        public string State34 { get { return _State34; } set { if (string.Equals(_State34, value)) return; _State34 = value; OnPropertyChanged("State34"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 34")]
        public string StateNum34 { get { return _StateNum34; } set { if (string.Equals(_StateNum34, value)) return; _StateNum34 = value; OnPropertyChanged("StateNum34"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 35")]
        public string State35 { get { return _State35; } set { if (string.Equals(_State35, value)) return; _State35 = value; OnPropertyChanged("State35"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 35")]
        public string StateNum35 { get { return _StateNum35; } set { if (string.Equals(_StateNum35, value)) return; _StateNum35 = value; OnPropertyChanged("StateNum35"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 36")]
        public string State36 { get { return _State36; } set { if (string.Equals(_State36, value)) return; _State36 = value; OnPropertyChanged("State36"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 36")]
        public string StateNum36 { get { return _StateNum36; } set { if (string.Equals(_StateNum36, value)) return; _StateNum36 = value; OnPropertyChanged("StateNum36"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 37")]
        public string State37 { get { return _State37; } set { if (string.Equals(_State37, value)) return; _State37 = value; OnPropertyChanged("State37"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 37")]
        public string StateNum37 { get { return _StateNum37; } set { if (string.Equals(_StateNum37, value)) return; _StateNum37 = value; OnPropertyChanged("StateNum37"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 38")]
        public string State38 { get { return _State38; } set { if (string.Equals(_State38, value)) return; _State38 = value; OnPropertyChanged("State38"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 38")]
        public string StateNum38 { get { return _StateNum38; } set { if (string.Equals(_StateNum38, value)) return; _StateNum38 = value; OnPropertyChanged("StateNum38"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 39")]
        public string State39 { get { return _State39; } set { if (string.Equals(_State39, value)) return; _State39 = value; OnPropertyChanged("State39"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 39")]
        public string StateNum39 { get { return _StateNum39; } set { if (string.Equals(_StateNum39, value)) return; _StateNum39 = value; OnPropertyChanged("StateNum39"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 40")]
        public string State40 { get { return _State40; } set { if (string.Equals(_State40, value)) return; _State40 = value; OnPropertyChanged("State40"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 40")]
        public string StateNum40 { get { return _StateNum40; } set { if (string.Equals(_StateNum40, value)) return; _StateNum40 = value; OnPropertyChanged("StateNum40"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 41")]
        public string State41 { get { return _State41; } set { if (string.Equals(_State41, value)) return; _State41 = value; OnPropertyChanged("State41"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 41")]
        public string StateNum41 { get { return _StateNum41; } set { if (string.Equals(_StateNum41, value)) return; _StateNum41 = value; OnPropertyChanged("StateNum41"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 42")]
        public string State42 { get { return _State42; } set { if (string.Equals(_State42, value)) return; _State42 = value; OnPropertyChanged("State42"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 42")]
        public string StateNum42 { get { return _StateNum42; } set { if (string.Equals(_StateNum42, value)) return; _StateNum42 = value; OnPropertyChanged("StateNum42"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 43")]
        public string State43 { get { return _State43; } set { if (string.Equals(_State43, value)) return; _State43 = value; OnPropertyChanged("State43"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 43")]
        public string StateNum43 { get { return _StateNum43; } set { if (string.Equals(_StateNum43, value)) return; _StateNum43 = value; OnPropertyChanged("StateNum43"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 44")]
        public string State44 { get { return _State44; } set { if (string.Equals(_State44, value)) return; _State44 = value; OnPropertyChanged("State44"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 44")]
        public string StateNum44 { get { return _StateNum44; } set { if (string.Equals(_StateNum44, value)) return; _StateNum44 = value; OnPropertyChanged("StateNum44"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 45")]
        public string State45 { get { return _State45; } set { if (string.Equals(_State45, value)) return; _State45 = value; OnPropertyChanged("State45"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 45")]
        public string StateNum45 { get { return _StateNum45; } set { if (string.Equals(_StateNum45, value)) return; _StateNum45 = value; OnPropertyChanged("StateNum45"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 46")]
        public string State46 { get { return _State46; } set { if (string.Equals(_State46, value)) return; _State46 = value; OnPropertyChanged("State46"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 46")]
        public string StateNum46 { get { return _StateNum46; } set { if (string.Equals(_StateNum46, value)) return; _StateNum46 = value; OnPropertyChanged("StateNum46"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 47")]
        public string State47 { get { return _State47; } set { if (string.Equals(_State47, value)) return; _State47 = value; OnPropertyChanged("State47"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 47")]
        public string StateNum47 { get { return _StateNum47; } set { if (string.Equals(_StateNum47, value)) return; _StateNum47 = value; OnPropertyChanged("StateNum47"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 48")]
        public string State48 { get { return _State48; } set { if (string.Equals(_State48, value)) return; _State48 = value; OnPropertyChanged("State48"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 48")]
        public string StateNum48 { get { return _StateNum48; } set { if (string.Equals(_StateNum48, value)) return; _StateNum48 = value; OnPropertyChanged("StateNum48"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 49")]
        public string State49 { get { return _State49; } set { if (string.Equals(_State49, value)) return; _State49 = value; OnPropertyChanged("State49"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 49")]
        public string StateNum49 { get { return _StateNum49; } set { if (string.Equals(_StateNum49, value)) return; _StateNum49 = value; OnPropertyChanged("StateNum49"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 50")]
        public string State50 { get { return _State50; } set { if (string.Equals(_State50, value)) return; _State50 = value; OnPropertyChanged("State50"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 50")]
        public string StateNum50 { get { return _StateNum50; } set { if (string.Equals(_StateNum50, value)) return; _StateNum50 = value; OnPropertyChanged("StateNum50"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 51")]
        public string State51 { get { return _State51; } set { if (string.Equals(_State51, value)) return; _State51 = value; OnPropertyChanged("State51"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 51")]
        public string StateNum51 { get { return _StateNum51; } set { if (string.Equals(_StateNum51, value)) return; _StateNum51 = value; OnPropertyChanged("StateNum51"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 52")]
        public string State52 { get { return _State52; } set { if (string.Equals(_State52, value)) return; _State52 = value; OnPropertyChanged("State52"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 52")]
        public string StateNum52 { get { return _StateNum52; } set { if (string.Equals(_StateNum52, value)) return; _StateNum52 = value; OnPropertyChanged("StateNum52"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 53")]
        public string State53 { get { return _State53; } set { if (string.Equals(_State53, value)) return; _State53 = value; OnPropertyChanged("State53"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 53")]
        public string StateNum53 { get { return _StateNum53; } set { if (string.Equals(_StateNum53, value)) return; _StateNum53 = value; OnPropertyChanged("StateNum53"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 54")]
        public string State54 { get { return _State54; } set { if (string.Equals(_State54, value)) return; _State54 = value; OnPropertyChanged("State54"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 54")]
        public string StateNum54 { get { return _StateNum54; } set { if (string.Equals(_StateNum54, value)) return; _StateNum54 = value; OnPropertyChanged("StateNum54"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 55")]
        public string State55 { get { return _State55; } set { if (string.Equals(_State55, value)) return; _State55 = value; OnPropertyChanged("State55"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 55")]
        public string StateNum55 { get { return _StateNum55; } set { if (string.Equals(_StateNum55, value)) return; _StateNum55 = value; OnPropertyChanged("StateNum55"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 56")]
        public string State56 { get { return _State56; } set { if (string.Equals(_State56, value)) return; _State56 = value; OnPropertyChanged("State56"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 56")]
        public string StateNum56 { get { return _StateNum56; } set { if (string.Equals(_StateNum56, value)) return; _StateNum56 = value; OnPropertyChanged("StateNum56"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 57")]
        public string State57 { get { return _State57; } set { if (string.Equals(_State57, value)) return; _State57 = value; OnPropertyChanged("State57"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 57")]
        public string StateNum57 { get { return _StateNum57; } set { if (string.Equals(_StateNum57, value)) return; _StateNum57 = value; OnPropertyChanged("StateNum57"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 58")]
        public string State58 { get { return _State58; } set { if (string.Equals(_State58, value)) return; _State58 = value; OnPropertyChanged("State58"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 58")]
        public string StateNum58 { get { return _StateNum58; } set { if (string.Equals(_StateNum58, value)) return; _StateNum58 = value; OnPropertyChanged("StateNum58"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 59")]
        public string State59 { get { return _State59; } set { if (string.Equals(_State59, value)) return; _State59 = value; OnPropertyChanged("State59"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 59")]
        public string StateNum59 { get { return _StateNum59; } set { if (string.Equals(_StateNum59, value)) return; _StateNum59 = value; OnPropertyChanged("StateNum59"); } }
        [MaxLength(2), QuaveNix(ShortDescription = "State 60")]
        public string State60 { get { return _State60; } set { if (string.Equals(_State60, value)) return; _State60 = value; OnPropertyChanged("State60"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "State Num 60")]
        public string StateNum60 { get { return _StateNum60; } set { if (string.Equals(_StateNum60, value)) return; _StateNum60 = value; OnPropertyChanged("StateNum60"); } }
        [MaxLength(10), QuaveNix(ShortDescription = "Extra")]
        public string Extra { get { return _Extra; } set { if (string.Equals(_Extra, value)) return; _Extra = value; OnPropertyChanged("Extra"); } }
        [MaxLength(20), QuaveNix(ShortDescription = "Extra 1")]
        public string Extra1 { get { return _Extra1; } set { if (string.Equals(_Extra1, value)) return; _Extra1 = value; OnPropertyChanged("Extra1"); } }

        #region Payees
        /// <summary>
        /// Each collection is named after its payee class plus "s" (Payee1042S gives Payee1042Ss,
        /// Payee1099NEC gives Payee1099NECs), and Payees2, Payees&lt;T&gt; and GetPayeesType find
        /// them by building that name from FileType or T, so renaming a class or a property breaks
        /// those lookups without a compile error. Starting each collection empty keeps those
        /// lookups from returning null for a known type; virtual lets a derived proxy type override
        /// them.
        /// </summary>
        public virtual ObservableCollection<Payee1042S> Payee1042Ss { get; set; } = new ObservableCollection<Payee1042S>();
        public virtual ObservableCollection<Payee1095B> Payee1095Bs { get; set; } = new ObservableCollection<Payee1095B>();
        public virtual ObservableCollection<Payee1095C> Payee1095Cs { get; set; } = new ObservableCollection<Payee1095C>();
        public virtual ObservableCollection<Payee1097BTC> Payee1097BTCs { get; set; } = new ObservableCollection<Payee1097BTC>();
        public virtual ObservableCollection<Payee1098> Payee1098s { get; set; } = new ObservableCollection<Payee1098>();
        public virtual ObservableCollection<Payee1098C> Payee1098Cs { get; set; } = new ObservableCollection<Payee1098C>();
        public virtual ObservableCollection<Payee1098E> Payee1098Es { get; set; } = new ObservableCollection<Payee1098E>();
        public virtual ObservableCollection<Payee1098F> Payee1098Fs { get; set; } = new ObservableCollection<Payee1098F>();
        public virtual ObservableCollection<Payee1098Q> Payee1098Qs { get; set; } = new ObservableCollection<Payee1098Q>();
        public virtual ObservableCollection<Payee1098T> Payee1098Ts { get; set; } = new ObservableCollection<Payee1098T>();
        public virtual ObservableCollection<Payee1099A> Payee1099As { get; set; } = new ObservableCollection<Payee1099A>();
        public virtual ObservableCollection<Payee1099B> Payee1099Bs { get; set; } = new ObservableCollection<Payee1099B>();
        public virtual ObservableCollection<Payee1099C> Payee1099Cs { get; set; } = new ObservableCollection<Payee1099C>();
        public virtual ObservableCollection<Payee1099CAP> Payee1099CAPs { get; set; } = new ObservableCollection<Payee1099CAP>();
        public virtual ObservableCollection<Payee1099DIV> Payee1099DIVs { get; set; } = new ObservableCollection<Payee1099DIV>();
        public virtual ObservableCollection<Payee1099G> Payee1099Gs { get; set; } = new ObservableCollection<Payee1099G>();
        public virtual ObservableCollection<Payee1099INT> Payee1099INTs { get; set; } = new ObservableCollection<Payee1099INT>();
        public virtual ObservableCollection<Payee1099K> Payee1099Ks { get; set; } = new ObservableCollection<Payee1099K>();
        public virtual ObservableCollection<Payee1099LS> Payee1099LSs { get; set; } = new ObservableCollection<Payee1099LS>();
        public virtual ObservableCollection<Payee1099LTC> Payee1099LTCs { get; set; } = new ObservableCollection<Payee1099LTC>();
        public virtual ObservableCollection<Payee1099MISC> Payee1099MISCs { get; set; } = new ObservableCollection<Payee1099MISC>();
        public virtual ObservableCollection<Payee1099NEC> Payee1099NECs { get; set; } = new ObservableCollection<Payee1099NEC>();
        public virtual ObservableCollection<Payee1099OID> Payee1099OIDs { get; set; } = new ObservableCollection<Payee1099OID>();
        public virtual ObservableCollection<Payee1099PATR> Payee1099PATRs { get; set; } = new ObservableCollection<Payee1099PATR>();
        public virtual ObservableCollection<Payee1099Q> Payee1099Qs { get; set; } = new ObservableCollection<Payee1099Q>();
        public virtual ObservableCollection<Payee1099R> Payee1099Rs { get; set; } = new ObservableCollection<Payee1099R>();
        public virtual ObservableCollection<Payee1099S> Payee1099Ss { get; set; } = new ObservableCollection<Payee1099S>();
        public virtual ObservableCollection<Payee1099SA> Payee1099SAs { get; set; } = new ObservableCollection<Payee1099SA>();
        public virtual ObservableCollection<Payee1099SB> Payee1099SBs { get; set; } = new ObservableCollection<Payee1099SB>();
        public virtual ObservableCollection<Payee3921> Payee3921s { get; set; } = new ObservableCollection<Payee3921>();
        public virtual ObservableCollection<Payee3922> Payee3922s { get; set; } = new ObservableCollection<Payee3922>();
        public virtual ObservableCollection<Payee5498> Payee5498s { get; set; } = new ObservableCollection<Payee5498>();
        public virtual ObservableCollection<Payee5498ESA> Payee5498ESAs { get; set; } = new ObservableCollection<Payee5498ESA>();
        public virtual ObservableCollection<Payee5498SA> Payee5498SAs { get; set; } = new ObservableCollection<Payee5498SA>();
        /// <summary>
        /// FileType "w2" reaches this collection too, because the lookups upper-case FileType
        /// before building the name.
        /// </summary>
        public virtual ObservableCollection<PayeeW2> PayeeW2s { get; set; } = new ObservableCollection<PayeeW2>();
        public virtual ObservableCollection<PayeeW2G> PayeeW2Gs { get; set; } = new ObservableCollection<PayeeW2G>();

        /// <summary>
        /// The payees of the payer's own file type; empty for an unknown type.
        /// </summary>
        public IEnumerable<Payee> Payees()
        {
            // Payees2 returns a non-generic IList; the cast works because each collection is an
            // ObservableCollection of a Payee subclass and IEnumerable<T> is covariant, and ??
            // turns the null for a missing collection into an empty sequence.
            return (IEnumerable<Payee>)Payees2() ?? Enumerable.Empty<Payee>();
        }

        /// <summary>
        /// The collection of the payer's file type, for adding payees whose type is known only at
        /// run time.
        /// </summary>
        public IList Payees2()
        {
            // With FileType "1099nec" the name built is "Payee1099NECs"; a null FileType yields
            // "Payees", which names a method rather than a property, so GetProperty returns null
            // and so does this method. The list returned is the payer's live collection, so adding
            // to it adds to the payer.
            return (IList)GetType().GetProperty("Payee" + FileType?.ToUpper() + "s")?.GetValue(this);
        }

        public ObservableCollection<T> Payees<T>() where T : Payee
        {
            // Unlike Payees2 this ignores FileType and picks the collection by T alone, so T =
            // PayeeW2 reads PayeeW2s even on a payer of another type; a T with no such property,
            // Payee itself for instance, leaves GetProperty returning null and the call throws
            // NullReferenceException.
            return (ObservableCollection<T>)GetType().GetProperty(typeof(T).Name + "s").GetValue(this);
        }

        /// <summary>
        /// The payee class of the payer's file type, e.g. Payee1099NEC for "1099NEC".
        /// </summary>
        public Type GetPayeesType()
        {
            // Assembly.GetType given only a name returns null rather than throwing when no class
            // matches; for a null or empty FileType the name ends in ".Payee", so the base class
            // Payee itself is returned.
            return typeof(Payee).Assembly.GetType(typeof(Payee).Namespace + ".Payee" + FileType?.ToUpper());
        }
        #endregion

        #region States
        /// <summary>
        /// A new StateFilings wrapping this payer is built on every read, so nothing is cached
        /// between reads; NotMapped keeps it out of the table and out of CopyTo.
        /// </summary>
        [NotMapped]
        public StateFilings StateFilings => new StateFilings(this);

        /// <summary>
        /// The states the payees report (St1, St2), with the number of payees in each.
        /// </summary>
        public IDictionary<string, int> GetPayeeStateFilings()
        {
            // Keys compare case-insensitively in the current culture, so "ca" and "CA" share one
            // count, kept under the spelling seen first.
            var states = new Dictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);
            // Only payees of this payer's FileType are read; an unknown type gives an empty
            // dictionary.
            foreach (var payee in Payees())
            {
                // Both slots are read for each payee, so a payee with the same state in St1 and
                // St2 counts twice for it; with payee A (St1 "CA", St2 "NY") and payee B (St1
                // "ca") the result is CA 2, NY 1.
                foreach (var name in new[] { "St1", "St2" })
                {
                    // Looked up by reflection because the property sits on the payee subclass; a
                    // type without St1 or St2, or a value that is not a string, gives null and is
                    // skipped.
                    var state = payee.GetType().GetProperty(name)?.GetValue(payee) as string;
                    // Blank or whitespace-only entries are not counted.
                    if (!string.IsNullOrWhiteSpace(state))
                        states[state] = states.TryGetValue(state, out int count) ? count + 1 : 1;
                }
            }
            return states;
        }

        /// <summary>
        /// The payer's ID number for the state, or null when the state has no slot.
        /// </summary>
        public string GetStateNumber(string state)
        {
            // The ?. turns a null result from the StateFilings indexer into a null return instead
            // of an exception.
            return StateFilings[state]?.Number;
        }
        #endregion

        /// <summary>
        /// Copies every stored value except the keys; the file type only when includeFileType is
        /// set (a split keeps it, a copy to a payer of a chosen type does not).
        /// </summary>
        public void CopyTo(Payer payer, bool includeFileType)
        {
            // GetProperties() returns the public properties, inherited and static ones included;
            // the static Fields has no setter and is dropped by the CanWrite test, and writable
            // properties inherited from Item pass through the same filters.
            foreach (var property in typeof(Payer).GetProperties())
            {
                // Indexers, read-only properties and NotMapped ones such as StateFilings and
                // PayeeCount are never copied.
                if (!property.CanWrite || property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(NotMappedAttribute), true))
                    continue;
                // RecordNumber, Id, RowVersion and EFiled stay as the target has them, so the copy
                // remains its own record with its own identity, concurrency value and e-file date.
                if (property.Name == nameof(RecordNumber) || property.Name == nameof(Id) || property.Name == nameof(RowVersion) || property.Name == nameof(PayeeCount) || property.Name == nameof(EFiled))
                    continue;
                if (property.Name == nameof(FileType) && !includeFileType)
                    continue;
                var type = property.PropertyType;
                // Only strings and value types, nullables included, are copied, so the payee
                // collections and any other reference-typed properties are left alone; each value
                // goes through the target's setter, which announces every value that differs.
                if (type == typeof(string) || type.IsValueType)
                    property.SetValue(payer, property.GetValue(this));
            }
        }

        /// <summary>
        /// Adds up the printable amounts of the payees, one total per amount (by its sort key).
        /// </summary>
        public AmountTotals CalculateAmountsTotal(IEnumerable<Payee> payees)
        {
            // The totals are keyed by each amount's Sort value and also keep this payer and every
            // payee passed in.
            var totals = new AmountTotals { Payer = this };
            // The payees need not come from this payer's own collections; whatever is passed is
            // summed under this payer's details.
            foreach (var payee in payees)
            {
                // Every payee is recorded, even one with no amounts.
                totals.Payees.Add(payee);
                foreach (var amount in payee.GetAmounts())
                {
                    // The first amount seen with a given Sort creates its total and fixes
                    // FieldName and Description; later amounts with the same Sort only add to
                    // Value.
                    if (!totals.TryGetValue(amount.Sort, out AmountTotal total))
                    {
                        // The payer's RecordNumber, Name, Ein and FileType are copied in at this
                        // moment, so later edits to the payer do not reach totals already built;
                        // each total starts selected.
                        total = new AmountTotal
                        {
                            PayerRecordNumber = RecordNumber,
                            PayerName = Name,
                            PayerEin = Ein,
                            PayerFileType = FileType,
                            FieldName = amount.FieldName,
                            Description = amount.Description,
                            Sort = amount.Sort,
                            Value = 0,
                            Selected = true
                        };
                        totals.Add(amount.Sort, total);
                    }
                    // A null amount adds 0: with two payees whose Sort 1 amounts are 100 and null
                    // and one Sort 2 amount of 50, the totals come to 100 and 50.
                    total.Value += amount.Value ?? 0;
                }
            }
            // An empty payees sequence returns empty totals that still name the payer.
            return totals;
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Results are produced lazily as the caller enumerates, one for each failed rule and
            // each naming the member it concerns, so several can come back together.
            if (string.IsNullOrWhiteSpace(Name))
                yield return new ValidationResult("Name is a required entry", new string[] { "Name" });
            if (string.IsNullOrWhiteSpace(Address))
                yield return new ValidationResult("Address is a required entry", new string[] { "Address" });
            if (string.IsNullOrWhiteSpace(City))
                yield return new ValidationResult("City is a required entry", new string[] { "City" });
            // Zip is always required, but its format is checked only when State is a key of
            // StatesList.Default; a null State is looked up as an empty string, so a payer with no
            // listed state passes any non-blank zip.
            if (string.IsNullOrWhiteSpace(Zip) || (StatesList.Default.ContainsKey(State ?? "") && !Utilities.ZipIsValid(Zip)))
                yield return new ValidationResult("Zip must be a valid zip code", new string[] { "Zip" });
            // Although worded as a warning, this result is returned like any other validation
            // failure.
            if (!Utilities.ValidateTin(Ein))
                yield return new ValidationResult("Tax ID Number (EIN) may be invalid.  Please check your records.", new string[] { "Ein" });
        }

        private static Fields fields;
        /// <summary>
        /// Built from Item.GetFields on the first read; the same instance is returned on every
        /// later read.
        /// </summary>
        public static Fields Fields { get { if (fields == null) fields = Item.GetFields(typeof(Payer)); return fields; } }

        /// <summary>
        /// Stores a status as "code-description" (the form the 1042-S status getters split at the
        /// hyphen); a code not in the list is kept as given.
        /// </summary>
        public static string EncodeChapter3Status(string value)
        {
            // A new status list is built on every call.
            return Encode(value, new Chapter3StatusesList());
        }

        public static string EncodeChapter4Status(string value)
        {
            return Encode(value, new Chapter4StatusesList());
        }

        private static string Encode(string value, Dictionary<string, string> statuses)
        {
            // Only the text before the first hyphen is taken as the code: "01 - anything" gives
            // "01", and "01-U.S. WITHHOLDING AGENT-FI" gives "01" as well, so encoding a value
            // already encoded returns it unchanged.
            var code = value?.Split('-')[0].Trim();
            // A null value stays null, and a blank or unknown code returns value exactly as given,
            // untrimmed; a known code returns the code, a hyphen and the list's description.
            return !string.IsNullOrEmpty(code) && statuses.ContainsKey(code) ? code + "-" + statuses[code] : value;
        }

        /// <summary>
        /// Chapter 3 status codes of a withholding agent: the U.S. withholding agent codes and the
        /// recipient codes the 1042-S uses.
        /// </summary>
        public class Chapter3StatusesList : Dictionary<string, string>
        {
            /// <summary>
            /// The parameterless form leaves out the blank entry.
            /// </summary>
            public Chapter3StatusesList() : this(false) { }
            public Chapter3StatusesList(bool includeBlank)
            {
                // With includeBlank set, an empty key with empty text is added ahead of every
                // code.
                if (includeBlank) Add(string.Empty, string.Empty);
                // 01 and 02 go in before the recipient codes; Dictionary.Add throws
                // ArgumentException on a repeated key, so RecipientStatusCodes3List.Default must
                // not repeat 01, 02, or the blank key when includeBlank is set.
                Add("01", "U.S. WITHHOLDING AGENT-FI");
                Add("02", "U.S. WITHHOLDING AGENT-OTHER");
                foreach (var status in Payee1042S.RecipientStatusCodes3List.Default)
                    Add(status.Key, status.Value);
            }
        }

        /// <summary>
        /// Chapter 4 status codes of a withholding agent, as the 1042-S lists them.
        /// </summary>
        public class Chapter4StatusesList : Dictionary<string, string>
        {
            public Chapter4StatusesList() : this(false) { }
            public Chapter4StatusesList(bool includeBlank)
            {
                if (includeBlank) Add(string.Empty, string.Empty);
                // The codes are taken in RecipientStatusCodes4List.Default order; a blank key
                // there, with includeBlank set, would make Add throw.
                foreach (var status in Payee1042S.RecipientStatusCodes4List.Default)
                    Add(status.Key, status.Value);
            }
        }

        /// <summary>
        /// The form types a payer can file, in the order the program lists them.
        /// </summary>
        public class FileTypesList : List<string>
        {
            /// <summary>
            /// The parameterless form keeps the order of the Add calls below.
            /// </summary>
            public FileTypesList() : this(false) { }
            public FileTypesList(bool sorted)
            {
                // Each entry is the suffix of a Payee class and of its collection property
                // ("1099NEC" gives Payee1099NEC and Payee1099NECs), in the upper-case form that
                // Payees2 and GetPayeesType build names from, so adding a form here needs both a
                // class and a collection.
                Add("1042S");
                Add("1095B");
                Add("1095C");
                Add("1097BTC");
                Add("1098");
                Add("1098C");
                Add("1098E");
                Add("1098F");
                Add("1098Q");
                Add("1098T");
                Add("1099A");
                Add("1099B");
                Add("1099C");
                Add("1099CAP");
                Add("1099DIV");
                Add("1099G");
                Add("1099INT");
                Add("1099K");
                Add("1099LS");
                Add("1099LTC");
                Add("1099MISC");
                Add("1099NEC");
                Add("1099OID");
                Add("1099PATR");
                Add("1099Q");
                Add("1099R");
                Add("1099S");
                Add("1099SA");
                Add("1099SB");
                Add("3921");
                Add("3922");
                Add("5498");
                Add("5498ESA");
                Add("5498SA");
                Add("W2");
                Add("W2G");
                // Sort uses the default culture comparer, under which a string that is a prefix of
                // another comes first ("1098" before "1098C").
                if (sorted) Sort();
            }
        }
    }
}

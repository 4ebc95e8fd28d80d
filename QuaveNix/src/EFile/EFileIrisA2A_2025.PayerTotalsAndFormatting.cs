using QuaveNix.Data;
using QuaveNix.Printing.Functions;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Windows;
using System.Xml.Linq;
using Xceed.Wpf.Toolkit;

namespace QuaveNix.EFile
{
    public partial class EFileIrisA2A_2025 : EFileIrisA2A
    {
        /// <summary>
        /// Running totals of reported amounts for one payer, keyed by amount name.
        /// </summary>
        protected class PayerTotals
        {
            public string Name { get; set; }
            
            public Dictionary<string, decimal?> Amounts { get; set; } = new Dictionary<string, decimal?>();

            public void AddAmount(string key, decimal? amount)
            {                
                decimal? current;

                // A missing key leaves current null. A null amount then still writes the key with
                // its existing value, or null on first sight, so a key that only ever got nulls is
                // present with a null total.
                Amounts.TryGetValue(key, out current);

                if (amount.HasValue)
                {
                    // Each amount is rounded to whole units before it is added, so 10.40 plus
                    // 10.40 totals 20, not 21. Math.Round defaults to banker's rounding, so 2.5
                    // rounds to 2 and 3.5 rounds to 4.
                    current = (current ?? 0m) + Math.Round(amount.Value);
                }
                 
                Amounts[key] = current;
            }

            /// <summary>
            /// Puts the key among the totals with nothing added (the 2024 forms name
            /// TotalReportedAmt so, before the payments that go into it).
            /// </summary>
            public void AddAmount(string key)
            {
                AddAmount(key, null);
            }

            /// <summary>
            /// As AddAmount(key, amount); a payment amount also goes into TotalReportedAmt.
            /// </summary>
            public void AddAmount(string key, decimal? amount, bool isPayment)
            {
                AddAmount(key, amount);
                if (isPayment)
                {
                    AddAmount("TotalReportedAmt", amount);
                }
            }
        }

        /// <summary>
        /// Running totals per state for one payer. Each state has its own set of amount keys.
        /// </summary>
        protected class PayerStateTotals
        {
            public string Name { get; set; }

            public Dictionary<string, Dictionary<string, decimal?>> States { get; set; } = new Dictionary<string, Dictionary<string, decimal?>>();

            public void AddAmount(string state, string key, decimal? amount)
            {
                // Amounts with a null or empty state are dropped and not counted under any state.
                if(!string.IsNullOrEmpty(state))
                {
                    Dictionary<string, decimal?> stateAmounts;

                    this.States.TryGetValue(state, out stateAmounts);

                    // The inner dictionary for a state is created the first time that state is
                    // seen.
                    if(stateAmounts == null)
                    {
                        stateAmounts = new Dictionary<string, decimal?>();
                        this.States[state] = stateAmounts;
                    }

                    decimal? current;

                    stateAmounts.TryGetValue(key, out current);

                    if (amount.HasValue)
                    {
                        // Uses the same rounding and null handling as PayerTotals.AddAmount, so
                        // both totals stay in step for the same inputs.
                        current = (current ?? 0m) + Math.Round(amount.Value);
                    }

                    stateAmounts[key] = current;
                }                                                           
            }           
        }

        protected string FormatSuffixNameType(string value)
		{
            if(string.IsNullOrEmpty(value))
            {
                return value; 
            }

            //const Max 20 – sfx_nm

            value = new string(value.Where(c => char.IsLetter(c) || (c == ' ' || c == '-')).ToArray());

            value = NormalizeWhitespace(value);

            // The cut is made after whitespace is normalized, and TrimEnd drops a trailing space
            // left by the cut, so the result can be shorter than 20.
            if (value.Length > 20)
            {
                value = value.Substring(0, 20).TrimEnd();
            }

            return value;
        }

        protected string FormatContactPhoneNumberType(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            //All ‘Contact Phone Number’ elements on the forms.  
            // These include:
            //PhoneNum,BusinessPhoneNum….
            // •Minimum: 10 Maximum: 30
            // •(Numeric characters and optional comma)
            // •Pattern:[0 - 9,]+

            value = new string(value.Where(c => char.IsDigit(c) || c == ',').ToArray());

            // Anything under 10 digits and commas after filtering returns null instead of a short
            // number. Longer input is cut to 30 characters.
            if (value.Length < 10)
            {
                return null;
            }

            if (value.Length > 30)
            {
                value = value.Substring(0, 30);
            }

            return value;
        }

        protected string FormatBusinessNameLine1Type(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            //• Minimum: 1 Maximum: 75
            //• Upper and lower case letters, numbers, and blank space
            //• Common special characters: # / % - ( ) & '
            //• Patterns: [a - zA - Z0 - 9#']+,
            //[a - zA - Z0 - 9#'\\\-\(\) \.\/,\&%]+,
            //[a - zA - Z0 - 9#\-\(\)\&']+,
            //[a - zA - Z0 - 9#'\-\(\)\& ]+
            //" + " +([a - zA - Z0 - 9#'\- \(\)\&])*
            value = new string(value.Where(c => char.IsLetterOrDigit(c) || (c == ' ' || c == '#' ||
                c == '-' || c == '(' || c == ')' || c == '&' || c == '\''
                )).ToArray());

            value = NormalizeWhitespace(value);

            if (value.Length > 75)
            {
                value = value.Substring(0, 75).TrimEnd();
            }

            return value;
        }

        protected string FormatBusinessNameLine2Type(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            //• Minimum: 1 Maximum: 75
            //• Upper and lower case letters, numbers, and blank space
            //• Common special characters: # / % - ( ) & '
            //• Patterns: [a - zA - Z0 - 9#']+,
            //[a - zA - Z0 - 9#'\\\-\(\) \.\/,\&%]+,
            //[a - zA - Z0 - 9#\-\(\)\&']+,
            //[a - zA - Z0 - 9#'\-\(\)\& ]+
            //" + " +([a - zA - Z0 - 9#'\- \(\)\&])
            value = new string(value.Where(c => char.IsLetterOrDigit(c) || (c == ' ' || c == '#' ||
                c == '/' || 
                c =='%' || 
                c == '-' || c == '(' || c == ')' || c == '&' || c == '\''  
                )).ToArray());

            value = NormalizeWhitespace(value);

            if (value.Length > 75)
            {
                value = value.Substring(0, 75).TrimEnd();
            }

            return value;
        }

        protected string FormatStringType(string value, int maxLength)
        {
            //• Minimum: 1 Maximum: 35
            //• (Upper and lower case letters and blank space trimmed of leading/trailing blank space)
            //• Pattern: [a - zA - Z][a - zA - Z]*
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // maxLength comes from the caller, not from the 35 in the note. The filter keeps
            // letters and spaces only, so digits are dropped.
            value = new string(value.Where(c => char.IsLetter(c) 
                || (c == ' ')
                ).ToArray());

            value = NormalizeWhitespace(value);

            if (value.Length > maxLength)
            {
                value = value.Substring(0, maxLength).TrimEnd();
            }

            return value;
        }

        protected string FormatStreetAddressType(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            //• Minimum: 1 Maximum: 35
            //• Upper and lower case letters, numbers, dash and blank space
            //• Common special characters: / -
            //• (Blank space trimmed of leading/trailing blank space)
            //• Pattern:[a-zA-Z0-9][a-zA-Z0-9\-\/ ]*
            value = new string(value.Where(c => char.IsLetterOrDigit(c) 
                || (c == ' ' 
                || c == '-' || 
                c == '/') 
                ).ToArray());

            value = NormalizeWhitespace(value);

            if (value.Length > 35)
            {
                value = value.Substring(0, 35).TrimEnd();
            }

            return value;
        }

        protected string FormatCityType(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            //USCityType
            //• Minimum: 1 Maximum: 40
            //• (Upper and lower case letters and blank space trimmed of leading/trailing blank space)
            //• Pattern: [a - zA - Z][a - zA - Z]*
            //ForeignCityType
            //• Minimum: 1 Maximum: 40
            //• (Upper and lower case letters and blank space trimmed of leading/trailing blank space)
            //• Pattern: [a-zA-Z][ a-zA-Z]*
            value = new string(value.Where(c => char.IsLetter(c)
                || (c == ' '
                )).ToArray());

            value = NormalizeWhitespace(value);

            if (value.Length > 40)
            {
                value = value.Substring(0, 40).TrimEnd();
            }

            return value;
        }

        /// <summary>
        /// This set is built once per type from the values of Utilities.GetIRSStateCodes.
        /// </summary>
        protected static readonly HashSet<string> cfsHashSet = new HashSet<string>(Utilities.GetIRSStateCodes().Values);

        protected string FormatStateType(string value)
        {
            // IRSStateAbbreviationCdType
            //• IRSStateAbbreviationCdType is a type restriction of the StateType.
            //• Only approved IRS State and LocalityCodes may be used to populate this element.
            //• Pattern: AL | AK | AR | AZ | CA | CO | CT | CI | DC | DE | FL | GA | GU | HI | IA | ID | IL |
            //IN | KS | KY | LA | MA | MD | ME | MI | MN | MO | MP | MS | MT | NC | ND | NE | NH | NJ |
            //NM | NV | NY | OH | OK | OR | PA | PR | RI | SC | SD | TN | TX | UT | VA | VI | VT | WA |
            //WI | WV | WY
            if (IsUSState(value))
            {
                return value;
            }
            return null;
        }

        protected string FormatZIPCodeType(string value)
        {
            // Null or empty input is returned as is, so callers still receive null or empty.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            //• Minimum: 5 Maximum: 5
            //• (Embedded zero or dash not required if present in source data)
            //• Pattern: [0-9][0-9-[0]][0-9]{4}
            value = new string(value.Where(c => char.IsDigit(c)).ToArray());
            
            if (value.Length > 5)
            {
                value = value.Substring(0, 5);
            }

            return value;
        }

        protected string FormatProvinceOrStateNm(string value)
        {
            //17
            return FormatTextType(value, 17);
        }

        protected string FormatCountryType(string value)
        {
            //CountryCdType
            //• Foreign country name formatted in accordance with the ISO 3166 standard.i.e. must be 2 character all
            //caps 
            //• Minimum: 2 Maximum: 2
            //• Upper case letters only
            //• Pattern: [A-Z][A-Z]

            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // A value that is already a key in CountriesList is returned in upper case. Otherwise
            // a case-insensitive match on the country name returns its key.
            if (CountriesList.Default.ContainsKey(value.ToUpper()))
            {
                return value.ToUpper();
            }
            else
            {
                var found = CountriesList.Default.FirstOrDefault(i => string.Equals(i.Value, value, StringComparison.CurrentCultureIgnoreCase));

                // A default KeyValuePair has a null Key, which is how "no match" shows up here.
                if (!string.IsNullOrEmpty(found.Key))
                {
                    return found.Key;
                }
            }

            // An unmatched value is returned unchanged, so it may not be a two-letter code.
            return value;
        }

        protected string FormatForeignPostalCd(string value)
        {
            //VarLengthAlphaNumType
            //• Minimum: 1 Maximum: 16
            //• Numeric and blank space characters .. letters now ok are ok
            //• Pattern: [a - zA - Z0 - 9][a - zA - Z0 - 9]*

            return FormatTextType(value, 16);
        }

        const string whitespaceRegExPattern = "\\s+";

        /// <summary>
        /// The pattern matches runs of whitespace.
        /// </summary>
        protected static readonly System.Text.RegularExpressions.Regex whitespaceRegEx
               = new System.Text.RegularExpressions.Regex(whitespaceRegExPattern);

        protected string FormatTINType(string value)
        {
            //TCCCNUM
            //Description
            //Valid Service center TCC
            //Data Type
            //TINType,
            // Valid EIN Patterns
            //[0]{1}[1-9]{1}[-]{0,1}[0-9]{7}
            //[1-9]{1}[0-9]{1}[-]{0,1}[0-9]{7}
            //[1]{1}[0-9]{1}[-]{0,1}[0-9]{7}
            //[2-9]{1}[0-9]{1}[-]{0,1}[0-9]{7}
            //Valid SSN Patterns
            //[0-6]{1}[0-9]{1}[-]{0,1}[0-9]{2}[-]{0,1}[0-9]{4}
            //[8]{1}[6-8]{1}[-]{0,1}[0-9]{2}[-]{0,1}[0-9]{4}
            //Valid ITIN
            //[9]{1}[0-9]{2}[-]{0,1}[7-8]{1}[0-9]{1}[-]{0,1}[0-9]{4}

            return Utilities.UnformatTin(value);
        }

        protected string FormatGIINType(string value)
        {
            //• Minimum: 19, Maximum: 19
            //• Format:xxxxxx.xxxxx.xx.xxx
            //o Uppercase and lowercase alphanumeric, and decimal(.)
            //• Pattern:[a-zA-Z0-9]{6}.[a-zA-Z0-9]{5}.[a-zA-Z0-9]{2}.[a-zA-Z0-9]{3}

            return FormatTextType(value, 19);
        }

        protected string FormatFTINType(string value)
        {
            //• Minimum: 1, Maximum: 35
            //• Alphabetic, numeric or blank space
            //• Pattern: [a - zA - Z0 - 9]{0,35}

            return FormatTextType(value, 35);
        }

        protected string FormatLineExplanationType(string value)
        {
            //Data Type: MethExplanationType
            //• Description
            //• Minimum: 1 Maximum: 100
            //• Alphabetic, numeric, blank space, semicolon, dash, slash, backquote, underscore, asterisk, comma,
            //apostrophe, left and right parentheses
            //• Pattern: [a - zA - Z0 - 9\- ;`_*,’()\/]*"

            //• Minimum: 1 Maximum: 100
            //• Upper and lower case letters, number(s), blank space
            //• Common special characters: ; - / %
            //• Pattern: [a - zA - Z0 - 9;\-\/% ]*
            return FormatTextType(value, 100);
        }

        protected string FormatDateNoTimeZoneType(DateTime? value)
        {
            //IRSDateNoTimeZoneType
            //• Description: USA date defined as YYYY-MM-DD, where MM is month, DD is day and YYYY is year.
            //• Pattern: ((19)|(20))\d\d-((0[1-9])|(1[0-2]))-((0[1-9])|([1-2][0-9])|(3[0-1]))

            if (value == null)
            {
                return null;
            }

            // A DateTime from outside 1900 to 2099 still formats, but it will not match the
            // pattern in the note above.
            return value.Value.ToString("yyyy-MM-dd");
        }

        protected string FormatRatioType(double? value)
        {
            //Data Type: RatioType
            //• Description
            //• Minimum: 0.00 Maximum: 1.0
            //• Numeric characters, decimal point and blank space.
            //o Maximum number of decimal digits is 5)
            //o Minimum number of decimal digits is 2
            //• Pattern: [0].[0-9]{2,5}

            if(value == null)
            {
                return null;
            }

            // RatioType allows only 0.00 to 1.0, so the input is taken as a percentage and divided
            // by 100, with five decimals, the most the type allows. For example, 37.5 becomes
            // "0.37500" and 100 becomes "1.00000".
            return (value / 100).Value.ToString("0.00000");
        }

        protected string FormatYearType(string value)
        {
            // Text that does not parse as an int gives null. Text that parses goes through the int
            // overload, including the two-digit year rule.
            if (int.TryParse(value, out var num))
            {
                return FormatYearType(num);
            }

            return null;
        }

        protected string FormatYearType(int? value)
        {
            //Data Type: YearType
            //Description
            //Year (four digits in the format required from 1900 to 2099)
            //These ranges are not restricted to the taxpayer’s age and are based on common ways to represent
            //dates.
            //Minimum: 4 Maximum: 4
            //(Numeric characters and blank space)
            //Pattern: ((19)|(20))\d\d

            if (value != null)
            {
                // Two-digit years are read as 20xx, so 24 becomes "2024" and 5 becomes "2005".
                // Years of 100 and above are not shifted, so a value such as 150 comes out as
                // "0150".
                if (value < 100)
                {
                    value += 2000;
                }

                return value.Value.ToString("0000");
            }


            return null;
        }

        protected string FormatCUSIPNumberType(string value)
        {
            //CUSIPNumberType
            //• Description: CUSIP (Committee on Uniform Securities Identification Procedures) Number of the security
            //• Minimum: 9 characters Maximum: 9 characters
            //• Data Source: Field 10 in the A-Record
            //• Pattern: [A-Za-z0-9]{9}
            return FormatAlphaNumericType(value, 9);
        }

        protected string FormatRoutingTransitNumberType(string value)
        {
            //RoutingTransitNumberType
            //• Description
            //o Minimum: 9 characters Maximum: 9 characters
            //• Must be a valid routing transit number†
            //• Only numeric characters
            //• The first two digits must be in the ranges 01-12 or 21-32
            //• Data Source: Field 13 in the A-Record

            value = FormatAlphaNumericType(value, 9);

            // A result that is null or not exactly nine characters is rejected. Only
            // nine-character values whose first two digits are 01 to 12 or 21 to 32 are returned.
            if (value?.Length == 9)
            {
                if (value.StartsWith("01") ||
                    value.StartsWith("02") ||
                    value.StartsWith("03") ||
                    value.StartsWith("04") ||
                    value.StartsWith("05") ||
                    value.StartsWith("06") ||
                    value.StartsWith("07") ||
                    value.StartsWith("08") ||
                    value.StartsWith("09") ||
                    value.StartsWith("10") ||
                    value.StartsWith("11") ||
                    value.StartsWith("12") ||
                    value.StartsWith("21") ||
                    value.StartsWith("22") ||
                    value.StartsWith("23") ||
                    value.StartsWith("24") ||
                    value.StartsWith("25") ||
                    value.StartsWith("26") ||
                    value.StartsWith("27") ||
                    value.StartsWith("28") ||
                    value.StartsWith("29") ||
                    value.StartsWith("30") ||
                    value.StartsWith("31") ||
                    value.StartsWith("32"))
                {
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// The record number is padded to four digits, so 1 gives "...|0001" as shown in the note
        /// above.
        /// </summary>
        protected string FormatUniqueRecordIdType(string receiptId, string submissionId, int recordNumber)
        {
            //UniqueRecordIdType
            //Data Type: String
            //• Description
            //o The unique identifies for a 1099-CORRECTED form record
            //o ReceiptID|SubmissionID|RecordNumber (ex: 12345678910|1234567|0001)
            //o ReceiptID: IRS assigned to TCC.  Required Length: 11
            //o SubmissionID
            //▪ Assigned by Transmitter for each submission
            //▪ Length range: Min=1 Max=7
            //o RecordNumber
            //▪ Assigned by Transmitter – B, A sequentially from 0001 to 9999
            //▪ Length: Fixed at 4
            //▪ Start from inside out.  B, A
            //• Minimum: 6 Maximum: 25
            //• Pattern: [0 - 9]{11}\|[a - zA - Z0 - 9]{1,7}\|[0 - 9]{4}
            return $"{receiptId}|{submissionId}|{recordNumber:D4}";
        }

        /// <summary>
        /// These namespaces are fields on each instance, not constants.
        /// </summary>
        protected XNamespace defaultNamespace = "urn:us:gov:treasury:irs:ir";
        protected XNamespace xsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

        public EFileIrisA2A_2025()
        {            

        }

    }
}

using System;
using System.Linq;
using System.Text;

namespace QuaveNix.EFile
{
    /// <summary>
    /// West Virginia blanks part of each RS record and builds its own RV total record in whole
    /// dollars.
    /// </summary>
    public class EFileW2_WV : EFileW2
    {
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            StateBeingFiled = "WV";
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://mytaxes.wvtax.gov";
            return eFileResponse;
        }

        protected decimal? Round(decimal? value)
        {
            // Midpoints round away from zero: 10.50 becomes 11 and -10.50 becomes -11.
            if (value.HasValue)
                return Math.Round(value.Value, MidpointRounding.AwayFromZero);
            else
                return value;
        }
        protected override StringBuilder FormatRSRecord(Data.PayeeW2 payee, string state = null)
        {
            var rs = base.FormatRSRecord(payee, state);
            // Positions 68 through 246 of each RS record become spaces.
            return rs.Remove(68, 179).Insert(68, new string(' ', 179));
        }
        /* WestVirginia does not allow decimals, so we must round to nearest whole dollar here */
        public string FormatRVAmount(decimal? value, int length)
        {
            // A null amount is written as zeros.
            if (value == null)
                value = 0;

            var wholeDecimal = Round(value).Value;
            // Zero-padded to length digits; 1234.5 with length 12 gives 000000001235.
            return wholeDecimal.ToString(new string('0', length));
        }
        /* WestVirginia does not allow decimals, so we must round to nearest whole dollar here */
        protected override StringBuilder FormatRVRecord(Data.Payer payer)
        {
            var rv = new StringBuilder();

            // Assumes the request carries WestVirginiaW2 data; any other type leaves this null and
            // the quarterly fields throw.
            var wvRequest = eFileRequest.StateSpecificData as EFileRequest.WestVirginiaW2;
            var stateTaxId = payer.StateFilings.FirstOrDefault(sf => sf.State.Equals(StateBeingFiled, System.StringComparison.CurrentCultureIgnoreCase))?.Number?.Replace("-", "");
            // Falls back to the unformatted EIN when the payer has no WV account number.
            if(string.IsNullOrWhiteSpace(stateTaxId))
            {
                stateTaxId = Utilities.UnformatTin(payer.Ein);
            }

            decimal? stateWithheld = 0;
            if (stateTotals.ContainsKey(StateBeingFiled))
                stateWithheld = stateTotals[StateBeingFiled].StateTax;

            // Header Record
            rv.Append("RV");                                            // Type of Record                        RV
            rv.Append(Utilities.SetLength(GetStateCode(StateBeingFiled), 2));               // State Code                            WV
            rv.Append("WVIT103");                                       // Fixed Value                           WVIT103
            rv.Append(string.Format("{0:0000}", eFileRequest.YearToFile));                  // Tax Year                              2015
            rv.Append(Utilities.SetLength(Utilities.UnformatTin(payer.Ein), 9, '0', false));  // Federal ID                            
            rv.Append(Utilities.SetLength(stateTaxId, 8, '0', false));   // State Tax Account Number              12341234
            rv.Append(FormatRVAmount(wvRequest.Q1TaxDue, 12));    // Q1 Qrtly Tax Due                      123456789012
            rv.Append(FormatRVAmount(wvRequest.Q2TaxDue, 12));    // Q2 Qrtly Tax Due                      123456789012
            rv.Append(FormatRVAmount(wvRequest.Q3TaxDue, 12));    // Q3 Qrtly Tax Due                      123456789012
            rv.Append(FormatRVAmount(wvRequest.Q4TaxDue, 12));    // Q4 Qrtly Tax Due                      123456789012
            // A null quarter counts as zero in the total.
            rv.Append(FormatRVAmount((wvRequest.Q1TaxDue ?? 0) + (wvRequest.Q2TaxDue ?? 0) + (wvRequest.Q3TaxDue ?? 0) + (wvRequest.Q4TaxDue ?? 0), 12)); // Total Tax Due                         123456789012
            rv.Append(string.Format("{0:000000000000}", numberOfRSRecords));            // No of RS Recs                         000000000012
            rv.Append(FormatRVAmount(stateWithheld, 12)); // Total Tax Withheld                    123456789012
            rv.Append(new string(' ', 396));                             // Filler                                
            rv.Append(EndOfLine);

            return rv;
        }
    }
}

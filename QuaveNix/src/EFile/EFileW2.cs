/*
 * Writes the SSA W-2 wage file as fixed-width 512-character records through hooks of the EFile
 * base: OnBeforeFirstPayer, then for each employer OnPayer, OnPayee per employee and
 * OnAfterLastPayee, and finally OnAfterLastPayer. The record order depends on that call order.
 * OnPayer resets the per-employer counters and dictionaries, and the RT, RU and RV formatters read
 * them, so those formatters must run after that employer's employees. GetAmounts adds each
 * employee into the totals dictionary under a key, and FormatTotal reads the totals back under the
 * same keys. CreatePayerAttachments collects each employer's count and sums into the transmittal
 * summary, which is attached as a report for the federal file only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using QuaveNix.Data;
using QuaveNix.Printing;
using QuaveNix.Printing.Reports;

namespace QuaveNix.EFile
{
    // See SSA Specifications for Filing Forms W-2 Electronically (EFW2)
    // https://www.ssa.gov/employer/efw/25efw2.pdf

    /// <summary>
    /// The EFW2 file: an RA (submitter) record, per employer an RE record, per employee an RW
    /// record (and an RO record when its amounts are used), then RT (and RU) totals; an RF record
    /// at the end. A state file (StateBeingFiled set) adds an RS record after each employee and an
    /// RV record after each employer. Every record is 512 characters plus EndOfLine; the state
    /// generators patch fields of the records at fixed offsets (0-based: a field at positions
    /// 248-267 starts at offset 247).
    /// </summary>
    public class EFileW2 : EFile
    {
        /// <summary>
        /// These three count the current employer's records and are reset in OnPayer.
        /// </summary>
        protected int numberOfRWRecords;
        protected int numberOfRORecords;
        protected int numberOfRSRecords;
        /// <summary>
        /// Reset only in OnBeforeFirstPayer, because RF counts the RW records of the whole file.
        /// </summary>
        protected int totalNumberOfRWRecords;
        /// <summary>The current employer's totals per state filed.</summary>
        protected Dictionary<string, StateTotal> stateTotals = new Dictionary<string, StateTotal>(StringComparer.CurrentCultureIgnoreCase);
        /// <summary>The current employer's totals, by the PayeeW2 amount they add up.</summary>
        protected Dictionary<string, decimal?> totals = new Dictionary<string, decimal?>();

        public class StateTotal
        {
            public string State { get; set; }
            public decimal? StateWage { get; set; }
            public decimal? StateTax { get; set; }
        }

        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://www.ssa.gov/bso/bsowelcome.htm";
            return eFileResponse;
        }

        protected override Data.EFile CreateEFile()
        {
            var eFile = base.CreateEFile();
            // A federal run is prefixed "SSA " and a state run with the state code, such as "WV ";
            // test files get "-Test" added.
            eFile.Description = (StateBeingFiled ?? "SSA") + " " + eFile.Description;
            if (eFileRequest.Test)
                eFile.Description += "-Test";
            return eFile;
        }

        #region Hooks
        protected override void OnBeforeFirstPayer(StreamWriter writer)
        {
            totalNumberOfRWRecords = 0;
            // RA is the first record of the file and is written only once.
            writer.Write(FormatRARecord().ToString());
        }

        protected override void OnPayer(StreamWriter writer, Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
        {
            numberOfRWRecords = 0;
            numberOfRORecords = 0;
            numberOfRSRecords = 0;
            // New dictionaries replace the previous employer's, so RT, RU and RV see only this
            // employer's employees.
            totals = new Dictionary<string, decimal?>();
            stateTotals = new Dictionary<string, StateTotal>(StringComparer.CurrentCultureIgnoreCase);
            writer.Write(FormatRERecord(payer).ToString());
        }

        protected override void OnPayee(StreamWriter writer, Payee payee)
        {
            var payeeW2 = (PayeeW2)payee;

            numberOfRWRecords++;
            totalNumberOfRWRecords++;
            foreach (var amount in GetAmounts(payeeW2))
            {
                // Adds the amount into the running total under its key; the first employee with a
                // given key has no entry yet, so null is passed as the running value.
                totals[amount.Key] = Decimal.Add(totals.ContainsKey(amount.Key) ? totals[amount.Key] : null, amount.Value);
            }
            writer.Write(FormatRWRecord(payeeW2).ToString());

            // RO is written only when some RO amount is nonzero, which is also what later decides
            // whether RU is written.
            if (HasROAmounts(payeeW2))
            {
                numberOfRORecords++;
                writer.Write(FormatRORecord(payeeW2).ToString());
            }

            // RS goes only into state files, and only for employees whose data includes the state
            // being filed; their state wage and tax are summed for RV.
            if (StateBeingFiled != null && PayeeIncludesStateInfo(StateBeingFiled, payeeW2))
            {
                numberOfRSRecords++;
                if (!stateTotals.TryGetValue(StateBeingFiled, out var stateTotal))
                {
                    stateTotal = new StateTotal { State = StateBeingFiled };
                    stateTotals.Add(StateBeingFiled, stateTotal);
                }
                // Uses the same GetStateWage and GetStateTax as FormatRSRecord, so the RV totals
                // match the RS records.
                stateTotal.StateWage = Decimal.Add(stateTotal.StateWage, GetStateWage(payeeW2, StateBeingFiled));
                stateTotal.StateTax = Decimal.Add(stateTotal.StateTax, GetStateTax(payeeW2, StateBeingFiled));
                writer.Write(FormatRSRecord(payeeW2, StateBeingFiled).ToString());
            }
        }

        protected override void OnAfterLastPayee(StreamWriter writer, Payer payer)
        {
            writer.Write(FormatRTRecord(payer));
            if (numberOfRORecords > 0)
            {
                writer.Write(FormatRURecord(payer).ToString());
            }
            // In a state file RV follows every employer, even one with no RS records.
            if (StateBeingFiled != null)
            {
                writer.Write(FormatRVRecord(payer).ToString());
            }
        }

        protected override void OnAfterLastPayer(StreamWriter writer)
        {
            writer.Write(FormatRFRecord().ToString());
        }

        /// <summary>
        /// One line per employer for the SSA transmittal summary (6559).
        /// </summary>
        private readonly FormSSASummaryRequest ssaSummary = new FormSSASummaryRequest();

        protected override void CreatePayerAttachments(Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
        {
            base.CreatePayerAttachments(payer, payees, eFilePayer);
            var w2s = payees.OfType<PayeeW2>().ToList();
            // Sum skips null amounts; an employer with no W-2 payees adds a line with a count of
            // 0.
            ssaSummary.Add(new FormSSASummaryRequest.SSASummaryDetail { Name = payer.Name, Ein = payer.Ein, NumberOfW2s = w2s.Count, Wages = w2s.Sum(p => p.Wages), FedTax = w2s.Sum(p => p.FedTax) });
        }

        protected override void CreateEFileAttachments(Data.EFile eFile)
        {
            base.CreateEFileAttachments(eFile);
            AttachEFile(eFile);
            // The transmittal summary (6559) goes with the federal file only.
            if (string.IsNullOrWhiteSpace(eFileRequest.State))
            {
                var transmit = eFileRequest.Transmit;
                ssaSummary.YearToFile = eFileRequest.YearToFile;
                ssaSummary.Filename = Path.GetFileName(eFileRequest.Filename);
                // Reads the size of the file on disk, so this must run after the file has been
                // written.
                ssaSummary.FileSize = new FileInfo(eFileRequest.Filename).Length;
                ssaSummary.Transmitter = transmit.Transmitter1;
                ssaSummary.Transmitter2 = transmit.Transmitter2;
                ssaSummary.TransmitterEin = transmit.TransmitterEin;
                ssaSummary.Contact = transmit.TransmitterContact;
                ssaSummary.ContactPhone = transmit.Phone;
                ssaSummary.TypeOfData = "W-2";
                AttachReport(eFile, "SSA Transmittal 6559", reportViewer => reportViewer.Run(ssaSummary));
            }
        }
        #endregion

        #region Records
        /// <summary>
        /// Submitter record, from the Transmit data: the company (38-216) and the submitter
        /// (217-395).
        /// </summary>
        protected virtual StringBuilder FormatRARecord()
        {
            var transmit = eFileRequest.Transmit;
            var record = NewRecord(512);
            // Positions are 1-based, as in the record layout the class summary gives.
            SetField(record, 1, 2, "RA");
            SetField(record, 3, 9, Utilities.UnformatTin(transmit.TransmitterEin));
            SetField(record, 12, 8, transmit.PIN);
            // The resubmission indicator is "1" only when a resubmittal value is present; that
            // value fills positions 30-35.
            SetField(record, 29, 1, string.IsNullOrWhiteSpace(transmit.Resubmittal) ? "0" : "1");
            SetField(record, 30, 6, transmit.Resubmittal);
            SetField(record, 36, 2, "99");
            SetField(record, 38, 57, transmit.Company);
            // The location line is null, so the company address carries only the delivery line.
            SetAddress(record, 95, null, transmit.Address, transmit.City, transmit.State, transmit.Zip);
            SetField(record, 217, 57, transmit.Transmitter1);
            SetAddress(record, 274, null, transmit.TransmitterAddress, transmit.TransmitterCity, transmit.TransmitterState, transmit.TransmitterZip);
            SetField(record, 396, 27, transmit.TransmitterContact);
            // Phone and fax numbers are written as digits only, through UnformatPhone.
            SetField(record, 423, 15, Utilities.UnformatPhone(transmit.Phone));
            SetField(record, 438, 5, transmit.PhoneExt);
            SetField(record, 446, 40, transmit.TransmitterEmail);
            SetField(record, 489, 10, Utilities.UnformatPhone(transmit.Fax));
            SetField(record, 500, 1, transmit.PreparerCode);
            return record.Append(EndOfLine);
        }

        /// <summary>
        /// Employer record.
        /// </summary>
        protected virtual StringBuilder FormatRERecord(Payer payer)
        {
            var record = NewRecord(512);
            SetField(record, 1, 2, "RE");
            // The tax year is written as four digits.
            SetField(record, 3, 4, string.Format("{0:0000}", eFileRequest.YearToFile));
            SetField(record, 8, 9, Utilities.UnformatTin(payer.Ein));
            // "1" only when Transmit exists and its last-filing flag is "Y".
            SetField(record, 26, 1, eFileRequest.Transmit?.LastFilingYear == "Y" ? "1" : "0");
            SetField(record, 27, 4, payer.EstablishNum);
            SetField(record, 31, 9, Utilities.UnformatTin(payer.OtherEIN));
            SetField(record, 40, 57, payer.Name);
            SetAddress(record, 97, payer.Address2, payer.Address, payer.City, payer.State, payer.Zip);
            // A blank employer kind is written as "N" and a blank employment type as "R".
            SetField(record, 174, 1, string.IsNullOrWhiteSpace(payer.EmployerKind) ? "N" : payer.EmployerKind);
            SetField(record, 219, 1, string.IsNullOrWhiteSpace(payer.EmpType) ? "R" : payer.EmpType);
            SetField(record, 221, 1, payer.SickPay == "Y" ? "1" : "0");
            SetField(record, 222, 27, payer.Contact);
            SetField(record, 249, 15, Utilities.UnformatPhone(payer.Phone));
            SetField(record, 264, 5, payer.PhoneExt);
            SetField(record, 269, 10, Utilities.UnformatPhone(payer.Fax));
            SetField(record, 279, 40, payer.Email);
            return record.Append(EndOfLine);
        }

        /// <summary>
        /// Employee wage record: boxes 1-7, 10-12 (codes C, D-H, Q, V, W, Y, AA, BB, DD, FF) and
        /// the box 13 indicators.
        /// </summary>
        protected virtual StringBuilder FormatRWRecord(PayeeW2 payee)
        {
            var record = NewRecord(512);
            SetField(record, 1, 2, "RW");
            // Fills positions 3-187 with the employee's identity and address.
            SetEmployee(record, 3, payee);
            // Each RW amount field is 11 wide; the matching RT total is 15 wide.
            SetField(record, 188, 11, FormatAmount(payee.Wages, 11));
            SetField(record, 199, 11, FormatAmount(payee.FedTax, 11));
            SetField(record, 210, 11, FormatAmount(payee.SSWage, 11));
            SetField(record, 221, 11, FormatAmount(payee.SSTax, 11));
            SetField(record, 232, 11, FormatAmount(payee.MediWage, 11));
            SetField(record, 243, 11, FormatAmount(payee.MediTax, 11));
            SetField(record, 254, 11, FormatAmount(payee.SSTip, 11));
            SetField(record, 276, 11, FormatAmount(payee.DCB, 11));
            // Box 12 amounts are summed across all four box 12 slots of the employee.
            SetField(record, 287, 11, FormatAmount(GetBox12Amount(payee, "D"), 11));
            SetField(record, 298, 11, FormatAmount(GetBox12Amount(payee, "E"), 11));
            SetField(record, 309, 11, FormatAmount(GetBox12Amount(payee, "F"), 11));
            SetField(record, 320, 11, FormatAmount(GetBox12Amount(payee, "G"), 11));
            SetField(record, 331, 11, FormatAmount(GetBox12Amount(payee, "H"), 11));
            SetField(record, 353, 11, FormatAmount(payee.NQP457, 11));
            SetField(record, 364, 11, FormatAmount(GetBox12Amount(payee, "W"), 11));
            SetField(record, 375, 11, FormatAmount(payee.NQPNon457, 11));
            SetField(record, 386, 11, FormatAmount(GetBox12Amount(payee, "Q"), 11));
            SetField(record, 408, 11, FormatAmount(GetBox12Amount(payee, "C"), 11));
            SetField(record, 419, 11, FormatAmount(GetBox12Amount(payee, "V"), 11));
            SetField(record, 430, 11, FormatAmount(GetBox12Amount(payee, "Y"), 11));
            SetField(record, 441, 11, FormatAmount(GetBox12Amount(payee, "AA"), 11));
            SetField(record, 452, 11, FormatAmount(GetBox12Amount(payee, "BB"), 11));
            SetField(record, 463, 11, FormatAmount(GetBox12Amount(payee, "DD"), 11));
            SetField(record, 474, 11, FormatAmount(GetBox12Amount(payee, "FF"), 11));
            // The box 13 indicators become "1" for "Y" and "0" otherwise.
            SetField(record, 486, 1, payee.Stat == "Y" ? "1" : "0");
            SetField(record, 488, 1, payee.PPlan == "Y" ? "1" : "0");
            SetField(record, 489, 1, payee.SickPay == "Y" ? "1" : "0");
            return record.Append(EndOfLine);
        }

        /// <summary>
        /// Employee wage record for the optional amounts: allocated tips and box 12 codes A/B, R,
        /// S, T, M, N, Z, EE, GG, HH.
        /// </summary>
        protected virtual StringBuilder FormatRORecord(PayeeW2 payee)
        {
            var record = NewRecord(512);
            SetField(record, 1, 2, "RO");
            SetField(record, 12, 11, FormatAmount(payee.AllocTip, 11));
            // Codes A and B share one field, so their amounts are added.
            SetField(record, 23, 11, FormatAmount(Decimal.Add(GetBox12Amount(payee, "A"), GetBox12Amount(payee, "B")), 11));
            SetField(record, 34, 11, FormatAmount(GetBox12Amount(payee, "R"), 11));
            SetField(record, 45, 11, FormatAmount(GetBox12Amount(payee, "S"), 11));
            SetField(record, 56, 11, FormatAmount(GetBox12Amount(payee, "T"), 11));
            SetField(record, 67, 11, FormatAmount(GetBox12Amount(payee, "M"), 11));
            SetField(record, 78, 11, FormatAmount(GetBox12Amount(payee, "N"), 11));
            SetField(record, 89, 11, FormatAmount(GetBox12Amount(payee, "Z"), 11));
            SetField(record, 111, 11, FormatAmount(GetBox12Amount(payee, "EE"), 11));
            SetField(record, 122, 11, FormatAmount(GetBox12Amount(payee, "GG"), 11));
            SetField(record, 133, 11, FormatAmount(GetBox12Amount(payee, "HH"), 11));
            return record.Append(EndOfLine);
        }

        /// <summary>
        /// State wage record of the employee for one state: the employee (10-194), the employer's
        /// state account number (248-267), state wages and tax (276-297), local wages and tax
        /// (309-330).
        /// </summary>
        protected virtual StringBuilder FormatRSRecord(PayeeW2 payee, string state = null)
        {
            var record = NewRecord(512);
            SetField(record, 1, 2, "RS");
            SetField(record, 3, 2, GetStateCode(state));
            SetEmployee(record, 10, payee);
            // Uses the payer's first state filing for this state, compared case-insensitively,
            // with hyphens removed; it is null when there is no payer or no such filing.
            SetField(record, 248, 20, payee.Payer?.StateFilings.FirstOrDefault(sf => sf.State.Equals(state, StringComparison.CurrentCultureIgnoreCase))?.Number?.Replace("-", ""));
            SetField(record, 274, 2, GetStateCode(state));
            SetField(record, 276, 11, FormatAmount(GetStateWage(payee, state), 11));
            SetField(record, 287, 11, FormatAmount(GetStateTax(payee, state), 11));
            // Both local slots are added together whatever state they belong to.
            SetField(record, 309, 11, FormatAmount(Decimal.Add(payee.LocWage1, payee.LocWage2), 11));
            SetField(record, 320, 11, FormatAmount(Decimal.Add(payee.LocTax1, payee.LocTax2), 11));
            return record.Append(EndOfLine);
        }

        /// <summary>
        /// Total record of the employer's RW records.
        /// </summary>
        protected virtual string FormatRTRecord(Payer payer)
        {
            var record = NewRecord(512);
            SetField(record, 1, 2, "RT");
            // The count is zero-padded to seven digits: 42 records give 0000042.
            SetField(record, 3, 7, string.Format("{0:0000000}", numberOfRWRecords));
            SetField(record, 10, 15, FormatTotal("Wages"));
            SetField(record, 25, 15, FormatTotal("FedTax"));
            SetField(record, 40, 15, FormatTotal("SSWage"));
            SetField(record, 55, 15, FormatTotal("SSTax"));
            SetField(record, 70, 15, FormatTotal("MediWage"));
            SetField(record, 85, 15, FormatTotal("MediTax"));
            SetField(record, 100, 15, FormatTotal("SSTip"));
            SetField(record, 130, 15, FormatTotal("DCB"));
            SetField(record, 145, 15, FormatTotal("D"));
            SetField(record, 160, 15, FormatTotal("E"));
            SetField(record, 175, 15, FormatTotal("F"));
            SetField(record, 190, 15, FormatTotal("G"));
            SetField(record, 205, 15, FormatTotal("H"));
            SetField(record, 235, 15, FormatTotal("NQP457"));
            SetField(record, 250, 15, FormatTotal("W"));
            SetField(record, 265, 15, FormatTotal("NQPNon457"));
            SetField(record, 280, 15, FormatTotal("Q"));
            SetField(record, 295, 15, FormatTotal("DD"));
            SetField(record, 310, 15, FormatTotal("C"));
            // This field holds FormatAmount(null), because no key in the totals dictionary feeds
            // it.
            SetField(record, 325, 15, FormatAmount(null, 15));
            SetField(record, 340, 15, FormatTotal("V"));
            SetField(record, 355, 15, FormatTotal("Y"));
            SetField(record, 370, 15, FormatTotal("AA"));
            SetField(record, 385, 15, FormatTotal("BB"));
            SetField(record, 400, 15, FormatTotal("FF"));
            return record.Append(EndOfLine).ToString();
        }

        /// <summary>
        /// Total record of the employer's RO records.
        /// </summary>
        protected virtual StringBuilder FormatRURecord(Payer payer)
        {
            var record = NewRecord(512);
            SetField(record, 1, 2, "RU");
            SetField(record, 3, 7, string.Format("{0:0000000}", numberOfRORecords));
            SetField(record, 10, 15, FormatTotal("AllocTip"));
            // The A and B totals are combined to match the shared field in RO.
            SetField(record, 25, 15, FormatAmount(Decimal.Add(GetTotal("A"), GetTotal("B")), 15));
            SetField(record, 40, 15, FormatTotal("R"));
            SetField(record, 55, 15, FormatTotal("S"));
            SetField(record, 70, 15, FormatTotal("T"));
            SetField(record, 85, 15, FormatTotal("M"));
            SetField(record, 100, 15, FormatTotal("N"));
            SetField(record, 115, 15, FormatTotal("Z"));
            SetField(record, 145, 15, FormatTotal("EE"));
            SetField(record, 160, 15, FormatTotal("GG"));
            SetField(record, 175, 15, FormatTotal("HH"));
            return record.Append(EndOfLine);
        }

        /// <summary>
        /// State total record (its layout after position 2 is the state's): the number of RS
        /// records and the state wage and tax totals of the employer.
        /// </summary>
        protected virtual StringBuilder FormatRVRecord(Payer payer)
        {
            // With no RS record for this employer, stateTotal is null, so both amounts format as
            // null and the count is 0000000.
            stateTotals.TryGetValue(StateBeingFiled, out var stateTotal);
            var record = NewRecord(512);
            SetField(record, 1, 2, "RV");
            SetField(record, 3, 7, string.Format("{0:0000000}", numberOfRSRecords));
            SetField(record, 10, 15, FormatAmount(stateTotal?.StateWage, 15));
            SetField(record, 25, 15, FormatAmount(stateTotal?.StateTax, 15));
            return record.Append(EndOfLine);
        }

        /// <summary>
        /// Final record: the number of RW records in the file.
        /// </summary>
        protected virtual StringBuilder FormatRFRecord()
        {
            var record = NewRecord(512);
            SetField(record, 1, 2, "RF");
            // The file-wide count is padded to nine digits: 1234 gives 000001234.
            SetField(record, 8, 9, string.Format("{0:000000000}", totalNumberOfRWRecords));
            return record.Append(EndOfLine);
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The employee's SSN, name (first, middle, last, suffix) and address, 185 positions from
        /// the given one (RW 3-187, RS 10-194).
        /// </summary>
        private void SetEmployee(StringBuilder record, int position, PayeeW2 payee)
        {
            // The payee's single name field is split into first, middle, last and suffix.
            var name = Utilities.ParseName(payee.Name);
            // A missing TIN is written as nine zeros.
            SetField(record, position, 9, Utilities.UnformatTin(payee.Tin) ?? new string('0', 9));
            SetField(record, position + 9, 15, name.FirstName);
            SetField(record, position + 24, 15, name.MiddleName);
            SetField(record, position + 39, 20, name.LastName);
            SetField(record, position + 59, 4, name.Suffix);
            // The address starts 63 positions in, so the RW record (employee at 3) puts it at 66
            // and RS (employee at 10) at 73.
            SetAddress(record, position + 63, payee.Address2, payee.Address, payee.City, payee.State, payee.Zip);
        }

        /// <summary>
        /// Location and delivery address (2 × 22), city (22), state (2), ZIP (5) and extension (4),
        /// then the foreign state/province (23), postal code (15) and country (2), 122 positions
        /// from the given one. A Canadian address goes in the foreign fields.
        /// </summary>
        private void SetAddress(StringBuilder record, int position, string location, string delivery, string city, string state, string zip)
        {
            SetField(record, position, 22, location);
            SetField(record, position + 22, 22, delivery);
            SetField(record, position + 44, 22, city);
            // For a Canadian province, the province, postal code and "CA" go in the foreign
            // fields, and the domestic state and ZIP fields are left unset.
            if (IsCanadianProvince(state))
            {
                SetField(record, position + 82, 23, state);
                SetField(record, position + 105, 15, zip);
                SetField(record, position + 120, 2, "CA");
            }
            else
            {
                var unformattedZip = Utilities.UnformatZip(zip);
                SetField(record, position + 66, 2, state);
                SetField(record, position + 68, 5, unformattedZip);
                // Anything past five characters of the unformatted ZIP goes to the extension: nine
                // characters 123456789 give 12345 and 6789.
                SetField(record, position + 73, 4, unformattedZip?.Length > 5 ? unformattedZip.Substring(5) : null);
            }
        }

        /// <summary>
        /// The box 12 amount of a code (the four box 12 slots added).
        /// </summary>
        protected static decimal? GetBox12Amount(PayeeW2 payee, string code)
        {
            // The code comparison ignores case, and a code found in two slots adds both amounts; a
            // code found in no slot gives null, not zero.
            decimal? amount = null;
            if (string.Equals(payee.BoxCode1, code, StringComparison.CurrentCultureIgnoreCase)) amount = Decimal.Add(amount, payee.BoxAmt1);
            if (string.Equals(payee.BoxCode2, code, StringComparison.CurrentCultureIgnoreCase)) amount = Decimal.Add(amount, payee.BoxAmt2);
            if (string.Equals(payee.BoxCode3, code, StringComparison.CurrentCultureIgnoreCase)) amount = Decimal.Add(amount, payee.BoxAmt3);
            if (string.Equals(payee.BoxCode4, code, StringComparison.CurrentCultureIgnoreCase)) amount = Decimal.Add(amount, payee.BoxAmt4);
            return amount;
        }

        /// <summary>
        /// An employee with the same state in both slots gets both wages added; a state found in
        /// neither slot gives null.
        /// </summary>
        protected static decimal? GetStateWage(PayeeW2 payee, string state)
        {
            decimal? amount = null;
            if (string.Equals(payee.St1, state, StringComparison.CurrentCultureIgnoreCase)) amount = Decimal.Add(amount, payee.StWage1);
            if (string.Equals(payee.St2, state, StringComparison.CurrentCultureIgnoreCase)) amount = Decimal.Add(amount, payee.StWage2);
            return amount;
        }

        protected static decimal? GetStateTax(PayeeW2 payee, string state)
        {
            decimal? amount = null;
            if (string.Equals(payee.St1, state, StringComparison.CurrentCultureIgnoreCase)) amount = Decimal.Add(amount, payee.StTax1);
            if (string.Equals(payee.St2, state, StringComparison.CurrentCultureIgnoreCase)) amount = Decimal.Add(amount, payee.StTax2);
            return amount;
        }

        /// <summary>
        /// The amounts the RT and RU records total, keyed by field name or box 12 code.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, decimal?>> GetAmounts(PayeeW2 payee)
        {
            yield return new KeyValuePair<string, decimal?>("Wages", payee.Wages);
            yield return new KeyValuePair<string, decimal?>("FedTax", payee.FedTax);
            yield return new KeyValuePair<string, decimal?>("SSWage", payee.SSWage);
            yield return new KeyValuePair<string, decimal?>("SSTax", payee.SSTax);
            yield return new KeyValuePair<string, decimal?>("MediWage", payee.MediWage);
            yield return new KeyValuePair<string, decimal?>("MediTax", payee.MediTax);
            yield return new KeyValuePair<string, decimal?>("SSTip", payee.SSTip);
            yield return new KeyValuePair<string, decimal?>("DCB", payee.DCB);
            yield return new KeyValuePair<string, decimal?>("NQP457", payee.NQP457);
            yield return new KeyValuePair<string, decimal?>("NQPNon457", payee.NQPNon457);
            yield return new KeyValuePair<string, decimal?>("AllocTip", payee.AllocTip);
            // Every code in Box12Codes is totalled, which covers every code that RT and RU read.
            foreach (var code in Box12Codes)
            {
                yield return new KeyValuePair<string, decimal?>(code, GetBox12Amount(payee, code));
            }
        }

        /// <summary>
        /// These strings double as keys in the totals dictionary, so they must match the keys
        /// FormatRTRecord and FormatRURecord pass to FormatTotal.
        /// </summary>
        private static readonly string[] Box12Codes = { "A", "B", "C", "D", "E", "F", "G", "H", "M", "N", "Q", "R", "S", "T", "V", "W", "Y", "Z", "AA", "BB", "DD", "EE", "FF", "GG", "HH" };

        /// <summary>
        /// These must match the box 12 codes FormatRORecord writes; HasROAmounts uses them to
        /// decide whether an RO record is written.
        /// </summary>
        private static readonly string[] ROBox12Codes = { "A", "B", "R", "S", "T", "M", "N", "Z", "EE", "GG", "HH" };

        /// <summary>
        /// Whether the employee has an amount the RO record carries.
        /// </summary>
        private static bool HasROAmounts(PayeeW2 payee)
        {
            // Null amounts count as zero, and any nonzero amount, negative ones included, makes
            // the employee get an RO record.
            return (payee.AllocTip ?? 0) != 0 || ROBox12Codes.Any(code => (GetBox12Amount(payee, code) ?? 0) != 0);
        }

        private decimal? GetTotal(string key)
        {
            // A key that no employee added gives null.
            return totals.TryGetValue(key, out var total) ? total : null;
        }

        private string FormatTotal(string key)
        {
            return FormatAmount(GetTotal(key), 15);
        }
        #endregion
    }
}

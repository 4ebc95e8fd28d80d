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
    // See IRS Publication 1220
    // https://www.irs.gov/pub/irs-pdf/p1220.pdf

    /// <summary>
    /// The FIRE file of Publication 1220: a T record, per payer (and payee condition) an A record,
    /// one B record per payee, a C record and, for combined federal/state filing, K records; an F
    /// record at the end. Every record is 748 characters plus EndOfLine (positions 749-750). The
    /// state generators derive from this class and patch fields of its records at fixed offsets
    /// (0-based: a field at positions 663-722 starts at offset 662).
    /// </summary>
    public class EFile1220 : EFile
    {
        /// <summary>
        /// The state slot of a payer's state filings that holds its Iowa number.
        /// </summary>
        protected const string IowaStateBENCode = "IA";

        /// <summary>
        /// Set by each state generator before the base CreateEFile: K records (state totals)
        /// follow each C record. A federal file writes them for payers in the combined
        /// federal/state filing program.
        /// </summary>
        protected bool IncludeKRecords;

        /// <summary>B records of the current payer.</summary>
        protected int numberOfPayees;
        /// <summary>B records of the whole file.</summary>
        protected int totalNumberOfPayees;
        protected int numberOfARecords;
        /// <summary>The sequence number of the last record written.</summary>
        protected int recordSequencyNumber;
        /// <summary>The current payer's totals of the 18 payment amounts.</summary>
        protected decimal?[] controlTotals;
        /// <summary>The current payer's totals per state its payees report.</summary>
        protected Dictionary<string, StateTotal> stateTotals = new Dictionary<string, StateTotal>(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>The amount codes of the current payer (A record positions 28-45).</summary>
        private string amountCodes;
        /// <summary>Where the total number of payees goes in the T record, written before it is known.</summary>
        private long totalNumberOfPayeesPosition;

        /// <summary>
        /// The payment amount codes in the order of the 18 amount fields of the B record.
        /// </summary>
        protected const string AmountCodes = "123456789ABCDEFGHJ";

        public class StateTotal
        {
            public string State { get; set; }
            /// <summary>The combined federal/state code of the state (K record positions 747-748).</summary>
            public string StateCode { get; set; }
            public int NumberOfPayees { get; set; }
            public decimal?[] ControlTotals { get; set; } = new decimal?[18];
            public decimal? StateIncome { get; set; }
            public decimal? StateIncomeTax { get; set; }
            public decimal? LocalIncomeTax { get; set; }
        }

        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://fire.irs.gov";
            return eFileResponse;
        }

        protected override Data.EFile CreateEFile()
        {
            var eFile = base.CreateEFile();
            eFile.Description = (StateBeingFiled ?? "IRS FIRE") + " " + eFile.Description;
            if (eFileRequest.Extension)
            {
                eFile.Description += "-Extension";
            }
            else
            {
                if (eFileRequest.IncludeOriginal)
                    eFile.Description += "-Original";
                if (eFileRequest.IncludeCorrected || eFileRequest.Include2nd)
                    eFile.Description += "-Amended";
                if (eFileRequest.Replacement)
                    eFile.Description += "-Replacement";
                if (eFileRequest.Test)
                    eFile.Description += "-Test";
            }
            return eFile;
        }

        /// <summary>
        /// The two-digit code of the Combined Federal/State Filing Program, or empty for a state
        /// outside it.
        /// </summary>
        protected override string GetStateCode(string state)
        {
            return Utilities.GetIRSStateCodes().FirstOrDefault(c => string.Equals(c.Value, state, StringComparison.CurrentCultureIgnoreCase)).Key ?? string.Empty;
        }

        #region Hooks
        protected override void OnBeforeFirstPayer(StreamWriter writer)
        {
            totalNumberOfPayees = 0;
            numberOfARecords = 0;
            recordSequencyNumber = 0;

            recordSequencyNumber++;
            var tRecord = FormatTRecord();
            writer.Flush();
            totalNumberOfPayeesPosition = writer.BaseStream.Position + writer.Encoding.GetByteCount(tRecord.Substring(0, 295));
            writer.Write(tRecord);
        }

        protected override void OnPayer(StreamWriter writer, Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
        {
            numberOfPayees = 0;
            controlTotals = new decimal?[18];
            stateTotals = new Dictionary<string, StateTotal>(StringComparer.CurrentCultureIgnoreCase);

            // A code is listed when any payee of the group reports that amount.
            var amounts = payees.Select(p => ((IFIRESystemPayee)p).GetPaymentAmounts()).ToList();
            amountCodes = new string(AmountCodes.Where((code, i) => amounts.Any(a => i < a.Length && a[i] != null)).ToArray());

            numberOfARecords++;
            recordSequencyNumber++;
            writer.Write(FormatARecord(payer));
        }

        protected override void OnPayee(StreamWriter writer, Payee payee)
        {
            var paymentAmounts = ((IFIRESystemPayee)payee).GetPaymentAmounts();

            numberOfPayees++;
            totalNumberOfPayees++;
            AddAmounts(controlTotals, paymentAmounts);

            // One state total per state the payee reports, the amounts of both slots added.
            foreach (var state in GetPayeeStates(payee))
            {
                if (StateBeingFiled != null && !string.Equals(state, StateBeingFiled, StringComparison.CurrentCultureIgnoreCase))
                    continue;
                if (!stateTotals.TryGetValue(state, out var stateTotal))
                {
                    stateTotal = new StateTotal { State = state, StateCode = GetStateCode(state) };
                    stateTotals.Add(state, stateTotal);
                }
                stateTotal.NumberOfPayees++;
                AddAmounts(stateTotal.ControlTotals, paymentAmounts);
                stateTotal.StateIncome = Decimal.Add(stateTotal.StateIncome, GetStateAmount(payee, state, "StIncome", "StDist", "StWinnings"));
                stateTotal.StateIncomeTax = Decimal.Add(stateTotal.StateIncomeTax, GetStateAmount(payee, state, "StTax"));
                stateTotal.LocalIncomeTax = Decimal.Add(stateTotal.LocalIncomeTax, GetStateAmount(payee, state, "LocalTax"));
            }

            recordSequencyNumber++;
            writer.Write(FormatBRecord(payee, paymentAmounts));
        }

        protected override void OnAfterLastPayee(StreamWriter writer, Payer payer)
        {
            recordSequencyNumber++;
            writer.Write(FormatCRecord(numberOfPayees, controlTotals));

            if (IncludeKRecords || (StateBeingFiled == null && payer.FedStateFiling == "Y"))
            {
                foreach (var stateTotal in stateTotals.Values.Where(t => !string.IsNullOrEmpty(t.StateCode)))
                {
                    recordSequencyNumber++;
                    writer.Write(FormatKRecord(stateTotal));
                }
            }
        }

        protected override void OnAfterLastPayer(StreamWriter writer)
        {
            recordSequencyNumber++;
            writer.Write(FormatFRecord());

            // The T record went out before the payees were counted; its total goes in now.
            writer.Flush();
            var countBytes = writer.Encoding.GetBytes(string.Format("{0:00000000}", totalNumberOfPayees));
            writer.BaseStream.Position = totalNumberOfPayeesPosition;
            writer.BaseStream.Write(countBytes, 0, countBytes.Length);
            writer.BaseStream.Seek(0, SeekOrigin.End);
        }

        protected override void CreateEFileAttachments(Data.EFile eFile)
        {
            base.CreateEFileAttachments(eFile);
            AttachEFile(eFile);
            // The transmittal summary (4804) goes with the federal file only.
            if (string.IsNullOrWhiteSpace(eFileRequest.State))
            {
                var summary = new FormIRSSummaryRequest
                {
                    YearToFile = eFileRequest.YearToFile,
                    TCCNumber = eFileRequest.Transmit.TCC,
                    Original = eFileRequest.IncludeOriginal,
                    Replacement = eFileRequest.Replacement,
                    Correction = eFileRequest.IncludeCorrected,
                    Second = eFileRequest.Include2nd,
                    Test = eFileRequest.Test,
                    NumberOf1099Payers = eFile.EFilePayers.Count,
                    NumberOf1099Payees = eFile.EFilePayers.Sum(p => p.NumberOfPayees ?? 0),
                    Filename = Path.GetFileName(eFileRequest.Filename),
                    FileSize = new FileInfo(eFileRequest.Filename).Length,
                    Transmitter = eFileRequest.Transmit.Transmitter1
                };
                AttachReport(eFile, "IRS Transmittal Summary", reportViewer => reportViewer.Run(summary));
            }
        }
        #endregion

        #region Records
        /// <summary>
        /// Transmitter record.
        /// </summary>
        protected virtual string FormatTRecord()
        {
            var transmit = eFileRequest.Transmit;
            var record = NewRecord(748);
            SetField(record, 1, 1, "T");
            SetField(record, 2, 4, FormatYear());
            SetField(record, 6, 1, eFileRequest.YearToFile < Utilities.CurrentYear ? "P" : " ");
            SetField(record, 7, 9, Utilities.UnformatTin(transmit.TransmitterEin));
            SetField(record, 16, 5, transmit.TCC);
            SetField(record, 28, 1, eFileRequest.Test ? "T" : " ");
            SetField(record, 29, 1, transmit.ForeignCorp == "Y" ? "1" : " ");
            SetField(record, 30, 40, transmit.Transmitter1);
            SetField(record, 70, 40, transmit.Transmitter2);
            SetField(record, 110, 40, transmit.Company);
            SetField(record, 150, 40, transmit.Company?.Length > 40 ? transmit.Company.Substring(40) : null);
            SetField(record, 190, 40, transmit.Address);
            SetField(record, 230, 40, transmit.City);
            SetField(record, 270, 2, transmit.State);
            SetField(record, 272, 9, Utilities.UnformatZip(transmit.Zip));
            // 296-303: total number of payees, filled in once the file is written.
            SetField(record, 296, 8, new string('0', 8));
            SetField(record, 304, 40, transmit.TransmitterContact);
            SetField(record, 344, 15, Utilities.UnformatPhone(transmit.Phone) + transmit.PhoneExt);
            SetField(record, 359, 50, transmit.TransmitterEmail);
            SetField(record, 500, 8, FormatSequenceNumber());
            // Vendor: the software that made the file.
            SetField(record, 518, 1, "V");
            SetField(record, 519, 40, "QUAVENIX");
            SetField(record, 650, 40, "ALEX GARMERIA");
            SetField(record, 690, 15, "5555550100");
            return record.ToString() + EndOfLine;
        }

        /// <summary>
        /// Payer record, with the type of return and the amount codes of the payer's payees.
        /// </summary>
        protected virtual string FormatARecord(Payer payer)
        {
            var record = NewRecord(748);
            SetField(record, 1, 1, "A");
            SetField(record, 2, 4, FormatYear());
            SetField(record, 6, 1, payer.FedStateFiling == "Y" ? "1" : " ");
            SetField(record, 12, 9, Utilities.UnformatTin(payer.Ein));
            SetField(record, 21, 4, payer.NameControl);
            SetField(record, 25, 1, eFileRequest.Transmit?.LastFilingYear == "Y" ? "1" : " ");
            SetField(record, 26, 2, GetTypeOfReturn(payer.FileType));
            SetField(record, 28, 18, amountCodes);
            SetField(record, 52, 1, payer.ForeignCorp == "Y" ? "1" : " ");
            SetField(record, 53, 40, payer.Name);
            SetField(record, 93, 40, payer.Name2);
            SetField(record, 133, 1, payer.TransAgent == "Y" ? "1" : "0");
            SetField(record, 134, 40, JoinAddress(payer.Address, payer.Address2));
            SetField(record, 174, 40, payer.City);
            SetField(record, 214, 2, payer.State);
            SetField(record, 216, 9, Utilities.UnformatZip(payer.Zip));
            SetField(record, 225, 15, Utilities.UnformatPhone(payer.Phone) + payer.PhoneExt);
            SetField(record, 500, 8, FormatSequenceNumber());
            return record.ToString() + EndOfLine;
        }

        /// <summary>
        /// Payee record: the 18 payment amounts at 55-270, the payee's name and address, and the
        /// fields of its form at 544-748.
        /// </summary>
        protected virtual string FormatBRecord(Payee payee, decimal?[] paymentAmounts)
        {
            var record = NewRecord(748);
            SetField(record, 1, 1, "B");
            SetField(record, 2, 4, FormatYear());
            // One-transaction corrections are "G", the second of a two-transaction correction "C".
            SetField(record, 6, 1, payee.Corrected == Payee.Correcteds.Corrected ? "G" : payee.Corrected == Payee.Correcteds.Second ? "C" : " ");
            SetField(record, 7, 4, payee.NameControl);
            SetField(record, 11, 1, payee.TinType == Item.TinTypes.EIN || payee.TinType == Item.TinTypes.SSN ? payee.TinType : " ");
            SetField(record, 12, 9, Utilities.UnformatTin(payee.Tin));
            SetField(record, 21, 20, payee.Account);
            SetField(record, 41, 4, payee.Payer?.OfficeCode);
            for (int i = 0; i < 18; i++)
            {
                SetField(record, 55 + 12 * i, 12, FormatAmount(i < paymentAmounts.Length ? paymentAmounts[i] : null));
            }
            SetField(record, 288, 40, payee.Name);
            SetField(record, 328, 40, payee.Name2);
            SetField(record, 368, 40, JoinAddress(payee.Address, payee.Address2));
            if (IsCanadianProvince(payee.State))
            {
                // A foreign address: city, province and postal code all go in the city field.
                SetField(record, 287, 1, "1");
                SetField(record, 448, 40, string.Join(" ", new[] { payee.City, payee.State, payee.Zip }.Where(s => !string.IsNullOrWhiteSpace(s))));
            }
            else
            {
                SetField(record, 448, 40, payee.City);
                SetField(record, 488, 2, payee.State);
                SetField(record, 490, 9, Utilities.UnformatZip(payee.Zip));
            }
            SetField(record, 500, 8, FormatSequenceNumber());
            SetFormFields(record, payee);
            return record.ToString() + EndOfLine;
        }

        /// <summary>
        /// End of Payer record: the number of payees and the 18 control totals.
        /// </summary>
        protected virtual string FormatCRecord(int numberOfPayees, decimal?[] controlTotals)
        {
            var record = NewRecord(748);
            SetField(record, 1, 1, "C");
            SetField(record, 2, 8, string.Format("{0:00000000}", numberOfPayees));
            for (int i = 0; i < 18; i++)
            {
                SetField(record, 16 + 18 * i, 18, FormatAmount(controlTotals[i], 18));
            }
            SetField(record, 500, 8, FormatSequenceNumber());
            return record.ToString() + EndOfLine;
        }

        /// <summary>
        /// State Totals record of the Combined Federal/State Filing Program.
        /// </summary>
        protected virtual string FormatKRecord(StateTotal stateTotal)
        {
            var record = NewRecord(748);
            SetField(record, 1, 1, "K");
            SetField(record, 2, 8, string.Format("{0:00000000}", stateTotal.NumberOfPayees));
            for (int i = 0; i < 18; i++)
            {
                SetField(record, 16 + 18 * i, 18, FormatAmount(stateTotal.ControlTotals[i], 18));
            }
            SetField(record, 500, 8, FormatSequenceNumber());
            SetField(record, 707, 18, FormatAmount(stateTotal.StateIncomeTax, 18));
            SetField(record, 725, 18, FormatAmount(stateTotal.LocalIncomeTax, 18));
            SetField(record, 747, 2, stateTotal.StateCode);
            return record.ToString() + EndOfLine;
        }

        /// <summary>
        /// End of Transmission record. The total number of payees is in the T record, so 50-57
        /// stay blank.
        /// </summary>
        protected virtual string FormatFRecord()
        {
            var record = NewRecord(748);
            SetField(record, 1, 1, "F");
            SetField(record, 2, 8, string.Format("{0:00000000}", numberOfARecords));
            SetField(record, 10, 21, new string('0', 21));
            SetField(record, 500, 8, FormatSequenceNumber());
            return record.ToString() + EndOfLine;
        }

        /// <summary>
        /// Positions 544-748 of the B record, which differ by form: indicators, dates and codes,
        /// special data entries (663-722), state and local income tax withheld (723-734, 735-746)
        /// and the combined federal/state code (747-748).
        /// </summary>
        protected virtual void SetFormFields(StringBuilder record, Payee payee)
        {
            var payer = payee.Payer;
            string secondTinNotice = payee.TinNot == "Y" ? "2" : " ";
            string fatca = payer?.Fatca == "Y" ? "1" : " ";
            bool hasStateFields = true;
            bool combinedFederalState = true;

            switch (payee)
            {
                case Payee1099MISC misc:
                    SetField(record, 544, 1, secondTinNotice);
                    SetField(record, 547, 1, misc.Sales == "Y" ? "1" : " ");
                    SetField(record, 548, 1, fatca);
                    break;
                case Payee1099NEC nec:
                    SetField(record, 544, 1, secondTinNotice);
                    SetField(record, 547, 1, nec.Sales == "Y" ? "1" : " ");
                    break;
                case Payee1099R r:
                    SetField(record, 545, 2, r.Category);
                    SetField(record, 547, 1, r.TaNotDet == "Y" ? "1" : " ");
                    SetField(record, 548, 1, r.IraSep == "Y" ? "1" : " ");
                    SetField(record, 549, 1, r.TotDist == "Y" ? "1" : " ");
                    SetField(record, 550, 2, r.Perc != null ? string.Format("{0:00}", Math.Min(99, Math.Round(r.Perc.Value))) : null);
                    SetField(record, 552, 4, r.RothYear);
                    SetField(record, 556, 1, fatca);
                    SetField(record, 557, 8, r.DateOfPayment?.ToString("yyyyMMdd"));
                    break;
                case PayeeW2G w2g:
                    SetField(record, 544, 1, w2g.Wager);
                    SetField(record, 545, 8, w2g.DateWon?.ToString("yyyyMMdd"));
                    SetField(record, 553, 15, w2g.TransNum);
                    SetField(record, 568, 5, w2g.Race);
                    SetField(record, 573, 5, w2g.Cashier);
                    SetField(record, 578, 5, w2g.Window);
                    SetField(record, 583, 15, w2g.Id1);
                    SetField(record, 598, 15, w2g.Id2);
                    combinedFederalState = false;
                    break;
                case Payee1099DIV div:
                    SetField(record, 544, 1, secondTinNotice);
                    SetField(record, 547, 40, div.ForeignCountry);
                    SetField(record, 587, 1, fatca);
                    break;
                case Payee1099INT interest:
                    SetField(record, 544, 1, secondTinNotice);
                    SetField(record, 547, 40, interest.ForeignCountry);
                    SetField(record, 587, 13, interest.Cusip);
                    SetField(record, 600, 1, fatca);
                    break;
                case Payee1099G g:
                    SetField(record, 544, 1, secondTinNotice);
                    SetField(record, 547, 1, g.Trade == "Y" ? "1" : " ");
                    SetField(record, 548, 4, g.YearCode);
                    break;
                case Payee1099K k:
                    SetField(record, 544, 1, secondTinNotice);
                    SetField(record, 547, 1, k.FilerType);
                    SetField(record, 548, 1, k.PaymentType);
                    SetField(record, 549, 13, Utilities.SetLength(k.PurchaseTrans, 13, '0'));
                    SetField(record, 565, 40, k.PseName);
                    SetField(record, 605, 15, Utilities.UnformatPhone(k.PsePhone));
                    SetField(record, 620, 4, k.MerchantCode);
                    break;
                case Payee1099B b:
                    SetField(record, 544, 1, secondTinNotice);
                    SetField(record, 547, 1, b.NonCovered == "Y" ? "1" : " ");
                    SetField(record, 548, 1, b.ShortTerm == "Y" ? "1" : b.LongTerm == "Y" ? "2" : b.Ordinary == "Y" ? "3" : " ");
                    SetField(record, 549, 1, b.GpInd == "Y" ? "1" : " ");
                    SetField(record, 550, 8, b.SDate?.ToString("yyyyMMdd"));
                    SetField(record, 558, 13, b.Cusip);
                    SetField(record, 571, 39, b.Description);
                    SetField(record, 610, 8, b.AcqDate?.ToString("yyyyMMdd"));
                    SetField(record, 618, 1, b.NoLoss == "Y" ? "1" : " ");
                    SetField(record, 619, 1, b.Form8949Code);
                    SetField(record, 620, 1, b.Collectibles == "Y" ? "1" : " ");
                    SetField(record, 621, 1, fatca);
                    SetField(record, 622, 1, b.QOF == "Y" ? "1" : " ");
                    break;
                case Payee1099OID oid:
                    SetField(record, 544, 1, secondTinNotice);
                    SetField(record, 547, 39, oid.Description);
                    SetField(record, 586, 1, fatca);
                    break;
                case Payee1099PATR patr:
                    SetField(record, 544, 1, secondTinNotice);
                    hasStateFields = false;
                    break;
                default:
                    hasStateFields = false;
                    combinedFederalState = false;
                    break;
            }

            SetField(record, 663, 60, payee.Special);

            if (hasStateFields)
            {
                // The state filed, or for a federal file the first state the payee reports.
                var state = StateBeingFiled ?? GetPayeeStates(payee).FirstOrDefault();
                if (state != null)
                {
                    SetField(record, 723, 12, FormatAmount(GetStateAmount(payee, state, "StTax")));
                    SetField(record, 735, 12, FormatAmount(GetStateAmount(payee, state, "LocalTax")));
                    if (combinedFederalState && payer?.FedStateFiling == "Y")
                    {
                        SetField(record, 747, 2, GetStateCode(state));
                    }
                }
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The Type of Return code (A record positions 26-27) of a payer's file type.
        /// </summary>
        protected string GetTypeOfReturn(string fileType)
        {
            switch (fileType)
            {
                case "1097BTC": return "BT";
                case "1098": return "3";
                case "1098C": return "X";
                case "1098E": return "2";
                case "1098F": return "FF";
                case "1098Q": return "QT";
                case "1098T": return "8";
                case "1099A": return "4";
                case "1099B": return "B";
                case "1099C": return "5";
                case "1099CAP": return "P";
                case "1099DIV": return "1";
                case "1099G": return "F";
                case "1099INT": return "6";
                case "1099K": return "MC";
                case "1099LS": return "LS";
                case "1099LTC": return "T";
                case "1099MISC": return "A";
                case "1099NEC": return "NE";
                case "1099OID": return "D";
                case "1099PATR": return "7";
                case "1099Q": return "Q";
                case "1099R": return "9";
                case "1099S": return "S";
                case "1099SA": return "M";
                case "1099SB": return "SB";
                case "3921": return "N";
                case "3922": return "Z";
                case "5498": return "L";
                case "5498ESA": return "V";
                case "5498SA": return "K";
                case "W2G": return "W";
                default: throw new NotSupportedException(string.Format("Form {0} can not be E-Filed to the FIRE system.", fileType));
            }
        }

        /// <summary>
        /// The states in the payee's state slots (St1, St2), each once.
        /// </summary>
        protected IEnumerable<string> GetPayeeStates(Payee payee)
        {
            return new[] { "St1", "St2" }
                .Select(name => payee.GetType().GetProperty(name)?.GetValue(payee) as string)
                .Where(state => !string.IsNullOrWhiteSpace(state))
                .Distinct(StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// The sum of an amount over the payee's state slots that name the state, e.g. "StTax"
        /// adds StTax1 and StTax2; the first of several names the form has is used.
        /// </summary>
        protected decimal? GetStateAmount(Payee payee, string state, params string[] names)
        {
            decimal? amount = null;
            for (int slot = 1; slot <= 2; slot++)
            {
                var slotState = payee.GetType().GetProperty("St" + slot)?.GetValue(payee) as string;
                if (!string.Equals(slotState, state, StringComparison.CurrentCultureIgnoreCase))
                    continue;
                var property = names.Select(name => payee.GetType().GetProperty(name + slot)).FirstOrDefault(p => p != null);
                if (property != null)
                    amount = Decimal.Add(amount, (decimal?)property.GetValue(payee));
            }
            return amount;
        }

        protected static void AddAmounts(decimal?[] totals, decimal?[] amounts)
        {
            for (int i = 0; i < totals.Length && i < amounts.Length; i++)
            {
                if (amounts[i] != null)
                    totals[i] = (totals[i] ?? 0) + amounts[i];
            }
        }

        protected string FormatYear()
        {
            return string.Format("{0:0000}", eFileRequest.YearToFile);
        }

        protected string FormatSequenceNumber()
        {
            return string.Format("{0:00000000}", recordSequencyNumber);
        }

        protected static string JoinAddress(string address, string address2)
        {
            return string.IsNullOrWhiteSpace(address2) ? address : address + " " + address2;
        }
        #endregion
    }
}

/*
 * Writes the Publication 1187 FIRE file for Forms 1042-S by overriding the EFile base class hooks.
 * OnBeforeFirstPayer writes the T record, OnPayer a W record per withholding agent, OnPayee a Q
 * record per recipient, OnAfterLastPayee a C record and OnAfterLastPayer the F record. Counts and
 * totals live in fields: per-agent ones are reset in OnPayer and file-wide ones in
 * OnBeforeFirstPayer, so the hooks must be called in that nested order. Every Format method stamps
 * recordSequencyNumber into positions 1013–1020, so each hook advances it before formatting. The
 * finished file is then attached to the Data.EFile, and a federal file also gets a transmittal
 * summary report.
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
    // See IRS Publication 1187
    // https://www.irs.gov/pub/irs-pdf/p1187.pdf

    /// <summary>
    /// The FIRE file of Publication 1187 for Forms 1042-S: a T record, per withholding agent (and
    /// payee condition) a W record, one Q record per recipient and a C record; an F record at the
    /// end. Every record is 1020 characters plus EndOfLine.
    /// </summary>
    public class EFile1187 : EFile
    {
        /// <summary>
        /// Q records written under the current W record; reset in OnPayer and written to the C
        /// record.
        /// </summary>
        protected int numberOfPayees;
        /// <summary>
        /// W records written in the whole file; written to the F record.
        /// </summary>
        protected int numberOfWRecords;
        /// <summary>
        /// Q records written in the whole file; written to the F record.
        /// </summary>
        protected int totalNumberOfPayees;
        /// <summary>The sequence number of the last record written.</summary>
        protected int recordSequencyNumber;
        /// <summary>
        /// Per-agent running sum of the payees' GrossIncome, set back to null in OnPayer and
        /// written to the C record.
        /// </summary>
        protected decimal? totalGrossIncome;
        /// <summary>
        /// Per-agent running sum of the payees' FedTax, set back to null in OnPayer and written to
        /// the C record.
        /// </summary>
        protected decimal? totalWithholding;
        /// <summary>"0" for the original returns of a withholding agent, "1" for amended ones.</summary>
        private string returnTypeIndicator;

        /// <summary>
        /// Builds the response through the base and sets its WebSite to the FIRE site.
        /// </summary>
        public override EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            var eFileResponse = base.CreateEFile(eFileRequest);
            eFileResponse.WebSite = "https://fire.irs.gov";
            return eFileResponse;
        }

        /// <summary>
        /// Appends one suffix per request flag, and the suffixes combine. For example, Original
        /// plus Test gives "IRS FIRE " + description + "-Original-Test". IncludeCorrected and
        /// Include2nd together still add a single "-Amended".
        /// </summary>
        protected override Data.EFile CreateEFile()
        {
            var eFile = base.CreateEFile();
            eFile.Description = "IRS FIRE " + eFile.Description;
            if (eFileRequest.IncludeOriginal)
                eFile.Description += "-Original";
            if (eFileRequest.IncludeCorrected || eFileRequest.Include2nd)
                eFile.Description += "-Amended";
            if (eFileRequest.Replacement)
                eFile.Description += "-Replacement";
            if (eFileRequest.Test)
                eFile.Description += "-Test";
            return eFile;
        }

        #region Hooks
        /// <summary>
        /// Sets the sequence to 1 without incrementing, because the T record is always the first
        /// record. Every later hook increments before writing.
        /// </summary>
        protected override void OnBeforeFirstPayer(StreamWriter writer)
        {
            totalNumberOfPayees = 0;
            numberOfWRecords = 0;
            recordSequencyNumber = 1;
            writer.Write(FormatTRecord());
        }

        /// <summary>
        /// Opens a withholding agent: resets the per-agent count and totals, then sets
        /// returnTypeIndicator for FormatWRecord to read. That indicator is "1" if any one payee of
        /// this agent is not an original.
        /// </summary>
        protected override void OnPayer(StreamWriter writer, Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
        {
            numberOfPayees = 0;
            totalGrossIncome = null;
            totalWithholding = null;
            // Original and amended returns go under separate W records.
            returnTypeIndicator = payees.Any(p => p.Corrected != Payee.Correcteds.Original) ? "1" : "0";

            // Incremented before FormatWRecord so the W record carries the next number; with the T
            // record at 1, the first W record gets 2.
            numberOfWRecords++;
            recordSequencyNumber++;
            writer.Write(FormatWRecord(payer));
        }

        protected override void OnPayee(StreamWriter writer, Payee payee)
        {
            // Every payee reaching this hook must be a Payee1042S, or the cast throws
            // InvalidCastException.
            var payee1042S = (Payee1042S)payee;
            numberOfPayees++;
            totalNumberOfPayees++;
            // The C record reads these per-agent totals, so they must be accumulated before the
            // agent's C record is written.
            totalGrossIncome = Decimal.Add(totalGrossIncome, payee1042S.GrossIncome);
            totalWithholding = Decimal.Add(totalWithholding, payee1042S.FedTax);

            // With one agent and three recipients, the T record is 1, the W record is 2, the Q
            // records are 3 to 5 and the C record is 6.
            recordSequencyNumber++;
            writer.Write(FormatQRecord(payee1042S));
        }

        protected override void OnAfterLastPayee(StreamWriter writer, Payer payer)
        {
            // Closes the agent with its Q record count and totals, which OnPayer resets for the
            // next agent.
            recordSequencyNumber++;
            writer.Write(FormatCRecord());
        }

        protected override void OnAfterLastPayer(StreamWriter writer)
        {
            // The F record comes last; in the one-agent, three-recipient example it gets sequence
            // 7, a W count of "001" and a payee count of "00000003".
            recordSequencyNumber++;
            writer.Write(FormatFRecord());
        }

        protected override void CreateEFileAttachments(Data.EFile eFile)
        {
            base.CreateEFileAttachments(eFile);
            // FileInfo.Length below reads the file at eFileRequest.Filename, so that file must
            // already exist on disk.
            AttachEFile(eFile);
            // The transmittal summary (4804) goes with the federal file only.
            if (string.IsNullOrWhiteSpace(eFileRequest.State))
            {
                // The payer count is the number of EFilePayers, and the payee count sums their
                // NumberOfPayees, counting a missing value as 0.
                var summary = new FormIRSSummaryRequest
                {
                    YearToFile = eFileRequest.YearToFile,
                    TCCNumber = eFileRequest.Transmit.TCC1042S,
                    Original = eFileRequest.IncludeOriginal,
                    Replacement = eFileRequest.Replacement,
                    Correction = eFileRequest.IncludeCorrected,
                    Second = eFileRequest.Include2nd,
                    Test = eFileRequest.Test,
                    NumberOf1042Payers = eFile.EFilePayers.Count,
                    NumberOf1042Payees = eFile.EFilePayers.Sum(p => p.NumberOfPayees ?? 0),
                    Filename = Path.GetFileName(eFileRequest.Filename),
                    FileSize = new FileInfo(eFileRequest.Filename).Length,
                    Transmitter = eFileRequest.Transmit.Transmitter1
                };
                // The report is produced through a callback that runs the summary request on the
                // report viewer.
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
            // Fields are placed with SetField by starting position and length within a blank
            // 1020-character record.
            var transmit = eFileRequest.Transmit;
            var record = NewRecord(1020);
            SetField(record, 1, 1, "T");
            // The tax year is zero-padded to four digits.
            SetField(record, 2, 4, string.Format("{0:0000}", eFileRequest.YearToFile));
            SetField(record, 6, 9, Utilities.UnformatTin(transmit.TransmitterEin));
            SetField(record, 15, 40, transmit.Transmitter1);
            SetAddress(record, 55, transmit.TransmitterAddress, null, transmit.TransmitterCity, transmit.TransmitterState, transmit.TransmitterZip, transmit.TransmitterCountryCode);
            SetField(record, 190, 5, transmit.TCC1042S);
            // Test files carry "TEST" here; production files leave these four positions empty.
            SetField(record, 195, 4, eFileRequest.Test ? "TEST" : null);
            // "1" when the transmitter is a foreign entity ("Y"), otherwise "0".
            SetField(record, 199, 1, transmit.ForeignCorp == "Y" ? "1" : "0");
            SetField(record, 200, 40, transmit.TransmitterContact);
            // Digits of the phone number with the extension appended, within 20 positions.
            SetField(record, 240, 20, Utilities.UnformatPhone(transmit.Phone) + transmit.PhoneExt);
            SetField(record, 260, 35, transmit.TransmitterEmail);
            // "P" marks a file for a year before Utilities.CurrentYear; a current-year file leaves
            // it blank.
            SetField(record, 295, 1, eFileRequest.YearToFile < Utilities.CurrentYear ? "P" : " ");
            SetField(record, 1013, 8, FormatSequenceNumber());
            return record.ToString() + EndOfLine;
        }

        /// <summary>
        /// Withholding agent record.
        /// </summary>
        protected virtual string FormatWRecord(Payer payer)
        {
            var record = NewRecord(1020);
            SetField(record, 1, 1, "W");
            // Read from the field set in OnPayer, so this method is valid only after OnPayer has
            // run for the same payer.
            SetField(record, 2, 1, returnTypeIndicator);
            SetField(record, 3, 1, payer.WHAgentProRata == "Y" ? "1" : "0");
            SetField(record, 4, 9, Utilities.UnformatTin(payer.Ein));
            // QI-EIN gives "2", NQI-EIN gives "3", anything else "1"; QI-EIN is checked first, so
            // it wins if both flags are "Y".
            SetField(record, 13, 1, payer.WHAgentTinTypeQIEIN == "Y" ? "2" : payer.WHAgentTinTypeNQIEIN == "Y" ? "3" : "1");
            SetField(record, 14, 40, payer.Name);
            SetField(record, 54, 40, payer.Name2);
            SetAddress(record, 134, payer.Address, payer.Address2, payer.City, payer.State, payer.Zip, payer.WHAgentCountryCode);
            // Only the code before the first hyphen is kept and trimmed, so "12 - label" becomes
            // "12"; a null status stays null.
            SetField(record, 269, 2, payer.WHAgentStatus3?.Split('-')[0].Trim());
            SetField(record, 271, 2, payer.WHAgentStatus4?.Split('-')[0].Trim());
            SetField(record, 273, 19, payer.WHAgentGIIN);
            SetField(record, 292, 2, payer.WHAgentCountryCodeOther);
            SetField(record, 294, 22, payer.WHAgentForeignTin);
            SetField(record, 316, 40, payer.Contact);
            SetField(record, 356, 40, payer.ContactTitle);
            SetField(record, 396, 20, Utilities.UnformatPhone(payer.Phone) + payer.PhoneExt);
            SetField(record, 1013, 8, FormatSequenceNumber());
            return record.ToString() + EndOfLine;
        }

        /// <summary>
        /// Recipient record.
        /// </summary>
        protected virtual string FormatQRecord(Payee1042S payee)
        {
            var record = NewRecord(1020);
            SetField(record, 1, 1, "Q");
            // Each Q record carries its own original or amended flag, separate from the
            // agent-level flag on the W record.
            SetField(record, 2, 1, payee.Corrected == Payee.Correcteds.Original ? "0" : "1");
            // A payee with no Payer gets "0".
            SetField(record, 3, 1, payee.Payer?.WHAgentProRata == "Y" ? "1" : "0");
            // TIN type: 0 none, 1 SSN/ITIN, 2 EIN, 3 QI-EIN.
            var noTin = payee.TinNotAvail == "Y" || string.IsNullOrWhiteSpace(payee.Tin);
            // When TinNotAvail is "Y" or the TIN is blank, the TIN field is left empty and the TIN
            // type is "0".
            SetField(record, 4, 9, noTin ? null : Utilities.UnformatTin(payee.Tin));
            // QI-EIN is tested before EIN, so a QI-EIN payee gets "3" whatever its TinType.
            SetField(record, 13, 1, noTin ? "0" : payee.TinTypeQEIN == "Y" ? "3" : payee.TinType == Item.TinTypes.EIN ? "2" : "1");
            SetField(record, 14, 40, payee.Name);
            SetField(record, 54, 40, payee.Name2);
            SetAddress(record, 134, payee.Address, payee.Address2, payee.City, payee.State, payee.Zip, payee.RecipCountryCode);
            SetField(record, 269, 2, payee.IncomeCode);
            // Recipient amounts use 12 positions, while the C record totals use 15.
            SetField(record, 271, 12, FormatAmount(payee.GrossIncome));
            SetField(record, 283, 12, FormatAmount(payee.Withholding));
            SetField(record, 295, 12, FormatAmount(payee.NetIncome));
            SetField(record, 307, 12, FormatAmount(payee.FedTax));
            SetField(record, 319, 12, FormatAmount(payee.OtherAgents));
            SetField(record, 331, 12, FormatAmount(payee.TotalWithholding));
            SetField(record, 343, 12, FormatAmount(payee.AmountRepaid));
            SetField(record, 355, 12, FormatAmount(payee.TaxAssumedByAgents));
            // Chapter 4 when a chapter 4 rate or exemption is given, else chapter 3.
            var chapter4 = payee.TaxRate4 != null || !string.IsNullOrWhiteSpace(payee.ExceptionCode4);
            SetField(record, 367, 1, chapter4 ? "4" : "3");
            SetField(record, 368, 2, payee.ExceptionCode3?.Split('-')[0].Trim());
            SetField(record, 370, 2, payee.ExceptionCode4?.Split('-')[0].Trim());
            // A missing rate is written as "0000" by FormatTaxRate.
            SetField(record, 372, 4, FormatTaxRate(payee.TaxRate3));
            SetField(record, 376, 4, FormatTaxRate(payee.TaxRate4));
            SetField(record, 380, 2, payee.RecipientCode3?.Split('-')[0].Trim());
            SetField(record, 382, 2, payee.RecipientCode4?.Split('-')[0].Trim());
            SetField(record, 384, 19, payee.RecipGIIN);
            SetField(record, 403, 2, payee.CountryCode);
            SetField(record, 405, 22, payee.RecipForeignTin);
            SetField(record, 427, 2, payee.LOBCode?.Split('-')[0].Trim());
            SetField(record, 429, 8, payee.RecipDOB);
            SetField(record, 437, 10, payee.UniqueFormId);
            // An original form leaves the amendment number blank.
            SetField(record, 447, 1, payee.AmendmentNumber == Payee1042S.AmendmentNumbers.Original ? null : payee.AmendmentNumber);
            SetField(record, 448, 1, payee.TaxInd);
            SetField(record, 449, 12, FormatAmount(payee.StateIncTax1));
            SetField(record, 461, 2, payee.StateName1);
            SetField(record, 1013, 8, FormatSequenceNumber());
            return record.ToString() + EndOfLine;
        }

        /// <summary>
        /// Reconciliation record: the withholding agent's number of Q records and totals.
        /// </summary>
        protected virtual string FormatCRecord()
        {
            var record = NewRecord(1020);
            SetField(record, 1, 1, "C");
            // The Q count for this agent, zero-padded to eight digits; for example, 3 becomes
            // "00000003".
            SetField(record, 2, 8, string.Format("{0:00000000}", numberOfPayees));
            SetField(record, 10, 15, FormatAmount(totalGrossIncome, 15));
            SetField(record, 25, 15, FormatAmount(totalWithholding, 15));
            SetField(record, 1013, 8, FormatSequenceNumber());
            return record.ToString() + EndOfLine;
        }

        /// <summary>
        /// End of Transmission record.
        /// </summary>
        protected virtual string FormatFRecord()
        {
            var record = NewRecord(1020);
            SetField(record, 1, 1, "F");
            // The W record count in three digits, followed by the file-wide Q count in eight.
            SetField(record, 2, 3, string.Format("{0:000}", numberOfWRecords));
            SetField(record, 5, 8, string.Format("{0:00000000}", totalNumberOfPayees));
            SetField(record, 1013, 8, FormatSequenceNumber());
            return record.ToString() + EndOfLine;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Street lines (2 × 40), city (40), state, province and country codes and postal code (9),
        /// 135 positions from the given one.
        /// </summary>
        private void SetAddress(StringBuilder record, int position, string address, string address2, string city, string state, string zip, string countryCode)
        {
            // Relative to position, the layout is: street at +0, second line at +40, city at +80,
            // state at +120, province at +122, country at +124 and postal code at +126. For the T
            // record (position 55) that puts the state at 175 and the postal code at 181.
            SetField(record, position, 40, address);
            SetField(record, position + 40, 40, address2);
            SetField(record, position + 80, 40, city);
            // A Canadian province goes in the province slot and the country defaults to "CA".
            // Otherwise the state goes in the state slot, and the country defaults to "US" only
            // for a US state; any other place keeps whatever country code was given, even a blank
            // one.
            if (IsCanadianProvince(state))
            {
                SetField(record, position + 122, 2, state);
                SetField(record, position + 124, 2, string.IsNullOrWhiteSpace(countryCode) ? "CA" : countryCode);
            }
            else
            {
                SetField(record, position + 120, 2, state);
                SetField(record, position + 124, 2, string.IsNullOrWhiteSpace(countryCode) && IsUSState(state) ? "US" : countryCode);
            }
            // The postal code is unformatted to at most nine characters.
            SetField(record, position + 126, 9, Utilities.UnformatZip(zip));
        }

        /// <summary>
        /// A rate in percent as four digits with two decimals, e.g. 30.0 → "3000".
        /// </summary>
        private static string FormatTaxRate(double? rate)
        {
            // The rate is multiplied by 100 and rounded to a whole number, so 4.5 becomes 450 and
            // is written as "0450".
            return rate == null ? "0000" : string.Format("{0:0000}", Math.Round(rate.Value * 100));
        }

        private string FormatSequenceNumber()
        {
            // The current sequence number, zero-padded to eight digits for positions 1013–1020.
            return string.Format("{0:00000000}", recordSequencyNumber);
        }
        #endregion
    }
}

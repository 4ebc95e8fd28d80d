using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using QuaveNix.Printing;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    /// <summary>
    /// Base of the e-file generators. CreateEFile(request) loads the requested payers, validates
    /// them, creates the Data.EFile row with one EFilePayer per payer and payee condition, writes
    /// the file through the On… hooks (which the subclasses override to write their records), adds
    /// the attachments and saves. The hooks run in this order:
    /// OnBeforeFirstPayer; per payer and condition OnBeforePayer, OnPayer, OnBeforeFirstPayee,
    /// per payee OnBeforePayee and OnPayee, then OnAfterLastPayee, OnAfterPayer and
    /// CreatePayerAttachments; OnAfterLastPayer; the file is closed; CreateEFileAttachments.
    /// </summary>
    public class EFile
    {
        #region Inner classes
        public enum Kinds
        {
            IRS_1095B,
            IRS_1095C,
            IRS_1187,
            IRS_1220,
            SSA
        }

        /// <summary>
        /// What the e-file window asks for.
        /// </summary>
        public class EFileRequest
        {
            public Kinds Kind { get; set; }
            public int YearToFile { get; set; }
            /// <summary>
            /// Blank for the federal file, else the two-letter code of the state file.
            /// </summary>
            public string State { get; set; }
            public string Filename { get; set; }
            public IEnumerable<int> PayerIDs { get; set; }
            public Transmit Transmit { get; set; }
            public bool Test { get; set; }
            public bool Extension { get; set; }
            public bool Replacement { get; set; }
            public bool IncludeOriginal { get; set; }
            public bool IncludeCorrected { get; set; }
            public bool Include2nd { get; set; }
            /// <summary>
            /// The file (or receipt id) a replacement file replaces.
            /// </summary>
            public string ReplacementFilename { get; set; }
            /// <summary>
            /// Data only one state's file needs, e.g. WestVirginiaW2.
            /// </summary>
            public object StateSpecificData { get; set; }

            public class WestVirginiaW2
            {
                public decimal? Q1TaxDue { get; set; }
                public decimal? Q2TaxDue { get; set; }
                public decimal? Q3TaxDue { get; set; }
                public decimal? Q4TaxDue { get; set; }
            }
        }

        /// <summary>
        /// What the summary window shows.
        /// </summary>
        public class EFileResponse
        {
            public bool Success { get; set; }
            /// <summary>
            /// Where the file is uploaded by hand (set by the state generators).
            /// </summary>
            public string WebSite { get; set; }
            public Data.EFile eFile { get; set; }
            public EFileRequest EFileRequest { get; set; }
            public int NumberOfDistinctPayers { get; set; }
            public int NumberOfPayees { get; set; }
            /// <summary>
            /// Size of the file in bytes.
            /// </summary>
            public long Size { get; set; }
        }

        public class Progress : EventArgs
        {
            public string PayerName { get; set; }
            public string PayeeName { get; set; }
            public int CurrentPayerNumber { get; set; }
            public int NumberOfPayers { get; set; }
            public int CurrentPayeeNumber { get; set; }
            public int NumberOfPayees { get; set; }
        }
        #endregion

        /// <summary>
        /// Raised on the worker thread once per payer and once per payee.
        /// </summary>
        public event EventHandler<Progress> OnProgress;

        /// <summary>
        /// Checked before each payee; a cancelled run writes no e-file row and deletes the file.
        /// </summary>
        public System.Threading.CancellationToken CancellationToken { get; set; }

        protected EFileRequest eFileRequest;
        /// <summary>
        /// Set by the state generators before calling the base CreateEFile; null for a federal
        /// file.
        /// </summary>
        protected string StateBeingFiled;
        /// <summary>
        /// Written after every fixed-width record.
        /// </summary>
        protected string EndOfLine = "\r\n";

        #region Driver
        public virtual EFileResponse CreateEFile(EFileRequest eFileRequest)
        {
            this.eFileRequest = eFileRequest;
            try
            {
                var payers = LoadPayers();

                var warnings = GetValidationWarnings(payers);
                if (warnings.Count > 0 && !ConfirmValidationWarnings(warnings))
                {
                    return new EFileResponse { EFileRequest = eFileRequest };
                }

                // Payees filed before are left out unless the user asks for all of them.
                bool? newPayeesOnly = false;
                if (GetPayeesToFile(payers).Any(p => p.EfileStatus == Payee.EfileStatuses.EFiled))
                {
                    newPayeesOnly = AskNewPayeesOnly();
                    if (newPayeesOnly == null)
                    {
                        return new EFileResponse { EFileRequest = eFileRequest };
                    }
                }

                var eFileResponse = WriteEFile(payers, newPayeesOnly.Value);
                if (eFileResponse.Success)
                {
                    SaveEFile(eFileResponse.eFile);
                }
                return eFileResponse;
            }
            finally
            {
                context?.Dispose();
                context = null;
            }
        }

        /// <summary>
        /// The context the payers are loaded from and the e-file row is saved to; open while
        /// CreateEFile runs.
        /// </summary>
        protected QuaveNixContext context;

        /// <summary>
        /// The requested payers, in the order the request lists them.
        /// </summary>
        protected virtual IList<Payer> LoadPayers()
        {
            context = new QuaveNixContext();
            return eFileRequest.PayerIDs
                .Select(id => context.Payers.FirstOrDefault(p => p.RecordNumber == id))
                .Where(p => p != null)
                .ToList();
        }

        /// <summary>
        /// Saves the new e-file row (with its EFilePayers and attachments) and the payees and
        /// payers marked as filed.
        /// </summary>
        protected virtual void SaveEFile(Data.EFile eFile)
        {
            context.EFiles.Add(eFile);
            context.SaveChanges();
        }

        /// <summary>
        /// Writes the file for the payers (loaded and validated by CreateEFile) and builds the
        /// e-file row, its EFilePayers and attachments; marks the filed payees unless the file is
        /// a test. Nothing is saved here.
        /// </summary>
        protected EFileResponse WriteEFile(IList<Payer> payers, bool newPayeesOnly)
        {
            var eFileResponse = new EFileResponse { EFileRequest = eFileRequest };
            var eFile = CreateEFile();
            eFile.OriginalId = GetOriginalId(eFileRequest, eFile);

            var filedPayees = new List<Payee>();
            var filedPayers = new HashSet<Payer>();
            bool cancelled = false;

            var directory = Path.GetDirectoryName(Path.GetFullPath(eFileRequest.Filename));
            Directory.CreateDirectory(directory);
            using (var writer = new StreamWriter(eFileRequest.Filename))
            {
                OnBeforeFirstPayer(writer);

                int currentPayerNumber = 0;
                foreach (var payer in payers)
                {
                    currentPayerNumber++;
                    foreach (var condition in GetPayeeConditions())
                    {
                        var payees = SelectPayees(payer, newPayeesOnly).Where(condition.Value).ToList();
                        // An extension names the payers only, so it goes out with no payees.
                        if (payees.Count == 0 && !eFileRequest.Extension)
                            continue;

                        OnProgress?.Invoke(this, new Progress { PayerName = payer.Name, CurrentPayerNumber = currentPayerNumber, NumberOfPayers = payers.Count, NumberOfPayees = payees.Count });

                        var eFilePayer = new EFilePayer
                        {
                            EFile = eFile,
                            Payer = payer,
                            PayerRecordNumber = payer.RecordNumber,
                            FileType = payer.FileType,
                            Name = payer.Name,
                            Name2 = payer.Name2,
                            Address = payer.Address,
                            Address2 = payer.Address2,
                            City = payer.City,
                            State = payer.State,
                            Zip = payer.Zip,
                            Ein = payer.Ein,
                            NumberOfPayees = payees.Count,
                            Status = eFile.Status
                        };
                        eFile.EFilePayers.Add(eFilePayer);

                        OnBeforePayer(writer, payer);
                        OnPayer(writer, payer, payees, eFilePayer);
                        OnBeforeFirstPayee(writer, payer);
                        int currentPayeeNumber = 0;
                        foreach (var payee in payees)
                        {
                            if (CancellationToken.IsCancellationRequested)
                            {
                                cancelled = true;
                                break;
                            }
                            currentPayeeNumber++;
                            OnProgress?.Invoke(this, new Progress { PayerName = payer.Name, PayeeName = payee.Name, CurrentPayerNumber = currentPayerNumber, NumberOfPayers = payers.Count, CurrentPayeeNumber = currentPayeeNumber, NumberOfPayees = payees.Count });
                            OnBeforePayee(writer, payee);
                            OnPayee(writer, payee);
                            filedPayees.Add(payee);
                        }
                        if (cancelled)
                            break;
                        OnAfterLastPayee(writer, payer);
                        OnAfterPayer(writer, payer);
                        CreatePayerAttachments(payer, payees, eFilePayer);
                        filedPayers.Add(payer);
                    }
                    if (cancelled)
                        break;
                }

                if (!cancelled)
                {
                    OnAfterLastPayer(writer);
                }
            }

            if (cancelled)
            {
                File.Delete(eFileRequest.Filename);
                return eFileResponse;
            }

            CreateEFileAttachments(eFile);

            if (!eFileRequest.Test)
            {
                foreach (var payee in filedPayees)
                {
                    payee.EfileStatus = Payee.EfileStatuses.EFiled;
                    payee.EfileDate = eFile.DateCreated;
                }
                foreach (var payer in filedPayers)
                {
                    payer.EFiled = eFile.DateCreated;
                }
            }

            eFileResponse.eFile = eFile;
            eFileResponse.NumberOfDistinctPayers = filedPayers.Count;
            eFileResponse.NumberOfPayees = filedPayees.Count;
            eFileResponse.Size = new FileInfo(eFileRequest.Filename).Length;
            eFileResponse.Success = true;
            return eFileResponse;
        }

        /// <summary>
        /// The payer's payees that this file may hold: those marked Ignore never, those filed
        /// before only when newPayeesOnly is off.
        /// </summary>
        private IEnumerable<Payee> SelectPayees(Payer payer, bool newPayeesOnly)
        {
            return payer.Payees().Where(p => p.EfileStatus != Payee.EfileStatuses.Ignore && !(newPayeesOnly && p.EfileStatus == Payee.EfileStatuses.EFiled));
        }

        /// <summary>
        /// The payees that the payee conditions select.
        /// </summary>
        private IEnumerable<Payee> GetPayeesToFile(IEnumerable<Payer> payers)
        {
            var conditions = GetPayeeConditions();
            return payers.SelectMany(payer => SelectPayees(payer, false).Where(p => conditions.Any(c => c.Value(p))));
        }

        /// <summary>
        /// The validation messages of the transmitter, the payers and the payees to be filed,
        /// keyed by the object they belong to.
        /// </summary>
        protected Dictionary<object, List<ValidationResult>> GetValidationWarnings(IEnumerable<Payer> payers)
        {
            var warnings = new Dictionary<object, List<ValidationResult>>();
            Action<object, IEnumerable<ValidationResult>> add = (item, results) =>
            {
                var list = results.ToList();
                if (list.Count > 0)
                    warnings.Add(item, list);
            };

            if (eFileRequest.Transmit != null)
                add(eFileRequest.Transmit, eFileRequest.Transmit.Validate(new ValidationContext(eFileRequest.Transmit)));
            foreach (var payer in payers)
                add(payer, payer.Validate(new ValidationContext(payer)));
            foreach (var payee in GetPayeesToFile(payers))
                add(payee, payee.Validate(new ValidationContext(payee)));
            return warnings;
        }

        /// <summary>
        /// Shows the warnings; true when the user chooses to go on (Ignore).
        /// </summary>
        protected virtual bool ConfirmValidationWarnings(Dictionary<object, List<ValidationResult>> warnings)
        {
            var validationItems = new EFileValidationWindow.ValidationItems();
            foreach (var warning in warnings)
            {
                var validationItem = new EFileValidationWindow.ValidationItems.ValidationItem { Item = warning.Key };
                foreach (var result in warning.Value)
                {
                    validationItem.Details.Add(new EFileValidationWindow.ValidationItems.ValidationItem.ValidationDetails.ValidationDetail { Message = result.ErrorMessage, MemberNames = result.MemberNames });
                }
                validationItems.Add(warning.Key, validationItem);
            }

            // The generator runs on a worker thread; windows open on the UI thread.
            return Application.Current.Dispatcher.Invoke(() => new EFileValidationWindow { Warnings = validationItems }.ShowDialog() == true);
        }

        /// <summary>
        /// Asks whether only the payees not e-filed yet go into the file; null when cancelled.
        /// </summary>
        protected virtual bool? AskNewPayeesOnly()
        {
            return Application.Current.Dispatcher.Invoke(() =>
            {
                var alreadyEFiledWindow = new AlreadyEFiledWindow();
                if (alreadyEFiledWindow.ShowDialog() != true)
                    return (bool?)null;
                return alreadyEFiledWindow.newPayeesRadioButton.IsChecked == true;
            });
        }
        #endregion

        #region Hooks
        /// <summary>
        /// The e-file row, with its Id and the flags of the request; subclasses add their kind,
        /// interface and description.
        /// </summary>
        protected virtual Data.EFile CreateEFile()
        {
            var eFile = new Data.EFile
            {
                DateCreated = DateTime.Now,
                Status = "Created",
                StatusDate = DateTime.Now,
                // State files are uploaded by hand, whatever interface the transmitter uses.
                Interface = StateBeingFiled == null ? eFileRequest.Transmit?.Interface : null,
                ContactEmail = eFileRequest.Transmit?.TransmitterEmail,
                IsTest = eFileRequest.Test ? "Y" : "N",
                IsOriginal = eFileRequest.IncludeOriginal ? "Y" : "N",
                IsCorrection = eFileRequest.IncludeCorrected || eFileRequest.Include2nd ? "Y" : "N",
                IsReplacement = eFileRequest.Replacement ? "Y" : "N",
                ReplacementId = eFileRequest.Replacement ? eFileRequest.ReplacementFilename : null
            };
            switch (eFileRequest.Kind)
            {
                case Kinds.IRS_1220: eFile.Kind = "1099"; break;
                case Kinds.IRS_1187: eFile.Kind = "1042S"; break;
                case Kinds.SSA: eFile.Kind = "W2"; break;
                default: eFile.Kind = "1095"; break;
            }
            eFile.Description = string.Format("{0} {1}", eFileRequest.YearToFile, eFile.Kind);
            return eFile;
        }

        /// <summary>
        /// The id the file is first known by; the name of the file unless a subclass says
        /// otherwise.
        /// </summary>
        protected virtual string GetOriginalId(EFileRequest eFileRequest, Data.EFile eFile)
        {
            return Path.GetFileName(eFileRequest.Filename);
        }

        /// <summary>
        /// One named filter per batch of payees the request asks for; each batch goes out as its
        /// own payer group. An extension selects no payees.
        /// </summary>
        protected virtual List<KeyValuePair<string, Func<Payee, bool>>> GetPayeeConditions()
        {
            var conditions = new List<KeyValuePair<string, Func<Payee, bool>>>();
            if (eFileRequest.Extension)
            {
                conditions.Add(new KeyValuePair<string, Func<Payee, bool>>("EXTENSION", p => p.RecordNumber == -1));
            }
            else
            {
                // A state file takes the payees that report the state.
                if (eFileRequest.IncludeOriginal)
                    conditions.Add(new KeyValuePair<string, Func<Payee, bool>>("ORIGINAL", p => p.Corrected == Payee.Correcteds.Original && (StateBeingFiled == null || PayeeIncludesStateInfo(StateBeingFiled, p))));
                if (eFileRequest.IncludeCorrected)
                    conditions.Add(new KeyValuePair<string, Func<Payee, bool>>("CORRECTED", p => p.Corrected == Payee.Correcteds.Corrected && (StateBeingFiled == null || PayeeIncludesStateInfo(StateBeingFiled, p))));
                if (eFileRequest.Include2nd)
                    conditions.Add(new KeyValuePair<string, Func<Payee, bool>>("SECOND", p => p.Corrected == Payee.Correcteds.Second && (StateBeingFiled == null || PayeeIncludesStateInfo(StateBeingFiled, p))));
            }
            return conditions;
        }

        protected virtual void OnBeforeFirstPayer(StreamWriter writer) { }
        protected virtual void OnBeforePayer(StreamWriter writer, Payer payer) { }
        protected virtual void OnPayer(StreamWriter writer, Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer) { }
        protected virtual void OnBeforeFirstPayee(StreamWriter writer, Payer payer) { }
        protected virtual void OnBeforePayee(StreamWriter writer, Payee payee) { }
        protected virtual void OnPayee(StreamWriter writer, Payee payee) { }
        protected virtual void OnAfterLastPayee(StreamWriter writer, Payer payer) { }
        protected virtual void OnAfterPayer(StreamWriter writer, Payer payer) { }
        protected virtual void OnAfterLastPayer(StreamWriter writer) { }

        /// <summary>
        /// Adds the "Payee Details Report": one CSV row per payee of the payer in this file, the
        /// payee's record number first (read back to reset the payees of a rejected file).
        /// </summary>
        protected virtual void CreatePayerAttachments(Payer payer, IEnumerable<Payee> payees, EFilePayer eFilePayer)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var streamWriter = new StreamWriter(memoryStream, new UTF8Encoding(false), 1024, true))
                using (var csvWriter = new CsvHelper.CsvWriter(streamWriter))
                {
                    csvWriter.WriteField("RecordNumber");
                    csvWriter.WriteField("Name");
                    csvWriter.WriteField("Tin");
                    csvWriter.WriteField("Account");
                    csvWriter.WriteField("Corrected");
                    csvWriter.NextRecord();
                    foreach (var payee in payees)
                    {
                        csvWriter.WriteField(payee.RecordNumber.ToString());
                        csvWriter.WriteField(payee.Name);
                        csvWriter.WriteField(Utilities.MaskTin(payee.Tin));
                        csvWriter.WriteField(payee.Account);
                        csvWriter.WriteField(payee.Corrected);
                        csvWriter.NextRecord();
                    }
                }
                var attachment = new EFileAttachment
                {
                    Kind = "Payee Details Report",
                    OriginalFilename = Utilities.RemoveInvalidFileNameChars(payer.Name + " - Payee Details Report.csv"),
                    EFilePayer = eFilePayer
                };
                attachment.Load(memoryStream);
                eFilePayer.EFile.Attachments.Add(attachment);
            }
        }

        /// <summary>
        /// Called once the file is closed; the generators attach the file itself here.
        /// </summary>
        protected virtual void CreateEFileAttachments(Data.EFile eFile) { }

        /// <summary>
        /// Adds the written file to the e-file row as its "E-File" attachment.
        /// </summary>
        protected void AttachEFile(Data.EFile eFile)
        {
            var attachment = new EFileAttachment
            {
                Kind = "E-File",
                OriginalFilename = Path.GetFileName(eFileRequest.Filename)
            };
            attachment.Load(eFileRequest.Filename);
            eFile.Attachments.Add(attachment);
        }

        /// <summary>
        /// Adds a report (a transmittal summary) to the e-file row as a PDF attachment of the
        /// given kind; the report viewer is made on the UI thread.
        /// </summary>
        protected void AttachReport(Data.EFile eFile, string kind, Action<Microsoft.Reporting.WinForms.ReportViewer> run)
        {
            InvokeOnUIThread(() =>
            {
                string tempFilename = Path.GetTempFileName();
                using (var reportViewer = new Microsoft.Reporting.WinForms.ReportViewer())
                {
                    run(reportViewer);
                    reportViewer.SaveToPDF(tempFilename);
                }
                var attachment = new EFileAttachment { Kind = kind, OriginalFilename = kind + ".pdf" };
                attachment.Load(tempFilename);
                eFile.Attachments.Add(attachment);
                File.Delete(tempFilename);
            });
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The numeric (FIPS) code of a state, or empty for a code not in the list.
        /// </summary>
        protected virtual string GetStateCode(string state)
        {
            return Utilities.GetSSAStateCodes().FirstOrDefault(c => string.Equals(c.Value, state, StringComparison.CurrentCultureIgnoreCase)).Key ?? string.Empty;
        }

        /// <summary>
        /// Whether one of the payee's state slots (St1, St2) names the state.
        /// </summary>
        protected bool PayeeIncludesStateInfo(string state, Payee payee)
        {
            foreach (var name in new[] { "St1", "St2" })
            {
                var payeeState = payee.GetType().GetProperty(name)?.GetValue(payee) as string;
                if (string.Equals(payeeState, state, StringComparison.CurrentCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        protected bool IsCanadianProvince(string state)
        {
            return state != null && CanadianProvincesList.Default.ContainsKey(state);
        }

        protected bool IsUSState(string state)
        {
            return state != null && StatesList.Default.ContainsKey(state);
        }

        /// <summary>
        /// An amount in cents, right-justified and zero-filled, e.g. 1234.5 → "000000123450"; a
        /// negative amount carries its minus sign in the leftmost position; null is all zeros.
        /// </summary>
        protected string FormatAmount(decimal? amount, int length = 12)
        {
            var cents = Math.Round((amount ?? 0m) * 100m, MidpointRounding.AwayFromZero);
            if (cents < 0)
                return "-" + Utilities.SetLength((-cents).ToString("0"), length - 1, '0', false);
            return Utilities.SetLength(cents.ToString("0"), length, '0', false);
        }

        /// <summary>
        /// A blank fixed-width record.
        /// </summary>
        protected static StringBuilder NewRecord(int length)
        {
            return new StringBuilder(new string(' ', length));
        }

        /// <summary>
        /// Puts the value, cut or padded with blanks to length, at the 1-based position the
        /// record layout gives.
        /// </summary>
        protected static void SetField(StringBuilder record, int position, int length, string value)
        {
            record.Remove(position - 1, length).Insert(position - 1, Utilities.SetLength(value, length));
        }
        #endregion

        /// <summary>
        /// Runs the action on the UI thread, which owns what the generators make there (their
        /// attachments, the report windows); the generator itself runs on a worker thread.
        /// </summary>
        protected virtual void InvokeOnUIThread(Action action)
        {
            Application.Current.Dispatcher.Invoke(action);
        }
    }
}

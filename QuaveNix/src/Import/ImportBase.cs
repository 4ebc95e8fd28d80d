using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using QuaveNix.Data;

namespace QuaveNix.Import
{
    /// <summary>
    /// Base of the importers that read a source file through an import layout (DC1 and its DC2
    /// fields) into one dictionary per payer or payee, keyed by property name, and store them.
    /// </summary>
    public abstract class ImportBase : INotifyPropertyChanged
    {
        public class ImportPayersRequest
        {
            public string SourceFilename { get; set; }
            public bool OverwriteExistingPayers { get; set; }
            public bool CombineMatchingPayers { get; set; }
        }

        public class ImportPayeesRequest
        {
            public Data.Payer Payer { get; set; }
            public string SourceFilename { get; set; }
            public bool OverwriteExistingPayees { get; set; }
            public bool CombineMatchingPayees { get; set; }
            public bool SkipDuplicatePayees { get; set; }
        }

        protected DC1 dc1;
        protected string sourceFilename;
        protected CancellationToken cancellationToken;

        /// <summary>
        /// Kept as an object so the class loads where WPF is absent; with no owner the import runs
        /// without the progress window.
        /// </summary>
        private object owner;
        public Window Owner { get { return owner as Window; } set { owner = value; } }

        private double currentRecordNumber;
        /// <summary>
        /// Progress of the import: the readers add to it per record read, the import per record
        /// stored.
        /// </summary>
        public double CurrentRecordNumber
        {
            get
            {
                return currentRecordNumber;
            }
            set
            {
                if (currentRecordNumber == value)
                {
                    return;
                }
                currentRecordNumber = value;
                OnPropertyChanged(nameof(CurrentRecordNumber));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected ImportBase(DC1 dc1)
        {
            this.dc1 = dc1;
        }

        protected virtual void Open()
        {
            CurrentRecordNumber = 0;
        }

        protected virtual void Close()
        {
        }

        protected virtual int GetEstimatedNumberOfPayees()
        {
            return 0;
        }

        protected abstract List<Dictionary<string, string>> ConvertToDictionaryRecords();

        /// <summary>
        /// Adds the payers of the source file. Overwrite deletes every payer (and its payees)
        /// first; combine skips a payer whose EIN and file type are already there.
        /// </summary>
        public void ImportPayers(ImportPayersRequest request)
        {
            Import(request.SourceFilename, records =>
            {
                using (var context = new QuaveNixContext())
                {
                    if (request.OverwriteExistingPayers)
                    {
                        context.Payers.RemoveRange(context.Payers);
                    }
                    else if (request.CombineMatchingPayers)
                    {
                        context.Payers.Load();
                    }
                    foreach (var record in records)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        var payer = new Payer();
                        SetValues(payer, record);
                        CurrentRecordNumber += 0.5;
                        if (string.IsNullOrWhiteSpace(payer.Ein) && string.IsNullOrWhiteSpace(payer.Name))
                        {
                            continue;
                        }
                        if (request.CombineMatchingPayers && !string.IsNullOrWhiteSpace(payer.Ein) &&
                            context.Payers.Local.Any(p => Utilities.UnformatTin(p.Ein) == Utilities.UnformatTin(payer.Ein) && string.Equals(p.FileType, payer.FileType, StringComparison.CurrentCultureIgnoreCase)))
                        {
                            continue;
                        }
                        context.Payers.Add(payer);
                    }
                    context.SaveChanges();
                }
            });
        }

        /// <summary>
        /// Adds the payees of the source file to the payer. Overwrite deletes the payer's payees
        /// first; skip duplicates leaves out a payee that matches one of the payer's exactly;
        /// combine adds the amounts of a payee to the payer's payee with the same TIN.
        /// </summary>
        public void ImportPayees(ImportPayeesRequest request)
        {
            Import(request.SourceFilename, records =>
            {
                using (var context = new QuaveNixContext())
                {
                    var payer = context.Payers.Find(request.Payer.RecordNumber);
                    if (request.OverwriteExistingPayees)
                    {
                        context.DeletePayees(payer);
                    }
                    var payeeType = payer.GetPayeesType();
                    var payees = payer.Payees().ToList();
                    var properties = payeeType.GetProperties().Select(p => new ChangeItem() { PropertyName = p.Name }).ToList();
                    foreach (var record in records)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        var payee = (Payee)Activator.CreateInstance(payeeType);
                        // The payer first: its Id is the key the TIN is encrypted with.
                        payee.Payer = payer;
                        SetValues(payee, record);
                        // Put in the form the save gives it (names, TIN), to compare with the
                        // payees already stored.
                        payee.BeforeSave(properties);
                        CurrentRecordNumber += 0.5;
                        if (request.SkipDuplicatePayees && payees.Any(p => p.MatchesExactly(payee)))
                        {
                            continue;
                        }
                        if (request.CombineMatchingPayees && !string.IsNullOrWhiteSpace(payee.Tin))
                        {
                            var match = payees.FirstOrDefault(p => Utilities.UnformatTin(p.Tin) == Utilities.UnformatTin(payee.Tin));
                            if (match != null)
                            {
                                AddAmounts(match, payee);
                                continue;
                            }
                        }
                        payer.Payees2().Add(payee);
                        payees.Add(payee);
                    }
                    context.SaveChanges();
                }
            });
        }

        /// <summary>
        /// Reads the source into records and hands them to store; with an owner, behind the
        /// progress window, whose cancel button stops the import before anything is stored.
        /// </summary>
        private void Import(string sourceFilename, Action<List<Dictionary<string, string>>> store)
        {
            this.sourceFilename = sourceFilename;
            var cancellationTokenSource = new CancellationTokenSource();
            cancellationToken = cancellationTokenSource.Token;
            Open();
            try
            {
                var estimatedNumberOfPayees = GetEstimatedNumberOfPayees();
                Action import = () => store(ConvertToDictionaryRecords());
                if (owner == null || Globals.Silent)
                {
                    import();
                }
                else
                {
                    ImportWithProgressWindow(cancellationTokenSource, estimatedNumberOfPayees, import);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                Close();
            }
        }

        private void ImportWithProgressWindow(CancellationTokenSource cancellationTokenSource, int estimatedNumberOfPayees, Action import)
        {
            var progressWindow = new ImportProgressWindow(cancellationTokenSource) { Owner = Owner };
            progressWindow.importProgressBar.Maximum = estimatedNumberOfPayees;
            PropertyChangedEventHandler progress = (sender, e) => progressWindow.Dispatcher.BeginInvoke(new Action(() => progressWindow.importProgressBar.Value = CurrentRecordNumber));
            PropertyChanged += progress;
            var task = Task.Run(import);
            task.ContinueWith(t => progressWindow.Dispatcher.BeginInvoke(new Action(progressWindow.Close)));
            progressWindow.ShowDialog();
            PropertyChanged -= progress;
            task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Sets the properties named by the record (names matched ignoring case, after
        /// ConvertToNewFieldName); numbers pass through function 39 first, and a value that does
        /// not parse leaves the property as it is.
        /// </summary>
        private static void SetValues(object item, Dictionary<string, string> record)
        {
            var properties = item.GetType().GetProperties();
            foreach (var pair in record)
            {
                var name = Utilities.ConvertToNewFieldName(pair.Key);
                var property = properties.FirstOrDefault(p => p.CanWrite && string.Equals(p.Name, name, StringComparison.CurrentCultureIgnoreCase));
                if (property == null)
                {
                    continue;
                }
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (type == typeof(string))
                {
                    property.SetValue(item, pair.Value);
                }
                else if (type == typeof(decimal))
                {
                    if (decimal.TryParse(ProcessFunction(pair.Value, 39), out decimal value))
                        property.SetValue(item, value);
                }
                else if (type == typeof(double))
                {
                    if (double.TryParse(ProcessFunction(pair.Value, 39), out double value))
                        property.SetValue(item, value);
                }
                else if (type == typeof(float))
                {
                    if (float.TryParse(ProcessFunction(pair.Value, 39), out float value))
                        property.SetValue(item, value);
                }
                else if (type == typeof(DateTime))
                {
                    if (DateTime.TryParse(pair.Value, out DateTime value))
                        property.SetValue(item, value);
                }
            }
        }

        /// <summary>
        /// Adds each amount (decimal) of the payee to the one of the same name of the existing
        /// payee; an amount the payee leaves empty leaves the existing one as it is.
        /// </summary>
        private static void AddAmounts(Payee existing, Payee payee)
        {
            foreach (var property in payee.GetType().GetProperties().Where(p => p.CanWrite && p.PropertyType == typeof(decimal?)))
            {
                var amount = (decimal?)property.GetValue(payee);
                if (amount.HasValue)
                {
                    property.SetValue(existing, ((decimal?)property.GetValue(existing) ?? 0) + amount);
                }
            }
        }

        private static readonly Dictionary<int, string> boxCodes = new Dictionary<int, string>
        {
            [61] = "D", [62] = "E", [63] = "F", [64] = "G", [65] = "H", [66] = "Q", [67] = "C", [68] = "V", [69] = "A", [70] = "B",
            [71] = "AA", [72] = "BB", [73] = "W", [74] = "R", [75] = "S", [76] = "T", [77] = "M", [78] = "N", [79] = "Y", [80] = "Z",
            [81] = "J", [82] = "K", [83] = "L", [84] = "P", [86] = "DD", [87] = "EE", [88] = "FF", [89] = "GG", [90] = "HH",
        };

        /// <summary>
        /// Applies an import function (DC2.FunctionsList; 11 and 130 are used by the readers, 91,
        /// 92, 777 and 778 are handled by the readers themselves) to a value read from the source.
        /// No function, or one not listed, gives the value unchanged.
        /// </summary>
        public static string ProcessFunction(string value, double? function)
        {
            value = value ?? string.Empty;
            switch ((int)(function ?? 0))
            {
                case 1: // Strip '-' and '/' from dates
                    return value.Replace("-", "").Replace("/", "");
                case 4: // Convert date from YYYYMMDD to MMDDYYYY
                    value = value.Trim();
                    return value.Length == 8 ? value.Substring(4, 4) + value.Substring(0, 4) : value;
                case 6: // Field + ' ' for first name + space
                    return value.Trim() + " ";
                case 8: // Remove ',' from the field
                    return value.Replace(",", "");
                case 11: // Insert '.' in amounts if assumed
                    value = value.Trim();
                    if (value.Length > 0 && !value.Contains(".") && decimal.TryParse(value, out decimal cents))
                        return (cents / 100).ToString("0.00");
                    return value;
                case 13: // 1 = 'Y' everything else = 'N'
                    return value.Trim() == "1" ? "Y" : "N";
                case 17: // Set Tin Type as EIN (1)
                    return "1";
                case 18: // Trim leading/trailing spaces
                    return value.Trim();
                case 20: // Remove '-' from the field
                    return value.Replace("-", "");
                case 21: // Set Tin Type based off hyphens in Tin
                    return Utilities.FigureTinType(value.Trim(), "2");
                case 24: // Remove leading blanks
                    return value.TrimStart();
                case 30: // X = 'Y' everything else = 'N'
                    return string.Equals(value.Trim(), "X", StringComparison.CurrentCultureIgnoreCase) ? "Y" : "N";
                case 35: // Parse city from 'CITY STATE ZIP'
                case 36: // Parse state from 'CITY STATE ZIP'
                    Utilities.ParseCityToCityStateZip(value, out string city, out string state, out string zip);
                    return function == 35 ? city : state;
                case 39: // Remove non numeric characters
                    return new string(value.Where(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
                case 41: // Remove double spaces in name from RW record
                    value = value.Trim();
                    while (value.Contains("  "))
                        value = value.Replace("  ", " ");
                    return value;
                case 42: // Parse name from RW record (first 15, middle 15, last 20, suffix 4) to 'LAST SUFFIX, FIRST MIDDLE'
                    var last = (Utilities.Substring(value, 30, 20).Trim() + " " + Utilities.Substring(value, 50, 4).Trim()).Trim();
                    var first = (Utilities.Substring(value, 0, 15).Trim() + " " + Utilities.Substring(value, 15, 15).Trim()).Trim();
                    return first.Length > 0 ? last + ", " + first : last;
                case 43: // Prepend * to name to prevent name switching
                    return "*" + value.Trim();
                case 130: // SSA state code to state abbreviation
                    return Utilities.GetSSAStateCodes().TryGetValue(value.Trim(), out string abbreviation) ? abbreviation : value.Trim();
                default:
                    if (boxCodes.TryGetValue((int)(function ?? 0), out string code)) // If value > 0 then the box 12 code
                        return decimal.TryParse(ProcessFunction(value, 39), out decimal amount) && amount > 0 ? code : string.Empty;
                    return value;
            }
        }
    }
}

/*
 * Backs a WPF window that gathers transmitter and payer details for an electronic filing run and
 * hands them to a progress window. Setting WhatToFile drives the flow: it loads the payers of the
 * matching form family, or only the payer whose record number was passed to the constructor, and
 * finds or creates the Transmit row shared by the federal and state variants. Setting Payers then
 * queries the state codes used on those payers' 1099MISC and W2 rows to fill the state list. One
 * context is opened in the constructor, used by every step, and saved and disposed when the window
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    public partial class EFileWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Opened in the constructor before WhatToFile is first set, and saved then disposed in
        /// Window_Closing; every query and any new Transmit go through this one context.
        /// </summary>
        private QuaveNixContext context;
        private List<Payer> payers;
        private string whatToFile;
        private Transmit transmit;
        /// <summary>
        /// Null loads every payer of the chosen form family; a value limits the list to the payer
        /// with that record number.
        /// </summary>
        private int? payerRecordNumber;

        public event PropertyChangedEventHandler PropertyChanged;

        public List<Payer> Payers
        {
            get { return payers; }
            set
            {
                if (Equals(payers, value)) return;
                payers = value;
                OnPropertyChanged("Payers");
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Payers"));

                // Comma-separated record numbers of payers whose MagFile is not "No" and whose
                // FedStateFiling is not "Y"; an empty result skips the query and leaves the state
                // list empty.
                string recordNumbers = string.Join(",", Payers
                    .Where(p => p.MagFile != "No" && p.FedStateFiling != "Y")
                    .Select(p => p.RecordNumber)
                    .ToList());

                List<string> states = new List<string>();
                if (!string.IsNullOrEmpty(recordNumbers))
                {
                    // Collects the St1 and St2 codes from both 1099MISCs and W2s for those payers;
                    // UNION also removes duplicates across the four selects.
                    var stateCodes = context.Database.SqlQuery<string>(
                        "SELECT DISTINCT St1 FROM 1099MISCs WHERE(PayerRecordNumber IN(" + recordNumbers + ")) " +
                        "UNION SELECT DISTINCT St2 FROM 1099MISCs WHERE (PayerRecordNumber IN (" + recordNumbers + ")) " +
                        "UNION SELECT DISTINCT St1 FROM W2s WHERE (PayerRecordNumber IN (" + recordNumbers + ")) " +
                        "UNION SELECT DISTINCT St2 FROM W2s WHERE (PayerRecordNumber IN (" + recordNumbers + ")) ");
                    StatesList statesList = new StatesList();
                    foreach (string stateCode in stateCodes)
                    {
                        // Blank codes and codes that are not keys of StatesList are dropped; each
                        // kept one is shown as code, hyphen and the StatesList value, the same
                        // text the converters below compare against.
                        if (!string.IsNullOrWhiteSpace(stateCode) && statesList.ContainsKey(stateCode))
                        {
                            states.Add(stateCode + "-" + statesList[stateCode]);
                        }
                    }
                }
                StatesItemControl.ItemsSource = states;
                // Sized for three entries per row at 20 units each: 7 states give Ceiling(7/3) = 3
                // rows, so 60.
                StatesItemControl.MaxHeight = Math.Ceiling(states.Count / 3d) * 20d;
            }
        }

        public Transmit Transmit
        {
            get { return transmit; }
            set
            {
                if (Equals(transmit, value)) return;
                transmit = value;
                OnPropertyChanged("Transmit");
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Transmit"));
            }
        }

        public string WhatToFile
        {
            get { return whatToFile; }
            set
            {
                // Ordinal comparison, so picking the same value again neither reloads payers nor
                // touches the Transmit.
                if (string.Equals(whatToFile, value, StringComparison.Ordinal)) return;
                whatToFile = value;
                OnPropertyChanged("WhatToFile");

                Transmit existingTransmit = null;
                if (whatToFile == "FILING1099" || whatToFile == "FILING1099STATE")
                {
                    if (!payerRecordNumber.HasValue)
                    {
                        // Form types that count as the 1099 family when no single payer was
                        // requested.
                        string[] fileTypes = new string[] { "1097BTC", "1098", "1098C", "1098E", "1098Q", "1098T", "1099A", "1099B", "1099C", "1099CAP", "1099DIV", "1099G", "1099INT", "1099K", "1099LTC", "1099MISC", "1099OID", "1099PATR", "1099Q", "1099R", "1099S", "1099SA", "3921", "3922", "5498", "5498ESA", "5498SA", "W2G" };
                        Payers = context.Payers.Where(p => fileTypes.Contains(p.FileType)).ToList();
                    }
                    else
                    {
                        Payers = context.Payers.Where(p => p.RecordNumber == payerRecordNumber).ToList();
                    }
                    // The federal and state variants share one Transmit row, so switching between
                    // FILING1099 and FILING1099STATE reuses the same record.
                    existingTransmit = context.Transmits.FirstOrDefault(t => t.WhatToFile == "FILING1099" || t.WhatToFile == "FILING1099STATE");
                }
                else if (whatToFile == "FILINGW2" || whatToFile == "FILINGW2STATE")
                {
                    if (!payerRecordNumber.HasValue)
                    {
                        Payers = context.Payers.Where(p => p.FileType == "W2").ToList();
                    }
                    else
                    {
                        Payers = context.Payers.Where(p => p.RecordNumber == payerRecordNumber).ToList();
                    }
                    existingTransmit = context.Transmits.FirstOrDefault(t => t.WhatToFile == "FILINGW2" || t.WhatToFile == "FILINGW2STATE");
                }
                else if (whatToFile == "FILING1042S" || whatToFile == "FILING1042SSTATE")
                {
                    if (!payerRecordNumber.HasValue)
                    {
                        Payers = context.Payers.Where(p => p.FileType == "1042S").ToList();
                    }
                    else
                    {
                        Payers = context.Payers.Where(p => p.RecordNumber == payerRecordNumber).ToList();
                    }
                    existingTransmit = context.Transmits.FirstOrDefault(t => t.WhatToFile == "FILING1042S" || t.WhatToFile == "FILING1042SSTATE");
                }

                // A value that matches none of the three families also ends up here, with Payers
                // left as it was and a fresh Transmit created.
                if (existingTransmit == null)
                {
                    existingTransmit = new Transmit();
                    existingTransmit.YearToFile = Utilities.CurrentYearString;
                    // Added to the context so that SaveChanges inserts it when the window closes.
                    context.Transmits.Add(existingTransmit);
                }
                // Overwrites the stored choice, so the shared row records whichever variant was
                // picked last.
                existingTransmit.WhatToFile = whatToFile;
                Transmit = existingTransmit;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WhatToFile"));
            }
        }

        public EFileWindow() : this(null)
        {
        }

        /// <summary>
        /// Order matters: the context must exist before WhatToFile is set at the end, because that
        /// setter queries it, and DataContext = this lets the XAML bind to Payers, Transmit and
        /// WhatToFile.
        /// </summary>
        public EFileWindow(int? payerRecordNumber = null)
        {
            InitializeComponent();
            this.payerRecordNumber = payerRecordNumber;
            this.DataContext = this;
            context = new QuaveNixContext();
            taxYearToFileComboBox.ItemsSource = Utilities.YearsList;
            businessStateComboBox.ItemsSource = new StatesList();
            businessContactCountryComboBox.ItemsSource = new CountriesList();
            transmitterStateComboBox.ItemsSource = new StatesList();
            transmitterContactCountryComboBox.ItemsSource = new CountriesList();
            WhatToFile = "FILING1099STATE";
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            EFileProgressWindow progressWindow = new EFileProgressWindow();
            progressWindow.Owner = this;

            EFile.EFileRequest request = new EFile.EFileRequest();
            int yearToFile;
            // A failed parse or a null selection leaves the year at 0.
            int.TryParse(taxYearToFileComboBox.SelectedItem?.ToString(), out yearToFile);
            request.YearToFile = yearToFile;
            // Only payers marked "Yes" are sent, ordered by name; the LINQ query is deferred, so
            // Payers is read when PayerIDs is enumerated.
            request.PayerIDs = Payers
                .Where(p => p.MagFile == "Yes")
                .OrderBy(p => p.Name)
                .Select(payer => payer.RecordNumber);
            request.Transmit = Transmit;
            // Keeps the two leading characters, trimmed: a value such as "CA-CALIFORNIA" becomes
            // "CA", and values of two characters or fewer pass unchanged.
            if (request.State.Length > 2)
            {
                request.State = request.State.Substring(0, 2).Trim();
            }
            progressWindow.EFile(request);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Persists edits to the Transmit, including a newly added one, before the context is
            // released.
            context.SaveChanges();
            context.Dispose();
        }

        private void businessSameAsPayer_Click(object sender, RoutedEventArgs e)
        {
            // Acts only on checking, and unchecking leaves the copied values in place. Details
            // come from the first payer in list order with MagFile "Yes", and the country is
            // always set to "US".
            if ((sender as CheckBox).IsChecked.GetValueOrDefault())
            {
                foreach (Payer payer in Payers)
                {
                    if (payer.MagFile == "Yes")
                    {
                        Transmit.BusinessContact = payer.Contact;
                        Transmit.BusinessPhone = payer.Phone;
                        Transmit.BusinessEmail = payer.Email;
                        Transmit.BusinessCountryCode = "US";
                        Transmit.Company = payer.Name;
                        Transmit.Address = payer.Address;
                        Transmit.City = payer.City;
                        Transmit.State = payer.State;
                        Transmit.Zip = payer.Zip;
                        return;
                    }
                }
            }
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps the null check valid even if a handler
            // unsubscribes before the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Colors the two state entries that need separate handling, matching the exact text built in
    /// the Payers setter; any other string, including null, gives black, and a non-string value
    /// fails the cast.
    /// </summary>
    public class ColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((string)value == "WA-WASHINGTON")
            {
                return new SolidColorBrush(Colors.Red);
            }
            if ((string)value == "WI-WISCONSIN")
            {
                return new SolidColorBrush(Colors.Orange);
            }
            return new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// Only display conversion is supported; writing back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Supplies tooltip text for the same two state entries; returning null for every other entry
    /// means no tooltip is shown.
    /// </summary>
    public class ErrorTooltipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((string)value == "WA-WASHINGTON")
            {
                return "Not supported.  You must handle those separately.";
            }
            if ((string)value == "WI-WISCONSIN")
            {
                return "Some forms are not supported.  You must handle those separately.";
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Gathers the settings for one e-filing run and hands them to the generator. The constructor loads
 * or creates the one Transmit row for the kind. It binds the transmitter code and interface boxes
 * to whichever Transmit columns that kind uses, then fills the state list, and LoadPayers picks
 * payers by form type and proposes a file name. Changing the state reloads the payers, but only
 * once the window has loaded. E-File writes the Transmit changes back, fills EFileRequest with the
 * file name, state data and the IDs of payers marked "Yes", and shows the summary only when the
 * progress window reports success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    /// <summary>
    /// The e-file window of one kind of filing: the payers to file, the transmitter, the tax year,
    /// the state (none for the federal file), the request flags and the file name. E-File runs the
    /// generator in EFileProgressWindow and shows the result in EFileSummaryWindow.
    /// </summary>
    public partial class EFileV1Window : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Created in the constructor and kept open for the window's life so that the bound
        /// Transmit and payer entities stay tracked; Window_Closing saves and disposes it.
        /// </summary>
        private readonly QuaveNixContext context;
        private readonly EFile.Kinds kind;
        private List<Payer> payers;
        private Transmit transmit;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// IncludeOriginal starts true; Kind and YearToFile are set in the constructor, State by
        /// the state list, and the rest by eFileButton_Click.
        /// </summary>
        public EFile.EFileRequest EFileRequest { get; } = new EFile.EFileRequest { IncludeOriginal = true };

        /// <summary>
        /// The quarterly amounts the West Virginia W-2 file needs.
        /// </summary>
        public EFile.EFileRequest.WestVirginiaW2 WestVirginiaW2 { get; } = new EFile.EFileRequest.WestVirginiaW2();

        public List<Payer> Payers
        {
            get { return payers; }
            set
            {
                // Assigning the same list raises no notification, so bindings refresh only on a
                // new list; LoadPayers always builds a new one.
                if (Equals(payers, value)) return;
                payers = value;
                OnPropertyChanged("Payers");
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
            }
        }

        public bool LastFilingYear
        {
            // Maps the "Y"/"N" text column to a check box; with no Transmit the getter gives
            // false.
            get { return Transmit?.LastFilingYear == "Y"; }
            set { Transmit.LastFilingYear = value ? "Y" : "N"; }
        }

        public EFileV1Window(EFile.Kinds kind)
        {
            InitializeComponent();
            this.kind = kind;
            EFileRequest.Kind = kind;
            context = new QuaveNixContext();

            // One Transmit row is kept per kind of filing, shared by its federal and state files.
            string whatToFile = kind == EFile.Kinds.SSA ? Transmit.WhatToFiles.FilingW2 : kind == EFile.Kinds.IRS_1187 ? Transmit.WhatToFiles.Filing1042S : Transmit.WhatToFiles.Filing1099;
            // Matches either the plain value or the same value with "STATE" appended, because
            // eFileButton_Click renames the row after each run; this lets one row serve both the
            // federal and the state files.
            var existingTransmit = context.Transmits.FirstOrDefault(t => t.WhatToFile == whatToFile || t.WhatToFile == whatToFile + "STATE");
            if (existingTransmit == null)
            {
                // The new row is only added to the context; it is stored when SaveChanges runs on
                // E-File or on closing.
                existingTransmit = new Transmit { WhatToFile = whatToFile, YearToFile = Utilities.CurrentYearString };
                context.Transmits.Add(existingTransmit);
            }
            Transmit = existingTransmit;

            int yearToFile;
            // A stored year that is empty or not a number falls back to the current year.
            EFileRequest.YearToFile = int.TryParse(Transmit.YearToFile, out yearToFile) ? yearToFile : Utilities.CurrentYear;
            taxYearToFileComboBox.ItemsSource = Utilities.YearsList;
            transmitterStateComboBox.ItemsSource = new StatesList();
            businessStateComboBox.ItemsSource = new StatesList();
            preparerCodeComboBox.ItemsSource = new Transmit.PreparerCodesList(true);

            // The transmitter code and the interface the file goes out by, as the kind uses them.
            string tccProperty;
            // Every kind uses the Interface column except the 1095 kinds, which switch to
            // Interface1095 below.
            string interfaceProperty = nameof(Data.Transmit.Interface);
            var interfaces = new Dictionary<string, string>();
            switch (kind)
            {
                case EFile.Kinds.SSA:
                    tccLabel.Content = "User ID:";
                    tccProperty = nameof(Data.Transmit.PIN);
                    interfaces.Add(string.Empty, "SSA Website (upload by hand)");
                    interfaces.Add("SSA_EWRWS", "SSA EWRWS System");
                    break;
                case EFile.Kinds.IRS_1095B:
                case EFile.Kinds.IRS_1095C:
                    tccProperty = nameof(Data.Transmit.TCC1095);
                    interfaceProperty = nameof(Data.Transmit.Interface1095);
                    interfaces.Add("IRS_AIR_UI", "IRS AIR Site (upload by hand)");
                    interfaces.Add("MAG_AIR", "QUAVENIX System");
                    break;
                case EFile.Kinds.IRS_1187:
                    tccProperty = nameof(Data.Transmit.TCC1042S);
                    interfaces.Add(string.Empty, "IRS FIRE Site (upload by hand)");
                    interfaces.Add("MAG_FIRE", "QUAVENIX System");
                    interfaces.Add("IRS_IRIS", "IRS IRIS System");
                    break;
                default:
                    tccProperty = nameof(Data.Transmit.TCC);
                    interfaces.Add(string.Empty, "IRS FIRE Site (upload by hand)");
                    interfaces.Add("MAG_FIRE", "QUAVENIX System");
                    interfaces.Add("IRS_IRIS", "IRS IRIS System");
                    interfaces.Add("IRS_PORTAL", "IRS IRIS Portal");
                    break;
            }
            // Bound in code because the column depends on the kind; the path resolves against the
            // DataContext set further down.
            tccTextBox.SetBinding(TextBox.TextProperty, new Binding("Transmit." + tccProperty));
            interfaceComboBox.ItemsSource = interfaces;
            // A null column is shown as the empty-key entry, so a new row picks that entry where
            // the kind has one; the 1095 kinds have no empty key, so nothing is selected.
            interfaceComboBox.SetBinding(ComboBox.SelectedValueProperty, new Binding("Transmit." + interfaceProperty) { TargetNullValue = string.Empty });
            preparerCodeLabel.Visibility = preparerCodeComboBox.Visibility = kind == EFile.Kinds.SSA ? Visibility.Visible : Visibility.Collapsed;

            // Set after the bindings are built and before the state list, so the Transmit paths
            // resolve when SelectionChanged first fires.
            DataContext = this;

            stateComboBox.ItemsSource = EFileFactory.GetAvailableStates(kind);
            stateComboBox.Visibility = stateComboBox.HasItems ? Visibility.Visible : Visibility.Collapsed;
            // Any SelectionChanged this raises comes before the window is loaded, so the handler
            // skips LoadPayers and the call below loads the payers once.
            stateComboBox.SelectedValue = string.Empty;
            LoadPayers();
            Utilities.LoadWindowPosition(this);
        }

        /// <summary>
        /// The payers of the form types the chosen filing holds, and a file name for it.
        /// </summary>
        private void LoadPayers()
        {
            var fileTypes = EFileFactory.GetSupportedFileTypesForState(EFileRequest);
            // Null means the chosen state has no list of its own, so the kind's default form types
            // apply and no "Forms:" line is shown.
            if (fileTypes == null)
            {
                switch (kind)
                {
                    case EFile.Kinds.SSA: fileTypes = new List<string> { "W2" }; break;
                    case EFile.Kinds.IRS_1187: fileTypes = new List<string> { "1042S" }; break;
                    case EFile.Kinds.IRS_1095B: fileTypes = new List<string> { "1095B" }; break;
                    case EFile.Kinds.IRS_1095C: fileTypes = new List<string> { "1095C" }; break;
                    // The 1099-style kinds take every payer file type except the ones the other
                    // kinds own.
                    default: fileTypes = new Payer.FileTypesList().Except(new[] { "1042S", "1095B", "1095C", "W2" }).ToList(); break;
                }
                fileTypesTextBlock.Text = string.Empty;
            }
            else
            {
                fileTypesTextBlock.Text = "Forms: " + string.Join(", ", fileTypes);
            }
            // Sorted by name for the grid; PayerIDs is sorted again at E-File.
            Payers = context.Payers.Where(p => fileTypes.Contains(p.FileType)).OrderBy(p => p.Name).ToList();

            string name = kind == EFile.Kinds.SSA ? "W2" : kind == EFile.Kinds.IRS_1187 ? "1042S" : kind == EFile.Kinds.IRS_1220 ? "1099" : kind == EFile.Kinds.IRS_1095B ? "1095B" : "1095C";
            // For the SSA kind, state WV and year YYYY, this gives W2WVYYYY.TXT in the data
            // folder; with no state it gives W2YYYY.TXT.
            filenameTextBox.Text = Path.Combine(Settings.DataPath, string.Format("{0}{1}{2}.TXT", name, EFileRequest.State, EFileRequest.YearToFile));
        }

        private void stateComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Null when nothing is selected.
            EFileRequest.State = stateComboBox.SelectedValue as string;
            // The quarterly West Virginia box is shown only for an SSA filing with state "WV".
            westVirginiaGroupBox.Visibility = kind == EFile.Kinds.SSA && EFileRequest.State == "WV" ? Visibility.Visible : Visibility.Collapsed;
            // Skipped during construction, where the constructor's own LoadPayers call covers it.
            if (IsLoaded)
            {
                LoadPayers();
            }
        }

        private void browseButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                FileName = filenameTextBox.Text,
                Filter = "E-File (*.txt;*.xml;*.csv)|*.txt;*.xml;*.csv|All files (*.*)|*.*",
                OverwritePrompt = true
            };
            // The text box changes only when the dialog is confirmed.
            if (dialog.ShowDialog(this) == true)
            {
                filenameTextBox.Text = dialog.FileName;
            }
        }

        private void eFileButton_Click(object sender, RoutedEventArgs e)
        {
            // The transmitter data is kept for the next filing.
            Transmit.YearToFile = EFileRequest.YearToFile.ToString();
            // "STATE" is stripped first and added back only for a state run, so repeated runs
            // never stack it: a state run gives the value plus "STATE", and a later federal run
            // gives the plain value.
            Transmit.WhatToFile = string.IsNullOrWhiteSpace(EFileRequest.State) ? Transmit.WhatToFile.Replace("STATE", "") : Transmit.WhatToFile.Replace("STATE", "") + "STATE";
            // Saved before generation, so the transmitter edits are kept even if the file fails.
            context.SaveChanges();

            EFileRequest.Transmit = Transmit;
            EFileRequest.Filename = filenameTextBox.Text;
            // The West Virginia amounts go only with a "WV" request; any other state gets no state
            // data.
            EFileRequest.StateSpecificData = EFileRequest.State == "WV" ? WestVirginiaW2 : null;
            // Only payers marked "Yes" are sent, ordered by name.
            EFileRequest.PayerIDs = Payers
                .Where(p => p.MagFile == "Yes")
                .OrderBy(p => p.Name)
                .Select(payer => payer.RecordNumber)
                .ToList();

            var progressWindow = new EFileProgressWindow { Owner = this };
            // A false result means the run did not finish, so no summary is shown.
            if (progressWindow.EFile(EFileRequest))
            {
                new EFileSummaryWindow { Owner = this }.ShowDialog(progressWindow.eFileResponse);
            }
        }

        private void businessSameAsPayer_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking the box leaves the copied fields as they are.
            if ((sender as CheckBox).IsChecked.GetValueOrDefault())
            {
                // Copies the details of the first payer marked "Yes" only.
                foreach (Payer payer in Payers)
                {
                    if (payer.MagFile == "Yes")
                    {
                        Transmit.Company = payer.Name;
                        Transmit.Address = payer.Address;
                        Transmit.City = payer.City;
                        Transmit.State = payer.State;
                        Transmit.Zip = payer.Zip;
                        // Stops at the first match; if no payer is marked "Yes", Transmit is left
                        // unchanged.
                        return;
                    }
                }
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            Utilities.SaveWindowPosition(this);
            // Pending edits are saved even when no e-file was run.
            context.SaveChanges();
            context.Dispose();
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

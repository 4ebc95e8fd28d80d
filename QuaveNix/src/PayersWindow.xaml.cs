/*
 * Main payer window: it loads every payer from the database into a sortable, searchable grid, lets
 * the user add, copy, split and delete payers, and opens the payee window that matches each
 * payer's form type. Its ribbon also reaches e-filing, printing, reports, import and export,
 * backups, security and database maintenance. One long-lived context in the context field backs
 * the grid, and LoadContextAsync replaces it; most actions call that afterwards to bring the grid
 * back in step with the database. Long jobs run in Task.Run while a modal ProgressWindow blocks
 * the UI thread, and the worker closes that window through its Dispatcher when it is done.
 * Per-payer heavy work uses short-lived separate contexts.
 */
using System.Linq;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows;
using System;
using System.IO;
using System.Data.Entity;
using System.Collections.Generic;
using System.Data.OleDb;
using CsvHelper.Configuration.Attributes;
using System.Windows.Data;
using System.Windows.Media;
using QuaveNix.Data;
using AutoUpdaterDotNET;
using AsyncAwaitBestPractices;
using System.Diagnostics;
using System.Data;
using System.Net.Http;
using QuaveNix.Printing.Reports;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaveNix.Printing;
using QuaveNix.EFile;
using QuaveNix.Import;


namespace QuaveNix
{
    /// <summary>
    /// Loads, displays and my EDIT Payers
    /// </summary>
    public partial class PayersWindow : Window, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// The grid's context, which LoadContextAsync disposes and recreates on every reload.
        /// Entities read from an earlier instance are not tracked by the new one. Pending edits
        /// stay here until SaveChanges runs: on Save, before opening payees, adding a payer,
        /// toggling bitness, checking for updates, or on closing.
        /// </summary>
        internal QuaveNix.Data.QuaveNixContext context;
        private CollectionViewSource payersCollectionViewSource;
        /// <summary>
        /// Holds the view source taken from the window resources. The setter uses Equals, so
        /// assigning the same instance again raises no notification.
        /// </summary>
        public CollectionViewSource payersViewSource
        {
            get { return this.payersCollectionViewSource; }
            set
            {
                if (Equals(this.payersCollectionViewSource, value))
                {
                    return;
                }
                this.payersCollectionViewSource = value;
                this.OnPropertyChanged("payersViewSource");
            }
        }

        /// <summary>
        /// the property that is bound to the textbox in the upper right of the form
        /// </summary>
        string filter;
        /// <summary>
        /// Text of the search box. Each distinct value refreshes the view, so
        /// PayersViewSource_Filter runs again for every payer. The setter dereferences
        /// payersViewSource.View, so the view source must be set before the first assignment that
        /// changes the value.
        /// </summary>
        public string Filter
        {
            get { return filter; }
            set
            {
                if (String.Equals(filter, value))
                {
                    return;
                }
                filter = value;
                OnPropertyChanged("Filter");
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Filter"));
                payersViewSource.View.Refresh();
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Setup runs in this order: controls, toggles, bindings, combo lists, then the view source
        /// and its filter, then display preferences. The payers themselves load later, in
        /// Window_ContentRendered, so the grid is empty when the constructor returns.
        /// </summary>
        public PayersWindow()
        {
            // initialize all Controls in the XAML 
            InitializeComponent();

            // tell the XAML that many controls bind to us as codes DataContext
            DataContext = this;


            // if the program is allowed to check for updates
            if (Globals.CheckForUpdate)
            {
                // check the update server for a newer version
                AutoUpdater.Start();
            }

            // turn off non-working features
            seedDatabaseButton.Visibility = Visibility.Collapsed;
            renumberMagSettingsRibbonButton.Visibility = Visibility.Collapsed;
            exportAllJSONRibbonButton.Visibility = Visibility.Collapsed;
            emailRibbonMenuButton.Visibility = Visibility.Collapsed;
            manualEFileRibbonMenuItem.Visibility = Visibility.Collapsed;

            // The toggle appears only when a switch is possible. A 64-bit process can always offer
            // 32-bit. A 32-bit process offers 64-bit only when Is64BitAceInstalled returns true.
            // In every other case the toggle is hidden.
            if (Environment.Is64BitProcess)
            {
                toggle64BitButton.Label = "Switch to 32-Bit";
                toggle64BitButton.Visibility = Visibility.Visible;
            }
            else if (QuaveNixContext.Is64BitAceInstalled() == true)  // QUAVENIX is 32-Bit, but the ACE Driver is already installed
            {
                toggle64BitButton.Label = "Switch to 64-Bit";
                toggle64BitButton.Visibility = Visibility.Visible;
            }
            else
            {
                toggle64BitButton.Visibility = Visibility.Collapsed;
            }

            // the Payer name column contains both the name and the name2 fields
            MultiBinding multiBinding = new MultiBinding();
            // The order the bindings are added fixes the order of the values the converter
            // receives: index 0 is Name and index 1 is Name2.
            multiBinding.Converter = new MultiValueToTextConverter();
            multiBinding.Bindings.Add(new Binding("Name"));
            multiBinding.Bindings.Add(new Binding("Name2"));
            nameDataGridTextColumn.Binding = multiBinding;

            // wire the Filter property to the Filtering Textbox of the DataGrid
            var b = new Binding("Filter");
            // The source is set explicitly because LoadContextAsync later replaces DataContext
            // with the payers collection. A binding relative to DataContext would then lose the
            // Filter property.
            b.Source = this;
            // Every keystroke is pushed into Filter at once, so the grid re-filters as the user
            // types rather than when the box loses focus.
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            searchTextBox.SetBinding(TextBox.TextProperty, b);

            // set the default title of the form
            SetTitle();

            // set any ComboBox Values that are not bound directory to a table
            comboBoxPayerState.ItemsSource = new QuaveNix.Data.StatesList(true);
            // The editable text box exists only once the template is applied, so the two-letter
            // restriction waits for the Loaded event.
            comboBoxPayerState.Loaded += ComboBoxPayerState_Loaded;

            var sc3 = new QuaveNix.Data.Payer.Chapter3StatusesList(true);
            whAgentStatus3ComboBox.ItemsSource = sc3;

            var sc4 = new QuaveNix.Data.Payer.Chapter4StatusesList(true);
            whAgentStatus4ComboBox.ItemsSource = sc4;

            whAgentCountryCodeComboBox.ItemsSource = new QuaveNix.Data.CountriesList(true);

            // fill the datagrid by binding the datagrid to the database table
            payersViewSource = ((CollectionViewSource)(this.FindResource("payersViewSource")));
            // The filter handler is attached before any data is loaded, so the first
            // LoadContextAsync already honours whatever Filter holds.
            payersViewSource.Filter += PayersViewSource_Filter;

            // load the last used window dimensions so that it reopens in the same location & size that is was last closed
            loadDisplayPreferences();

            // Checks for a configured database file that is missing. An empty or whitespace name
            // skips the check. When AutoCreateDatabase is true nothing happens here. Otherwise
            // MissingDatabaseWindow opens, and any result other than true shuts the application
            // down.
            string databaseName = MagDataIni.RawDatabaseName;
            if (!string.IsNullOrWhiteSpace(databaseName) && !File.Exists(databaseName))
            {
                if (Settings.AutoCreateDatabase is false)   // if you want a new one, await a prompt for the filename
                {
                    if (new MissingDatabaseWindow(isNewYear: false) { Owner = Application.Current.MainWindow }.ShowDialog() != true)
                    {
                        Application.Current.Shutdown();
                    }
                }
            }
        }
        /// <summary>
        /// Runs only before a fixed cutoff date. It first lets FireService refresh e-file statuses
        /// and saves them. It then looks for unfinished submissions: files in Waiting created
        /// before today, or any file in Processing, Not Yet Processed, Received or In Process.
        /// Because &amp;&amp; binds tighter than ||, the date limits only the Waiting test. If such
        /// files exist and DateLastEFileCheck is missing or earlier than today, the user is asked
        /// whether to open the activity window.
        /// </summary>
        public async Task CheckForOutstandingEFilesAsync()
        {
            if (DateTime.Now < new DateTime(2026, 12, 15))
            {
                // FIRE files the relay service has news of are set back to "Waiting"
                await FireService.CheckEFilesToRefreshAsync(context);
                context.SaveChanges();
                // Today at midnight. For example, a call at 15:40 compares against 00:00 of the
                // same day, so "before today" means any earlier calendar day.
                DateTime tempDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                if (context.EFiles.Any(e =>
                    e.DateCreated < tempDate && e.Status == "Waiting" || e.Status == "Processing" || e.Status == "Not Yet Processed" || e.Status == "Received" || e.Status == "In Process"
                    )
                )
                {
                    DateTime? lastCheck = context.Metadata.FirstOrDefault(m => m.Key == "DateLastEFileCheck")?.AsDateTime();
                    if (!lastCheck.HasValue || lastCheck.Value < tempDate)
                    {
                        // Dispatcher.Invoke puts the prompt on this window's UI thread, whichever
                        // thread continues after the await. The helper call before the box centers
                        // it over this window.
                        Dispatcher.Invoke(new Action(() =>
                        {
                            MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                            if (MessageBox.Show(Application.Current.MainWindow, "E-Files have been submitted but not yet completed." + Environment.NewLine + "Would you like to check for updates?", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                CheckForEFileUpdates();
                            }
                        }));
                    }
                }
            }
        }
        public void CheckForEFileUpdates()
        {
            new EFileActivityWindow() { Owner = this }.ShowDialog(refresh: true);
        }

        #region ComboBoxPayerState // typing 'ca' quickly before returning to the GUI should select "CA"

        /// <summary>
        /// Limits state entry to two characters and forces them to upper case by reaching into the
        /// ComboBox template. This requires the template to contain PART_EditableTextBox, which
        /// only an editable ComboBox has.
        /// </summary>
        private void ComboBoxPayerState_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            TextBox tb = cb.Template.FindName("PART_EditableTextBox", cb) as TextBox;
            tb.MaxLength = 2;
            tb.CharacterCasing = CharacterCasing.Upper;
        }

        #endregion

        /// <summary>
        /// Keeps a payer when the search text appears anywhere in its Name, Ein or FileType,
        /// ignoring case under the current culture. Empty or whitespace text keeps every item, and
        /// an item already rejected stays rejected. A null field gives null, which is never &gt;=
        /// 0, so it never matches. For example, "1099" keeps every 1099MISC, 1099NEC and similar
        /// payer, plus any whose EIN contains those digits.
        /// </summary>
        private void PayersViewSource_Filter(object sender, FilterEventArgs e)
        {
            QuaveNix.Data.Payer p = e.Item as QuaveNix.Data.Payer;

            if (e.Accepted && !string.IsNullOrWhiteSpace(filter))
            {
                e.Accepted = p.Name?.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0 ||
                       p.Ein?.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0 ||
                       p.FileType?.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
        }

        #region Display Preferences

        /// <summary>
        /// Applies the saved text size and restores the window position. Window_Closing stores
        /// both.
        /// </summary>
        private void loadDisplayPreferences()
        {
            FontSize = MagIni.TextSize.Value;

            Utilities.LoadWindowPosition(this);
        }

        #endregion

        #region QuaveNixContext

        /// <summary>
        /// Makes sure the startup checks at the end of LoadContextAsync (edition, payee limit,
        /// outstanding e-files) run on the first load only.
        /// </summary>
        bool firstLoad = true;

        /// <summary>
        /// Rebuilds the grid from a fresh context while keeping the user's place. It captures the
        /// current record number (or the saved ActivePayer) and the sort order. It then replaces
        /// the context, loads all payers, computes each PayeeCount ahead of time, and restores the
        /// sort, the header arrows and the selection. The refresh button is disabled while this
        /// runs so a second click cannot start an overlapping reload.
        /// </summary>
        internal async Task LoadContextAsync()
        {
            // no second refresh while this one is running
            buttonRefreshPayers.IsEnabled = false;

            // this is used to reposition the cursor on the new selected record
            int? recordNumber = (payersViewSource.View?.CurrentItem as QuaveNix.Data.Payer)?.RecordNumber ?? MagIni.ActivePayer;

            // used to hang onto the current Sorting from one run to the next
            List<SortDescription> sortDescriptions = payersViewSource.View?.SortDescriptions.ToList() ?? new List<SortDescription>() { new SortDescription("Name", ListSortDirection.Ascending) };

            // setup the context (database)
            context?.Dispose();
            // Disposing first releases the previous context. Payers it held are no longer tracked
            // by anything.
            context = new QuaveNixContext();
            // Change detection is off while the payers are loaded, which speeds up loading many
            // rows. It is switched back on at once so later grid edits are tracked for
            // SaveChanges.
            context.Configuration.AutoDetectChangesEnabled = false;
            await context.Payers.LoadAsync();
            context.Configuration.AutoDetectChangesEnabled = true;

            // Local is EF's observable in-memory set. Because the grid shows it, anything added to
            // Local, as AddPayer does, appears as a row straight away.
            var payers = context.Payers.Local;

            // warm up the "counters" that this function pools from the database so there's no lock delay when viewing
            await context.Database.Connection.OpenAsync();
            // Reads PayeeCount once per payer, in parallel, while the connection is held open. The
            // value is computed here rather than when the grid first draws each row; the result
            // itself is discarded.
            Parallel.ForEach(payers, payer =>
            {
                int warmup = payer.PayeeCount;
            });

            // DataContext switches from the window to the payers collection. Bindings that need
            // window properties, such as the search box's Filter, set their Source explicitly.
            this.DataContext = payers;
            context.Database.Connection.Close();

            // loading resets the sort-order so we reapply any pervious sort order
            payersViewSource.SortDescriptions.Clear();
            foreach (var sd in sortDescriptions)
            {
                payersViewSource.SortDescriptions.Add(sd);
            }

            // now tell the DataGridColumn Header to display the little triangle (for Sorting)
            foreach (var column in payerDataGrid.Columns)
            {
                foreach (var sd in sortDescriptions)
                {
                    // A header arrow is set only where a column's SortMemberPath equals a saved
                    // property name. Other columns keep their SortDirection.
                    if (column.SortMemberPath == sd.PropertyName)
                    {
                        column.SortDirection = sd.Direction;
                    }
                }
            }

            // reposition the cursor on the new selected record
            if (recordNumber != null)
            {
                // The saved record number is looked up in the freshly loaded list. If that payer
                // is gone, the first row becomes current instead. When the record number is null,
                // the selection is not moved at all.
                var recordToSelect = payers.FirstOrDefault(p => p.RecordNumber == recordNumber);
                if (recordToSelect != null)
                {
                    payersViewSource.View.MoveCurrentTo(recordToSelect);
                    payerDataGrid.ScrollIntoView(recordToSelect);
                }
                else
                {
                    payersViewSource.View.MoveCurrentToFirst();
                }
            }
            buttonRefreshPayers.IsEnabled = true;

            if (firstLoad)
            {
                firstLoad = false;

                // if this registered user has been upgraded, greet them with a small upgrade message
                if (string.IsNullOrWhiteSpace(MagDataIni.ActivationKey) is false)
                {
                    await Utilities.CheckEditionAsync(this);
                }

                // if this is Light Edition and there are more than 100 Payees
                if (Utilities.GetEdition() == Utilities.Editions.Light)
                {
                    int count = context.CountAllPayees();
                    if (count > 100)
                    {
                        new UpgradeWindow() { Owner = this }.ShowDialog(count);
                    }
                }

                // Awaited last, so the e-file prompt comes after any upgrade dialogs.
                await CheckForOutstandingEFilesAsync();
            }
        }

        #endregion

        /// <summary>
        /// Sets the height of the first row of the ribbon's top-level template Grid to zero. If the
        /// first visual child is not a Grid, nothing changes. This must wait for Loaded, because
        /// the template tree does not exist earlier.
        /// </summary>
        private void Ribbon_Loaded(object sender, RoutedEventArgs e)
        {
            Grid firstChild = VisualTreeHelper.GetChild(sender as DependencyObject, 0) as Grid;
            if (firstChild != null)
            {
                firstChild.RowDefinitions[0].Height = new GridLength(0);
            }
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            // throw away any unsaved changes made to Payers
            context.CancelChanges();
        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            // save any changes made to Payers
            context.SaveChanges();
        }

        /// <summary>
        /// Maps a payer's FileType to the payee window for that form, passing only the payer's
        /// RecordNumber. Matching is exact and case-sensitive. Any other value, including null,
        /// shows a message and returns null, so callers must check the result.
        /// </summary>
        private Window GetPayeesWindow(QuaveNix.Data.Payer payer)
        {
            switch (payer.FileType)
            {
                case "1042S":
                    return new QuaveNix.Payees.Payee1042SsWindow(payer.RecordNumber);
                case "1095B":
                    return new QuaveNix.Payees.Payee1095BsWindow(payer.RecordNumber);
                case "1095C":
                    return new QuaveNix.Payees.Payee1095CsWindow(payer.RecordNumber);
                case "1097BTC":
                    return new QuaveNix.Payees.Payee1097BTCsWindow(payer.RecordNumber);
                case "1098":
                    return new QuaveNix.Payees.Payee1098sWindow(payer.RecordNumber);
                case "1098C":
                    return new QuaveNix.Payees.Payee1098CsWindow(payer.RecordNumber);
                case "1098E":
                    return new QuaveNix.Payees.Payee1098EsWindow(payer.RecordNumber);
                case "1098F":
                    return new QuaveNix.Payees.Payee1098FsWindow(payer.RecordNumber);
                case "1098Q":
                    return new QuaveNix.Payees.Payee1098QsWindow(payer.RecordNumber);
                case "1098T":
                    return new QuaveNix.Payees.Payee1098TsWindow(payer.RecordNumber);
                case "1099A":
                    return new QuaveNix.Payees.Payee1099AsWindow(payer.RecordNumber);
                case "1099B":
                    return new QuaveNix.Payees.Payee1099BsWindow(payer.RecordNumber);
                case "1099C":
                    return new QuaveNix.Payees.Payee1099CsWindow(payer.RecordNumber);
                case "1099CAP":
                    return new QuaveNix.Payees.Payee1099CAPsWindow(payer.RecordNumber);
                case "1099DIV":
                    return new QuaveNix.Payees.Payee1099DIVsWindow(payer.RecordNumber);
                case "1099G":
                    return new QuaveNix.Payees.Payee1099GsWindow(payer.RecordNumber);
                case "1099INT":
                    return new QuaveNix.Payees.Payee1099INTsWindow(payer.RecordNumber);
                case "1099K":
                    return new QuaveNix.Payees.Payee1099KsWindow(payer.RecordNumber);
                case "1099LS":
                    return new QuaveNix.Payees.Payee1099LSsWindow(payer.RecordNumber);
                case "1099LTC":
                    return new QuaveNix.Payees.Payee1099LTCsWindow(payer.RecordNumber);
                case "1099MISC":
                    return new QuaveNix.Payees.Payee1099MISCsWindow(payer.RecordNumber);
                case "1099NEC":
                    return new QuaveNix.Payees.Payee1099NECsWindow(payer.RecordNumber);
                case "1099OID":
                    return new QuaveNix.Payees.Payee1099OIDsWindow(payer.RecordNumber);
                case "1099PATR":
                    return new QuaveNix.Payees.Payee1099PATRsWindow(payer.RecordNumber);
                case "1099Q":
                    return new QuaveNix.Payees.Payee1099QsWindow(payer.RecordNumber);
                case "1099R":
                    return new QuaveNix.Payees.Payee1099RsWindow(payer.RecordNumber);
                case "1099S":
                    return new QuaveNix.Payees.Payee1099SsWindow(payer.RecordNumber);
                case "1099SA":
                    return new QuaveNix.Payees.Payee1099SAsWindow(payer.RecordNumber);
                case "1099SB":
                    return new QuaveNix.Payees.Payee1099SBsWindow(payer.RecordNumber);
                case "3921":
                    return new QuaveNix.Payees.Payee3921sWindow(payer.RecordNumber);
                case "3922":
                    return new QuaveNix.Payees.Payee3922sWindow(payer.RecordNumber);
                case "5498":
                    return new QuaveNix.Payees.Payee5498sWindow(payer.RecordNumber);
                case "5498ESA":
                    return new QuaveNix.Payees.Payee5498ESAsWindow(payer.RecordNumber);
                case "5498SA":
                    return new QuaveNix.Payees.Payee5498SAsWindow(payer.RecordNumber);
                case "W2":
                    return new QuaveNix.Payees.PayeeW2sWindow(payer.RecordNumber);
                case "W2G":
                    return new QuaveNix.Payees.PayeeW2GsWindow(payer.RecordNumber);
                default:
                    MessageBox.Show("Unknown payer type");
                    return null;
            }
        }

        #region Button Controls

        /// <summary>
        /// A double-click reuses the Payees button path. Passing null sender and args works because
        /// buttonPayees_Click reads neither.
        /// </summary>
        private void DataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.buttonPayees_Click(null, null);
        }

        /// <summary>
        /// Nothing happens until the view source has a Source. Pending grid edits are saved first,
        /// because after the modal window closes the context is disposed and reloaded, which would
        /// drop unsaved changes.
        /// </summary>
        private void buttonPayees_Click(object sender, RoutedEventArgs e)
        {
            if (payersViewSource.Source != null)
            {
                context.SaveChanges();

                // open the Payees for the Payer selected in DataGrid
                QuaveNix.Data.Payer Payer = payersViewSource.View.CurrentItem as QuaveNix.Data.Payer;
                if (Payer != null)
                {
                    Window payeesWindow = GetPayeesWindow(Payer);
                    if (payeesWindow != null)
                    {
                        payeesWindow.Owner = this;
                        payeesWindow.FontSize = this.FontSize;
                        payeesWindow.ShowDialog();

                        // after closing the Payees window, refresh the main Payers grid so any Payee changes are reflected 
                        // in things like the Payee total
                        LoadContextAsync().SafeFireAndForget();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new - unsaved - record binding it to the datagrid and entity context.
        /// </summary>
        /// <returns>If the new record was added (Yes) or if the user cancelled (No).</returns>
        private QuaveNix.Data.Payer AddPayer()
        {
            // Returns the new, unsaved payer, or null when the type dialog is cancelled. Earlier
            // edits are saved first, so only the new payer is pending afterwards. Adding it to
            // Local marks it as Added and shows it in the grid. FileType comes from the dialog's
            // selected value.
            QuaveNix.Data.Payer newPayer = null;

            SelectPayerFilingTypeWindow selectWindow = new SelectPayerFilingTypeWindow();
            selectWindow.Owner = this;
            if (selectWindow.ShowDialog() == true)
            {
                // save any changes made to Payers
                context.SaveChanges();

                // create a new Payer and add it to the database and DataGrid in a bindable manner
                newPayer = new QuaveNix.Data.Payer();
                context.Payers.Local.Add(newPayer);
                newPayer.FileType = selectWindow.filingType.SelectedValue.ToString();

                // W2 payers start with EmpType "R"; other types leave it unset.
                if (newPayer.FileType == "W2")
                {
                    newPayer.EmpType = "R";
                }
            }

            return newPayer;
        }

        /// <summary>
        /// This is attached to the "Add" button and is called when that button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddPayer_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = sender == addPayerRibbonMenuItem;  // e.Handled to true stops Enter & -+ from opening the ribbon drop-down

            // create a new Payer and add it to the database and DataGrid in a bindable manner
            QuaveNix.Data.Payer newPayer = AddPayer();

            if (newPayer != null)
            {
                // not all rows are displayed in the datagrid; lets make sure the new record position is displayed
                if (!String.IsNullOrEmpty(Filter))
                {
                    Filter = null;
                }
                payersViewSource.View.MoveCurrentTo(newPayer);
                payerDataGrid.ScrollIntoView(newPayer);
                // Focus moves to the name box so the user starts typing into the new record.
                textBoxName.Focus();
            }
        }

        /// <summary>
        /// This is attached to the "Delete" button and is called when that button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDeletePayer_Click(object sender, RoutedEventArgs e)
        {
            // Deletes every selected row, not just the current one. The selection is copied to a
            // list on the UI thread before Task.Run. The work uses a separate context so the
            // grid's context is not touched from the worker thread. ShowDialog on the progress
            // window blocks here until the task closes it through its Dispatcher.
            if (MessageBox.Show("Delete this Payer - and all associated Payees?" + Environment.NewLine + "(this change is permanent and cannot be un-done)", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                ProgressWindow progressWindow = new ProgressWindow();
                progressWindow.Owner = this;

                var payers = payerDataGrid.SelectedItems.Cast<QuaveNix.Data.Payer>().ToList();
                Task.Run(() =>
                {
                    try
                    {
                        using (QuaveNix.Data.QuaveNixContext newcontext = new QuaveNixContext())
                        {
                            foreach (var payer in payers)
                            {
                                // For each payer, its payees are deleted first; the payer rows are
                                // removed afterwards in one batch.
                                newcontext.DeletePayees(payer);

                                // this first delete is slow and may take a while.  Keep the connection open so the subsequent deletes don't have to re-open the connection
                                if (newcontext.Database.Connection.State != ConnectionState.Open)
                                {
                                    newcontext.Database.Connection.Open();
                                }
                            }

                            // Payers are looked up again by Id in the new context, because the
                            // selected objects belong to the grid's context and cannot be removed
                            // through another one.
                            var payerIds = payers.Select(p => p.Id);
                            newcontext.Payers.RemoveRange(newcontext.Payers.Where(p => payerIds.Contains(p.Id)));
                            newcontext.SaveChanges();
                        }
                    }
                    catch (Exception ex)
                    {
                        // On any failure the grid still reloads, so it shows whatever was actually
                        // deleted before the error. The error text then appears over this window.
                        progressWindow.Dispatcher.Invoke(() =>
                        {
                            LoadContextAsync().SafeFireAndForget();
                            progressWindow.Close();
                            MessageBox.Show(this, ex.Message);
                        });
                        return;
                    }

                    // refresh the payeer list and payees
                    progressWindow.Dispatcher.Invoke(() =>
                    {
                        LoadContextAsync().SafeFireAndForget();
                        progressWindow.Close();
                    });
                });

                progressWindow.ShowDialog();
            }
        }

        private void buttonDeletePayees_Click(object sender, RoutedEventArgs e)
        {
            // Removes the payees of every selected payer through the grid's context and keeps the
            // payers. Nothing is saved when the user answers No.
            if (MessageBox.Show("Delete all associated Payees?" + Environment.NewLine + "(this change is permanent and cannot be un-done)", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                foreach (var payer in payerDataGrid.SelectedItems.Cast<QuaveNix.Data.Payer>())
                {
                    context.DeletePayees(payer);
                }
                context.SaveChanges();
            }
        }

        public void buttonRefreshPayers_Click(object sender, RoutedEventArgs e)
        {
            // Public so that other actions, such as the CSV import, can start the same reload.
            this.LoadContextAsync().SafeFireAndForget();
        }
        #endregion

        /// <summary>
        /// Starts another executable from this program's folder; this window keeps running.
        /// </summary>
        private void runOldQuaveNixButton_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "v1.exe"));
        }

        /// <summary>
        /// On closing it saves pending edits and remembers the current payer's RecordNumber (null
        /// if none), the text size and the window position, then may offer a backup. Every
        /// exception is swallowed, so nothing here can stop the window from closing.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                context?.SaveChanges();

                // hang onto the current Payer so the cursor will open positioned on the same Payer the next time we run
                MagIni.ActivePayer = (payersViewSource.View?.CurrentItem as QuaveNix.Data.Payer)?.RecordNumber;
                MagIni.TextSize = this.FontSize;
                Utilities.SaveWindowPosition(this);

                // if we are ready to prompt for a database backup (not silent) - it's been 7 days
                if (!Globals.Silent)
                {
                    try
                    {
                        // Both dates fall back to DateCreated when their own key is missing. The
                        // gap is last modification minus last backup. For example, a change made
                        // 10 days after the last backup gives 10, which is over 7. If neither key
                        // nor DateCreated exists, .Value throws and the inner catch skips the
                        // prompt silently.
                        DateTime? lastModified = context.Metadata.FirstOrDefault(m => m.Key == "DateLastModified")?.AsDateTime() ?? context.Metadata.FirstOrDefault(m => m.Key == "DateCreated")?.AsDateTime();
                        DateTime? lastBackup = context.Metadata.FirstOrDefault(m => m.Key == "DateLastBackup")?.AsDateTime() ?? context.Metadata.FirstOrDefault(m => m.Key == "DateCreated")?.AsDateTime();
                        double daysSinceBackup = (lastModified.Value - lastBackup.Value).TotalDays;

                        if (daysSinceBackup > 7)
                        {
                            // When the gap is over 7 days, a stored DateLastBackupAsk is used as
                            // the start instead. For example, a refusal 2 days before the last
                            // change gives 2, so no prompt appears.
                            DateTime? dateLastBackupAsk = context.Metadata.FirstOrDefault(m => m.Key == "DateLastBackupAsk")?.AsDateTime();
                            if (dateLastBackupAsk.HasValue)
                            {
                                daysSinceBackup = (lastModified.Value - dateLastBackupAsk.Value).TotalDays;
                            }
                        }

                        if (daysSinceBackup > 7)
                        {
                            // The day count is truncated for display; 10.9 days shows as 10.
                            if (MessageBox.Show(this, $"It's been {(int)daysSinceBackup} days since a backup has been made of your database." + Environment.NewLine + "Would you like to create a backup now.", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                // Yes runs the same backup as the ribbon button. No stores the
                                // current time as DateLastBackupAsk, so the next close measures
                                // from this refusal.
                                backupButton_Click(null, null);
                            }
                            else
                            {
                                Metadata dateLastBackupAsk = context.Metadata.FirstOrDefault(m => m.Key == "DateLastBackupAsk");
                                if (dateLastBackupAsk == null)
                                {
                                    dateLastBackupAsk = new Metadata() { Key = "DateLastBackupAsk" };
                                    context.Metadata.Add(dateLastBackupAsk);
                                }
                                dateLastBackupAsk.Value = $"{DateTime.Now}";

                                context?.SaveChanges();
                            }
                        }
                    }
                    catch
                    {
                    }
                }

            }
            catch
            {
            }
        }

        #region Ribbon Management Controls

        /// <summary>
        /// Enabling security needs exclusive access to the database. EnableSecurity runs on a
        /// worker thread while the progress dialog blocks. The task writes exclusiveAccess, and the
        /// message about other users reads it after ShowDialog returns. On success the users window
        /// opens, and Globals.User becomes the first user whose IsAdmin is "Y".
        /// </summary>
        private void enableDatabaseSecurityRibbonMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Enabling Enhanced Security will encrypt the database" + Environment.NewLine + "and require individual user names and passwords." + Environment.NewLine + Environment.NewLine + "Continue?", "Enable Enhanced Security", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                ProgressWindow progressWindow = new ProgressWindow();
                progressWindow.Owner = this;

                // on the new thread
                bool exclusiveAccess = false;
                Task.Run(() =>
                {
                    exclusiveAccess = context.EnableSecurity();

                    // after enabling security is done
                    progressWindow.Dispatcher.Invoke(() =>
                    {
                        progressWindow.Close();

                        if (exclusiveAccess == true)
                        {
                            manageUsersRibbonMenuItem_Click(sender, null);
                            Globals.User = context.Users.FirstOrDefault(u => u.IsAdmin == "Y");
                        }
                    });
                });

                // this blocks the main thread until ShowDialog closes
                progressWindow.ShowDialog();

                if (exclusiveAccess == false)
                {
                    MessageBox.Show(this, "Please have all other users exit QuaveNix to perform this function");
                }
            }
        }

        /// <summary>
        /// Uses the same worker-and-progress pattern as enabling, with no confirmation prompt. A
        /// false result means other users still have the database open.
        /// </summary>
        private void disableDatabaseSecurityRibbonMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ProgressWindow progressWindow = new ProgressWindow();
            progressWindow.Owner = this;

            // on the new thread
            bool exclusiveAccess = false;
            Task.Run(() =>
            {
                exclusiveAccess = context.DisableSecurity();

                // after disabling security is done
                progressWindow.Dispatcher.Invoke(() =>
                {
                    progressWindow.Close();
                });
            });

            // this blocks the main thread until ShowDialog closes
            progressWindow.ShowDialog();

            if (exclusiveAccess == false)
            {
                MessageBox.Show(this, "Please have all other users exit QuaveNix to perform this function");
            }
        }

        private void manageUsersRibbonMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ManageUsersWindow manageUsersWindow = new ManageUsersWindow();
            manageUsersWindow.Owner = this;
            manageUsersWindow.ShowDialog();
        }

        /// <summary>
        /// In the Light edition, a database with any e-file records cannot be switched; the upgrade
        /// window opens with "DB" instead. Otherwise the picker starts in Settings.DataPath, or in
        /// a path under the user's documents folder when that setting is empty. Files that
        /// CheckIfCurrentYear rejects are refused. DatabaseName is switched before login so
        /// LoginWindow checks the chosen file, and it is restored if login is cancelled.
        /// </summary>
        private void selectDatabaseRibbonMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (Utilities.CurrentEdition == Utilities.Editions.Light && context.EFiles.Any())
            {
                new UpgradeWindow() { Owner = this }.ShowDialog("DB");
            }
            else
            {
                // default directory
                string initialDirectory = Settings.DataPath;
                if (string.IsNullOrEmpty(initialDirectory))
                {
                    initialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"QuaveNix\2025\MagData2025.mdb");
                }

                // pick an existing database file
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.Filter = "QUAVENIX Database (*.mdb)|*.mdb|QUAVENIX Database (*.accdb)|*.accdb";
                dlg.AddExtension = true;
                dlg.Multiselect = false;
                dlg.InitialDirectory = initialDirectory;

                if (dlg.ShowDialog() == true)
                {
                    // if this is not the current year
                    if (QuaveNixContext.CheckIfCurrentYear(dlg.FileName) == false)
                    {
                        MessageBox.Show("This database is from a previous year.  Please create a new database and then import using the \"Previous Year's Data\" button.");
                        return;
                    }

                    // remember the current database so we can restore it if they cancel
                    string initialName = Settings.DatabaseName;

                    // start with the new database
                    Settings.DatabaseName = dlg.FileName;

                    // if you need a password, login
                    LoginWindow loginWindow = new LoginWindow();
                    if (loginWindow.ShowDialogIfSecure() == true) // will prompt for a password if needed, but only if this new database is secure (if not secure, the form never activates)
                    {
                        // reload the form to show the new database
                        LoadContextAsync().SafeFireAndForget();
                    }
                    else
                    {
                        Settings.DatabaseName = initialName;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same Light-edition guard. The chosen path, which need not exist yet, becomes
        /// the database name and the window reloads. No year check or login happens here.
        /// </summary>
        private void createDatabaseRibbonMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (Utilities.CurrentEdition == Utilities.Editions.Light && context.EFiles.Any())
            {
                new UpgradeWindow() { Owner = this }.ShowDialog("DB");
            }
            else
            {
                // create a new database file
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Filter = "QUAVENIX Database (*.mdb)|*.mdb";
                dlg.AddExtension = true;
                dlg.CheckFileExists = false;
                dlg.InitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"QuaveNix\2025\MagData2025.mdb");

                if (dlg.ShowDialog() == true)
                {
                    Settings.DatabaseName = dlg.FileName;

                    // Load this windows user interface bound to the new database
                    LoadContextAsync().SafeFireAndForget();
                }
            }
        }

        /// <summary>
        /// A red update button (compared by reference with Brushes.Red) blocks e-filing and starts
        /// the update check instead. Otherwise the clicked button picks the e-file kind. Anything
        /// else, such as the W2 button or the main menu entry, falls through to SSA. The grid
        /// reloads after the modal window closes.
        /// </summary>
        private void eFileButton_Click(object sender, RoutedEventArgs e) // handles both Drop Down and Main Menu
        {
            // an outstanding update has to be installed before E-Filing
            if (buttonUpdate.Background == Brushes.Red)
            {
                MessageBox.Show("There is an important QUAVENIX update that must be installed before E-Filing", "UPDATE");
                buttonCheckForUpdates_Click(null, null);
                return;
            }

            Window e_File;

            if (sender == this.eFile1095BButton)
            {
                e_File = new EFileV1Window(QuaveNix.EFile.EFile.Kinds.IRS_1095B);
            }
            else if (sender == this.eFile1095CButton)
            {
                e_File = new EFileV1Window(QuaveNix.EFile.EFile.Kinds.IRS_1095C);
            }
            else if (sender == this.eFile1099Button)
            {
                e_File = new EFileV1Window(QuaveNix.EFile.EFile.Kinds.IRS_1220);
            }
            else if (sender == this.eFile1042SButton)
            {
                e_File = new EFileV1Window(QuaveNix.EFile.EFile.Kinds.IRS_1187);
            }
            else
            {
                e_File = new EFileV1Window(QuaveNix.EFile.EFile.Kinds.SSA);
            }

            e_File.Owner = this;
            e_File.ShowDialog();
            LoadContextAsync().SafeFireAndForget();
        }

        private void runNewQuaveNixButton_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QuaveNix.exe"));
        }

        /// <summary>
        /// Passing a folder path to Process.Start opens that folder in the shell.
        /// </summary>
        private void openProgramFilesFolderRibbonMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(Settings.ApplicationPath);
        }
        private void openProgramSettingsFolderRibbonMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(Settings.ApplicationDataPath);
        }
        private void openDataFolderRibbonMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(Settings.DataPath);
        }

        private void reviewEFileButton_Click(object sender, RoutedEventArgs e)
        {
            new EFileActivityWindow() { Owner = this }.ShowDialog();
        }

        private void ImportConfiguration_Click(object sender, RoutedEventArgs e)
        {
            new ImportConfigurationWindow() { Owner = this }.ShowDialog();
        }

        private void textBigger_Click(object sender, RoutedEventArgs e)
        {
            // There is no upper limit on the text size.
            this.FontSize++;
        }

        private void textSmaller_Click(object sender, RoutedEventArgs e)
        {
            // Shrinks one point at a time while the size is above 6. For example, 6.5 becomes 5.5,
            // but at exactly 6 nothing happens.
            if (this.FontSize > 6)
            {
                this.FontSize--;
            }
        }

        private void windowPosition_Click(object sender, RoutedEventArgs e)
        {
            // Moves the window's top-left corner to 10,10 in WPF device-independent units.
            this.Top = 10;
            this.Left = 10;
        }


        /// <summary>
        /// Rebuilds the three print submenus each time the menu opens. Each gets one item per
        /// distinct FileType among the loaded payers, sorted, with the header FileType plus "s".
        /// Which submenu holds a clicked item later tells RibbonMenuItem_Click which report to run.
        /// </summary>
        private void printingRibbonMenuButton_DropDownOpened(object sender, EventArgs e)
        {
            var fileTypes = (payersViewSource.View.SourceCollection as IEnumerable<QuaveNix.Data.Payer>).Select(p => p.FileType).Distinct().OrderBy(p => p);

            printAllPayeesRibbonMenuItem.Items.Clear();
            printNotConfirmedRibbonMenuItem.Items.Clear();
            printNotEmailedRibbomMenuItem.Items.Clear();

            foreach (var fileType in fileTypes)
            {
                var printAllMenuItem = new RibbonMenuItem();
                printAllMenuItem.Header = fileType + "s";
                printAllMenuItem.Click += RibbonMenuItem_Click;
                printAllPayeesRibbonMenuItem.Items.Add(printAllMenuItem);

                RibbonMenuItem printNotEmailedConfirmedMenuItem = new RibbonMenuItem();
                printNotEmailedConfirmedMenuItem.Header = fileType + "s";
                printNotEmailedConfirmedMenuItem.Click += RibbonMenuItem_Click;
                printNotConfirmedRibbonMenuItem.Items.Add(printNotEmailedConfirmedMenuItem);

                RibbonMenuItem printNotEmailedMenuItem = new RibbonMenuItem();
                printNotEmailedMenuItem.Header = fileType + "s";
                printNotEmailedMenuItem.Click += RibbonMenuItem_Click;
                printNotEmailedRibbomMenuItem.Items.Add(printNotEmailedMenuItem);
            }
        }

        /// <summary>
        /// Recovers the file type by trimming trailing lower-case 's'. For example, "1099MISCs"
        /// gives "1099MISC" and "1042Ss" gives "1042S"; the trim is case-sensitive, so the
        /// upper-case S stays. It collects the record numbers of all loaded payers of that type,
        /// ignoring the search filter, because SourceCollection is unfiltered.
        /// </summary>
        private void RibbonMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RibbonMenuItem ribbonMenuItem = sender as RibbonMenuItem;
            string fileType = (ribbonMenuItem.Header as string).TrimEnd('s');
            var selectedPayerRecordNumbers = (payersViewSource.View.SourceCollection as IEnumerable<QuaveNix.Data.Payer>)
                                                        .Where(p => p.FileType == fileType)
                                                        .Select(p => p.RecordNumber).ToList();

            PrintSelectionWindow printSelectionWindow = new PrintSelectionWindow();
            printSelectionWindow.Owner = this;
            printSelectionWindow.ShowDialog(recordNumbers: selectedPayerRecordNumbers, fileType: fileType, isAll: ribbonMenuItem?.Parent == printAllPayeesRibbonMenuItem, isNotConfirmed: ribbonMenuItem?.Parent == printNotConfirmedRibbonMenuItem, isNotEmailed: ribbonMenuItem?.Parent == printNotEmailedRibbomMenuItem);
        }
        #endregion
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens the states window for the current payer, or passes null when no payer is
            // current.
            new PayerStatesWindow(payersViewSource.View?.CurrentItem as Payer) { Owner = this }.ShowDialog();
        }

        private void importPayersCSVRibbomMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The mapping dialog picks the source file and the column mapping.
            // ImportFactory.Create may change SourceFilename through the ref argument before that
            // name is passed on. The dialog's payee overwrite and combine options are used as the
            // payer flags.
            CSVMappingWindow csvMappingWindow = new CSVMappingWindow();
            if (csvMappingWindow.ShowDialog(owner: this, type: typeof(Payer)) == true)
            {
                ImportBase importBase = ImportFactory.Create(csvMappingWindow.DC1, ref csvMappingWindow.SourceFilename);
                importBase.Owner = this;
                importBase.ImportPayers(new ImportBase.ImportPayersRequest()
                {
                    SourceFilename = csvMappingWindow.SourceFilename,
                    OverwriteExistingPayers = csvMappingWindow.OverwriteExistingPayees,
                    CombineMatchingPayers = csvMappingWindow.CombineMatchingPayees,
                });

                // has the side-effect of emptying the filter; can't hurt - this reloads all the payers
                buttonRefreshPayers_Click(null, null);
            }
        }

        /// <summary>
        /// Exports all payers, ordered by name, through a separate context, so unsaved grid edits
        /// are not included. The containing folder opens afterwards.
        /// </summary>
        private void exportAllCSVRibbonButton_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.AddExtension = true;
            dlg.OverwritePrompt = true;
            dlg.InitialDirectory = Settings.DataPath;
            dlg.Filter = "CSV Files (*.csv)|*.csv";
            dlg.FileName = "MagExportAll.csv";
            if (dlg.ShowDialog() == true)
            {
                using (QuaveNixContext context = new QuaveNixContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    QuaveNix.Import.Export export = new Export();
                    export.ExportPayersAndPayees(dlg.FileName, context.Payers.OrderBy(p => p.Name).ToList(), 1, 1);
                }

                Process.Start(Path.GetDirectoryName(dlg.FileName));
            }
        }

        /// <summary>
        /// Writes five table dumps beside the chosen file, named from its base name. For example,
        /// choosing MagExportAll.json gives MagExportAll-Payers.json, MagExportAll-1042Ss.json and
        /// so on. The payers are then written again into the chosen file itself. Null properties
        /// are left out of every dump except the 1042S one, which is serialized without the
        /// settings.
        /// </summary>
        private void exportAllJSONRibbonButton_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.AddExtension = true;
            dlg.OverwritePrompt = true;
            dlg.InitialDirectory = Settings.DataPath;
            dlg.Filter = "JSON Files (*.json)|*.json";
            dlg.FileName = "MagExportAll.json";
            if (dlg.ShowDialog() == true)
            {
                using (QuaveNixContext context = new QuaveNixContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    context.Configuration.LazyLoadingEnabled = false;

                    string folder = Path.GetDirectoryName(dlg.FileName);
                    string name = Path.GetFileNameWithoutExtension(dlg.FileName);
                    string ext = Path.GetExtension(dlg.FileName);

                    JsonSerializerSettings settings = new JsonSerializerSettings()
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                    };

                    File.WriteAllText(Path.Combine(folder, name + "-Payers" + ext), JsonConvert.SerializeObject(context.Payers.OrderBy(p => p.Name).ToList(), settings));
                    File.WriteAllText(Path.Combine(folder, name + "-1042Ss" + ext), JsonConvert.SerializeObject(context.Payee1042Ss.OrderBy(p => p.Name).ToList()));
                    File.WriteAllText(Path.Combine(folder, name + "-1099MISCs" + ext), JsonConvert.SerializeObject(context.Payee1099MISCs.OrderBy(p => p.Name).ToList(), settings));
                    File.WriteAllText(Path.Combine(folder, name + "-1099NECs" + ext), JsonConvert.SerializeObject(context.Payee1099NECs.OrderBy(p => p.Name).ToList(), settings));
                    File.WriteAllText(Path.Combine(folder, name + "-W2s" + ext), JsonConvert.SerializeObject(context.PayeeW2s.OrderBy(p => p.Name).ToList(), settings));
                    // Lazy loading was off for the five dumps and is switched back on before the
                    // final payers file is written.
                    context.Configuration.LazyLoadingEnabled = true;
                    using (StreamWriter file = File.CreateText(dlg.FileName))
                    {
                        JsonSerializer serializer = new JsonSerializer();
                        serializer.Serialize(file, context.Payers.OrderBy(p => p.Name).ToList());
                    }
                }

                Process.Start(Path.GetDirectoryName(dlg.FileName));
            }
        }

        private void importPayersPayeesRibbomMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // pick the file to import
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "All|*.*";
            dlg.AddExtension = true;
            dlg.Multiselect = false;

            if (dlg.ShowDialog() == true)
            {
                // Any file type can be chosen; ImportBatch handles the import, and the grid
                // reloads afterwards.
                new ImportBatch() { Owner = this }.Import(dlg.FileName);

                // refresh the UI
                LoadContextAsync().SafeFireAndForget();
            }
        }

        private void seedDatabaseButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void seedForEFilingButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void seedForIRISButton_Click(object sender, RoutedEventArgs e)
        {
        }
        private void seedForAIRButton_Click(object sender, RoutedEventArgs e)
        {
        }
        private void seedForW2Button_Click(object sender, RoutedEventArgs e)
        {
        }
        private void toggle64BitButton_Click(object sender, RoutedEventArgs e)
        {
            // Only on a 64-bit operating system: saves edits, then runs CorFlags.cmd on the
            // executable with -32BITPREF followed by '+' when the current process is 64-bit and
            // '-' otherwise. The window then closes.
            if (Environment.Is64BitOperatingSystem) // if your OS supports 64-Bit processes
            {
                context.SaveChanges();
                Process.Start("CorFlags.cmd", $"quavenix.exe -32BITPREF{(Environment.Is64BitProcess ? '+' : '-')}");
                Close();
            }
        }

        /// <summary>
        /// Copies the current payer into a new one made by AddPayer, so the file-type prompt
        /// appears, with CopyTo's second argument false. Nothing is copied when the prompt is
        /// cancelled. e.Handled is set only when a current payer existed.
        /// </summary>
        private void buttonCopyPayer_Click(object sender, RoutedEventArgs e)
        {
            var sourcePayer = payersViewSource.View.CurrentItem as QuaveNix.Data.Payer;
            if (sourcePayer != null)
            {
                var destPayer = AddPayer();
                if (destPayer != null && sourcePayer != destPayer)
                {
                    sourcePayer.CopyTo(destPayer, false);
                }

                if (destPayer != null)
                {
                    // not all rows are displayed in the datagrid; lets make sure the new record position is displayed
                    payersViewSource.View.Refresh();
                    payersViewSource.View.MoveCurrentTo(destPayer);
                    payerDataGrid.ScrollIntoView(destPayer);
                    textBoxName.Focus();
                }

                e.Handled = true;
            }
        }


        /// <summary>
        /// Adjusts the menu each time it opens, based on context.IsSecurityEnabled. A secure
        /// database shows Disable, which is enabled only when the user's IsAdmin is "Y" in any
        /// case, along with Manage Users. Otherwise only Enable is shown.
        /// </summary>
        private void securityRibbonMenuButton_DropDownOpened(object sender, EventArgs e)
        {
            if (context.IsSecurityEnabled)
            {
                disableDatabaseSecurityRibbonMenuItem.Visibility = Visibility.Visible;
                disableDatabaseSecurityRibbonMenuItem.IsEnabled = String.Equals("Y", Globals.User?.IsAdmin, StringComparison.CurrentCultureIgnoreCase);

                enableDatabaseSecurityRibbonMenuItem.Visibility = Visibility.Collapsed;
                manageUsersRibbonMenuItem.Visibility = Visibility.Visible;
            }
            else
            {
                disableDatabaseSecurityRibbonMenuItem.Visibility = Visibility.Collapsed;
                enableDatabaseSecurityRibbonMenuItem.Visibility = Visibility.Visible;
                manageUsersRibbonMenuItem.Visibility = Visibility.Collapsed;
            }
        }

        private void importPreviousYearsDataButton_Click(object sender, RoutedEventArgs e)
        {
            ImportPreviousYear importPreviousYear = new ImportPreviousYear();
            // The grid reloads only when Import returns true.
            if (importPreviousYear.Import(owner: this) is true)
            {
                this.LoadContextAsync().SafeFireAndForget();
            }
        }
        #region HELP

        private void buttonTutorials_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.vendor.example/help");
        }

        private void buttonUserGuide_Click(object sender, RoutedEventArgs e)
        {
            // The user guide PDF in the application folder is opened by the shell's default
            // viewer.
            Process.Start(Path.Combine(Settings.ApplicationPath, "Magman.pdf"));
        }

        private void buttonSupportSite_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://helpdesk.vendor.example");
        }

        private void buttonMagSite_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.vendor.example");
        }

        private void buttonRevisionNotes_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://files.vendor.example/2025/changelog.html");
        }

        private void buttonSystemInfo_Click(object sender, RoutedEventArgs e)
        {
            new SystemInfoWindow() { Owner = this }.ShowDialog();
        }

        private void displayDatabaseNameButton_Click(object sender, RoutedEventArgs e)
        {
            // Shows the database name held in MagDataIni.
            MessageBox.Show("Currently using database" + Environment.NewLine + MagDataIni.DatabaseName);
        }

        private void ribbonButtonReport_Click(object sender, RoutedEventArgs e)
        {
            // Builds one summary row per payer in Local, which includes unsaved ones. The zip is
            // formatted and the EIN masked with '*'.
            FormPayerSummaryRequest parameter = new FormPayerSummaryRequest();

            IEnumerable<FormPayerSummaryRequest.PayerSummaryDetail> details = context.Payers.Local.Select(payer =>
            {
                return new FormPayerSummaryRequest.PayerSummaryDetail()
                {
                    RecordNumber = payer.RecordNumber,
                    FileType = payer.FileType,
                    Name = payer.Name,
                    Address = payer.Address,
                    City = payer.City,
                    State = payer.State,
                    Zip = Utilities.FormatZip(payer.Zip),
                    Ein = Utilities.MaskTin(payer.Ein, '*'),
                    Description = payer.Description,
                    EFiled = payer.EFiled,
                    PayeeCount = payer.PayeeCount,
                };
            });

            parameter.AddRange(details);

            // the XAML window contains all the zoom & preview logic
            // we just pass in the report and its parameter
            ReportWindow previewWindow = new ReportWindow();
            previewWindow.Owner = this;
            previewWindow.Run(parameter);
            previewWindow.ShowDialog();
            // The report viewer is disposed explicitly once the preview closes.
            previewWindow.reportViewer.Dispose();
        }

        #endregion

        #region AUTO UPDATE

        private void buttonCheckForUpdates_Click(object sender, RoutedEventArgs e)
        {
            // Saves edits, then runs a manual update check. Synchronous makes Start finish the
            // check before it returns, so the finally block unsubscribes only after
            // CheckForUpdateEvent has fired. These static AutoUpdater settings stay in effect
            // after this method returns.
            context?.SaveChanges();

            // report the result of this check to the user
            try
            {
                AutoUpdater.CheckForUpdateEvent += AutoUpdater_CheckForUpdateEvent;
                AutoUpdater.Mandatory = true;
                AutoUpdater.ReportErrors = true;
                AutoUpdater.Synchronous = true;
                AutoUpdater.Start();
            }
            finally
            {
                // stop listening once the check is done
                AutoUpdater.CheckForUpdateEvent -= AutoUpdater_CheckForUpdateEvent;
            }
        }

        /// <summary>
        /// An available update opens the library's update form, and no update gives an information
        /// box. A WebException gets a connection message; any other error shows its own message
        /// with its type name as the caption.
        /// </summary>
        private void AutoUpdater_CheckForUpdateEvent(AutoUpdaterDotNET.UpdateInfoEventArgs args)
        {
            if (args.Error == null)
            {
                if (args.IsUpdateAvailable)
                {
                    AutoUpdater.ShowUpdateForm(args);
                }
                else
                {
                    MessageBox.Show("There are no Updates Available please check again later.", "No Updates Available", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            else
            {
                if (args.Error is System.Net.WebException)
                {
                    MessageBox.Show("There is a problem reaching update server. Please check your internet connection and try again later.", "Update Check Failed", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show(args.Error.Message, args.Error.GetType().ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        #endregion

        /// <summary>
        /// Totals report: on a worker thread, each payer is reloaded by RecordNumber in its own
        /// short-lived context with change detection off. Its payees' amount totals are added into
        /// one AmountsTotals. The report is shown inside the Dispatcher callback after the progress
        /// dialog closes.
        /// </summary>
        private void totalsSummaryReportRibbonButton_Click(object sender, RoutedEventArgs e)
        {
            ProgressWindow progressWindow = new ProgressWindow();
            progressWindow.Owner = this;

            Task.Run(() =>
            {
                QuaveNix.Printing.AmountsTotals amountsTotals = new QuaveNix.Printing.AmountsTotals();
                foreach (var payer in context.Payers)
                {
                    using (QuaveNix.Data.QuaveNixContext newcontext = new QuaveNixContext())
                    {
                        newcontext.Configuration.AutoDetectChangesEnabled = false;
                        // Single throws unless exactly one payer has that record number.
                        QuaveNix.Data.Payer newpayer = newcontext.Payers.Single(p => p.RecordNumber == payer.RecordNumber);
                        amountsTotals.Add(newpayer.CalculateAmountsTotal(newpayer.Payees()));
                    }
                }

                // once the totals are calculated, close the progress window and show the report
                progressWindow.Dispatcher.Invoke(() =>
                {
                    progressWindow.Close();

                    // the preview window contains all the zoom & preview logic
                    // we just pass in the report and its parameter
                    ReportWindow window = new ReportWindow();
                    window.Owner = this;
                    window.Run(amountsTotals);
                    window.ShowDialog();
                    window.reportViewer.Dispose();
                });
            });

            // this blocks the main thread until ShowDialog closes
            progressWindow.ShowDialog();
        }

        /// <summary>
        /// Validation report: for each payer, ordered by name, file type and record number, it
        /// validates the payer and each of its payees in a fresh context. The report window appears
        /// inside the Dispatcher callback. When no rows were collected, a message box appears
        /// instead.
        /// </summary>
        private void validationWarningsRibbonButton_Click(object sender, RoutedEventArgs e)
        {
            ProgressWindow progressWindow = new ProgressWindow();
            progressWindow.Owner = this;

            Task.Run(() =>
            {
                QuaveNix.Printing.Reports.ValidationWarnings validationWarnings = new QuaveNix.Printing.Reports.ValidationWarnings();
                foreach (var payer in this.context.Payers.OrderBy(p => p.Name).ThenBy(p => p.FileType).ThenBy(p => p.RecordNumber))
                {
                    using (QuaveNix.Data.QuaveNixContext newcontext = new QuaveNixContext())
                    {
                        newcontext.Configuration.AutoDetectChangesEnabled = false;

                        var newpayer = newcontext.Payers.First(p => p.RecordNumber == payer.RecordNumber);

                        var payerFieldResults = new Dictionary<QuaveNix.Data.Payee, List<System.ComponentModel.DataAnnotations.ValidationResult>>();
                        var tinMatchingCount = 0;
                        foreach (var payee in newpayer.Payees())
                        {
                            var payeeFieldResults = payee.Validate(null).ToList();
                            // Payee messages that mention "TIN Matching" in any case are removed
                            // and counted. For example, three such payees add one payer-level
                            // line, "3 payee(s) where TIN Matching is suggested".
                            if (payeeFieldResults.Where(v => v.ErrorMessage.IndexOf("TIN Matching", StringComparison.CurrentCultureIgnoreCase) != -1).Any())
                            {
                                tinMatchingCount++;
                                payeeFieldResults = payeeFieldResults.Where(v => v.ErrorMessage.IndexOf("TIN Matching", StringComparison.CurrentCultureIgnoreCase) == -1).ToList();
                            }

                            if (payeeFieldResults.Count() > 0)
                            {
                                payerFieldResults[payee] = payeeFieldResults;
                            }
                        }

                        var entityFieldResults = newpayer.Validate(null).ToList();
                        if (tinMatchingCount > 0)
                        {
                            entityFieldResults.Add(new System.ComponentModel.DataAnnotations.ValidationResult($"{tinMatchingCount} payee(s) where TIN Matching is suggested"));
                        }

                        // A payer-level row is added only when something remains. The payee rows
                        // follow it, ordered by payee name and then record number.
                        if (entityFieldResults.Count() > 0)
                        {
                            validationWarnings.Add(new Printing.Reports.ValidationWarning()
                            {
                                GroupRecordNumber = newpayer.RecordNumber,
                                GroupName = newpayer.Name,
                                GroupId = Utilities.MaskTin(newpayer.Ein, '*'),
                                GroupType = newpayer.FileType,
                                ItemRecordNumber = newpayer.RecordNumber,
                                ItemName = newpayer.Name,
                                ItemId = Utilities.MaskTin(newpayer.Ein, '*'),
                                Message = string.Join(Environment.NewLine, entityFieldResults.Select(r => r.ErrorMessage)),
                            });
                        }

                        foreach (var payee in payerFieldResults.OrderBy(i => i.Key.Name).ThenBy(i => i.Key.RecordNumber))
                        {
                            validationWarnings.Add(new Printing.Reports.ValidationWarning()
                            {
                                GroupRecordNumber = newpayer.RecordNumber,
                                GroupName = newpayer.Name,
                                GroupId = Utilities.MaskTin(newpayer.Ein, '*'),
                                GroupType = newpayer.FileType,
                                ItemRecordNumber = payee.Key.RecordNumber,
                                ItemName = payee.Key.Name,
                                ItemId = Utilities.MaskTin(payee.Key.Tin, '*'),
                                Message = string.Join(Environment.NewLine, payee.Value.Select(r => r.ErrorMessage)),
                            });
                        }
                    }
                }

                // once the warnings are collected, close the progress window and show the report
                progressWindow.Dispatcher.Invoke(() =>
                {
                    progressWindow.Close();
                    if (validationWarnings.Count > 0)
                    {

                        // the preview window contains all the zoom & preview logic
                        // we just pass in the report and its parameter
                        ReportWindow window = new ReportWindow();
                        window.Owner = this;
                        window.Run(validationWarnings, title: "Warnings");
                        window.ShowDialog();
                        window.reportViewer.Dispose();
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("There are no errors");
                    }
                });
            });

            // this blocks the main thread until ShowDialog closes
            progressWindow.ShowDialog();
        }

        private void RenumberMagSettings_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Each e-file entry is enabled only when a loaded payer has a matching type. The 1099
        /// entry covers every kind listed here. W2, 1042S, 1095B and 1095C have their own entries,
        /// so they are not in the list.
        /// </summary>
        private void eFileButton_DropDownOpened(object sender, EventArgs e)
        {
            string[] payerKinds = new[]
            {
                "1097BTC",
                "1098",
                "1098C",
                "1098E",
                "1098F",
                "1098Q",
                "1098T",
                "1099A",
                "1099B",
                "1099C",
                "1099CAP",
                "1099DIV",
                "1099G",
                "1099INT",
                "1099K",
                "1099LS",
                "1099LTC",
                "1099MISC",
                "1099NEC",
                "1099OID",
                "1099PATR",
                "1099Q",
                "1099R",
                "1099S",
                "1099SA",
                "1099SB",
                "3921",
                "3922",
                "5498",
                "5498ESA",
                "5498SA",
                "W2G",
            };

            this.eFile1099Button.IsEnabled = context.Payers.Local.Any(p => payerKinds.Contains(p.FileType));
            this.eFileW2Button.IsEnabled = context.Payers.Local.Any(p => p.FileType == "W2");
            this.eFile1042SButton.IsEnabled = context.Payers.Local.Any(p => p.FileType == "1042S");
            this.eFile1095BButton.IsEnabled = context.Payers.Local.Any(p => p.FileType == "1095B");
            this.eFile1095CButton.IsEnabled = context.Payers.Local.Any(p => p.FileType == "1095C");
        }

        /// <summary>
        /// Sends one request per payer, all running at once on a shared HttpClient, asking the
        /// confirmation service for payee ids. Each id is looked up among that payer's payees in
        /// the table for its FileType. Types with no case, such as 1095B and 1095C, leave payee
        /// null and are skipped. Unsuccessful responses are ignored. The total count appears after
        /// the progress dialog closes.
        /// </summary>
        private void checkForEmailConfirmationsRibbonMenuItem_Click(object sender, RoutedEventArgs e)
        {
            int numberOfConfirmations = 0;

            ProgressWindow progressWindow = new ProgressWindow();
            progressWindow.Owner = this;

            Task.Run(async () =>
            {
                using (var client = new System.Net.Http.HttpClient())
                {
                    List<Task> tasks = new List<Task>();
                    foreach (var payer in this.context.Payers)
                    {
                        tasks.Add(Task.Run(async () =>
                        {
                            var results = await client.GetAsync("https://api.vendor.example/Emails/" + payer.Id + "/confirmations");
                            if (results.IsSuccessStatusCode)
                            {
                                using (QuaveNix.Data.QuaveNixContext payeeContext = new QuaveNixContext())
                                {
                                    // The response body is read as a JSON array of payee id
                                    // strings.
                                    var ids = await results.Content.ReadAsAsync<string[]>();
                                    foreach (var payeeId in ids)
                                    {
                                        QuaveNix.Data.Payee payee = null;

                                        switch (payer.FileType)
                                        {
                                            case "1042S":
                                                payee = payeeContext.Payee1042Ss.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1097BTC":
                                                payee = payeeContext.Payee1097BTCs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1098":
                                                payee = payeeContext.Payee1098s.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1098C":
                                                payee = payeeContext.Payee1098Cs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1098E":
                                                payee = payeeContext.Payee1098Es.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1098F":
                                                payee = payeeContext.Payee1098Fs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1098Q":
                                                payee = payeeContext.Payee1098Qs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1098T":
                                                payee = payeeContext.Payee1098Ts.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099A":
                                                payee = payeeContext.Payee1099As.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099B":
                                                payee = payeeContext.Payee1099Bs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099C":
                                                payee = payeeContext.Payee1099Cs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099CAP":
                                                payee = payeeContext.Payee1099CAPs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099DIV":
                                                payee = payeeContext.Payee1099DIVs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099G":
                                                payee = payeeContext.Payee1099Gs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099INT":
                                                payee = payeeContext.Payee1099INTs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099K":
                                                payee = payeeContext.Payee1099Ks.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099LS":
                                                payee = payeeContext.Payee1099LSs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099LTC":
                                                payee = payeeContext.Payee1099LTCs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099MISC":
                                                payee = payeeContext.Payee1099MISCs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099NEC":
                                                payee = payeeContext.Payee1099NECs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099OID":
                                                payee = payeeContext.Payee1099OIDs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099PATR":
                                                payee = payeeContext.Payee1099PATRs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099Q":
                                                payee = payeeContext.Payee1099Qs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099R":
                                                payee = payeeContext.Payee1099Rs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099S":
                                                payee = payeeContext.Payee1099Ss.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099SA":
                                                payee = payeeContext.Payee1099SAs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "1099SB":
                                                payee = payeeContext.Payee1099SBs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "3921":
                                                payee = payeeContext.Payee3921s.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "3922":
                                                payee = payeeContext.Payee3922s.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "5498":
                                                payee = payeeContext.Payee5498s.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "5498ESA":
                                                payee = payeeContext.Payee5498ESAs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "5498SA":
                                                payee = payeeContext.Payee5498SAs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "W2":
                                                payee = payeeContext.PayeeW2s.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                            case "W2G":
                                                payee = payeeContext.PayeeW2Gs.FirstOrDefault(p => p.PayerRecordNumber == payer.RecordNumber && p.Id == payeeId);
                                                break;
                                        }

                                        if (payee != null)
                                        {
                                            payee.EmailConfirmed = "Y";
                                            numberOfConfirmations++;
                                            payeeContext.SaveChanges();
                                            // The confirmation is deleted on the service only
                                            // after the local save. If SaveChanges throws, the
                                            // delete is not reached and the confirmation stays on
                                            // the service.
                                            await client.DeleteAsync("https://api.vendor.example/Emails/" + payer.Id + "/confirmations/" + payeeId);
                                        }
                                    }
                                }
                            }
                        }));
                    }
                    await Task.WhenAll(tasks);
                }

                progressWindow.Dispatcher.Invoke(() =>
                {
                    progressWindow.Close();
                });
            });

            // this blocks the main thread until ShowDialog closes
            progressWindow.ShowDialog();

            MessageBox.Show(string.Format("Received {0} new email confirmations", numberOfConfirmations));
        }

        private void emailReportRibbonMenuButtonClick(object sender, RoutedEventArgs e)
        {
            // Takes every payer Id in the database, not only the filtered ones.
            var payerIds = context.Payers.Select(p => p.Id).ToList();

            // Each Id becomes a repeated PayerIds parameter. For example, ids A and B give
            // "PayerIds=A&PayerIds=B".
            Process.Start("https://api.vendor.example/EMails/reports?PayerIds=" + string.Join("&PayerIds=", payerIds));
        }

        /// <summary>
        /// Compact and repair: closes the grid's connection and deletes any leftover .ldb lock
        /// file. If that delete fails because the file is held open, the outer catch shows the
        /// message about other users. The compacted copy goes to a .tmp file with a timestamped
        /// name beside the database.
        /// </summary>
        private void compactAndRepairRibbonButton_Click(object sender, RoutedEventArgs e)
        {
            context.Database.Connection.Close();
            string databaseName = Settings.DatabaseName; // e.g. c:\temp\foo.accdb
            var ldb = Path.ChangeExtension(databaseName, "ldb");
            try
            {
                // delete the *.LDB file if last one didn't go well
                if (File.Exists(ldb))
                {
                    File.Delete(ldb);
                }

                // The timestamp is accurate to the second. For example, foo.accdb gives
                // foo_<yyyy-MM-dd-HH-mm-ss>.accdb as the backup name and the same stem with .tmp
                // for the temporary file.
                string backupFilename = Path.Combine(Path.GetDirectoryName(databaseName), $"{Path.GetFileNameWithoutExtension(databaseName)}_{DateTime.Now:yyyy-MM-dd-HH-mm-ss}{Path.GetExtension(databaseName)}"); // e.g. c:\temp\foo_2019-01-08-17-35-54.accdb
                string tempFilename = Path.ChangeExtension(backupFilename, "tmp"); // e.g. c:\temp\foo_2019-01-08-17-35-54.tmp

                // create a process so we can show some feedback to the user
                ProgressWindow progressWindow = new ProgressWindow();
                progressWindow.Owner = this;

                // on the new thread
                Task.Run(() =>
                {
                    // JRO.JetEngine is a COM object used through dynamic; the finally block
                    // releases it whatever the outcome.
                    dynamic dbe = new JRO.JetEngine();
                    try
                    {
                        var sourceDB = new System.Data.OleDb.OleDbConnectionStringBuilder()
                        {
                            Provider = "Microsoft.Jet.OLEDB.4.0",
                        };
                        // destinationDB names the live database and is passed first; sourceDB
                        // names the .tmp file and is passed second. sourceDB gets the password key
                        // only when CheckIfSecurityIsEnabled returns true.
                        if (QuaveNixContext.CheckIfSecurityIsEnabled(databaseName) == true)
                        {
                            sourceDB["Jet OLEDB:Database Password"] = "DB_PASSWORD";
                        }
                        sourceDB.DataSource = tempFilename;

                        var destinationDB = new System.Data.OleDb.OleDbConnectionStringBuilder()
                        {
                            Provider = "Microsoft.Jet.OLEDB.4.0",
                            ["Jet OLEDB:Database Password"] = "DB_PASSWORD",
                            DataSource = databaseName,
                        };

                        dbe.CompactDatabase(destinationDB.ToString(), sourceDB.ToString());

                        // On success the original file takes the timestamped backup name, and the
                        // compacted .tmp file takes the original name.
                        File.Move(databaseName, backupFilename);
                        File.Move(tempFilename, databaseName);

                        // after Compacting is done
                        progressWindow.Dispatcher.Invoke(() =>
                        {
                            progressWindow.Close();
                        });

                        MessageBox.Show("The database (" + databaseName + ") was Compacted & Repaired");
                    }
                    catch (Exception ex)
                    {
                        // On failure, any temporary file is deleted if possible, the progress
                        // dialog closes, and the error text is shown.
                        try
                        {
                            File.Delete(tempFilename);
                        }
                        catch
                        {
                        }

                        // after Compacting is done
                        progressWindow.Dispatcher.Invoke(() =>
                        {
                            progressWindow.Close();
                        });
                        MessageBox.Show(ex.Message);
                    }
                    finally
                    {
                        if (System.Runtime.InteropServices.Marshal.IsComObject(dbe))
                        {
                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(dbe);
                        }
                    }
                });

                // this blocks the main thread until ShowDialog closes
                progressWindow.ShowDialog();
            }
            catch
            {
                MessageBox.Show("QUAVENIX on this computer or on your network has the database open.  Have everyone close QUAVENIX and try again.");
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // The title is rebuilt on every activation, so an edition or label change made in
            // another window shows when the user returns.
            SetTitle();
        }

        private void SetTitle()
        {
            // The title is the edition plus the tax year. When PrivateLabelName is set, " -
            // Provided by " and that name are appended.
            string title = $"QUAVENIX {Utilities.CurrentEdition} Edition - 2025 Tax Year";
            if (!string.IsNullOrWhiteSpace(Settings.PrivateLabelName))
            {
                title += $" - Provided by {Settings.PrivateLabelName}";
            }

            // prevent annoying WPF flicker when compared things that should compared using .Equals()
            if (title != this.Title)
            {
                this.Title = title;
            }
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Loading starts only after the first render, so the window is visible before the
            // database is read.
            LoadContextAsync().SafeFireAndForget();
        }

        /// <summary>
        /// Backup: deletes any leftover lock file; if that fails, the outer catch shows the message
        /// about other users. It then copies the database to Backup\&lt;timestamp&gt;\&lt;same file
        /// name&gt; beside it. DateLastBackup (the same timestamp) and NameLastBackup (machine name
        /// and backup path) are stored in Metadata through a separate context. These keys feed the
        /// backup prompt in Window_Closing.
        /// </summary>
        private void backupButton_Click(object sender, RoutedEventArgs e)
        {
            string name = Settings.DatabaseName;
            var ldb = Path.ChangeExtension(name, "ldb");
            try
            {
                // delete the *.LDB file if last one didn't go well
                if (File.Exists(ldb))
                {
                    File.Delete(ldb);
                }

                try
                {
                    DateTime date = DateTime.Now;
                    // The folder name is accurate to the second. A new folder normally means
                    // File.Copy finds no existing target, since it fails when the target exists.
                    string folderName = Path.Combine(Path.GetDirectoryName(name), "Backup", $@"{date:yyyy-MM-dd-HH-mm-ss}");
                    if (!Directory.Exists(folderName))
                    {
                        Directory.CreateDirectory(folderName);
                    }

                    string backupName = Path.Combine(folderName, Path.GetFileName(name));
                    File.Copy(name, backupName);

                    // after the backup is complete
                    using (var backupContext = new QuaveNixContext())
                    {
                        var lastBackup = backupContext.Metadata.FirstOrDefault(m => m.Key == "DateLastBackup");
                        if (lastBackup == null)
                        {
                            lastBackup = new Metadata() { Key = "DateLastBackup" };
                            backupContext.Metadata.Add(lastBackup);
                        }
                        lastBackup.Value = $"{date}";

                        var lastNameBackup = backupContext.Metadata.FirstOrDefault(m => m.Key == "NameLastBackup");
                        if (lastNameBackup == null)
                        {
                            lastNameBackup = new Metadata() { Key = "NameLastBackup" };
                            backupContext.Metadata.Add(lastNameBackup);
                        }
                        lastNameBackup.Value = Environment.MachineName + " " + backupName;

                        backupContext.SaveChanges();
                    }

                    MessageBox.Show(this, "A backup of the QUAVENIX database was copied to" + Environment.NewLine + backupName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "Unable to create backup." + Environment.NewLine + Environment.NewLine + ex.Message);
                }
            }
            catch
            {
                MessageBox.Show(this, "QUAVENIX on this computer or on your network has the database open.  Have everyone close QUAVENIX and try again.");
            }
        }

        private void manualEFileRibbonMenuItem_Click(object sender, RoutedEventArgs e)
        {
            new ManualEFileWindow() { Owner = this }.ShowDialog();
        }

        /// <summary>
        /// Splits each selected payer in two, each inside its own transaction. It copies the payer
        /// with CopyTo(…, true) and saves, so the copy has a stored RecordNumber. It then finds the
        /// last record number in the lower half of the payer's payees and moves every payee above
        /// it to the copy. The table name comes from GetTableName for the payer's FileType.
        /// </summary>
        private void splitPayerRibbonButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (var sourcePayer in payerDataGrid.SelectedItems.Cast<QuaveNix.Data.Payer>().ToList())
            {
                var transaction = context.Database.BeginTransaction();
                var destPayer = new QuaveNix.Data.Payer();
                sourcePayer.CopyTo(destPayer, true);
                context.Payers.Add(destPayer);
                context.SaveChanges();

                string tablename = QuaveNixContext.GetTableName(sourcePayer.FileType);
                // The inner query takes the lower 50 percent of record numbers; the outer one
                // picks the highest of those. For example, payees 10, 11, 12 and 13 give 11, so 12
                // and 13 move. With no payees, FirstOrDefault returns 0 and nothing matches the
                // update.
                string sql = $"SELECT TOP 1 RecordNumber FROM (SELECT TOP 50 PERCENT RecordNumber FROM [{tablename}] WHERE (PayerRecordNumber = {sourcePayer.RecordNumber}) ORDER BY RecordNumber) ORDER BY RecordNumber DESC";
                var recordNumber = context.Database.SqlQuery<int>(sql).FirstOrDefault();
                context.Database.ExecuteSqlCommand($"UPDATE [{tablename}] SET PayerRecordNumber = {destPayer.RecordNumber} WHERE (PayerRecordNumber = {sourcePayer.RecordNumber}) AND (RecordNumber > {recordNumber})");
                transaction.Commit();
            }

            // The grid reloads once, after every selected payer has been split.
            LoadContextAsync().SafeFireAndForget();
        }

        /// <summary>
        /// Raises PropertyChanged for the given property name, if anyone is subscribed.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

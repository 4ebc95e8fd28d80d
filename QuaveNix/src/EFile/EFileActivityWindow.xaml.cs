/*
 * Shows e-file submissions in a WPF window, optionally limited to one payer, and lets the user
 * open their attachments, poll the filing service for each e-file's status, and hand-edit that
 * status through a hidden context menu. One QuaveNixContext lives as long as the window.
 * LoadContext reads e-files with their attachments and payers into the bound EFiles collection,
 * and every handler edits those tracked entities and then calls SaveChanges on that same context.
 * Status polling goes through RefreshEFileAsync, which picks a service by the e-file's Interface
 * value and records the time of the last check in Metadata. After each change the grid's columns
 * are re-measured, and a multi-value converter builds each e-file's description text.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using QuaveNix.EFile.IRS;

namespace QuaveNix.EFile
{
    using QuaveNix.Data;

    public partial class EFileActivityWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for EFiles; LoadContext replaces it with a new collection on each load
        /// rather than changing its contents.
        /// </summary>
        private ObservableCollection<Data.EFile> _eFiles;
        /// <summary>
        /// One context for the window's whole life, so the entities shown in the grid stay tracked
        /// and any handler's edits are stored by the next SaveChanges.
        /// </summary>
        private QuaveNixContext context;
        /// <summary>
        /// Optional payer filter, read by LoadContext each time it runs; null shows every e-file.
        /// </summary>
        private int? _payerRecordNumber;
        /// <summary>
        /// Bound through DataContext = this; the setter raises PropertyChanged only when a
        /// different collection instance is assigned.
        /// </summary>
        public ObservableCollection<Data.EFile> EFiles
        {
            get => _eFiles;
            set
            {
                if (Equals(_eFiles, value)) return;
                _eFiles = value;
                this.OnPropertyChanged("EFiles");
            }
        }

        public EFileActivityWindow() : this(null)
        {
        }

        /// <summary>
        /// Starts the status refresh before the dialog opens; because the click handler is async
        /// void, it returns at its first pending await and the refresh keeps running while the
        /// dialog is shown.
        /// </summary>
        public bool? ShowDialog(bool refresh)
        {
            this.refreshRibbonButton_Click(null, null);
            return this.ShowDialog();
        }

        /// <summary>
        /// InitializeComponent must run first so named elements such as eFilesDataGrid exist, and
        /// the payer number must be stored before LoadContext because the query filter reads it.
        /// </summary>
        public EFileActivityWindow(int? payerRecordNumber = null)
        {
            InitializeComponent();
            DataContext = this;
            context = new QuaveNixContext();
            Utilities.LoadWindowPosition(this);
            _payerRecordNumber = payerRecordNumber;
            LoadContext();
        }

        public void LoadContext()
        {
            // Attachments and EFilePayers are loaded eagerly because the attachment links, the
            // payer details and the status handlers all walk these collections.
            var q = (from e in context.EFiles.Include(e => e.Attachments).Include(e => e.EFilePayers) select e).AsQueryable();
            if (_payerRecordNumber != null)
            {
                // The nullable field is captured by the query, so the filter keeps only e-files
                // that have at least one payer with that record number.
                q = q.Where(e => e.EFilePayers.Any(p => p.PayerRecordNumber == _payerRecordNumber));
            }
            q = q.OrderByDescending(e => e.DateCreated);
            // The query runs here, newest first, and the results become a fresh collection;
            // assigning it always raises PropertyChanged, since the instance is new.
            EFiles = new ObservableCollection<Data.EFile>(q);
            eFilesDataGrid.ItemsSource = EFiles;
            this.ResizeDataGrids();
        }

        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var attachment = (sender as TextBlock)?.DataContext as EFileAttachment;
            // The saved copy is named after the attachment's original file name. An audit
            // attachment gets the name of its e-file's "E-File" attachment as a prefix:
            // "C:\out\batch7.txt" and "report.pdf" give "batch7 report.pdf".
            var d = Path.GetFileName(attachment.OriginalFilename);
            if (attachment.Kind.IndexOf("Audit", StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                var ef = attachment.EFile.Attachments.FirstOrDefault(a => string.Equals(a.Kind, "E-File", StringComparison.CurrentCultureIgnoreCase));
                if (ef != null)
                {
                    d = Path.GetFileNameWithoutExtension(ef.OriginalFilename) + " " + d;
                }
            }
            // Copies go into a ToGov folder under Settings.DataPath, which is created on first
            // use.
            var folder = Path.Combine(Settings.DataPath, "ToGov");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            d = Path.Combine(folder, d);
            try
            {
                // The file is written and then opened with its default application; any exception
                // from either step is reported as the file already being open.
                attachment.Save(d);
                Process.Start(d);
            }
            catch (Exception)
            {
                MessageBox.Show(d + Environment.NewLine + "Is already open.  Please close it and try again.", "File already open");
            }
        }

        private async void ActionTextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var textBox = sender as TextBlock;
            if (textBox != null)
            {
                var eFile = textBox.DataContext as Data.EFile;
                // An AIR file uploaded by hand takes the receipt id the AIR site gave it, then the
                // acknowledgement file the site returns.
                if (eFile != null && eFile.Interface == "IRS_AIR_UI")
                {
                    // With no receipt id stored yet, the user is asked for one, and the e-file
                    // moves to "Processing"; once an id exists, a click instead asks for the
                    // acknowledgement XML to process.
                    if (string.IsNullOrEmpty(eFile.InterfaceId))
                    {
                        var airReceiptIdWindow = new AirReceiptIdWindow() { Owner = this };
                        if (airReceiptIdWindow.ShowDialog() == true)
                        {
                            // The receipt id is the last 17 characters of the text (ValidReceiptIDConverter).
                            var text = airReceiptIdWindow.receiptIdTextBox.Text;
                            await AirService.SetEFileStatusAsync(eFile, "Processing", text.Substring(text.Length - 17));
                        }
                    }
                    else
                    {
                        var openFileDialog = new Microsoft.Win32.OpenFileDialog() { Filter = "AIR Ack|*.xml" };
                        if (openFileDialog.ShowDialog() == true)
                        {
                            await AirService.ProcessAckAsync(eFile, openFileDialog.FileName);
                        }
                    }
                    // Saves what the AIR service calls changed on the tracked entity, including
                    // when the user cancelled a dialog and nothing changed.
                    context.SaveChanges();
                    this.ResizeDataGrids();
                }
                else if (eFile != null && eFile.Status != "Created")
                {
                    // A rejected IRIS file is never re-polled from here; it only opens a help
                    // article when its description mentions TCC, and otherwise the click does
                    // nothing. Files still in "Created" are ignored entirely.
                    if (eFile.Status == "Rejected" && eFile.Interface == "IRS_IRIS")
                    {
                        if (eFile.StatusDescription?.IndexOf("TCC", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            Process.Start("https://helpdesk.example/a/solutions/articles/44002496887");
                        }
                    }
                    else
                    {
                        await RefreshEFileAsync(eFile);
                    }
                }
            }
        }

        /// <summary>
        /// Setting each width to 0 and then back to its old value is a real change, so the grid
        /// measures its columns again to fit content that changed after a save.
        /// </summary>
        private void ResizeDataGrids()
        {
            //resize the columns of the child DataGrids
            foreach (var dgc in this.eFilesDataGrid.Columns) 
            {
                var w = dgc.Width;
                dgc.Width = 0;
                dgc.Width = w;
            }
            this.eFilesDataGrid.UpdateLayout();
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the first FrameworkElement with the
        /// given Name, or null when the parent is null or no descendant matches.
        /// </summary>
        private FrameworkElement FindChildControl(FrameworkElement parent, string childName)
        {
            var returnValue = default(FrameworkElement);
            if (parent != null)
            {
                var cnt = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < cnt; i++)
                {
                    var child = VisualTreeHelper.GetChild(parent, i) as FrameworkElement;
                    if (child != null)
                    {
                        if (child.Name == childName)
                        {
                            return child;
                        }

                        // A match deeper in this child's subtree ends the loop, so earlier
                        // siblings' subtrees win over later ones.
                        returnValue = FindChildControl(child, childName);
                        if (returnValue != null)
                        {
                            break;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Marks the selected e-file as submitted and waiting on its service. RefreshEFileAsync
        /// will poll it again, since "Not Yet Processed" is one of its pending statuses.
        /// </summary>
        private void SubmittedMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var eFile = this.eFilesDataGrid.SelectedItem as Data.EFile;
            if (eFile != null)
            {
                eFile.Status = "Not Yet Processed";
                eFile.StatusDate = DateTime.Now;
                eFile.StatusDescription = null;
                // Only the first status audit report is removed; the submittal audit report is
                // kept.
                var audit = eFile.Attachments.FirstOrDefault(a => string.Equals(a.Kind, "FIRE Status Audit Report", StringComparison.CurrentCultureIgnoreCase));
                if (audit != null)
                {
                    eFile.Attachments.Remove(audit);
                }
                foreach (var payer in eFile.EFilePayers)
                {
                    payer.Status = "Not Yet Processed";
                    payer.StatusDescription = null;
                }
                // SaveChanges runs on the UI thread, like every other use of the shared context.
                this.context.SaveChanges();
                this.ResizeDataGrids();
            }
        }

        /// <summary>
        /// Returns the selected e-file to the unsent state: no status date, no payer statuses, and
        /// both FIRE audit reports gone.
        /// </summary>
        private void CreatedMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var eFile = this.eFilesDataGrid.SelectedItem as Data.EFile;
            if (eFile != null)
            {
                eFile.Status = "Created";
                eFile.StatusDescription = null;
                eFile.StatusDate = null;
                var audit = eFile.Attachments.FirstOrDefault(a => string.Equals(a.Kind, "FIRE Submittal Audit Report", StringComparison.CurrentCultureIgnoreCase));
                if (audit != null)
                {
                    eFile.Attachments.Remove(audit);
                }
                audit = eFile.Attachments.FirstOrDefault(a => string.Equals(a.Kind, "FIRE Status Audit Report", StringComparison.CurrentCultureIgnoreCase));
                if (audit != null)
                {
                    eFile.Attachments.Remove(audit);
                }
                foreach (var payer in eFile.EFilePayers)
                {
                    payer.Status = null;
                    payer.StatusDescription = null;
                }
                // A W2 e-file reset this way is also switched to test mode on the SSA_EWRWS
                // interface.
                if (eFile.Kind == "W2")
                {
                    eFile.IsTest = "Y";
                    eFile.Interface = "SSA_EWRWS";
                }
                this.context.SaveChanges();
                this.ResizeDataGrids();
            }
        }

        /// <summary>
        /// Cancelled is not a pending status, so the refresh no longer polls this e-file; each
        /// payer gets the same status and description.
        /// </summary>
        private void CancelMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var eFile = this.eFilesDataGrid.SelectedItem as Data.EFile;
            if (eFile != null)
            {
                eFile.Status = "Cancelled";
                eFile.StatusDate = DateTime.Now;
                eFile.StatusDescription = "Cancelled by user";
                foreach (var payer in eFile.EFilePayers)
                {
                    payer.Status = eFile.Status;
                    payer.StatusDescription = eFile.StatusDescription;
                }
                this.context.SaveChanges();
                this.ResizeDataGrids();
            }
        }

        /// <summary>
        /// Marks the e-file and its payers "GOOD", with the status doubling as the description.
        /// </summary>
        private void GoodMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var eFile = this.eFilesDataGrid.SelectedItem as Data.EFile;
            if (eFile != null)
            {
                eFile.Status = "GOOD";
                eFile.StatusDate = DateTime.Now;
                eFile.StatusDescription = eFile.Status;
                foreach (var payer in eFile.EFilePayers)
                {
                    payer.Status = eFile.Status;
                    payer.StatusDescription = eFile.StatusDescription;
                }
                this.context.SaveChanges();
                this.ResizeDataGrids();
            }
        }

        /// <summary>
        /// Like GoodMenuItem_Click with "BAD", but each payer also runs ClearPayeeEFileStatuses
        /// before the save.
        /// </summary>
        private void BadMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var eFile = this.eFilesDataGrid.SelectedItem as Data.EFile;
            if (eFile != null)
            {
                eFile.Status = "BAD";
                eFile.StatusDate = DateTime.Now;
                eFile.StatusDescription = eFile.Status;
                foreach (var payer in eFile.EFilePayers)
                {
                    payer.Status = eFile.Status;
                    payer.StatusDescription = eFile.StatusDescription;
                    payer.ClearPayeeEFileStatuses();
                }
                this.context.SaveChanges();
                this.ResizeDataGrids();
            }
        }

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var eFile = this.eFilesDataGrid.SelectedItem as Data.EFile;
            if (eFile != null)
            {
                // After the delete is saved, LoadContext re-queries the database so the grid gets
                // a new collection without the removed e-file.
                this.context.EFiles.Remove(eFile);
                this.context.SaveChanges();
                this.LoadContext();
                this.ResizeDataGrids();
            }
        }

        /// <summary>
        /// The status-editing context menu is shown only while both Ctrl and Alt are held during
        /// the right-click; otherwise it is collapsed.
        /// </summary>
        private void eFilesDataGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if ((Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt)) &&
                    (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                this.dataGridContextMenu.Visibility = Visibility.Visible;
            }
            else
            {
                this.dataGridContextMenu.Visibility = Visibility.Collapsed;
            }
            // Marking the preview event handled keeps the bubbling right-button-down from reaching
            // the grid's own handlers, so the menu items act on the row that was already selected.
            e.Handled = true;
        }

        private void Ribbon_Loaded(object sender, RoutedEventArgs e)
        {
            // Collapses the top row of the grid that is the ribbon's first visual child; nothing
            // changes if that child is not a Grid.
            var grid = VisualTreeHelper.GetChild((DependencyObject)sender, 0) as Grid;
            if (grid != null)
            {
                grid.RowDefinitions[0].Height = new GridLength(0);
            }
        }

        private async void refreshRibbonButton_Click(object sender, RoutedEventArgs e)
        {
            // The button stays disabled until the loop finishes. This keeps a second click from
            // starting another pass that would use the shared context at the same time.
            this.refreshRibbonButton.IsEnabled = false;
            // Oldest e-files are refreshed first, one at a time, each awaited before the next
            // starts.
            foreach (var eFile in this.EFiles.OrderBy(ef => ef.DateCreated))
            {
                await RefreshEFileAsync(eFile);
            }
            this.refreshRibbonButton.IsEnabled = true;
        }

        private async Task RefreshEFileAsync(Data.EFile eFile)
        {
            // Only e-files in one of these five pending statuses are polled, and the match ignores
            // case, so "processing" also qualifies.
            if (string.Equals(eFile.Status, "Waiting", StringComparison.CurrentCultureIgnoreCase)
                || string.Equals(eFile.Status, "Not Yet Processed", StringComparison.CurrentCultureIgnoreCase)
                || string.Equals(eFile.Status, "Processing", StringComparison.CurrentCultureIgnoreCase)
                || string.Equals(eFile.Status, "Received", StringComparison.CurrentCultureIgnoreCase)
                || string.Equals(eFile.Status, "In Process", StringComparison.CurrentCultureIgnoreCase))
            {
                // The Interface value picks the service. An unknown interface skips the status
                // call, but the check date is still written.
                if (eFile.Interface == "MAG_FIRE")
                {
                    await FireService.GetStatusAsync(eFile);
                }
                else if (eFile.Interface == "MAG_AIR")
                {
                    await AirService.GetStatusAsync(eFile);
                }
                else if (eFile.Interface == "IRS_IRIS")
                {
                    await IrisService.GetStatusAsync(eFile);
                }
                else if (eFile.Interface == "SSA_EWRWS")
                {
                    await SsaService.GetStatusAsync(eFile);
                }
                //set date of last efile check
                var m = context.Metadata.FirstOrDefault(x => x.Key == "DateLastEFileCheck");
                if (m == null)
                {
                    m = new Metadata { Key = "DateLastEFileCheck" };
                    context.Metadata.Add(m);
                }
                // Stored as the current local time in its default string form; the Metadata row is
                // created the first time a check runs.
                m.Value = $"{DateTime.Now}";
                // This save also stores whatever the status call changed on the tracked entity.
                context.SaveChanges();
                this.ResizeDataGrids();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Stores the window position, which the constructor restores through
            // Utilities.LoadWindowPosition.
            Utilities.SaveWindowPosition(this);
        }

        /// <summary>
        /// When a row's details show or hide, the payers grid inside them gets its columns
        /// re-measured, and column 3 takes the width the others leave.
        /// </summary>
        private void eFilesDataGrid_RowDetailsVisibilityChanged(object sender, DataGridRowDetailsEventArgs e)
        {
            var dg = FindChildControl(e.Row, "payersDataGrid") as DataGrid;
            if (dg != null)
            {
                var w = 0d;
                for (int i = 0; i < dg.Columns.Count; i++)
                {
                    var c = dg.Columns[i];
                    var cw = c.Width;
                    c.Width = 0;
                    c.Width = cw;
                    if (i != 3)
                    {
                        w += c.Width.DisplayValue;
                    }
                }
                // Column 3 gets the window width minus every other column's displayed width minus
                // 100: a 1200-wide window with 700 used elsewhere gives it 400.
                dg.Columns[3].Width = this.Width - w - 100;
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler that unsubscribes between the null check
            // and the call cannot turn the call into a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Builds the description for an e-file bound as the first value, adding the identifiers its
    /// interface returned; other values are ignored, and anything else in the first value gives
    /// null.
    /// </summary>
    public class EFileDescriptionConvter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var eFile = values?.FirstOrDefault() as Data.EFile;
            if (eFile != null)
            {
                var desc = eFile.Description;
                // The SSA check is a separate if rather than part of the chain below, but an
                // e-file has only one Interface value, so at most one block adds a line.
                if (eFile.Interface == "SSA_EWRWS")
                {
                    if (!string.IsNullOrEmpty(eFile.InterfaceId))
                    {
                        // An SSA file with InterfaceId "123" and ReplacementId "W9" gets
                        // "Confirmation #: 123   WFID: W9" on a second line.
                        desc += Environment.NewLine + "Confirmation #: " + eFile.InterfaceId + "   WFID: " + eFile.ReplacementId;
                    }
                }
                if (eFile.Interface == "MAG_FIRE")
                {
                    if (!string.IsNullOrEmpty(eFile.InterfaceId))
                    {
                        desc += Environment.NewLine + "IRS assigned filename: " + eFile.InterfaceId;
                    }
                }
                else if (eFile.Interface == "IRS_IRIS")
                {
                    if (!string.IsNullOrEmpty(eFile.InterfaceId))
                    {
                        desc += Environment.NewLine + "Confirmation Id: " + eFile.InterfaceId + "   Transmission Id: " + eFile.OriginalId;
                    }
                }
                else if (eFile.Interface == "IRS_AIR_UI" || eFile.Interface == "IRS_AIR_A2A")
                {
                    // AIR files add the transmission id only when OriginalId is set, and the
                    // receipt id only when InterfaceId is set as well.
                    if (!string.IsNullOrEmpty(eFile.OriginalId))
                    {
                        desc += Environment.NewLine + "Transmission Id: " + eFile.OriginalId;
                        if (!string.IsNullOrEmpty(eFile.InterfaceId))
                        {
                            desc += "   Receipt Id: " + eFile.InterfaceId;
                        }
                    }                    
                }
                return desc;
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter only supports one-way bindings, because converting back always throws.
            throw new NotImplementedException();
        }
    }
}

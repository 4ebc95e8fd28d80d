using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using QuaveNix.Data;
using QuaveNix.EFile.IRS.Services;
using QuaveNix.Printing;

namespace QuaveNix.Payees
{
    /// <summary>
    /// The payees of one payer, of the form type T: the list on the left, the selected payee on the
    /// right and the ribbon's actions. Each form's window supplies its XAML and its own pick-lists.
    /// </summary>
    public abstract class PayeesWindow<T> : Window, INotifyPropertyChanged where T : Payee, new()
    {
        #region Properties

        protected QuaveNixContext context;
        protected Payer payer;
        protected CollectionViewSource payeesViewSource;

        /// <summary>
        /// The payee selected in the list, or null when the list is empty.
        /// </summary>
        protected T CurrentPayee => payeesViewSource.View?.CurrentItem as T;

        /// <summary>
        /// The list every payee window names "payeeListUserControl" in its XAML.
        /// </summary>
        protected PayeesListUserControl payeesListUserControl => (PayeesListUserControl)FindName("payeeListUserControl");

        public RelayCommand addPayeeCommand { get; }
        public RelayCommand deletePayeeCommand { get; }
        public RelayCommand savePayeesCommand { get; }
        public RelayCommand cancelPayeesCommand { get; }
        public RelayCommand correctPayeeCommand { get; }
        public RelayCommand printPayeesCommand { get; }
        public RelayCommand totalsReportCommand { get; }

        /// <summary>
        /// Read by name from PayeeInformationUserControl: the TIN box's LostFocus and the TIN
        /// label's menu.
        /// </summary>
        public RelayCommand updatePayeeTinCommand { get; }
        public RelayCommand excludePayeeTinCommand { get; }
        public RelayCommand matchPayeeTinCommand { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        protected PayeesWindow(int payerRecordNumber)
        {
            // the subclasses use their named controls right after this constructor
            ((IComponentConnector)this).InitializeComponent();

            // the ribbon binds to the commands of the window
            DataContext = this;

            context = new QuaveNixContext();
            context.OnChange += Context_OnChange;
            payer = context.Payers.Single(p => p.RecordNumber == payerRecordNumber);
            context.Entry(payer).Collection<T>(typeof(T).Name + "s").Load();

            var payees = payer.Payees<T>();
            payees.CollectionChanged += Payees_CollectionChanged;
            payeesViewSource = new CollectionViewSource() { Source = payees };
            payeesViewSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            payeesViewSource.Filter += PayeesViewSource_Filter;

            Title = $"{payer.FileType} Payees - {payer.Name}";

            payeesListUserControl.DataGrid.IsReadOnly = true;
            payeesListUserControl.DataGrid.IsSynchronizedWithCurrentItem = true;
            payeesListUserControl.DataGrid.ItemsSource = payeesViewSource.View;
            payeesListUserControl.searchTextBox.TextChanged += (sender, e) => payeesViewSource.View.Refresh();

            // the detail controls bind to the current payee of the list
            ((FrameworkElement)FindName("detailScrollView")).DataContext = payeesViewSource;
            ((PayeeInformationUserControl)FindName("payeeInformationUserControl")).FileType = payer.FileType;

            addPayeeCommand = new RelayCommand(o =>
            {
                var payee = AddPayee();
                payeesListUserControl.searchTextBox.Text = null;
                payeesViewSource.View.MoveCurrentTo(payee);
                payeesListUserControl.DataGrid.ScrollIntoView(payee);
                ((PayeeInformationUserControl)FindName("payeeInformationUserControl")).SetDefaultFocus();
            });
            deletePayeeCommand = new RelayCommand(o =>
            {
                if (MessageBox.Show(this, "Delete this Payee?" + Environment.NewLine + "(this change is permanent and cannot be un-done)", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    payer.Payees<T>().Remove(CurrentPayee);
                    context.SaveChanges();
                }
            }, o => CurrentPayee != null);
            savePayeesCommand = new RelayCommand(o => context.SaveChanges());
            cancelPayeesCommand = new RelayCommand(o =>
            {
                context.CancelChanges();
                payeesViewSource.View.Refresh();
            });
            correctPayeeCommand = new RelayCommand(o => CorrectPayee(CurrentPayee), o => CurrentPayee != null);
            printPayeesCommand = new RelayCommand(o =>
            {
                // the forms are printed from the database
                context.SaveChanges();
                new PrintSelectionWindow() { Owner = this }.ShowDialog(recordNumbers: new List<int>() { payer.RecordNumber }, fileType: payer.FileType, isAll: true, isNotConfirmed: false, isNotEmailed: false);
            });
            totalsReportCommand = new RelayCommand(o => ShowTotals());

            updatePayeeTinCommand = new RelayCommand(o =>
            {
                // a TIN changed since it was stored has not been matched
                var payee = CurrentPayee;
                if (payee?.TinStatus != null && context.Entry(payee).State == EntityState.Modified && context.Entry(payee).Property("SecureTin").IsModified)
                {
                    payee.TinStatus = null;
                }
            });
            excludePayeeTinCommand = new RelayCommand(o =>
            {
                CurrentPayee.TinStatus = "Excluded";
                context.SaveChanges();
            }, o => CurrentPayee != null);
            matchPayeeTinCommand = new RelayCommand(async o => await MatchPayeeTinAsync(CurrentPayee), o => CurrentPayee != null);

            Utilities.LoadWindowPosition(this);
            Closing += PayeesWindow_Closing;
            Closed += (sender, e) => context.Dispose();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a new - unsaved - payee of the payer to the list and the context.
        /// </summary>
        protected virtual T AddPayee()
        {
            var payee = new T();
            payee.Payer = payer;
            payer.Payees<T>().Add(payee);
            context.Set<T>().Add(payee);
            return payee;
        }

        /// <summary>
        /// Runs for every payee the context saves, with the properties that changed.
        /// </summary>
        protected virtual void Context_OnChange(object sender, IEnumerable<ChangeItem> changes)
        {
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Asks how the payee is corrected: on paper only, on paper and in the next e-file, or in
        /// the next e-file together with a second correction record.
        /// </summary>
        private void CorrectPayee(T payee)
        {
            CorrectedPayeeWindow correctedPayeeWindow = new CorrectedPayeeWindow() { Owner = this };
            // only the forms that make a second correction offer it
            correctedPayeeWindow.correction3Button.IsEnabled = payee is IFIRESystemPayee<T>;
            if (correctedPayeeWindow.ShowDialog() == true)
            {
                payee.Corrected = Payee.Correcteds.Corrected;
                switch (correctedPayeeWindow.CorrectionKind)
                {
                    case CorrectedPayeeWindow.CorrectionKinds.CorrectAndRePrint:
                        payee.EfileStatus = Payee.EfileStatuses.Ignore;
                        break;
                    case CorrectedPayeeWindow.CorrectionKinds.CorrectPrintAndEfile:
                        payee.EfileStatus = Payee.EfileStatuses.NotEFiled;
                        break;
                    case CorrectedPayeeWindow.CorrectionKinds.CorrectSecond:
                        payee.EfileStatus = Payee.EfileStatuses.NotEFiled;
                        var secondPayee = ((IFIRESystemPayee<T>)payee).CreateSecondCorrection();
                        payer.Payees<T>().Add(secondPayee);
                        context.Set<T>().Add(secondPayee);
                        payeesViewSource.View.MoveCurrentTo(secondPayee);
                        break;
                }
            }
        }

        /// <summary>
        /// Matches the payee's TIN and name with the IRS through the TIN matching service and keeps
        /// the answer on the payee. The Trial edition has no TIN matching.
        /// </summary>
        private async Task MatchPayeeTinAsync(T payee)
        {
            if (Utilities.CurrentEdition == Utilities.Editions.Trial)
            {
                new UpgradeWindow() { Owner = this }.ShowDialog("TIN");
                return;
            }

            var result = await TinService.SubmitAsync(new TinService.TinMatchRequest() { Tin = payee.Tin, Name = payee.Name, TinType = payee.TinType });
            payee.TinStatus = result.ResponseDescription ?? result.Message;
            context.SaveChanges();

            MessageBox.Show(this, payee.TinStatus ?? "The TIN matching service did not answer.", "TIN Matching");
        }

        /// <summary>
        /// The totals report of the payer: one row per payee, one column per amount the form prints.
        /// </summary>
        private void ShowTotals()
        {
            var totalDetails = ReportViewerRuns.CalculateTotalDetails<T>(payer);

            // the XAML window contains all the zoom & preview logic
            // we just pass in the report and its parameter
            ReportWindow window = new ReportWindow();
            window.Owner = this;
            window.Run(totalDetails);
            window.ShowDialog();
            window.reportViewer.Dispose();
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// A payee taken out of the payer's list is deleted (delete, and the delete under $600
        /// commands of the 1099-MISC and 1099-NEC windows, remove payees this way).
        /// </summary>
        private void Payees_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (T payee in e.OldItems)
                {
                    var state = context.Entry(payee).State;
                    if (state != EntityState.Deleted && state != EntityState.Detached)
                    {
                        context.Set<T>().Remove(payee);
                    }
                }
            }
        }

        private void PayeesViewSource_Filter(object sender, FilterEventArgs e)
        {
            T p = e.Item as T;
            string filter = payeesListUserControl.searchTextBox.Text;

            if (e.Accepted && !string.IsNullOrWhiteSpace(filter))
            {
                e.Accepted = p.Name?.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0 ||
                       p.Tin?.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0 ||
                       p.Account?.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
        }

        private void PayeesWindow_Closing(object sender, CancelEventArgs e)
        {
            context.SaveChanges();
            Utilities.SaveWindowPosition(this);
        }

        #endregion
    }
}

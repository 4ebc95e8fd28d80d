/*
 * Modal picker for a payer filing type: it lists FileTypesList entries, preselects "1099NEC",
 * hides the title-bar menu and size boxes, and returns true from OK.
 */
using System.Windows;
using static QuaveNix.Data.Payer;

namespace QuaveNix
{
    public partial class SelectPayerFilingTypeWindow
    {
        #region Constructors

        public SelectPayerFilingTypeWindow()
        {
            InitializeComponent();
            var fileTypes = new FileTypesList();

            this.filingType.ItemsSource = fileTypes;
            // IndexOf gives -1 when the list lacks that entry, which leaves nothing selected.
            this.filingType.SelectedIndex = fileTypes.IndexOf("1099NEC");
        }

        #endregion

        #region Methods

        protected override void OnSourceInitialized(System.EventArgs e)
        {
            WpfWindowHelper.HideSysMenu(this);
            WpfWindowHelper.HideMinimizeAndMaximizeBoxes(this);
            base.OnSourceInitialized(e);
        }

        #endregion

        #region EventHandlers

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult only works while the window was shown with ShowDialog.
            this.DialogResult = true;
            this.Close();
        }
        #endregion

    }
}

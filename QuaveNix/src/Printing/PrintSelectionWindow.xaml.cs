/*
 * The print options dialog. The caller opens it through the ShowDialog overload, which stores the
 * selection the click handler needs. The print button then reads the chosen payers from the
 * database and builds the request with FormsReportRequest. It adds the window's option values,
 * closes this window and shows the report modally under the same owner.
 */
using QuaveNix.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Printing
{
    /// <summary>
    /// Interaction logic for PrintSelectionWindow.xaml: the print options for the forms of one file
    /// type, then the forms in ReportWindow.
    /// </summary>
    public partial class PrintSelectionWindow : Window
    {
        private List<int> recordNumbers;
        private string fileType;
        private bool isAll;
        private bool isNotConfirmed;
        private bool isNotEmailed;

        public PrintSelectionWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Use this instead of the plain ShowDialog, because printButton_Click relies on the fields
        /// it sets. It returns false even after printing, since DialogResult is never set.
        /// </summary>
        public bool? ShowDialog(List<int> recordNumbers, string fileType, bool isAll, bool isNotConfirmed, bool isNotEmailed)
        {
            this.recordNumbers = recordNumbers;
            this.fileType = fileType;
            this.isAll = isAll;
            this.isNotConfirmed = isNotConfirmed;
            this.isNotEmailed = isNotEmailed;

            Title = $"Print {fileType}s";
            return base.ShowDialog();
        }

        private void printButton_Click(object sender, RoutedEventArgs e)
        {
            ReportRequest request;
            using (QuaveNixContext context = new QuaveNixContext())
            {
                List<Payer> payers = context.Payers.Where(p => recordNumbers.Contains(p.RecordNumber)).ToList();
                // Create runs inside the using block, so everything it reads through the payers
                // happens while the context is open.
                request = FormsReportRequest.Create(payers, fileType, isAll, isNotConfirmed, isNotEmailed, substituteCheckBox.IsChecked == true);
            }
            request.Copy = (copyComboBox.SelectedItem as ComboBoxItem)?.Content as string;
            request.PrePrinted = prePrintedCheckBox.IsChecked == true;
            request.MaskTin = maskTinCheckBox.IsChecked == true;
            request.ShowInstructions = showInstructionsCheckBox.IsChecked == true;
            // Empty or non-numeric text leaves the value at 0, meaning no adjustment.
            int.TryParse(leftMarginTextBox.Text, out int left);
            request.LeftMarginAdjustment = left;
            int.TryParse(topMarginTextBox.Text, out int top);
            request.TopMarginAdjustment = top;
            int.TryParse(secondFormTextBox.Text, out int second);
            request.SecondFormAdjustment = second;
            int.TryParse(thirdFormTextBox.Text, out int third);
            request.ThirdFormAdjustment = third;

            Close();

            // the preview window contains all the zoom & preview logic
            // we just pass in the report and its request
            ReportWindow reportWindow = new ReportWindow();
            // This window is closing, so the report window takes this window's owner instead.
            reportWindow.Owner = Owner;
            reportWindow.Run(request);
            reportWindow.ShowDialog();
            reportWindow.reportViewer.Dispose();
        }
    }
}

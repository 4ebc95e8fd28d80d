/*
 * Window listing the Payee1099Q records of one payer, with three combo boxes filled from lists
 * nested in Payee1099Q.
 */
using QuaveNix.Data;
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    public partial class Payee1099QsWindow : PayeesWindow<Payee1099Q>
    {
        public Payee1099QsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            // Each ItemsSource gets a new list instance built with the argument true, and the grid
            // columns are loaded last.
            typeOfTuitionPaymentComboBox.ItemsSource = new Payee1099Q.TypeOfTuitionPaymentList(true);
            typeOfTransferComboBox.ItemsSource = new Payee1099Q.TypeOfTransfersList(true);
            distributionCodeComboBox.ItemsSource = new Payee1099Q.DistributionCodesList(true);
            Utilities.LoadColumns((DataGrid)payeesListUserControl.DataGrid);
        }
    }
}

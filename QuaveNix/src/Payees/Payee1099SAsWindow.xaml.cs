/*
 * Window listing the Payee1099SA records of one payer, filling its combo box with the distribution
 * codes nested in Payee1099SA before loading the grid columns.
 */
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    public partial class Payee1099SAsWindow : PayeesWindow<Data.Payee1099SA>
    {
        public Payee1099SAsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            distributionCodecomboBox.ItemsSource = new Data.Payee1099SA.DistributionCodesList(true);
            Utilities.LoadColumns((System.Windows.Controls.DataGrid)payeesListUserControl.DataGrid);
        }
    }
}

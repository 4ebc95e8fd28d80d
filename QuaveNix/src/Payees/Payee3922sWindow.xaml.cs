/*
 * Window listing the Payee3922 records of one payer; it only loads the grid columns through
 * Utilities.LoadColumns.
 */
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    public partial class Payee3922sWindow : PayeesWindow<Data.Payee3922>
    {
        public Payee3922sWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            Utilities.LoadColumns((System.Windows.Controls.DataGrid)payeesListUserControl.DataGrid);
        }
    }
}

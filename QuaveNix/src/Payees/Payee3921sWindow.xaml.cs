/*
 * Window listing the Payee3921 records of one payer; it only loads the grid columns through
 * Utilities.LoadColumns.
 */
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    public partial class Payee3921sWindow : PayeesWindow<Data.Payee3921>
    {
        public Payee3921sWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            Utilities.LoadColumns((System.Windows.Controls.DataGrid)payeesListUserControl.DataGrid);
        }
    }
}

/*
 * Window listing the Payee1099PATR records of one payer; it only loads the grid columns through
 * Utilities.LoadColumns.
 */
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    public partial class Payee1099PATRsWindow : PayeesWindow<Data.Payee1099PATR>
    {
        public Payee1099PATRsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            Utilities.LoadColumns((DataGrid)payeesListUserControl.DataGrid);
        }
    }
}

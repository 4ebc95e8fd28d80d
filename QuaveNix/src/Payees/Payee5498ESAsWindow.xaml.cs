/*
 * Window listing the Payee5498ESA records of one payer; it only loads the grid columns through
 * Utilities.LoadColumns.
 */
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    public partial class Payee5498ESAsWindow : PayeesWindow<Data.Payee5498ESA>
    {
        public Payee5498ESAsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            Utilities.LoadColumns((System.Windows.Controls.DataGrid)payeesListUserControl.DataGrid);
        }
    }
}

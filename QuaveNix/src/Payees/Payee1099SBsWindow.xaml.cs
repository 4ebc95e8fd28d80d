/*
 * Window listing the Payee1099SB records of one payer; it adds only grid columns to the generic
 * window.
 */
namespace QuaveNix.Payees
{
    public partial class Payee1099SBsWindow : PayeesWindow<Data.Payee1099SB>
    {
        public Payee1099SBsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            Utilities.LoadColumns((System.Windows.Controls.DataGrid)payeesListUserControl.DataGrid);
        }
    }
}

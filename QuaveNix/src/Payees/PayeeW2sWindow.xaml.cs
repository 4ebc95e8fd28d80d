/*
 * The payees window for W-2 payees; once the base window is built, Utilities.LoadColumns sets up
 * its list grid.
 */
using System;

namespace QuaveNix.Payees
{
    public partial class PayeeW2sWindow : PayeesWindow<Data.PayeeW2>
    {
        #region Constructors

        public PayeeW2sWindow(Int32 payerRecordNumber) : base(payerRecordNumber)
        {
            Utilities.LoadColumns(this.payeesListUserControl.DataGrid);
        }

        #endregion
    }
}

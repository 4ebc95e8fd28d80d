/*
 * Payee window for Payee1098 records; it fills the year into a label, then loads the payee grid's
 * columns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;

namespace QuaveNix.Payees
{
    public partial class Payee1098sWindow : PayeesWindow<Data.Payee1098>
    {
        #region Constructors

        public Payee1098sWindow(Int32 payerRecordNumber) : base(payerRecordNumber)
        {
            // The label's own text is the format string, so any {0} in it becomes
            // Utilities.CurrentYear.
            this.outstandingMtgLabel.Content = String.Format(this.outstandingMtgLabel.Content.ToString(), Utilities.CurrentYear);

            Utilities.LoadColumns(this.payeesListUserControl.DataGrid);
        }

        #endregion
    }
}

/*
 * Payee window for Payee1099LS records; once the base window is built from the payer record
 * number, its constructor only loads the payee grid's columns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;

namespace QuaveNix.Payees
{
    public partial class Payee1099LSsWindow : PayeesWindow<Data.Payee1099LS>
    {
        #region Constructors

        public Payee1099LSsWindow(Int32 payerRecordNumber) : base(payerRecordNumber)
        {
            Utilities.LoadColumns(this.payeesListUserControl.DataGrid);
        }

        #endregion
    }
}

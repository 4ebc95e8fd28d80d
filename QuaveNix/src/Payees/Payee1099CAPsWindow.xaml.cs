/*
 * Payee window for Payee1099CAP records; after the base window is built from the payer record
 * number, its constructor only loads the payee grid's columns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;

namespace QuaveNix.Payees
{
    public partial class Payee1099CAPsWindow : PayeesWindow<Data.Payee1099CAP>
    {
        #region Constructors

        public Payee1099CAPsWindow(Int32 payerRecordNumber) : base(payerRecordNumber)
        {
            Utilities.LoadColumns(this.payeesListUserControl.DataGrid);
        }

        #endregion
    }
}

/*
 * Payee window for Payee1098T records; after the base window is built from the payer record
 * number, its constructor only loads the payee grid's columns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;

namespace QuaveNix.Payees
{
    public partial class Payee1098TsWindow : PayeesWindow<Data.Payee1098T>
    {
        #region Constructors

        public Payee1098TsWindow(Int32 payerRecordNumber) : base(payerRecordNumber)
        {
            Utilities.LoadColumns(this.payeesListUserControl.DataGrid);
        }

        #endregion
    }
}

/*
 * Payee window for Payee1099A records; beyond passing the payer record number to the base window,
 * its constructor only loads the payee grid's columns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;

namespace QuaveNix.Payees
{
    public partial class Payee1099AsWindow : PayeesWindow<Data.Payee1099A>
    {
        #region Constructors

        public Payee1099AsWindow(Int32 payerRecordNumber) : base(payerRecordNumber)
        {
            Utilities.LoadColumns(this.payeesListUserControl.DataGrid);
        }

        #endregion
    }
}

/*
 * Payee window for Payee1099C records that supplies the identifiable event code choices to their
 * combo box and then loads the payee grid's columns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;

namespace QuaveNix.Payees
{
    public partial class Payee1099CsWindow : PayeesWindow<QuaveNix.Data.Payee1099C>
    {
        #region Constructors

        public Payee1099CsWindow(Int32 payerRecordNumber) : base(payerRecordNumber)
        {
            this.identifiableEventComboBox.ItemsSource = new QuaveNix.Data.Payee1099C.IdentifiableEventCodesList(true);

            Utilities.LoadColumns(this.payeesListUserControl.DataGrid);
        }

        #endregion
    }
}

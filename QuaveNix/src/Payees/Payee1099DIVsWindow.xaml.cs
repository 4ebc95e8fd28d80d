/*
 * Payee window for Payee1099DIV records. Both payee state combo boxes share one states list and
 * one Loaded handler, then the payee grid's columns are loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;

namespace QuaveNix.Payees
{
    public partial class Payee1099DIVsWindow : PayeesWindow<Data.Payee1099DIV>
    {

        #region Variables

        private StatesList statesList = new StatesList(true);

        #endregion

        #region Constructors

        public Payee1099DIVsWindow(Int32 payerRecordNumber) : base(payerRecordNumber)
        {
            this.payeeState1ComboBox.ItemsSource = this.statesList;
            this.payeeState1ComboBox.Loaded += new RoutedEventHandler(PayeeStateComboBox_Loaded);
            this.payeeState2ComboBox.ItemsSource = this.statesList;
            this.payeeState2ComboBox.Loaded += new RoutedEventHandler(PayeeStateComboBox_Loaded);

            Utilities.LoadColumns(this.payeesListUserControl.DataGrid);
        }

        #endregion

        #region Events

        /// <summary>
        /// Caps typed state text at two characters, forced to upper case, by reaching the editable
        /// ComboBox's PART_EditableTextBox template part. It assumes the template has that part,
        /// and repeated Loaded events reapply the same settings.
        /// </summary>
        void PayeeStateComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            TextBox text = comboBox.Template.FindName("PART_EditableTextBox", comboBox) as TextBox;
            text.MaxLength = 2;
            text.CharacterCasing = CharacterCasing.Upper;
        }

        #endregion

    }
}

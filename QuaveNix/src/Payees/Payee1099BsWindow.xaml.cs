/*
 * Payee window for Payee1099B records that fills the code, indicator and two state combo boxes,
 * then loads the grid's columns. Both state boxes share one states list and a Loaded handler that
 * limits typed text to two uppercase letters.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;

namespace QuaveNix.Payees
{
    public partial class Payee1099BsWindow : PayeesWindow<Data.Payee1099B>
    {

        #region Variables

        private StatesList statesList = new StatesList(true);

        #endregion

        #region Constructors

        public Payee1099BsWindow(Int32 payerRecordNumber) : base(payerRecordNumber)
        {
            this.comboBoxForm8949Code.ItemsSource = new QuaveNix.Data.Payee1099B.Form8949CodesList(true);
            this.comboBoxGrossProceedsIndicators.ItemsSource = new QuaveNix.Data.Payee1099B.GrossProceedsIndicatorsList(true);
            this.payeeState1ComboBox.ItemsSource = this.statesList;
            this.payeeState1ComboBox.Loaded += new RoutedEventHandler(PayeeStateComboBox_Loaded);
            this.payeeState2ComboBox.ItemsSource = this.statesList;
            this.payeeState2ComboBox.Loaded += new RoutedEventHandler(PayeeStateComboBox_Loaded);

            Utilities.LoadColumns(this.payeesListUserControl.DataGrid);
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs after the box's template is applied. It needs a TextBox named PART_EditableTextBox,
        /// the part an editable ComboBox types into. Repeated Loaded events just set the same
        /// limits again.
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

/*
 * Window listing the Payee1099R records of one payer, with two state combo boxes that share one
 * StatesList. When each combo box loads, its editable text box is limited to two characters in
 * upper case.
 */
using QuaveNix.Data;
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    public partial class Payee1099RsWindow : PayeesWindow<Payee1099R>
    {
        public Payee1099RsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            comboBoxState1.ItemsSource = statesList;
            comboBoxState1.Loaded += ComboBoxState_Loaded;
            comboBoxState2.ItemsSource = statesList;
            comboBoxState2.Loaded += ComboBoxState_Loaded;
            Utilities.LoadColumns((DataGrid)payeesListUserControl.DataGrid);
        }
        /// <summary>
        /// A field initializer runs before the constructor body, so the list exists when both
        /// ItemsSource assignments read it.
        /// </summary>
        private StatesList statesList = new StatesList(true);
        private void ComboBoxState_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // The template part is looked up on Loaded, once the combo box's template has been
            // applied.
            TextBox tx = cb.Template.FindName("PART_EditableTextBox", cb) as TextBox;
            tx.MaxLength = 2;
            // Typed text is converted as it is entered, so "ca" appears as "CA".
            tx.CharacterCasing = CharacterCasing.Upper;
        }
    }
}

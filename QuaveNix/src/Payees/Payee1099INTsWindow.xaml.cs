/*
 * Sets up the 1099-INT payee window for one payer. The base window receives the payer record
 * number, one shared states list feeds both state combo boxes, and the payee grid then loads its
 * columns.
 */
using QuaveNix.Data;
using QuaveNix.Printing;
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    public partial class Payee1099INTsWindow : PayeesWindow<Payee1099INT>
    {
        StatesList statesList = new StatesList(true);

        public Payee1099INTsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            this.payeeState1ComboBox.ItemsSource = statesList;
            this.payeeState1ComboBox.Loaded += PayeeStateComboBox_Loaded;
            this.payeeState2ComboBox.ItemsSource = statesList;
            this.payeeState2ComboBox.Loaded += PayeeStateComboBox_Loaded;
            this.payeesListUserControl.DataGrid.LoadColumns();
        }

        /// <summary>
        /// Waits for Loaded, when the template's editable text box exists. It limits typed state
        /// codes to two characters and forces upper case.
        /// </summary>
        private void PayeeStateComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            TextBox textBox = comboBox.Template.FindName("PART_EditableTextBox", comboBox) as TextBox;
            textBox.MaxLength = 2;
            textBox.CharacterCasing = CharacterCasing.Upper;
        }
    }
}

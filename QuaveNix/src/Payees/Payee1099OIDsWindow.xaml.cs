/*
 * Sets up the 1099-OID payee window for one payer. The constructor fills the current year into one
 * label, gives both state combo boxes a shared states list and loads the payee grid's columns.
 */
using QuaveNix.Data;
using QuaveNix.Printing;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    public partial class Payee1099OIDsWindow : PayeesWindow<Payee1099OID>
    {
        StatesList statesList = new StatesList(true);

        public Payee1099OIDsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            // The label's own content serves as the format string, with Utilities.CurrentYear
            // placed at its {0} placeholder.
            this.oIssueLabel.Content = string.Format(this.oIssueLabel.Content.ToString(), Utilities.CurrentYear);
            this.payeeState1ComboBox.ItemsSource = statesList;
            this.payeeState1ComboBox.Loaded += PayeeStateComboBox_Loaded;
            this.payeeState2ComboBox.ItemsSource = statesList;
            this.payeeState2ComboBox.Loaded += PayeeStateComboBox_Loaded;
            this.payeesListUserControl.DataGrid.LoadColumns();
        }

        /// <summary>
        /// Runs at Loaded so the template's editable text box can be found. Typing is limited to
        /// two uppercase characters.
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

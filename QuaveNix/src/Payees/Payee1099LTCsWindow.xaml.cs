/*
 * Sets up the 1099-LTC payee window for one payer. After InitializeComponent builds the controls,
 * the insured-state combo box gets its own new states list and the payee grid loads its columns.
 */
using QuaveNix.Data;
using QuaveNix.Printing;
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    public partial class Payee1099LTCsWindow : PayeesWindow<Payee1099LTC>
    {
        public Payee1099LTCsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            InitializeComponent();

            this.comboBoxInsuredState.ItemsSource = new StatesList();
            this.comboBoxInsuredState.Loaded += comboBoxInsuredState_Loaded;
            this.payeesListUserControl.DataGrid.LoadColumns();
        }

        /// <summary>
        /// Runs on Loaded, when the template exists, and limits typed text to two uppercase
        /// characters.
        /// </summary>
        private void comboBoxInsuredState_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            TextBox textBox = comboBox.Template.FindName("PART_EditableTextBox", comboBox) as TextBox;
            textBox.MaxLength = 2;
            textBox.CharacterCasing = CharacterCasing.Upper;
        }
    }
}

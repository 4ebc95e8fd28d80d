/*
 * Backs the 1099-MISC payee window for one payer and adds a command that prunes small uncorrected
 * payees. The command walks the payer's 1099-MISC payees and removes each one whose Corrected flag
 * is "N" and whose ten tracked amounts are all missing or below 600. It then calls SaveChanges on
 * the context. The constructor builds that command first, then binds both state combo boxes to one
 * shared list and loads the grid columns.
 */
using QuaveNix.Data;
using QuaveNix.Printing;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Payees
{
    public partial class Payee1099MISCsWindow : PayeesWindow<Payee1099MISC>
    {
        private RelayCommand _deletePayeesUnder600Command;
        /// <summary>
        /// The setter skips notification when the same command is assigned again. Otherwise it
        /// raises NotifyPropertyChanged so bindings pick up the new instance.
        /// </summary>
        public RelayCommand deletePayeesUnder600Command
        {
            set
            {
                if (Equals(_deletePayeesUnder600Command, value))
                    return;
                _deletePayeesUnder600Command = value;
                NotifyPropertyChanged("deletePayeesUnder600Command");
            }
            get { return _deletePayeesUnder600Command; }
        }

        /// <summary>
        /// One list instance feeds both state combo boxes.
        /// </summary>
        StatesList statesList = new StatesList(true);

        public Payee1099MISCsWindow(int payerRecordNumber) : base(payerRecordNumber)
        {
            this.deletePayeesUnder600Command = new RelayCommand(
                                                           o =>
                                                           {
                                                               const int amt = 600;
                                                               ObservableCollection<Payee1099MISC> payees = this.payer.Payees<Payee1099MISC>();
                                                               // The loop indexes forward while removing, so --i
                                                               // steps back and the payee that slides into the
                                                               // removed slot is not skipped. For example, with
                                                               // payees A, B, C, A is removed at i = 0 and B moves
                                                               // to index 0. Then i becomes -1, and the increment
                                                               // returns it to 0 to test B.
                                                               for (int i = 0; i < payees.Count; i++)
                                                               {
                                                                   Payee1099MISC payee = payees[i];
                                                                   // A payee whose Corrected is anything other than
                                                                   // "N", null included, is never removed.
                                                                   if (payee.Corrected == "N")
                                                                   {
                                                                       // A null amount counts as under the threshold, but
                                                                       // 600 itself does not. Rents of 600 keeps the payee,
                                                                       // while Rents of 599 with all else null removes it.
                                                                       if ((payee.NQDC == null || payee.NQDC < amt)
                                                                               && (payee.Rents == null || payee.Rents < amt)
                                                                               && (payee.Royalties == null || payee.Royalties < amt)
                                                                               && (payee.OtherIncome == null || payee.OtherIncome < amt)
                                                                               && (payee.Boat == null || payee.Boat < amt)
                                                                               && (payee.Med == null || payee.Med < amt)
                                                                               && (payee.SubPmt == null || payee.SubPmt < amt)
                                                                               && (payee.Crop == null || payee.Crop < amt)
                                                                               && (payee.PmtAttorney == null || payee.PmtAttorney < amt)
                                                                               && (payee.Sec409ADeferral == null || payee.Sec409ADeferral < amt)
                                                                               )
                                                                       {
                                                                           payees.Remove(payee);
                                                                           --i;
                                                                       }
                                                                   }
                                                               }
                                                               // Called once after the loop, so all removals are
                                                               // saved together. The can-execute lambda always
                                                               // returns true.
                                                               this.context.SaveChanges();
                                                           },
                                                           o => true);
            this.payeeState1ComboBox.ItemsSource = statesList;
            this.payeeState1ComboBox.Loaded += PayeeStateComboBox_Loaded;
            this.payeeState2ComboBox.ItemsSource = statesList;
            this.payeeState2ComboBox.Loaded += PayeeStateComboBox_Loaded;
            this.payeesListUserControl.DataGrid.LoadColumns();
        }

        /// <summary>
        /// Uses Loaded because the template part is found only once the template is applied. Text
        /// is capped at two uppercase characters.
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

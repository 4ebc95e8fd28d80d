/*
 * Edits W-2G payee records for one payer. It binds the wager-type and state combo boxes and limits
 * typed state codes to two uppercase letters. Context_OnChange stores the latest wager and win
 * date in static fields, and AddPayee copies them into a new payee's blank fields, so these
 * defaults carry over to later windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;
namespace QuaveNix.Payees
{
    public partial class PayeeW2GsWindow : PayeesWindow<PayeeW2G>
    {
        /// <summary>
        /// Static, so every instance of this window shares it; null until a wager change is seen.
        /// </summary>
        private static string defaultWager;
        private static DateTime? defaultDateWon;
        private StatesList statesList = new StatesList(true);
        public PayeeW2GsWindow(int payerRecordNumber)
            : base(payerRecordNumber)
        {
            this.comboBoxWagerType.ItemsSource = new PayeeW2G.WagersList(true);
            this.payeeState1ComboBox.ItemsSource = this.statesList;
            this.payeeState1ComboBox.Loaded += PayeeStateComboBox_Loaded;
            Utilities.LoadColumns(this.payeesListUserControl.DataGrid);
        }
        private void PayeeStateComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            var combobox = sender as ComboBox;
            // The editable text box comes from the applied template, so this lookup runs in the
            // Loaded handler.
            var textbox = combobox.Template.FindName("PART_EditableTextBox", combobox) as TextBox;
            textbox.MaxLength = 2;
            textbox.CharacterCasing = System.Windows.Controls.CharacterCasing.Upper;
        }
        protected override PayeeW2G AddPayee()
        {
            var payee = base.AddPayee();
            if (!string.IsNullOrWhiteSpace(defaultWager)
                && string.IsNullOrWhiteSpace(payee.Wager))
            {
                payee.Wager = defaultWager;
            }
            if (!payee.DateWon.HasValue)
            {
                if (defaultDateWon.HasValue)
                {
                    payee.DateWon = defaultDateWon;
                }
                else
                {
                    // With no remembered date, only the calendar's visible month moves to today;
                    // DateWon stays empty.
                    this.datePickerDateWon.DisplayDate = DateTime.Now;
                }
            }
            return payee;
        }
        protected override void Context_OnChange(object sender, IEnumerable<ChangeItem> changes)
        {
            base.Context_OnChange(sender, changes);
            if (changes.Any(c => c.PropertyName == "_Wager"))
            {
                // A sender that is not a PayeeW2G resets the default to null.
                defaultWager = (sender as PayeeW2G)?.Wager;
            }
            if (changes.Any(c => c.PropertyName == nameof(Data.PayeeW2G.DateWon)))
            {
                defaultDateWon = (sender as PayeeW2G)?.DateWon;
            }
        }
    }
}

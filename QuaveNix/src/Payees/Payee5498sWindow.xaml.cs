/*
 * Sets up the window listing one payer record's Payee5498 payees: the repayment code combo box
 * gets its choices, then the list's grid columns are loaded.
 */
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;

namespace QuaveNix.Payees
{
  /// <summary>
  /// Interaction logic for Payee5498sWindow.xaml
  /// </summary>
  public partial class Payee5498sWindow : PayeesWindow<Payee5498>
  {
    public Payee5498sWindow(int payerRecordNumber) : base(payerRecordNumber)
    {
      repaymentCodeComboBox.ItemsSource = new Payee5498.RepaymentCodesList(true);
      Utilities.LoadColumns(payeesListUserControl.DataGrid);
    }
  }
}

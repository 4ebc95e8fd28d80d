/*
 * Sets up the window listing one payer record's Payee5498SA payees: three labels get year
 * placeholders filled, then the list's grid columns are loaded.
 */
using System.Windows;
using QuaveNix.Data;

namespace QuaveNix.Payees
{
  /// <summary>
  /// Interaction logic for Payee5498SAsWindow.xaml
  /// </summary>
  public partial class Payee5498SAsWindow : PayeesWindow<Payee5498SA>
  {
    public Payee5498SAsWindow(int payerRecordNumber) : base(payerRecordNumber)
    {
      // Each label's XAML text is the format string, so {0} and {1} receive the years in the order
      // passed; for example, the self-employment label gets the current year, then the next year.
      selfEmpLabel.Content = string.Format(selfEmpLabel.Content.ToString(), Utilities.CurrentYear, Utilities.CurrentYear + 1);
      totalContibutionsLabel.Content = string.Format(totalContibutionsLabel.Content.ToString(), Utilities.CurrentYear);
      totalHSALabel.Content = string.Format(totalHSALabel.Content.ToString(), Utilities.CurrentYear + 1, Utilities.CurrentYear);
      Utilities.LoadColumns(payeesListUserControl.DataGrid);
    }
  }
}

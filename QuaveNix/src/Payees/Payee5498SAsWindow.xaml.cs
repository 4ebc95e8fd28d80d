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
      // The label texts carry format placeholders filled here with the tax years; the argument
      // order differs per label, so each order must match its own placeholders.
      selfEmpLabel.Content = string.Format(selfEmpLabel.Content.ToString(), 2025, 2026);
      totalContibutionsLabel.Content = string.Format(totalContibutionsLabel.Content.ToString(), 2025);
      totalHSALabel.Content = string.Format(totalHSALabel.Content.ToString(), 2026, 2025);
      Utilities.LoadColumns(payeesListUserControl.DataGrid);
    }
  }
}

/*
 * Passes the payer record number to the base window and then loads the 1098-C payee grid's
 * columns.
 */
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;

namespace QuaveNix.Payees;

/// <summary>
/// Interaction logic for Payee1098CsWindow.xaml
/// </summary>
public partial class Payee1098CsWindow : PayeesWindow<Payee1098C>
{
	public Payee1098CsWindow(int payerRecordNumber) : base(payerRecordNumber)
	{
		Utilities.LoadColumns(payeesListUserControl.DataGrid);
	}
}

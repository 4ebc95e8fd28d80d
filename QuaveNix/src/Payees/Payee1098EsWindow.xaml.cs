/*
 * Passes the payer record number to the base window, then loads the payee grid's columns.
 */
using System.Windows;
using QuaveNix.Data;

namespace QuaveNix.Payees;

/// <summary>
/// Interaction logic for Payee1098EsWindow.xaml
/// </summary>
public partial class Payee1098EsWindow : PayeesWindow<Payee1098E>
{
	public Payee1098EsWindow(int payerRecordNumber) : base(payerRecordNumber)
	{
		Utilities.LoadColumns(payeesListUserControl.DataGrid);
	}
}

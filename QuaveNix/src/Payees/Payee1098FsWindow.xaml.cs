/*
 * Passes the payer record number to the base window, then loads the payee grid's columns.
 */
using System.Windows;
using QuaveNix.Data;

namespace QuaveNix.Payees;

/// <summary>
/// Interaction logic for Payee1098FsWindow.xaml
/// </summary>
public partial class Payee1098FsWindow : PayeesWindow<Payee1098F>
{
	public Payee1098FsWindow(int payerRecordNumber) : base(payerRecordNumber)
	{
		Utilities.LoadColumns(payeesListUserControl.DataGrid);
	}
}

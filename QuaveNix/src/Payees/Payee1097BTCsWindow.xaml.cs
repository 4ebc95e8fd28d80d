/*
 * Binds the code and bond-type combo boxes to their lists, then loads the payee grid's columns
 * through Utilities.LoadColumns.
 */
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;

namespace QuaveNix.Payees;

/// <summary>
/// Interaction logic for Payee1097BTCsWindow.xaml
/// </summary>
public partial class Payee1097BTCsWindow : PayeesWindow<Payee1097BTC>
{
	public Payee1097BTCsWindow(int payerRecordNumber) : base(payerRecordNumber)
	{
		comboBoxCode.ItemsSource = new Payee1097BTC.CodesList(true);
		comboBoxBondType.ItemsSource = new Payee1097BTC.BondTypesList(true);
		Utilities.LoadColumns(payeesListUserControl.DataGrid);
	}
}

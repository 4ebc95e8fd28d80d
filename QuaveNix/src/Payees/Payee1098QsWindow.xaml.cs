/*
 * Sets up the payee window for Payee1098Q records. Each month's combo box gets a day-of-month list
 * built for that month of the current year, then the payee grid's columns are loaded. The payer
 * record number is passed straight to the generic base window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;

namespace QuaveNix.Payees
{
    public partial class Payee1098QsWindow : PayeesWindow<Data.Payee1098Q>
    {
        #region Constructors

        public Payee1098QsWindow(Int32 payerRecordNumber) : base(payerRecordNumber)
        {
            // Each list starts with an empty string, so a month can be left without a day,
            // followed by "1" up to the month's day count. Union keeps first-seen order and drops
            // repeats, and no repeats occur here.
            this.janComboBox.ItemsSource = (new[] { string.Empty}).Union(Enumerable.Range(1, DateTime.DaysInMonth(Utilities.CurrentYear, 1)).Select(d => d.ToString()));
            // February's length follows Utilities.CurrentYear. In a leap year DaysInMonth returns
            // 29, giving 30 items (blank plus "1" to "29"); otherwise it returns 28, giving 29
            // items.
            this.febComboBox.ItemsSource = (new[] { string.Empty }).Union(Enumerable.Range(1, DateTime.DaysInMonth(Utilities.CurrentYear, 2)).Select(d => d.ToString()));
            this.marComboBox.ItemsSource = (new[] { string.Empty }).Union(Enumerable.Range(1, DateTime.DaysInMonth(Utilities.CurrentYear, 3)).Select(d => d.ToString()));
            this.aprComboBox.ItemsSource = (new[] { string.Empty }).Union(Enumerable.Range(1, DateTime.DaysInMonth(Utilities.CurrentYear, 4)).Select(d => d.ToString()));
            this.mayComboBox.ItemsSource = (new[] { string.Empty }).Union(Enumerable.Range(1, DateTime.DaysInMonth(Utilities.CurrentYear, 5)).Select(d => d.ToString()));
            this.junComboBox.ItemsSource = (new[] { string.Empty }).Union(Enumerable.Range(1, DateTime.DaysInMonth(Utilities.CurrentYear, 6)).Select(d => d.ToString()));
            this.julComboBox.ItemsSource = (new[] { string.Empty }).Union(Enumerable.Range(1, DateTime.DaysInMonth(Utilities.CurrentYear, 7)).Select(d => d.ToString()));
            this.augComboBox.ItemsSource = (new[] { string.Empty }).Union(Enumerable.Range(1, DateTime.DaysInMonth(Utilities.CurrentYear, 8)).Select(d => d.ToString()));
            this.sepComboBox.ItemsSource = (new[] { string.Empty }).Union(Enumerable.Range(1, DateTime.DaysInMonth(Utilities.CurrentYear, 9)).Select(d => d.ToString()));
            this.octComboBox.ItemsSource = (new[] { string.Empty }).Union(Enumerable.Range(1, DateTime.DaysInMonth(Utilities.CurrentYear, 10)).Select(d => d.ToString()));
            this.novComboBox.ItemsSource = (new[] { string.Empty }).Union(Enumerable.Range(1, DateTime.DaysInMonth(Utilities.CurrentYear, 11)).Select(d => d.ToString()));
            this.decComboBox.ItemsSource = (new[] { string.Empty }).Union(Enumerable.Range(1, DateTime.DaysInMonth(Utilities.CurrentYear, 12)).Select(d => d.ToString()));

            Utilities.LoadColumns(this.payeesListUserControl.DataGrid);
        }

        #endregion
    }
}

/*
 * Code-behind for the 1042-S payee window. The constructor binds each lookup combo box to a code
 * list, with several boxes sharing one list instance, and limits the NQI state box to two
 * uppercase letters once it loads. Leaving a tax field recomputes total withholding.
 * Context_OnChange stores the latest values of nine code and rate fields in static fields, which
 * every window of this type shares. AddPayee copies those values into the blank fields of each new
 * payee.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuaveNix.Data;
using static QuaveNix.Data.Payee1042S;

namespace QuaveNix.Payees;

/// <summary>
/// Interaction logic for Payee1042SsWindow.xaml
/// </summary>
public partial class Payee1042SsWindow : PayeesWindow<Payee1042S>
{
	public Payee1042SsWindow(int payerRecordNumber) : base(payerRecordNumber)
	{
		// Union drops duplicates. The same sequence backs the NQI state, payee state 1 and payee
		// information state boxes.
		var states = new StatesList(true).Union(new CanadianProvincesList(false));
		incomeCodeComboBox.ItemsSource = new IncomeCodesList(true);
		exemptCode3ComboBox.ItemsSource = new ExemptionCodes3List(true);
		exemptCode4ComboBox.ItemsSource = new ExemptionCodes4List(true);
		taxRate3Label.ItemsSource = new TaxRatesList(true);
		taxRate4Label.ItemsSource = taxRate3Label.ItemsSource;
		countyCodeComboBox.ItemsSource = new CountriesList(true);
		recipCountryCodeComboBox.ItemsSource = new CountriesList(true);
		recipStatusCode3ComboBox.ItemsSource = new RecipientStatusCodes3List(true);
		recipStatusCode4ComboBox.ItemsSource = new RecipientStatusCodes4List(true);
		lobCodeComboBox.ItemsSource = new LOBCodesList(true);
		payerStatusCode3.ItemsSource = new Payer.Chapter3StatusesList(true);
		payerStatusCode4.ItemsSource = new Payer.Chapter4StatusesList(true);
		comboBoxNQIState.Loaded += ComboBoxState_Loaded;
		comboBoxNQIState.ItemsSource = states;
		nqiStatusCode3ComboBox.ItemsSource = payerStatusCode3.ItemsSource;
		nqiStatusCode4ComboBox.ItemsSource = payerStatusCode4.ItemsSource;
		nqiCountyCodeComboBox.ItemsSource = countyCodeComboBox.ItemsSource;
		nqiLiveInCountyCodeComboBox.ItemsSource = countyCodeComboBox.ItemsSource;
		payeeState1ComboBox.ItemsSource = comboBoxNQIState.ItemsSource;
		payeeInformationUserControl.comboBoxPayeeState.ItemsSource = states;
		Utilities.LoadColumns(payeesListUserControl.DataGrid);
	}

	private void ComboBoxState_Loaded(object sender, RoutedEventArgs e)
	{
		var combo = sender as ComboBox;
		// The editable text box belongs to the control template, so FindName can only find it once
		// the template is applied. That is why this runs on Loaded and not in the constructor.
		var text = combo.Template.FindName("PART_EditableTextBox", combo) as TextBox;
		text.MaxLength = 2;
		text.CharacterCasing = CharacterCasing.Upper;
	}

	private void TaxPaid_LostFocus(object sender, RoutedEventArgs e)
	{
		// if we're changing a payee, recalculate the total withholding
		if(CurrentPayee.Modified)
		{
			var total = Decimal.Add(new decimal?[] { CurrentPayee.FedTax, CurrentPayee.OtherAgents });
			// A total that is not above zero is stored as null, so the field stays empty and does
			// not show 0.
			CurrentPayee.TotalWithholding = total > 0 ? total : null;
		}
	}

	//// Store a static copy of default values for new payees
	static string defaultIncomeCode = default;
	/// <summary>
	/// The rates are nullable, and null means no rate has been remembered yet.
	/// </summary>
	static double? defaultTaxRate3 = default;
	static double? defaultTaxRate4 = default;
	static string defaultExceptionCode3 = default;
	static string defaultExceptionCode4 = default;
	static string defaultRecipientCode3 = default;
	static string defaultRecipientCode4 = default;
	static string defaultRecipCountryCode = default;
	static string defaultCountryCode = default;

	/// <summary>
	/// Add a new payee
	/// </summary>
	protected override Payee1042S AddPayee()
	{
		var payee = base.AddPayee();
		// The negated OR means that the remembered code is non-blank and the new payee's code is
		// blank. A value the base class has already set is kept.
		if(!(string.IsNullOrWhiteSpace(defaultIncomeCode) || !string.IsNullOrWhiteSpace(payee.IncomeCode)))
		{
			payee.IncomeCode = defaultIncomeCode;
		}
		// A remembered rate is copied only when the new payee has no rate.
		if(defaultTaxRate3 != null)
		{
			if(payee.TaxRate3 == null)
			{
				payee.TaxRate3 = defaultTaxRate3;
			}
		}
		if(defaultTaxRate4 != null)
		{
			if(payee.TaxRate4 == null)
			{
				payee.TaxRate4 = defaultTaxRate4;
			}
		}
		if(!(string.IsNullOrWhiteSpace(defaultExceptionCode3) || !string.IsNullOrWhiteSpace(payee.ExceptionCode3)))
		{
			payee.ExceptionCode3 = defaultExceptionCode3;
		}
		if(!(string.IsNullOrWhiteSpace(defaultExceptionCode4) || !string.IsNullOrWhiteSpace(payee.ExceptionCode4)))
		{
			payee.ExceptionCode4 = defaultExceptionCode4;
		}
		if(!(string.IsNullOrWhiteSpace(defaultRecipientCode3) || !string.IsNullOrWhiteSpace(payee.RecipientCode3)))
		{
			payee.RecipientCode3 = defaultRecipientCode3;
		}
		if(!(string.IsNullOrWhiteSpace(defaultRecipientCode4) || !string.IsNullOrWhiteSpace(payee.RecipientCode4)))
		{
			payee.RecipientCode4 = defaultRecipientCode4;
		}
		if(!(string.IsNullOrWhiteSpace(defaultRecipCountryCode) || !string.IsNullOrWhiteSpace(payee.RecipCountryCode)))
		{
			payee.RecipCountryCode = defaultRecipCountryCode;
		}
		if(!(string.IsNullOrWhiteSpace(defaultCountryCode) || !string.IsNullOrWhiteSpace(payee.CountryCode)))
		{
			payee.CountryCode = defaultCountryCode;
		}
		return payee;
	}

	// Store recently used boxes to autofill new boxes
	protected override void Context_OnChange(object sender, System.Collections.Generic.IEnumerable<ChangeItem> changes)
	{
		// After the base handling, each watched property found in the batch overwrites its
		// remembered value with the sender's current value.
		base.Context_OnChange(sender, changes);
		// Code fields match on names with a leading underscore, and the rates match on plain
		// names. Clearing a field stores a blank, which turns off prefill for that field.
		if(changes.Any(c => c.PropertyName == "_IncomeCode"))
		{
			// If the sender is not a Payee1042S, the cast gives null and the remembered value
			// becomes null.
			defaultIncomeCode = (sender as Payee1042S)?.IncomeCode;
		}
		if(changes.Any(c => c.PropertyName == "TaxRate3"))
		{
			defaultTaxRate3 = (sender as Payee1042S)?.TaxRate3;
		}
		if(changes.Any(c => c.PropertyName == "TaxRate4"))
		{
			defaultTaxRate4 = (sender as Payee1042S)?.TaxRate4;
		}
		if(changes.Any(c => c.PropertyName == "_ExceptionCode3"))
		{
			defaultExceptionCode3 = (sender as Payee1042S)?.ExceptionCode3;
		}
		if(changes.Any(c => c.PropertyName == "_ExceptionCode4"))
		{
			defaultExceptionCode4 = (sender as Payee1042S)?.ExceptionCode4;
		}
		if(changes.Any(c => c.PropertyName == "_RecipientCode3"))
		{
			defaultRecipientCode3 = (sender as Payee1042S)?.RecipientCode3;
		}
		if(changes.Any(c => c.PropertyName == "_RecipientCode4"))
		{
			defaultRecipientCode4 = (sender as Payee1042S)?.RecipientCode4;
		}
		if(changes.Any(c => c.PropertyName == "_RecipCountryCode"))
		{
			defaultRecipCountryCode = (sender as Payee1042S)?.RecipCountryCode;
		}
		if(changes.Any(c => c.PropertyName == "_CountryCode"))
		{
			defaultCountryCode = (sender as Payee1042S)?.CountryCode;
		}
	}
}

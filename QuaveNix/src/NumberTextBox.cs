/*
 * A TextBox for numeric entry that rejects typed or pasted text unless the result would still
 * match a signed number with up to two decimals. While it has focus it shows the plain number,
 * left-aligned; without focus it shows the number in numberFormat, right-aligned. Each text change
 * is written back to a TextProperty binding only when the text differs from the source value. Its
 * IsEnabled follows DataContext.View.CurrentItem through IsNotNullConverter. The subclasses change
 * only the format, and MoneyTextBox2 also removes the IsEnabled binding.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Globalization;

namespace QuaveNix
{
    public class NumberTextBox : TextBox
    {
        /// <summary>
        /// Example: 1234.56 formatted with "####" gives "1235".
        /// </summary>
        protected string numberFormat = "####";
        public NumberTextBox()
        {
            TextAlignment = TextAlignment.Right;
            GotFocus += MoneyTextBox_GotFocus;
            LostFocus += MoneyTextBox_LostFocus;
            TextChanged += MoneyTextBox_TextChanged;
            PreviewTextInput += MoneyTextBox_PreviewTextInput;

            DataObject.AddPastingHandler(this, OnPaste);

            var binding = new Binding("DataContext.View.CurrentItem");
            binding.Source = this;
            // The fallback is used when the binding path cannot be resolved, for instance when
            // DataContext has no View, and it leaves the box disabled.
            binding.FallbackValue = false;
            binding.Converter = new IsNotNullConverter();
            SetBinding(IsEnabledProperty, binding);
        }

        private void MoneyTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The check runs on the text as it would look after the typed characters replace the
            // selection; setting Handled to true throws the keystroke away.
            e.Handled = !IsValid((this.Text).Remove(this.SelectionStart, this.SelectionLength).Insert(this.SelectionStart, e.Text), false);
        }
        private bool IsValid(string newText, bool paste)
        {
            // Allows an optional minus, up to nine digits, an optional point and up to two
            // decimals: "-123.45" passes, while "1.234" and "1,000" fail. "", "-" and "." also
            // pass.
            return Regex.IsMatch(newText, "^-?\\d{0,9}?\\.?(\\d{0,2})?$");
        }

        private void MoneyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only text set while unfocused, such as from the binding, gets reformatted, so the
            // user's typing is never rewritten mid-edit.
            if (!this.IsFocused)
            {
                FormatValue();
            }
            var be = this.GetBindingExpression(TextProperty);
            if (be != null)
            {
                var src = be.ResolvedSource;
                if (src != null)
                {
                    // Empty or blank text always counts as a change, so clearing the box is pushed
                    // to the source.
                    bool differs = string.IsNullOrWhiteSpace(this.Text);
                    if (!differs)
                    {
                        var srcProperty = src.GetType().GetProperty(be.ResolvedSourcePropertyName);
                        var sourceValue = srcProperty.GetValue(src);

                        // A null source value matches neither test and falls through to
                        // object.Equals, which treats any non-null text as different.
                        if (sourceValue is decimal?)
                        {
                            decimal parsedDecimal;
                            // Numeric comparison means text "5.0" against a source of 5 counts as
                            // unchanged; text that does not parse, such as "-", is never pushed.
                            differs = decimal.TryParse(Text, out parsedDecimal) && (parsedDecimal != (sourceValue as decimal?));
                        }
                        else if (sourceValue is double?)
                        {
                            double parsedDouble;
                            differs = double.TryParse(Text, out parsedDouble) && (parsedDouble != (sourceValue as double?));
                        }
                        else
                        { 
                            // A string is compared with the raw source object, so a source of
                            // another type, such as an int, always counts as different.
                            differs = !object.Equals(Text, sourceValue);
                        }
                    }

                    if (differs)
                    {
                        be.UpdateSource();
                    }
                }
            }
        }

        private void FormatValue()
        {
            decimal value;
            // The default number style does not accept a currency symbol, so already formatted "C"
            // text such as "$1,234.00" fails to parse and the TextChanged this assignment raises
            // does not format it again.
            bool bValue = decimal.TryParse(Text, out value);
            if (bValue)
            {
                string val = value.ToString(numberFormat);
                if (Text != val)
                {
                    Text = val;
                }
            }
        }

        private void MoneyTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            FormatValue();
            TextAlignment = TextAlignment.Right;

        }

        private void MoneyTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            decimal value;
            // Currency style in the current culture turns formatted text back into a plain number,
            // for example "$1,234.50" into "1234.5".
            var bValue = decimal.TryParse(Text, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out value);
            if (bValue)
                Text = value.ToString("0.##");

            TextAlignment = TextAlignment.Left;
            // Placing the caret at the end lets typing append to the existing number.
            CaretIndex = Text.Length;
        }
    
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(DataFormats.Text))
            {
                string text = Convert.ToString(e.DataObject.GetData(DataFormats.Text));
                // Checks the text as it would be after the paste replaces the selection, not the
                // pasted text alone.
                if (!IsValid(this.Text.Remove(this.SelectionStart, this.SelectionLength).Insert(this.SelectionStart, text), true))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                // Pastes that carry no text are cancelled.
                e.CancelCommand();
            }
        }
    }
    public class PercentTextBox : NumberTextBox
    {
        public PercentTextBox()
        {
            // For example, 12.345 is shown as "12.35" and 12.5 as "12.5".
            numberFormat = "0.##";
        }
    }

    public class YearTextBox : NumberTextBox
    {
        public YearTextBox()
        {
            numberFormat = "####";
        }
    }

    public class MoneyTextBox : NumberTextBox
    {
        public MoneyTextBox()
        {
            // "C" uses the current culture's currency symbol, grouping and decimals.
            numberFormat = "C";
        }
    }
    public class MoneyTextBox2 : MoneyTextBox
    {
        public MoneyTextBox2()
        {
            // The base constructor has already bound IsEnabled; clearing that binding keeps this
            // box enabled with no current item.
            BindingOperations.ClearBinding(this, IsEnabledProperty);
            IsEnabled = true;
        }
    }

}

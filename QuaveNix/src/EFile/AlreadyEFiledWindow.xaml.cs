/*
 * A confirmation window that returns an accepted result from its button, plus a multi-value
 * converter that returns true when any bound value reads as true.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace QuaveNix.EFile
{
    /// <summary>
    /// Interaction logic for AlreadyEFiledWindow.xaml
    /// </summary>
    public partial class AlreadyEFiledWindow : Window
    {
        public AlreadyEFiledWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Under ShowDialog, this makes that call return true.
            this.DialogResult = true;
            this.Close();
        }
    }

    /// <summary>
    /// Returns true when any of the bound values is true.
    /// </summary>
    public class MultiBooleanConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            foreach (var value in values)
            {
                // Each value is turned to text and parsed, so a bool true and the string "true"
                // both count. A null value gives null text, TryParse fails and the value is
                // skipped. An empty array returns false.
                if (bool.TryParse(value?.ToString(), out var result) && result)
                {
                    return true;
                }
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * A dialog that takes a receipt ID and returns an accepted result from its button, plus a one-way
 * converter that tells whether a string has the expected receipt ID shape.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace QuaveNix.EFile
{
    /// <summary>
    /// Interaction logic for AirReceiptIdWindow.xaml
    /// </summary>
    public partial class AirReceiptIdWindow : Window
    {
        public AirReceiptIdWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Under ShowDialog, this makes that call return true.
            this.DialogResult = true;
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.receiptIdTextBox.Focus();
        }
    }

    public class ValidReceiptIDConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            var title = value as string;
            // A null or non-string value makes this comparison false, so false is returned.
            if (title?.Length >= 17)
            {
                var index = title.IndexOf("1094B-");
                if (index < 0)
                {
                    index = title.IndexOf("1094C-");
                }

                if (index >= 0)
                {
                    // With the marker at index 0, the string must be exactly 17 characters long
                    // with '-' at index 8. Text before the marker is allowed, but none may follow.
                    if (title.Length == index + 17 && title[index + 8] == '-')
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

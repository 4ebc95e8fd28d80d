/*
 * A WPF binding converter that yields true for any bound value except null; converting back always
 * throws, so it only suits one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace QuaveNix
{
    /// <summary>
    /// True when the bound value is not null.
    /// </summary>
    public class IsNotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("IsNotNullConverter is a OneWay converter.");
        }
    }
}

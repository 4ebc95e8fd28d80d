using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace QuaveNix
{
    /// <summary>
    /// Joins several bound values into one text, e.g. a payer's Name and Name2 in one column.
    /// Empty values are left out.
    /// </summary>
    public class MultiValueToTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Join(" ", values.Select(v => v as string).Where(v => !string.IsNullOrWhiteSpace(v)));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("MultiValueToTextConverter is a OneWay converter.");
        }
    }
}

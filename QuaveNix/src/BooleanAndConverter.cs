/*
 * Combines bound values by logical AND for a one-way multi-binding: only a real false bool yields
 * false, so null, non-bool or empty input gives true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace QuaveNix
{
    public class BooleanAndConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            foreach (var value in values)
                if (value is bool && !((bool)value)) return false;
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("BooleanAndConverter is a OneWay converter.");
        }
    }
}

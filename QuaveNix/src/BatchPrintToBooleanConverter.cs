using System;
using System.Globalization;
using System.Windows.Data;

namespace QuaveNix
{
    /// <summary>
    /// Maps a stored "Y"/"N" string to a bool binding and back.
    /// </summary>
    public class BatchPrintToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Case is ignored; null or any text other than "Y" gives false.
            if (String.Equals((String)value, "Y", StringComparison.CurrentCultureIgnoreCase)) return true;
            else return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)value) return "Y";
            else return "N";
        }
    }
}

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WelleNex.Extensions.Converter
{
    public class RTFCorrectFontSizeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Scales points to WPF pixels (96 per inch, 72 points per inch), unrounded like the
            // format bar, so "10.5" becomes 14. Parsing uses the current culture and throws on
            // null or non-numeric text.
            return (Double.Parse((string)value) * 96 / 72).ToString(CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

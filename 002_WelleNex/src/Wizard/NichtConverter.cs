using System;
using System.Globalization;
using System.Windows.Data;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Kehrt einen Wahrheitswert um, in beide Richtungen (etwa Netto als nicht Brutto).
    /// </summary>
    public class NichtConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool) value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool) value);
        }
    }
}

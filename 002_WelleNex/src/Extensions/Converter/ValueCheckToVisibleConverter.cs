using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WelleNex.Extensions.Converter
{
    //Value nach Visibility konvertieren: Value gleich Parameter = Visible, sonst Collapsed
    public class ValueCheckToVisibleConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Returns Visible only when the value equals the binding parameter. If the parameter is
        /// null, Equals throws a NullReferenceException. Types must match too: a boxed int never
        /// equals the string "1".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //Value und parameter check
            //parameter ist der angegebene Wert im Xaml
            //value muss dasselbe sein, wie der Wert im Xaml. Somit erreichen wir, dass das Command nur für den einen Wert
            //Visible ist, bzw. für diesen gilt.
            if (parameter.Equals(value))
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

namespace WelleNex.Extensions.Converter
{
    #region Usings

    using System;
    using System.Windows.Data;
    using WelleNex.Einstellungen;

    #endregion

    /// <summary>
    /// Shows a decimal amount with the configured currency in front of it. ConvertBack reverses
    /// this format.
    /// </summary>
    public class AddCurrencyConverter : IValueConverter
    {
        /// <summary>
        /// Diese Funktion nimmt den decimal Wert und wandelt ihn in einen String um mit vorangestelltem Währungssymbol.
        /// </summary>
        /// <param name="value">Der Wert in </param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var val = (decimal)value;
            // For example, 1234.5 with currency "€" and German culture gives "€ 1.234,50". A value
            // that is null or not a decimal throws.
            return Settings.Instance.Waehrung + " " + val.ToString("N2", culture);
        }

        /// <summary>
        /// Diese Funktion nimmt einen String der durch die andere Funktion umgewandelt wurde
        /// und wandello diesen zurück in eine decimal.
        /// </summary>
        /// <param name="value">Der String im Format "Währung|Leerzeichem|Betrag" z.B. "€ 10"</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var str = (string)value;
            // Takes the text after the first space. "€ 1.234,50" parses to 1234.50. Text with no
            // space throws, and so does a currency symbol that contains a space.
            return decimal.Parse(str.Split(' ')[1], culture);
        }
    }
}

namespace WelleNex.Extensions.Converter
{
    #region Usings

    using System.Windows.Data;
    using WelleNex.DbModel.TableDescription;

    #endregion

    /// <summary>
    /// Shows whether a product price belongs to a customer or to a supplier.
    /// </summary>
    class ProductPricesTypeConverter : IValueConverter
    {
        /// <summary>
        /// Diese Funktion nimmt den value und überprüft, um welchen Typ es sich dabei handelt
        /// und versucht diesen entsprechend zu parsen.
        /// </summary>
        /// <param name="value">Der Wert, der geparst werden soll</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>Der geparste Wert ist die Typ des Produktpreises</returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ProductPrice productPrice = (ProductPrice)value;

            // Any ID_Customer other than 0, including a negative one, counts as a customer.
            // Everything else is labelled as a supplier, even when no distributor is linked.
            if (productPrice.ID_Customer != 0)
            {
                return "Kunde";
            }
            else
            {
                return "Lieferant";
            }
        }

        /// <summary>
        /// Diese Funktion wird NICHT benutzt.
        /// </summary>
        /// <param name="value">irrelevant.</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>irrelevant</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}

namespace WelleNex.Extensions.Converter
{

    #region Usings

    using System;
    using System.Windows.Data;
    using WelleNex.DbModel.TableDescription;

    #endregion

    /// <summary>
    /// Shows the owner of a product price. A linked customer takes precedence over a distributor.
    /// </summary>
    class ProductPricesNameConverter : IValueConverter
    {
        /// <summary>
        /// Diese Funktion nimmt den value und überprüft, um welchen Typ es sich dabei handelt
        /// und versucht diesen entsprechend zu parsen.
        /// </summary>
        /// <param name="value">Der Wert, der geparst werden soll</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>Der geparste Wert ist der Name des Produktpreises</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a ProductPrice. Null throws when Customers is read.
            ProductPrice productPrice = (ProductPrice)value;

            if (productPrice.Customers != null)
            {
                // A private customer is shown as first name and last name, for example "Anna
                // Berg". A business customer is shown by company name.
                if (productPrice.Customers.IsPrivat)
                {
                    return productPrice.Customers.Vorname + " " + productPrice.Customers.Nachname;
                }
                return productPrice.Customers.Firma;
            }
            if (productPrice.Distributors != null)
            {
                return productPrice.Distributors.Name;
            }
            // Returned when neither a customer nor a distributor is linked.
            return "kein Name vorhanden";
        }

        /// <summary>
        /// Diese Funktion wird NICHT benutzt.
        /// </summary>
        /// <param name="value">irrelevant.</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>irrelevant.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

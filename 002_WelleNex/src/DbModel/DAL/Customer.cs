using System.Collections.ObjectModel;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für Kunden
    /// </summary>
    public static class Customer
    {
        private static readonly DalTable<TableDescription.Customer> table =
            new DalTable<TableDescription.Customer>("Customer");

        /// <summary>
        /// Liest alle Datensätze
        /// </summary>
        public static ObservableCollection<TableDescription.Customer> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Löscht einen Kunden
        /// </summary>
        /// <param name="customer">Der zu löschende Kunde</param>
        public static void Delete(TableDescription.Customer customer)
        {
            customer._DELETE = true;
            UpdateInsertDelete(customer);
        }

        /// <summary>
        /// Löscht, fügt ein (ID 0) oder ändert einen Kunden
        /// </summary>
        /// <param name="customer">Kunde</param>
        /// <returns>Die ID des Kunden</returns>
        public static int UpdateInsertDelete(TableDescription.Customer customer)
        {
            if (customer == null)
            {
                return 0;
            }
            return table.UpdateInsertDelete(customer);
        }
    }
}

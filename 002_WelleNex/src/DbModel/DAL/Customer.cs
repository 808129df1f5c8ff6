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
    }
}

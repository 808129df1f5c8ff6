using System.Collections.ObjectModel;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für Artikel
    /// </summary>
    public static class Product
    {
        private static readonly DalTable<TableDescription.Product> table =
            new DalTable<TableDescription.Product>("Product");

        /// <summary>
        /// Liest alle Datensätze
        /// </summary>
        public static ObservableCollection<TableDescription.Product> Get()
        {
            return table.Get("");
        }
    }
}

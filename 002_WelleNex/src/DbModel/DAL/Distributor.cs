using System.Collections.ObjectModel;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für Lieferanten
    /// </summary>
    public static class Distributor
    {
        private static readonly DalTable<TableDescription.Distributor> table =
            new DalTable<TableDescription.Distributor>("Distributor");

        /// <summary>
        /// Liest alle Datensätze
        /// </summary>
        public static ObservableCollection<TableDescription.Distributor> Get()
        {
            return table.Get("");
        }
    }
}

using System.Collections.ObjectModel;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für Mahnungen
    /// </summary>
    public static class PayReminderLog
    {
        private static readonly DalTable<TableDescription.Mahnung> table =
            new DalTable<TableDescription.Mahnung>("PayReminderLog");

        /// <summary>
        /// Liest alle Datensätze
        /// </summary>
        public static ObservableCollection<TableDescription.Mahnung> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Speichert, fügt ein oder löscht den Datensatz
        /// </summary>
        /// <returns>ID des Datensatzes</returns>
        public static int UpdateInsertDelete(TableDescription.Mahnung mahnung)
        {
            return table.UpdateInsertDelete(mahnung);
        }
    }
}

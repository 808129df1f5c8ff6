using System.Collections.ObjectModel;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für die Kassen des Kassenbuchs
    /// </summary>
    public static class KassenbuchKasse
    {
        private static readonly DalTable<TableDescription.KassenbuchKasse> table =
            new DalTable<TableDescription.KassenbuchKasse>("KassenbuchKasse");

        /// <summary>
        /// Liest alle Datensätze
        /// </summary>
        public static ObservableCollection<TableDescription.KassenbuchKasse> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Speichert, fügt ein oder löscht den Datensatz
        /// </summary>
        /// <returns>ID des Datensatzes</returns>
        public static int UpdateInsertDelete(TableDescription.KassenbuchKasse kasse)
        {
            return table.UpdateInsertDelete(kasse);
        }
    }
}

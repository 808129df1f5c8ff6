using System.Collections.ObjectModel;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für die Einträge des Kassenbuchs
    /// </summary>
    public static class KassenbuchEintrag
    {
        private static readonly DalTable<TableDescription.KassenbuchEintrag> table =
            new DalTable<TableDescription.KassenbuchEintrag>("KassenbuchEintrag");

        /// <summary>
        /// Liest alle Datensätze
        /// </summary>
        public static ObservableCollection<TableDescription.KassenbuchEintrag> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Speichert, fügt ein oder löscht den Datensatz
        /// </summary>
        /// <returns>ID des Datensatzes</returns>
        public static int UpdateInsertDelete(TableDescription.KassenbuchEintrag eintrag)
        {
            return table.UpdateInsertDelete(eintrag);
        }
    }
}

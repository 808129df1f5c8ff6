using System.Collections.ObjectModel;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für die Einstellungen der Datenbank
    /// </summary>
    public static class Setting
    {
        private static readonly DalTable<TableDescription.Setting> table =
            new DalTable<TableDescription.Setting>("Setting");

        /// <summary>
        /// Liest alle Datensätze
        /// </summary>
        public static ObservableCollection<TableDescription.Setting> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Speichert, fügt ein oder löscht die Einstellung
        /// </summary>
        /// <param name="setting">Die Einstellung</param>
        /// <param name="refreshSettings">Danach die Einstellungen des Programms neu laden</param>
        /// <returns>ID des Datensatzes</returns>
        public static int UpdateInsertDelete(TableDescription.Setting setting, bool refreshSettings = true)
        {
            var id = table.UpdateInsertDelete(setting);
            if (refreshSettings)
                Einstellungen.Settings.Instance.RefreshAllSettings();
            return id;
        }
    }
}

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für Statuseinträge
    /// </summary>
    public static class DatensatzInformation
    {
        private static readonly DalTable<TableDescription.DatensatzInformation> table =
            new DalTable<TableDescription.DatensatzInformation>("DatensatzInformation");

        /// <summary>
        /// Speichert, fügt ein oder löscht den Datensatz
        /// </summary>
        /// <returns>ID des Datensatzes</returns>
        public static int UpdateInsertDelete(TableDescription.DatensatzInformation status)
        {
            return table.UpdateInsertDelete(status);
        }
    }
}

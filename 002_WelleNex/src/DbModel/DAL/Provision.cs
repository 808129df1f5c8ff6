namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für Provisionen
    /// </summary>
    public static class Provision
    {
        private static readonly DalTable<TableDescription.Provision> table =
            new DalTable<TableDescription.Provision>("Provision");

        /// <summary>
        /// Speichert, fügt ein oder löscht die Provision
        /// </summary>
        /// <returns>ID des Datensatzes</returns>
        public static int UpdateInsertDelete(TableDescription.Provision provision)
        {
            return table.UpdateInsertDelete(provision);
        }

        public static void Delete(TableDescription.Provision provision)
        {
            provision._DELETE = true;
            UpdateInsertDelete(provision);
        }
    }
}

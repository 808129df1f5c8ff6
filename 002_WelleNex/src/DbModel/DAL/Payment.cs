namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für Zahlungen
    /// </summary>
    public static class Payment
    {
        private static readonly DalTable<TableDescription.Payment> table =
            new DalTable<TableDescription.Payment>("Payment");

        /// <summary>
        /// Speichert, fügt ein oder löscht den Datensatz
        /// </summary>
        /// <returns>ID des Datensatzes</returns>
        public static int UpdateInsertDelete(TableDescription.Payment zahlung)
        {
            return table.UpdateInsertDelete(zahlung);
        }
    }
}

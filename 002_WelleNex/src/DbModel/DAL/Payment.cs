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

        /// <summary>
        /// Die Zeilen als Tabelle; where ohne das Wort WHERE
        /// </summary>
        public static System.Data.DataTable GetDataTable(string where)
        {
            return table.GetDataTable(where);
        }
    }
}

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für Lagerbewegungen
    /// </summary>
    public static class ProductMovement
    {
        private static readonly DalTable<TableDescription.ProductMovement> table =
            new DalTable<TableDescription.ProductMovement>("ProductMovement");

        /// <summary>
        /// Speichert, fügt ein oder löscht den Datensatz
        /// </summary>
        /// <returns>ID des Datensatzes</returns>
        public static int UpdateInsertDelete(TableDescription.ProductMovement bewegung)
        {
            return table.UpdateInsertDelete(bewegung);
        }
    }
}

using System.Collections.ObjectModel;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für Zahlungen zu Mahnungen
    /// </summary>
    public static class PayReminderLogPayment
    {
        private static readonly DalTable<TableDescription.MahnungsZahlung> table =
            new DalTable<TableDescription.MahnungsZahlung>("PayReminderLogPayment");

        /// <summary>
        /// Liest alle Datensätze
        /// </summary>
        public static ObservableCollection<TableDescription.MahnungsZahlung> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Speichert, fügt ein oder löscht den Datensatz
        /// </summary>
        /// <returns>ID des Datensatzes</returns>
        public static int UpdateInsertDelete(TableDescription.MahnungsZahlung zahlung)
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

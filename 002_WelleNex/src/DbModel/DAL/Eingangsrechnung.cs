using System.Collections.ObjectModel;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für Eingangsrechnungen
    /// </summary>
    public static class Eingangsrechnung
    {
        private static readonly DalTable<TableDescription.Eingangsrechnung> table =
            new DalTable<TableDescription.Eingangsrechnung>("Eingangsrechnung");

        /// <summary>
        /// Liest alle Datensätze
        /// </summary>
        public static ObservableCollection<TableDescription.Eingangsrechnung> Get()
        {
            return table.Get("");
        }
    }
}

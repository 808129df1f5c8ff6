using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für Ansprechpartner
    /// </summary>
    public static class Ansprechpartner
    {
        /// <summary>
        /// Tabellenkennung
        /// </summary>
        private static readonly DalTable<TableDescription.Ansprechpartner> table =
            new DalTable<TableDescription.Ansprechpartner>("Ansprechpartner");

        /// <summary>
        /// Prüfsumme der gesamten Tabelle
        /// </summary>
        /// <returns>Prüfsumme</returns>
        public static long Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// Holt alle Datensätze, die bei id höher als das Argument sind.
        /// </summary>
        /// <param name="id">Ansprechpartner ID</param>
        /// <returns>Daten</returns>
        public static ObservableCollection<TableDescription.Ansprechpartner> GetHigherIdThan(int id)
        {
            // id is an int, so the filter holds only digits, e.g. id 7 gives "ID > 7".
            return table.Get("ID > " + id);
        }

        /// <summary>
        /// Gibt die Daten als DataTable zurück.
        /// </summary>
        /// <returns>Datentabelle</returns>
        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        /// <summary>
        /// Liest alle Datensätze der Ansprechpartner
        /// </summary>
        /// <returns>Liste der Daten</returns>
        public static ObservableCollection<TableDescription.Ansprechpartner> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Löscht einen Ansprechpartner
        /// </summary>
        /// <param name="ansprechpartner">Der zu löschende Ansprechpartner</param>
        public static void Delete(TableDescription.Ansprechpartner ansprechpartner)
        {
            // Sets the flag on the caller's object; it stays true after the call.
            ansprechpartner._DELETE = true;
            UpdateInsertDelete(ansprechpartner);
        }

        /// <summary>
        /// Funktion prüft, welche Aktion mit der Position ausgeführt werden soll
        /// Update / Insert / Delete
        /// </summary>
        /// <param name="ansprechpartner">Position, die überprüft werden soll</param>
        /// <returns>Berechnete ID</returns>
        public static int UpdateInsertDelete(TableDescription.Ansprechpartner ansprechpartner)
        {
            // Passed straight on with no null or ID check. Unlike ActionLog, existing contacts can
            // be updated here.
            return table.UpdateInsertDelete(ansprechpartner);
        }

        /// <summary>
        /// Liest einen Datensatz
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>Datensatz</returns>
        public static TableDescription.Ansprechpartner GetOne(int id)
        {
            // SingleOrDefault gives null when no row matches and throws InvalidOperationException
            // when several do.
            return
                table.Get("ID = " + id).SingleOrDefault();
        }
    }
}

using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für ActionLog
    /// </summary>
    public static class ActionLog
    {
        /// <summary>
        /// Tabellenkennung
        /// </summary>
        private static readonly DalTable<TableDescription.ActionLog> table =
            new DalTable<TableDescription.ActionLog>("ActionLog");

        /// <summary>
        /// Prüfsumme der gesamten Tabelle
        /// </summary>
        /// <returns>Prüfsumme</returns>
        public static long Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// Gibt die Daten als DataTable zurück.
        /// </summary>
        /// <returns>Datentabelle</returns>
        public static DataTable GetDataTable(string addWhere = "")
        {
            // addWhere is passed on unchanged as an extra filter; the empty default means no
            // filter.
            return table.GetDataTable(addWhere);
        }

        /// <summary>
        /// Liest alle Datensätze
        /// </summary>
        /// <returns>Liste der Daten</returns>
        public static ObservableCollection<TableDescription.ActionLog> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Holt alle Datensätze, die bei id höher als das Argument sind.
        /// </summary>
        /// <param name="id">ActionLog ID</param>
        /// <returns>Daten</returns>
        public static ObservableCollection<TableDescription.ActionLog> GetHigherIdThan(int id)
        {
            // id is an int, so the filter holds only digits, e.g. id 42 gives "ID > 42".
            return table.Get("ID > " + id);
        }

        /// <summary>
        /// Löscht einen Eintrag
        /// </summary>
        /// <param name="actionLog">Der zu löschende Eintrag</param>
        public static void Delete(TableDescription.ActionLog actionLog)
        {
            // Deletion is a flag on the entity itself, so the caller's object keeps _DELETE set
            // afterwards.
            actionLog._DELETE = true;
            // Goes through the guarded path below, which lets a flagged entry with an ID through.
            UpdateInsertDelete(actionLog);
        }

        /// <summary>
        /// Funktion prüft, welche Aktion mit der Position ausgeführt werden soll
        /// Update / Insert / Delete
        /// </summary>
        /// <param name="actionLog">Position, die überprüft werden soll</param>
        /// <returns>Berechnete ID</returns>
        public static int UpdateInsertDelete(TableDescription.ActionLog actionLog)
        {
            // Quit if entry null
            if (actionLog == null)
            {
                // Null yields 0 and no database call.
                return 0;
            }

            // Quit if trying to add existing entry; a stored entry marked for deletion goes on
            if (actionLog.ID > 0 && !actionLog._DELETE)
            {
                // A stored log entry is therefore never changed. Only new entries (ID 0 or below)
                // and deletions reach the table.
                return actionLog.ID;
            }

            // Update database
            return table.UpdateInsertDelete(actionLog);
        }

        /// <summary>
        /// Liest einen Datensatz
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>Datensatz</returns>
        public static TableDescription.ActionLog GetOne(int id)
        {
            // SingleOrDefault gives null when no row matches and throws InvalidOperationException
            // when several do.
            return
                table.Get("ID = " + id).SingleOrDefault();
        }
    }
}

using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Eine Tabelle der Datenbank, deren Zeilen Objekte von T sind.
    /// </summary>
    public class DalTable<T> where T : Tabelleneintrag, new()
    {
        public DalTable(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; private set; }

        /// <summary>
        /// Alle Zeilen; where ohne das Wort WHERE, leer für alle.
        /// </summary>
        public ObservableCollection<T> Get(string where)
        {
            return new ObservableCollection<T>(DalBase.SQL_select<T>("SELECT * FROM [" + TableName + "]" + Where(where)));
        }

        public DataTable GetDataTable(string addWhere)
        {
            return DalBase.SQL_select_DataTable("SELECT * FROM [" + TableName + "]" + Where(addWhere));
        }

        public int UpdateInsertDelete(T row)
        {
            return DalBase.UpdateInsertDelete(TableName, row);
        }

        /// <summary>
        /// Prüfsumme über alle Werte der Tabelle: ändert sich, sobald sich eine Zeile ändert.
        /// </summary>
        public long Checksum()
        {
            long summe = 17;
            foreach (DataRow row in GetDataTable("").Rows)
                summe = summe * 31 + String.Join("\u001f", row.ItemArray.Select(Convert.ToString)).GetHashCode();
            return summe;
        }

        private static string Where(string where)
        {
            return String.IsNullOrEmpty(where) ? "" : " WHERE " + where;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using WelleNex.DbModel.TableDescription;
using WelleNex.FileUtility;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Zugriff auf die Datenbank des aktuellen Mandanten (Paths.DatabaseDatei). Jeder Aufruf
    /// öffnet seine eigene Verbindung, denn gespeichert wird auch aus BackgroundWorkern.
    /// </summary>
    public static class DalBase
    {
        private static string ConnectionString
        {
            get { return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Paths.DatabaseDatei.AbsoluterPfad; }
        }

        /// <summary>
        /// Das Ergebnis der Abfrage; die Werte werden der Reihe nach an die ? gebunden.
        /// </summary>
        public static DataTable SQL_select_DataTable(string sql, params object[] werte)
        {
            var table = new DataTable();
            using (var connection = new OleDbConnection(ConnectionString))
            {
                var command = new OleDbCommand(sql, connection);
                foreach (var wert in werte)
                    command.Parameters.AddWithValue("?", ToDatabase(wert));
                using (var adapter = new OleDbDataAdapter(command))
                {
                    adapter.Fill(table);
                }
            }
            return table;
        }

        /// <summary>
        /// Liest die Zeilen als Objekte von T; jede Spalte füllt die gleichnamige Eigenschaft.
        /// </summary>
        public static List<T> SQL_select<T>(string sql, params object[] werte) where T : new()
        {
            var table = SQL_select_DataTable(sql, werte);
            var properties = typeof(T).GetProperties().Where(p => p.CanWrite && IsDataBaseSupportedType(p.PropertyType)).ToList();
            var result = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                var item = new T();
                foreach (DataColumn column in table.Columns)
                {
                    var property = properties.FirstOrDefault(p => String.Equals(p.Name, column.ColumnName, StringComparison.OrdinalIgnoreCase));
                    if (property != null && row[column] != DBNull.Value)
                        property.SetValue(item, ToProperty(row[column], property.PropertyType));
                }
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Der erste Wert des Ergebnisses als Zahl; wirft, wenn es ihn nicht gibt.
        /// </summary>
        public static int SQL_get_int(string sql)
        {
            using (var connection = new OleDbConnection(ConnectionString))
            {
                connection.Open();
                return Convert.ToInt32(new OleDbCommand(sql, connection).ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Löscht (_DELETE), fügt ein (ID 0; die neue ID wird in die Zeile geschrieben) oder ändert
        /// die Zeile. Geschrieben werden nur Eigenschaften, zu denen die Tabelle eine Spalte hat;
        /// beim Ändern nicht die Spalten in ohneSpalten.
        /// </summary>
        /// <returns>Die ID der Zeile</returns>
        public static int UpdateInsertDelete(string tableName, object row, params string[] ohneSpalten)
        {
            var eintrag = (Tabelleneintrag)row;
            using (var connection = new OleDbConnection(ConnectionString))
            {
                connection.Open();
                var command = new OleDbCommand { Connection = connection };
                if (eintrag._DELETE)
                {
                    command.CommandText = "DELETE FROM [" + tableName + "] WHERE ID = ?";
                    command.Parameters.AddWithValue("@ID", eintrag.ID);
                    command.ExecuteNonQuery();
                    return eintrag.ID;
                }

                var spalten = new HashSet<string>(SQL_select_DataTable("SELECT * FROM [" + tableName + "] WHERE 1 = 0").Columns
                    .Cast<DataColumn>().Select(c => c.ColumnName), StringComparer.OrdinalIgnoreCase);
                var properties = row.GetType().GetProperties()
                    .Where(p => p.CanRead && p.Name != "ID" && spalten.Contains(p.Name) && IsDataBaseSupportedType(p.PropertyType))
                    .Where(p => eintrag.ID == 0 || !ohneSpalten.Contains(p.Name)).ToList();
                foreach (var property in properties)
                    command.Parameters.AddWithValue("@" + property.Name, ToDatabase(property.GetValue(row)));

                if (eintrag.ID == 0)
                {
                    command.CommandText = "INSERT INTO [" + tableName + "] (" + String.Join(", ", properties.Select(p => "[" + p.Name + "]")) +
                                          ") VALUES (" + String.Join(", ", properties.Select(p => "?")) + ")";
                    command.ExecuteNonQuery();
                    eintrag.ID = Convert.ToInt32(new OleDbCommand("SELECT @@IDENTITY", connection).ExecuteScalar(), CultureInfo.InvariantCulture);
                }
                else
                {
                    command.CommandText = "UPDATE [" + tableName + "] SET " + String.Join(", ", properties.Select(p => "[" + p.Name + "] = ?")) + " WHERE ID = ?";
                    command.Parameters.AddWithValue("@ID", eintrag.ID);
                    command.ExecuteNonQuery();
                }
                return eintrag.ID;
            }
        }

        /// <summary>
        /// Einfache Werte, ihre Nullable-Formen und NumberString stehen in der Datenbank;
        /// Sammlungen und verknüpfte Objekte nicht.
        /// </summary>
        public static bool IsDataBaseSupportedType(Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            return t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(NumberString);
        }

        private static object ToDatabase(object value)
        {
            if (value == null)
                return DBNull.Value;
            var nummer = value as NumberString;
            return nummer != null ? nummer.Value : value;
        }

        private static object ToProperty(object value, Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            if (t == typeof(NumberString))
                return new NumberString(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (t == typeof(bool) && value is string)
                return (string)value == "1" || String.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase) || (string)value == "-1";
            return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }
    }
}

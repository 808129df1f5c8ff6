// Stand-in for the Microsoft Jet OLE DB provider (System.Data.OleDb) on SQLite.
// An ".mdb" file here is an SQLite database file, opened through Mono.Data.Sqlite.
// Of the Jet connection string only "Data Source" is used.

using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        private readonly string connectionString;
        private readonly string dataSource;
        private readonly Dictionary<string, string> attached = new Dictionary<string, string>();
        private SqliteConnection inner;

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
            dataSource = ParseDataSource(connectionString);
        }

        public string ConnectionString
        {
            get { return connectionString; }
        }

        public ConnectionState State
        {
            get { return inner != null ? ConnectionState.Open : ConnectionState.Closed; }
        }

        public void Open()
        {
            if (inner != null)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            if (dataSource.Length == 0 || !File.Exists(dataSource))
            {
                throw FileNotFound(dataSource);
            }
            var builder = new SqliteConnectionStringBuilder();
            builder.DataSource = dataSource;
            builder.FailIfMissing = true;
            var connection = new SqliteConnection(builder.ConnectionString);
            try
            {
                connection.Open();
                // Fails right here (like Jet) when the file is no SQLite database.
                using (var check = new SqliteCommand("SELECT count(*) FROM sqlite_master", connection))
                {
                    check.ExecuteScalar();
                }
            }
            catch (SqliteException ex)
            {
                connection.Dispose();
                throw OleDbException.FromSqlite(ex);
            }
            inner = connection;
        }

        public void Close()
        {
            if (inner != null)
            {
                inner.Dispose();
                inner = null;
            }
            attached.Clear();
        }

        public void Dispose()
        {
            Close();
        }

        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            try
            {
                return SchemaTable(schema, restrictions);
            }
            catch (SqliteException ex)
            {
                throw OleDbException.FromSqlite(ex);
            }
        }

        private DataTable SchemaTable(Guid schema, object[] restrictions)
        {
            string tableName = Restriction(restrictions, 2);
            if (schema == OleDbSchemaGuid.Tables)
            {
                string tableType = Restriction(restrictions, 3);
                // This Tables rowset has only these four columns. The real provider also returns
                // TABLE_GUID, DESCRIPTION, TABLE_PROPID, DATE_CREATED and DATE_MODIFIED.
                var table = new DataTable("Tables");
                table.Columns.Add("TABLE_CATALOG", typeof(string));
                table.Columns.Add("TABLE_SCHEMA", typeof(string));
                table.Columns.Add("TABLE_NAME", typeof(string));
                table.Columns.Add("TABLE_TYPE", typeof(string));
                foreach (KeyValuePair<string, string> t in ListTables(true))
                {
                    if (Matches(tableName, t.Key) && Matches(tableType, t.Value))
                    {
                        table.Rows.Add(null, null, t.Key, t.Value);
                    }
                }
                return table;
            }
            if (schema == OleDbSchemaGuid.Columns)
            {
                string columnName = Restriction(restrictions, 3);
                // This Columns rowset has only these six columns. The real one also carries
                // DATA_TYPE, COLUMN_DEFAULT, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION and more,
                // so code that reads them finds no such column here.
                var table = new DataTable("Columns");
                table.Columns.Add("TABLE_CATALOG", typeof(string));
                table.Columns.Add("TABLE_SCHEMA", typeof(string));
                table.Columns.Add("TABLE_NAME", typeof(string));
                table.Columns.Add("COLUMN_NAME", typeof(string));
                table.Columns.Add("ORDINAL_POSITION", typeof(long));
                table.Columns.Add("IS_NULLABLE", typeof(bool));
                foreach (KeyValuePair<string, string> t in ListTables(false))
                {
                    if (!Matches(tableName, t.Key))
                    {
                        continue;
                    }
                    using (var cmd = new SqliteCommand("SELECT cid, name, \"notnull\" FROM pragma_table_info(?)", Inner))
                    {
                        cmd.Parameters.Add(new SqliteParameter { Value = t.Key });
                        using (SqliteDataReader r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                string name = Convert.ToString(r.GetValue(1));
                                if (Matches(columnName, name))
                                {
                                    table.Rows.Add(null, null, t.Key, name, Convert.ToInt64(r.GetValue(0)) + 1,
                                        Convert.ToInt64(r.GetValue(2)) == 0);
                                }
                            }
                        }
                    }
                }
                return table;
            }
            // Any other schema GUID throws in this stub, while the real provider also answers
            // schemas such as Indexes or Primary_Keys.
            throw new NotSupportedException("Schema " + schema + " is not supported by the Jet stand-in.");
        }

        internal SqliteConnection Inner
        {
            get
            {
                if (inner == null)
                {
                    throw new InvalidOperationException("The connection is not open.");
                }
                return inner;
            }
        }

        // Attaches another database file once per connection and returns its schema alias.
        internal string Attach(string file)
        {
            string path = Path.GetFullPath(NormalizePath(file));
            if (path == Path.GetFullPath(dataSource))
            {
                return "main";
            }
            string alias;
            if (attached.TryGetValue(path, out alias))
            {
                return alias;
            }
            if (!File.Exists(path))
            {
                throw FileNotFound(path);
            }
            alias = "jetdb" + (attached.Count + 1);
            using (var cmd = new SqliteCommand("ATTACH DATABASE ? AS " + alias, Inner))
            {
                cmd.Parameters.Add(new SqliteParameter { Value = path });
                cmd.ExecuteNonQuery();
            }
            attached.Add(path, alias);
            return alias;
        }

        internal static string ParseDataSource(string connectionString)
        {
            foreach (string part in (connectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0 || !string.Equals(part.Substring(0, eq).Trim(), "Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string value = part.Substring(eq + 1).Trim();
                if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                {
                    value = value.Substring(1, value.Length - 2);
                }
                return NormalizePath(value);
            }
            return "";
        }

        internal static string NormalizePath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', '/');
        }

        internal static OleDbException FileNotFound(string path)
        {
            return new OleDbException("Could not find file '" + path + "'.", "3024", 0, null);
        }

        // Name -> TABLE_TYPE of all tables and views of the main database.
        private List<KeyValuePair<string, string>> ListTables(bool withSystem)
        {
            var list = new List<KeyValuePair<string, string>>();
            using (var cmd = new SqliteCommand("SELECT name, type FROM sqlite_master WHERE type IN ('table','view') ORDER BY name", Inner))
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    string name = Convert.ToString(r.GetValue(0));
                    string type = Convert.ToString(r.GetValue(1)) == "view" ? "VIEW" : "TABLE";
                    if (name.StartsWith("sqlite_", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!withSystem)
                        {
                            continue;
                        }
                        type = "SYSTEM TABLE";
                    }
                    list.Add(new KeyValuePair<string, string>(name, type));
                }
            }
            return list;
        }

        private static string Restriction(object[] restrictions, int index)
        {
            if (restrictions == null || restrictions.Length <= index || restrictions[index] == null
                || restrictions[index] == DBNull.Value)
            {
                return null;
            }
            return restrictions[index].ToString();
        }

        private static bool Matches(string restriction, string value)
        {
            return restriction == null || string.Equals(restriction, value, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Only Tables and Columns exist here; the real OleDbSchemaGuid class defines many more schema
    /// GUIDs.
    /// </summary>
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
    }
}

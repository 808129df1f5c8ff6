// Stand-in for the Microsoft Jet OLE DB provider (System.Data.OleDb) on SQLite.
// Wraps a Mono.Data.Sqlite reader. NULL comes back as DBNull.Value; columns declared
// INTEGER/LONG/COUNTER (Jet's 32-bit Long) and integer expressions come back as Int32.

using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader reader;
        private bool closed;

        internal OleDbDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            this.command = command;
            this.reader = reader;
        }

        public int FieldCount
        {
            get { return reader.FieldCount; }
        }

        public object this[int index]
        {
            get { return GetValue(index); }
        }

        public object this[string name]
        {
            get { return GetValue(Ordinal(name)); }
        }

        public bool Read()
        {
            try
            {
                return reader.Read();
            }
            catch (SqliteException ex)
            {
                throw OleDbException.FromSqlite(ex);
            }
        }

        public string GetName(int index)
        {
            return reader.GetName(index);
        }

        public bool IsDBNull(int index)
        {
            return reader.IsDBNull(index);
        }

        public void Close()
        {
            if (!closed)
            {
                closed = true;
                reader.Close();
                command.Dispose();
            }
        }

        public void Dispose()
        {
            Close();
        }

        // Fills a DataTable like OleDbDataAdapter.Fill; returns the number of rows.
        internal int FillTable(DataTable table)
        {
            var columns = new DataColumn[FieldCount];
            for (int i = 0; i < columns.Length; i++)
            {
                string name = GetName(i);
                if (string.IsNullOrEmpty(name))
                {
                    name = "Column" + (i + 1);
                }
                // second "ID" of a join becomes "ID1", as in ADO.NET
                string unique = name;
                for (int n = 1; IsUsed(columns, i, unique); n++)
                {
                    unique = name + n;
                }
                columns[i] = table.Columns.Contains(unique)
                    ? table.Columns[unique]
                    : table.Columns.Add(unique, FieldType(i));
            }

            int count = 0;
            table.BeginLoadData();
            try
            {
                while (Read())
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < columns.Length; i++)
                    {
                        row[columns[i]] = GetValue(i);
                    }
                    table.Rows.Add(row);
                    row.AcceptChanges();
                    count++;
                }
            }
            finally
            {
                table.EndLoadData();
            }
            return count;
        }

        private static bool IsUsed(DataColumn[] columns, int upTo, string name)
        {
            for (int i = 0; i < upTo; i++)
            {
                if (string.Equals(columns[i].ColumnName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private int Ordinal(string name)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (string.Equals(reader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            throw new IndexOutOfRangeException(name);
        }

        private Type FieldType(int index)
        {
            Type type = reader.GetFieldType(index);
            return type == typeof(long) && IsJetLong(index) ? typeof(int) : type;
        }

        private object GetValue(int index)
        {
            object value = reader.GetValue(index);
            if (value is long && (IsJetLong(index) || DeclaredType(index).Length == 0))
            {
                long l = (long)value;
                if (l >= int.MinValue && l <= int.MaxValue)
                {
                    return (int)l;
                }
            }
            return value;
        }

        private bool IsJetLong(int index)
        {
            switch (DeclaredType(index))
            {
                case "INTEGER":
                case "INT":
                case "LONG":
                case "COUNTER":
                    return true;
                default:
                    return false;
            }
        }

        private string DeclaredType(int index)
        {
            string type = reader.GetDataTypeName(index) ?? "";
            int paren = type.IndexOf('(');
            return (paren >= 0 ? type.Substring(0, paren) : type).Trim().ToUpperInvariant();
        }
    }
}

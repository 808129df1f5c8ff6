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
        // SQLite types an expression column (Sum(...), no declared type) by its first value, so
        // a sum that is whole in the first row and fractional later would lose its fraction:
        // such a column becomes Double when any of its values is fractional, as Jet's sum is.
        internal int FillTable(DataTable table)
        {
            var types = new Type[FieldCount];
            var names = new string[FieldCount];
            for (int i = 0; i < types.Length; i++)
            {
                string name = GetName(i);
                if (string.IsNullOrEmpty(name))
                {
                    name = "Column" + (i + 1);
                }
                // second "ID" of a join becomes "ID1", as in ADO.NET
                string unique = name;
                for (int n = 1; IsUsed(names, i, unique); n++)
                {
                    unique = name + n;
                }
                names[i] = unique;
                types[i] = FieldType(i);
            }

            var rows = new System.Collections.Generic.List<object[]>();
            while (Read())
            {
                var values = new object[types.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = GetValue(i);
                    if (values[i] is double && (types[i] == typeof(long) || types[i] == typeof(int)) && DeclaredType(i).Length == 0)
                    {
                        types[i] = typeof(double);
                    }
                }
                rows.Add(values);
            }

            var columns = new DataColumn[types.Length];
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i] = table.Columns.Contains(names[i])
                    ? table.Columns[names[i]]
                    : table.Columns.Add(names[i], types[i]);
            }

            table.BeginLoadData();
            try
            {
                foreach (object[] values in rows)
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < columns.Length; i++)
                    {
                        row[columns[i]] = values[i];
                    }
                    // Each row is added as a new row. When the table has a primary key, the real
                    // DataAdapter.Fill instead merges an incoming row into the existing row with
                    // the same key. Here such a duplicate makes EndLoadData fail once constraints
                    // are checked again.
                    table.Rows.Add(row);
                    row.AcceptChanges();
                }
            }
            finally
            {
                table.EndLoadData();
            }
            return rows.Count;
        }

        private static bool IsUsed(string[] names, int upTo, string name)
        {
            for (int i = 0; i < upTo; i++)
            {
                if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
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

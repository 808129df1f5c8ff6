// Stand-in for the Microsoft Jet OLE DB provider (System.Data.OleDb) on SQLite.
// The Jet SQL is translated by JetSql and run through Mono.Data.Sqlite.
// Parameters are positional as in Jet: the n-th parameter fills the n-th "?".

using System;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : IDisposable
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            try
            {
                int count = 0;
                foreach (SqliteCommand cmd in Prepare())
                {
                    using (cmd)
                    {
                        count += Math.Max(0, cmd.ExecuteNonQuery());
                    }
                }
                return count;
            }
            catch (SqliteException ex)
            {
                throw OleDbException.FromSqlite(ex);
            }
        }

        public object ExecuteScalar()
        {
            using (OleDbDataReader reader = ExecuteReader())
            {
                return reader.Read() ? reader[0] : null;
            }
        }

        public OleDbDataReader ExecuteReader()
        {
            try
            {
                List<SqliteCommand> commands = Prepare();
                if (commands.Count == 0)
                {
                    commands.Add(new SqliteCommand("SELECT 1 WHERE 0", Connection.Inner));
                }
                for (int i = 0; i < commands.Count - 1; i++)
                {
                    using (commands[i])
                    {
                        commands[i].ExecuteNonQuery();
                    }
                }
                SqliteCommand last = commands[commands.Count - 1];
                try
                {
                    return new OleDbDataReader(last, last.ExecuteReader());
                }
                catch
                {
                    last.Dispose();
                    throw;
                }
            }
            catch (SqliteException ex)
            {
                throw OleDbException.FromSqlite(ex);
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub, whereas the real OleDbCommand releases its provider
        /// resources. Here each SqliteCommand is disposed right after it runs, or later by the
        /// OleDbDataReader that holds it.
        /// </summary>
        public void Dispose()
        {
        }

        // One SqliteCommand per translated statement, each with all parameters bound.
        private List<SqliteCommand> Prepare()
        {
            if (Connection == null)
            {
                throw new InvalidOperationException("The command has no connection.");
            }
            SqliteConnection inner = Connection.Inner;
            var commands = new List<SqliteCommand>();
            foreach (string sql in JetSql.Translate(CommandText, Connection.Attach))
            {
                var cmd = new SqliteCommand(sql, inner);
                for (int i = 0; i < parameters.Count; i++)
                {
                    cmd.Parameters.Add(new SqliteParameter { Value = ToSqlite(parameters[i].Value) });
                }
                commands.Add(cmd);
            }
            return commands;
        }

        private static object ToSqlite(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            if (value is bool)
            {
                // A bool is bound as 1 or 0 here, while Jet itself stores true in a Yes/No field
                // as -1.
                return (bool)value ? 1L : 0L;
            }
            if (value is DateTime)
            {
                // same text Mono.Data.Sqlite writes (ISO-8601), without a time zone suffix
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
            }
            if (value is Enum)
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            if (value is char)
            {
                return value.ToString();
            }
            return value;
        }
    }

    public sealed class OleDbParameter
    {
        internal OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();

        internal OleDbParameterCollection()
        {
        }

        public int Count
        {
            get { return items.Count; }
        }

        public OleDbParameter this[int index]
        {
            get { return items[index]; }
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new OleDbParameter(parameterName, value);
            items.Add(parameter);
            return parameter;
        }

        public void Clear()
        {
            items.Clear();
        }
    }
}

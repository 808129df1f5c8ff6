// Stand-in for JRO (Jet and Replication Objects) on SQLite.
// CompactDatabase writes a compacted copy of the source file with SQLite's VACUUM INTO.

using System;
using System.Data.OleDb;
using System.IO;
using Mono.Data.Sqlite;

namespace JRO
{
    public class JetEngine
    {
        public JetEngine()
        {
        }

        /// <summary>
        /// Both arguments are Jet connection strings ("Provider=...;Data Source=file").
        /// Like Jet, the destination file must not exist yet.
        /// </summary>
        public void CompactDatabase(string sourceConnection, string destConnection)
        {
            string destination = OleDbConnection.ParseDataSource(destConnection);
            if (destination.Length == 0)
            {
                throw new ArgumentException("Data Source missing.", "destConnection");
            }
            if (File.Exists(destination))
            {
                throw new OleDbException("Database '" + destination + "' already exists.", "3204", 0, null);
            }
            using (var connection = new OleDbConnection(sourceConnection))
            {
                connection.Open();
                try
                {
                    using (var cmd = new SqliteCommand("VACUUM INTO ?", connection.Inner))
                    {
                        cmd.Parameters.Add(new SqliteParameter { Value = Path.GetFullPath(destination) });
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (SqliteException ex)
                {
                    throw OleDbException.FromSqlite(ex);
                }
            }
        }
    }
}

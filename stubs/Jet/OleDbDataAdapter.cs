// Stand-in for the Microsoft Jet OLE DB provider (System.Data.OleDb) on SQLite.
// Only Fill(DataTable) of a SELECT. A closed connection is opened for the fill and
// closed again afterwards; an open connection stays open.

using System;
using System.Data;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter : IDisposable
    {
        private readonly string selectCommandText;
        private readonly OleDbConnection connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            this.selectCommandText = selectCommandText;
            connection = selectConnection;
        }

        public int Fill(DataTable dataTable)
        {
            bool wasClosed = connection.State != ConnectionState.Open;
            if (wasClosed)
            {
                connection.Open();
            }
            try
            {
                using (var cmd = new OleDbCommand(selectCommandText, connection))
                using (OleDbDataReader reader = cmd.ExecuteReader())
                {
                    return reader.FillTable(dataTable);
                }
            }
            finally
            {
                if (wasClosed)
                {
                    connection.Close();
                }
            }
        }

        public void Dispose()
        {
        }
    }
}

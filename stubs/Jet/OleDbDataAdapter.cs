// Stand-in for the Microsoft Jet OLE DB provider (System.Data.OleDb) on SQLite.
// Only Fill(DataTable) of a SELECT (text with its connection, or a command with parameters). A closed connection is opened for the fill and
// closed again afterwards; an open connection stays open.

using System;
using System.Data;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter : IDisposable
    {
        private readonly OleDbCommand selectCommand;
        private readonly OleDbConnection connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
            : this(new OleDbCommand(selectCommandText, selectConnection))
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.selectCommand = selectCommand;
            connection = selectCommand.Connection;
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
                using (OleDbDataReader reader = selectCommand.ExecuteReader())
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

// Stand-in for the Microsoft Jet OLE DB provider (System.Data.OleDb) on SQLite.
// OleDbException carries one OleDbError whose SQLState is the Jet error number:
// 3022 duplicate key, 3078 table already exists (as the program expects it),
// 3192 missing table, 3024 file not found, 3343 not a database, 3000 everything else.

using System;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbException : DbException
    {
        private readonly OleDbErrorCollection errors;

        internal OleDbException(string message, string sqlState, int nativeError, Exception inner)
            : base(message, inner)
        {
            HResult = unchecked((int)0x80004005); // E_FAIL, as the Jet provider reports it
            // Errors always holds exactly one OleDbError in this stub, while the real provider can
            // report several.
            errors = new OleDbErrorCollection(new OleDbError(message, sqlState, nativeError));
        }

        public OleDbErrorCollection Errors
        {
            get { return errors; }
        }

        internal static OleDbException FromSqlite(SqliteException ex)
        {
            string message = ex.Message.Replace("\r\n", ": ").Replace('\n', ' ');
            string text = message.ToLowerInvariant();
            string state = "3000";
            if (text.Contains("unique constraint failed") || text.Contains("is not unique")
                || text.Contains("primary key must be unique"))
            {
                state = "3022";
            }
            else if (text.Contains("table") && text.Contains("already exists"))
            {
                state = "3078";
            }
            else if (text.Contains("no such table"))
            {
                state = "3192";
            }
            else if (ex.ErrorCode == SQLiteErrorCode.NotADatabase)
            {
                state = "3343";
            }
            // NativeError carries the SQLite result code here, not a Jet native error number.
            return new OleDbException(message, state, (int)ex.ErrorCode, ex);
        }
    }

    public sealed class OleDbError
    {
        private readonly string message;
        private readonly string sqlState;
        private readonly int nativeError;

        internal OleDbError(string message, string sqlState, int nativeError)
        {
            this.message = message;
            this.sqlState = sqlState;
            this.nativeError = nativeError;
        }

        public string Message
        {
            get { return message; }
        }

        public string SQLState
        {
            get { return sqlState; }
        }

        public int NativeError
        {
            get { return nativeError; }
        }
    }

    public sealed class OleDbErrorCollection
    {
        private readonly OleDbError[] items;

        internal OleDbErrorCollection(params OleDbError[] items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Length; }
        }

        public OleDbError this[int index]
        {
            get { return items[index]; }
        }
    }
}

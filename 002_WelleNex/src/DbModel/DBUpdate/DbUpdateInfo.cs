using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    /// <summary>
    /// Welche Patchklassen je Datenbankversion laufen. Der Schlüssel einer Version ergibt mit der Art
    /// den Klassennamen (SQLStatement&lt;Schlüssel&gt;V&lt;Version&gt; oder SQLStatementList…), den der
    /// DatabaseUpdater per Reflection sucht.
    /// </summary>
    public static class DbUpdateInfo
    {
        public enum UpdateType
        {
            SQLStatement,
            Kb13FieldsSQLStatement,
            SQLStatementList,
            SQLStatementListWithNewPath,
            SQLStatementWithException
        }

        /// <summary>
        /// Die Version, die dieses Programm erwartet.
        /// </summary>
        public static int CurrentDatabaseVersion = 26;

        public static readonly Dictionary<int, Dictionary<string, UpdateType>> Updates = new Dictionary<int, Dictionary<string, UpdateType>>
        {
            { 12, new Dictionary<string, UpdateType> { { "Tabellen", UpdateType.SQLStatementList } } }
        };
    }
}

using System.Data;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Was alle Dokumenttabellen gemeinsam haben
    /// </summary>
    public static class Dokument
    {
        /// <summary>
        /// Die Dokumente der Tabelle; mit idCustomer nur die dieses Kunden.
        /// </summary>
        public static DataTable GetDataTable(string tableName, int idCustomer = -1)
        {
            return idCustomer == -1
                ? DalBase.SQL_select_DataTable("SELECT * FROM [" + tableName + "]")
                : DalBase.SQL_select_DataTable("SELECT * FROM [" + tableName + "] WHERE ID_Customer = ?", idCustomer);
        }
    }
}

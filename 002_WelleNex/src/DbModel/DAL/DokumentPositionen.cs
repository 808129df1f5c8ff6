/*
 * Builds a SELECT * for a named table and adds WHERE only when the filter is non-empty, so "A = 1"
 * gives "SELECT * FROM T WHERE A = 1".
 */
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class DokumentPositionen
    {
        public static System.Data.DataTable GetDataTable(string tableName, string addWhere = "")
        {
     
            string where = string.IsNullOrEmpty(addWhere) ? "" : " WHERE " + addWhere;
            return DalBase.SQL_select_DataTable("SELECT * FROM " + tableName + where);
        }   
    }
}

using System.Collections.Generic;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für die Skontostufen
    /// </summary>
    public static class SkontoStufe
    {
        private static readonly DalTable<TableDescription.SkontoStufe> table =
            new DalTable<TableDescription.SkontoStufe>("SkontoStufe");

        /// <summary>
        /// Die Stufen einer Rechnung (idDokumentRechnung &gt; 0) oder eines Kunden (idDokumentRechnung
        /// 0; Kunde 0 sind die Firmenstandards), nach Stufe geordnet
        /// </summary>
        public static List<TableDescription.SkontoStufe> Get(int idCustomer, int idDokumentRechnung)
        {
            return DalBase.SQL_select<TableDescription.SkontoStufe>(
                "SELECT * FROM [" + table.TableName + "] WHERE ID_Customer = ? AND ID_DokumentRechnung = ? ORDER BY Stufe",
                idCustomer, idDokumentRechnung);
        }

        /// <summary>
        /// Speichert, fügt ein oder löscht den Datensatz
        /// </summary>
        /// <returns>ID des Datensatzes</returns>
        public static int UpdateInsertDelete(TableDescription.SkontoStufe stufe)
        {
            return table.UpdateInsertDelete(stufe);
        }
    }
}

/*
 * Builds month-by-month invoice revenue for one customer group. It runs only when the job type is
 * KundenGruppe. The query sums invoice amounts per date for the named group. ConvertToObject maps
 * the rows by column name. The rows are filtered by date range and folded per month, then sorted
 * by date. A placeholder row dated today is returned when nothing remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.ListLabel
{
    class UstatCustomerGroup
    {
        /// <summary>
        /// The HAVING clause keeps only the group passed into {0}. DateValue drops the time of day,
        /// so DatumRechnung holds whole dates. Invoices with status 2 are excluded.
        /// </summary>
        private static string sqlstring = "SELECT Customer.Gruppe AS KundeGruppe, DateValue(DokumentRechnung.Datum) AS DatumRechnung, Sum(DokumentRechnung.SummeNetto) AS UmsatzNetto, Sum(DokumentRechnung.SummeBrutto) AS UmsatzBrutto FROM DokumentRechnung INNER JOIN Customer ON DokumentRechnung.ID_Customer = Customer.ID WHERE (((DokumentRechnung.Status)<>2))  GROUP BY Customer.Gruppe, DokumentRechnung.Datum  HAVING (((Customer.Gruppe)='{0}'));";

        /// <summary>
        /// A null or omitted kundegruppe becomes an empty string in the query.
        /// </summary>
        internal static List<UstatCustomerGroup> CreateUstatCustomerGroup(DateTime? von, DateTime? bis, DruckJobStatistik type, string kundegruppe = "")
        {
            var groups = new List<UstatCustomerGroup>();
            var customers = new List<UstatCustomerGroup>();

            if (type == DruckJobStatistik.KundenGruppe)
            {
                // Doubling each single quote keeps the group name inside the SQL string literal.
                var table = DalBase.SQL_select_DataTable( String.Format(sqlstring, (kundegruppe==null?"":kundegruppe.Replace("'", "''"))));

                groups = ConvertToObject(table);

                if (groups.Count() > 0)
                {
                    if (von != null && bis != null)
                    {
                        // Both bounds are inclusive. Since the time was dropped in SQL, a bis at
                        // midnight still includes every invoice of that day.
                        groups = groups.Where(w => w.DatumRechnung >= (DateTime)von && w.DatumRechnung <= (DateTime)bis).ToList();
                    }

                    // The key is year, month and group. Because the query already limits rows to
                    // one group, this gives one row per month; for example, 10 Mar (80) and 25 Mar
                    // (20) become one row dated 10 Mar with 100.
                    customers = groups.GroupBy(g => new { g.DatumRechnung.Year, g.DatumRechnung.Month, g.KundeGruppe }).Select(cl => new UstatCustomerGroup { KundeGruppe = cl.FirstOrDefault().KundeGruppe, DatumRechnung = cl.FirstOrDefault().DatumRechnung, UmsatzNetto = cl.Sum(s => s.UmsatzNetto), UmsatzBrutto = cl.Sum(s => s.UmsatzBrutto) }).ToList();
                }

            }

            // customers is only filled for KundenGruppe, so the count test alone decides here.
            if (customers.Count() == 0 || type != DruckJobStatistik.KundenGruppe)
            {
                customers.Add(new UstatCustomerGroup() { KundeGruppe = "keine Daten gefunden", UmsatzNetto = 0, UmsatzBrutto = 0, DatumRechnung = System.DateTime.Today });
            }
           

            return customers.OrderBy(o => o.DatumRechnung).ToList();

        }

        /// <summary>
        /// Same name-based mapping as the other statistics types. Unmatched columns and DBNull are
        /// skipped.
        /// </summary>
        private static List<UstatCustomerGroup> ConvertToObject(System.Data.DataTable dt)
        {
            var list = new List<UstatCustomerGroup>();
            foreach (System.Data.DataRow row in dt.Rows)
            {
                var item = new UstatCustomerGroup();
                foreach (System.Data.DataColumn column in dt.Columns)
                {
                    var prop = typeof(UstatCustomerGroup).GetProperty(column.ColumnName);
                    if (prop != null && row[column] != DBNull.Value)
                    {
                        var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                        prop.SetValue(item, Convert.ChangeType(row[column], type), null);
                    }
                }
                list.Add(item);
            }
            return list;
        }

        public string KundeGruppe { get; set; }
        public decimal UmsatzNetto { get; set; }
        public decimal UmsatzBrutto { get; set; }
        public DateTime DatumRechnung { get; set; }


    }
}

/*
 * Ranks customers by invoice revenue for the best-customers report, and does so only when the job
 * type is BesteKunde. One query sums invoice amounts per invoice date and customer.
 * ConvertToObject turns the resulting rows into objects by matching column names to properties.
 * The list is then filtered in memory by customer group and date range. It is folded into one row
 * per customer, sorted by net revenue and cut to the requested count. A single placeholder row
 * stands in when nothing is left.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.ListLabel
{
    class UstatCustomerBest
    {
        /// <summary>
        /// The column aliases must equal the property names, because ConvertToObject maps by name.
        /// Invoices with status 2 are left out, and rows are split per date so the date range can
        /// be applied later in memory.
        /// </summary>
        private static string sqlstring = "SELECT First(Customer.Nummer) AS KundeNummer, DokumentRechnung.Datum, Customer.Gruppe AS KundeGruppe, First(DokumentRechnung.KundeName) AS KundeName, Sum(DokumentRechnung.SummeNetto) AS UmsatzNetto, Sum(DokumentRechnung.SummeBrutto) AS UmsatzBrutto, Customer.ID AS ID_Customer  FROM DokumentRechnung INNER JOIN Customer ON DokumentRechnung.ID_Customer = Customer.ID WHERE (((DokumentRechnung.Status)<>2)) GROUP BY DokumentRechnung.Datum, Customer.Gruppe, Customer.ID;";

        

        /// <summary>
        /// top is handed to Take, so a value of 0 or less returns an empty list, placeholder
        /// included.
        /// </summary>
        internal static List<UstatCustomerBest> CreateUstatCustomerBest(DateTime? von, DateTime? bis, int top, string kundengruppe, DruckJobStatistik type)
        {

            var customers = new List<UstatCustomerBest>();
            var customerBest = new List<UstatCustomerBest>();

            if (type == DruckJobStatistik.BesteKunde)
            {

                var table = DalBase.SQL_select_DataTable( sqlstring);

                customerBest = ConvertToObject(table);

                if (customerBest.Count() > 0)
                {
                    // A null or empty kundengruppe keeps all groups.
                    if (!String.IsNullOrEmpty(kundengruppe))
                    {
                        customerBest = customerBest.Where(w => w.KundeGruppe == kundengruppe).ToList();
                    }

                    // The date range applies only when both bounds are given. Both ends are
                    // inclusive and compared against the full Datum value.
                    if (von != null && bis != null)
                    {
                        customerBest = customerBest.Where(w => w.Datum >= (DateTime)von && w.Datum <= (DateTime)bis).ToList();
                    }


                    // Folds the per-date rows into one row per customer, taking name, group and
                    // number from the first row. For example, customer 7 with net rows 100 and 50
                    // becomes one row with UmsatzNetto 150.
                    customers = customerBest.GroupBy(g => g.ID_Customer).Select(s => new UstatCustomerBest() { ID_Customer = s.FirstOrDefault().ID_Customer, KundeName = s.FirstOrDefault().KundeName, KundeGruppe = s.FirstOrDefault().KundeGruppe, KundeNummer = (s.FirstOrDefault().KundeNummer), UmsatzNetto = s.Sum(c => c.UmsatzNetto), UmsatzBrutto = s.Sum(c => c.UmsatzBrutto) }).ToList();


                }

            }
            

           
            // This covers a different job type, an empty query result, and filters that removed
            // every row.
            if (customers.Count() == 0 )
            {
                customers.Add(new UstatCustomerBest() { ID_Customer = 0, KundeName = "keine Kunde gefunden", KundeNummer = "", UmsatzNetto = 0, UmsatzBrutto = 0 });
            }

            // The placeholder is added before sorting and cutting, so it is returned like any real
            // row.
            return customers.OrderByDescending(o => o.UmsatzNetto).Take(top).ToList();

        }

        /// <summary>
        /// Columns without a property of the same name are skipped, and DBNull leaves the property
        /// at its default. Convert.ChangeType converts database values to the property type, such
        /// as a numeric sum to decimal, and throws if a value cannot be converted.
        /// </summary>
        private static List<UstatCustomerBest> ConvertToObject(System.Data.DataTable dt)
        {
            var list = new List<UstatCustomerBest>();
            foreach (System.Data.DataRow row in dt.Rows)
            {
                var item = new UstatCustomerBest();
                foreach (System.Data.DataColumn column in dt.Columns)
                {
                    var prop = typeof(UstatCustomerBest).GetProperty(column.ColumnName);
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

        public int ID_Customer { get; set; }
        public string KundeName { get; set; }
        public DateTime Datum { get; set; }
        public string KundeNummer { get; set; }
        public string KundeGruppe { get; set; }
        public decimal UmsatzNetto { get; set; }
        public decimal UmsatzBrutto { get; set; }


    }
}

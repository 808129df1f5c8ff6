/*
 * Builds month-by-month invoice revenue for a single customer. It runs only when the job type is
 * EinzelnerKunde and a customer is given. A query limited to that customer's ID sums invoice
 * amounts per date, name and number. ConvertToObject maps the rows onto this type by column name.
 * The rows are filtered by date range and folded into one row per calendar month. The result is
 * sorted by date, with a placeholder row dated today when no data is left.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    using Customer = WelleNex.DbModel.TableDescription.Customer;
    class UstatCustomerEinzeln
    {
        /// <summary>
        /// {0} is filled with the customer's ID through String.Format. Invoices with status 2 are
        /// excluded, and the DatumRechnung alias matches the property used for the date filter and
        /// the monthly grouping.
        /// </summary>
        private static string sqlstring = "SELECT Sum(DokumentRechnung.SummeNetto) AS UmsatzNetto, Sum(DokumentRechnung.SummeBrutto) AS UmsatzBrutto, DokumentRechnung.Datum AS DatumRechnung, DokumentRechnung.KundeName AS KundeName, DokumentRechnung.KundeNummer AS KundeNummer FROM DokumentRechnung INNER JOIN Customer ON DokumentRechnung.ID_Customer = Customer.ID WHERE (((DokumentRechnung.Status)<>2) AND (Customer.ID)={0}) GROUP BY DokumentRechnung.Datum, DokumentRechnung.KundeName, DokumentRechnung.KundeNummer;";

        /// <summary>
        /// With another job type or a null customer, the query is skipped and only the placeholder
        /// row comes back.
        /// </summary>
        internal static List<UstatCustomerEinzeln> CreateUstatCustomerEinzeln(DateTime? von, DateTime? bis, DruckJobStatistik type, Customer customer)
        {
            var einzelnerKunde = new List<UstatCustomerEinzeln>();
            var customers = new List<UstatCustomerEinzeln>();

            if (type == DruckJobStatistik.EinzelnerKunde && customer != null)
            {

                var table = DalBase.SQL_select_DataTable(String.Format(sqlstring, customer.ID));

                einzelnerKunde = ConvertToObject(table);

                if (einzelnerKunde.Count() > 0)
                {
                    // The bounds are inclusive, and the filter applies only when both are set.
                    if (von != null && bis != null)
                    {
                        einzelnerKunde = einzelnerKunde.Where(w => w.DatumRechnung >= (DateTime)von && w.DatumRechnung <= (DateTime)bis).ToList();
                    }

                    // The grouping key is year and month, so rows from different years stay apart.
                    // Each month's row keeps the date, number and name of its first row in query
                    // order. For example, rows on 3 Jan (200) and 20 Jan (300) give one row dated
                    // 3 Jan with 500.
                    customers = einzelnerKunde.GroupBy(g => new { g.DatumRechnung.Year, g.DatumRechnung.Month }).Select(cl => new UstatCustomerEinzeln { DatumRechnung = cl.FirstOrDefault().DatumRechnung, KundeNummer = cl.FirstOrDefault().KundeNummer, KundeName = cl.FirstOrDefault().KundeName, UmsatzNetto = cl.Sum(s => s.UmsatzNetto), UmsatzBrutto = cl.Sum(s => s.UmsatzBrutto) }).ToList();
                }

            }
            
            // customers can only be non-empty for EinzelnerKunde, so in practice the type test
            // adds nothing to the count test.
            if (customers.Count() == 0 || type != DruckJobStatistik.EinzelnerKunde)
            {
                customers.Add(new UstatCustomerEinzeln() { DatumRechnung = System.DateTime.Today, KundeName = "keine Daten vorhanden", KundeNummer = "", UmsatzNetto = 0, UmsatzBrutto = 0 });
            
            }
            

            // Oldest month comes first.
            return customers.OrderBy(o => o.DatumRechnung).ToList();

        }

        /// <summary>
        /// Maps columns to properties of the same name. Unmatched columns and DBNull values are
        /// skipped, and Convert.ChangeType throws on values it cannot convert.
        /// </summary>
        private static List<UstatCustomerEinzeln> ConvertToObject(System.Data.DataTable dt)
        {
            var list = new List<UstatCustomerEinzeln>();
            foreach (System.Data.DataRow row in dt.Rows)
            {
                var item = new UstatCustomerEinzeln();
                foreach (System.Data.DataColumn column in dt.Columns)
                {
                    var prop = typeof(UstatCustomerEinzeln).GetProperty(column.ColumnName);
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

        public DateTime DatumRechnung { get; set; }
        public string KundeName { get; set; }
        public string KundeNummer { get; set; }
        public decimal UmsatzNetto { get; set; }
        public decimal UmsatzBrutto { get; set; }
    

    }
}

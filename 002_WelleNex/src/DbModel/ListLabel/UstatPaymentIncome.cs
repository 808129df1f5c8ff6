/*
 * Lists incoming payments for the payments report, and does so only when the job type is
 * ZahlungenEingaenge. One query joins every payment to its invoice. ConvertToObject maps the rows
 * by column name. The list is then filtered in memory by customer and date range. The result is
 * sorted newest first, with one placeholder row when nothing is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    using Customer = WelleNex.DbModel.TableDescription.Customer;
    class UstatPaymentIncome
    {
        /// <summary>
        /// Unlike the revenue queries, this one has no status filter. DateValue keeps only the date
        /// of each payment, and the SQL ordering is redone in memory on return.
        /// </summary>
        private static string sqlstring = "SELECT DateValue(Payment.Datum) AS ZahlungsDatum, DokumentRechnung.Status AS RechnungsStatus, DokumentRechnung.Betreff, DokumentRechnung.KundeName, DokumentRechnung.ID_Customer, Payment.Betrag, Payment.MahnspesenVerzugszinsen, Payment.Skonto, Payment.Bemerkungen AS Kommentar FROM DokumentRechnung INNER JOIN Payment ON DokumentRechnung.ID = Payment.ID_DokumentRechnung ORDER BY Payment.Datum DESC;";

        /// <summary>
        /// A null customer keeps payments of all customers.
        /// </summary>
        internal static List<UstatPaymentIncome> CreatePaymentIncome(DateTime? von, DateTime? bis, Customer customer, DruckJobStatistik type)
        {
            List<UstatPaymentIncome> payment = new List<UstatPaymentIncome>();
            var incomplist = new List<UstatPaymentIncome>();

            if (type == DruckJobStatistik.ZahlungenEingaenge)
            {
                var table = DalBase.SQL_select_DataTable(sqlstring);

                payment = ConvertToObject(table);

                if (customer != null)
                {
                    payment = payment.Where(w => w.ID_Customer == customer.ID).ToList();
                }

                if (von != null && bis != null)
                {
                    // Both bounds are inclusive whole days, because the time was dropped in SQL.
                    // The filter applies only when both are set.
                    payment = payment.Where(w => w.ZahlungsDatum >= (DateTime)von && w.ZahlungsDatum <= (DateTime)bis).ToList();
                }

                // incomplist stays empty for other job types, which leads straight to the
                // placeholder.
                incomplist = payment;
            }
           
            if (incomplist.Count() == 0)
            {
                // The message goes into Betreff, and RechnungsStatus is set to 1.
                incomplist.Add(new UstatPaymentIncome() { KundeName = "", ID_Customer = 0, Kommentar = "", Betrag = 0, Betreff = "keine Daten gefunden", MahnspesenVerzugszinsen = 0, RechnungsStatus = 1, Skonto = 0, ZahlungsDatum = System.DateTime.Today });
            }

            // Newest payment comes first. Payments on the same day keep the query order, since
            // OrderByDescending is stable.
            return incomplist.OrderByDescending(o => o.ZahlungsDatum).ToList();

        }
        
        /// <summary>
        /// Maps each column to the property of the same name. Unmatched columns and DBNull are
        /// skipped, and Convert.ChangeType throws on values it cannot convert.
        /// </summary>
        private static List<UstatPaymentIncome> ConvertToObject(System.Data.DataTable dt)
        {
            var list = new List<UstatPaymentIncome>();
            foreach (System.Data.DataRow row in dt.Rows)
            {
                var item = new UstatPaymentIncome();
                foreach (System.Data.DataColumn column in dt.Columns)
                {
                    var prop = typeof(UstatPaymentIncome).GetProperty(column.ColumnName);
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
        public string Kommentar { get; set; }
        public decimal Betrag { get; set; }
        public string Betreff { get; set; }
        public decimal MahnspesenVerzugszinsen { get; set; }
        public int RechnungsStatus { get; set; }
        public decimal Skonto { get; set; }
        public DateTime ZahlungsDatum { get; set; }

    }
}

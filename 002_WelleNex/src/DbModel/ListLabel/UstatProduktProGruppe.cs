/*
 * Builds a per-product monthly sales list for one category from invoice positions.
 * CreateUstatProductPerGroup queries all positions of the escaped category and maps them through
 * ConvertToObject. It then optionally filters by date and sums per product and month. The
 * UmsatzNetto and UmsatzBrutto getters supply each source row's revenue, and an empty result is
 * replaced by one placeholder row.
 */
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace WelleNex.DbModel.ListLabel
{
    class UstatProduktProGruppe
    {
        /// <summary>
        /// Returns one row per product, invoice date, price, discount and VAT combination within
        /// the category inserted at {0}, with quantities summed and invoices of Status 2 excluded.
        /// Rows come back sorted by date.
        /// </summary>
        private static string sqlstring = "SELECT Sum(DokumentRechnungPosition.Menge) AS Stueckzahl, Product.CodeNr AS ArtikelNummer, Product.Name AS ArtikelName, Product.Category AS ArtikelGruppe, DateValue(Datum) AS DatumRechnung, Product.PurchasePrice AS EinkaufsPreis, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.EinzelpreisNetto " +
                                          "FROM (DokumentRechnungPosition INNER JOIN Product ON DokumentRechnungPosition.ID_Product = Product.ID) " +
                                          " INNER JOIN DokumentRechnung " +
                                          " ON DokumentRechnungPosition.ID_DokumentRechnung = DokumentRechnung.ID " +
                                          "WHERE (((DokumentRechnung.Status)<>2 AND Product.Category = '{0}')) GROUP BY Product.CodeNr, Product.Name, DateValue(Datum), Product.PurchasePrice, Product.Category, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.EinzelpreisNetto " +
                                          "ORDER BY DateValue(Datum);";
        /// <summary>
        /// Elements in Ausgabelabel groupBy  ArtikelName, ArtikelNummer and date month.
        /// </summary>
        /// <param name="von">date from</param>
        /// <param name="bis">date to</param>
        /// <returns>Artikelname, artikelnummer, Stueckzahl, Umsatz</returns>
        internal static List<UstatProduktProGruppe> CreateUstatProductPerGroup(DateTime? von, DateTime? bis, DruckJobStatistik type, string artikelgruppe = "")
        {
            var ustatEinzeln = new List<UstatProduktProGruppe>();
            var returnList = new List<UstatProduktProGruppe>();

            if (type == DruckJobStatistik.ArtikelProGruppe)
            {
                // Single quotes are doubled so the name stays inside the SQL literal, and null is
                // sent as ''.
                var dt = DalBase.SQL_select_DataTable(String.Format(sqlstring, artikelgruppe == null ? "" : artikelgruppe.Replace("'", "''")));
                ustatEinzeln = ConvertToObject(dt);

                if (ustatEinzeln.Count() > 0)
                {

                    // The filter runs only when both dates are present, and it is inclusive at
                    // both ends.
                    if (von != null && bis != null)
                        ustatEinzeln = ustatEinzeln.Where(w => w.DatumRechnung >= von.Value && w.DatumRechnung <= bis.Value).ToList();
                    // The key keeps each product, identified by name and number, separate per
                    // month. A product sold on several dates or at several prices in one month
                    // therefore collapses into one row. Its date is the product's first sale that
                    // month, and its revenue is the sum of the per-row rounded amounts.
                    returnList = ustatEinzeln.GroupBy(g => new { g.DatumRechnung.Year, g.DatumRechnung.Month, g.ArtikelName, g.ArtikelNummer })
                        .Select(cl => new UstatProduktProGruppe
                        {
                            Stueckzahl = cl.Sum(s => s.Stueckzahl),
                            ArtikelGruppe = cl.FirstOrDefault().ArtikelGruppe,
                            DatumRechnung = cl.FirstOrDefault().DatumRechnung,
                            UmsatzNetto = cl.Sum(s => s.UmsatzNetto),
                            UmsatzBrutto = cl.Sum(s => s.UmsatzBrutto),
                            ArtikelName = cl.FirstOrDefault().ArtikelName,
                            ArtikelNummer = cl.FirstOrDefault().ArtikelNummer
                        }).ToList();
                }
            }
            // A placeholder row with zero amounts and today's date is returned when nothing
            // matched or the job type differs.
            if (returnList.Count() == 0 || type != DruckJobStatistik.ArtikelProGruppe)
            {
                //message empty
                returnList.Add(new UstatProduktProGruppe() { Stueckzahl = 0, ArtikelName = "keine Artikel gefunden", UmsatzNetto = 0, UmsatzBrutto = 0, ArtikelNummer = "", DatumRechnung = DateTime.Today });
            }

            // OrderBy is stable, so products whose first sale falls on the same date keep the
            // order in which they first appeared.
            return returnList.OrderBy(o => o.DatumRechnung).ToList();
        }

        /// <summary>
        /// Each column's value goes to the property of the same name; a column that has no such
        /// property is ignored.
        /// </summary>
        private static List<UstatProduktProGruppe> ConvertToObject(DataTable dt)
        {
            var list = new List<UstatProduktProGruppe>();
            foreach (DataRow row in dt.Rows)
            {
                var item = new UstatProduktProGruppe();
                foreach (DataColumn column in dt.Columns)
                {
                    System.Reflection.PropertyInfo prop = typeof(UstatProduktProGruppe).GetProperty(column.ColumnName);
                    // DBNull values are skipped, and nullable property types are converted to
                    // their underlying type before assignment.
                    if (prop != null && row[column] != DBNull.Value)
                    {
                        Type t = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                        prop.SetValue(item, Convert.ChangeType(row[column], t), null);
                    }
                }
                list.Add(item);
            }
            return list;
        }

        public decimal Stueckzahl { get; set; }

        public string ArtikelName { get; set; }

        public string ArtikelGruppe { get; set; }

        public string ArtikelNummer { get; set; }

        public decimal EinzelpreisNetto { get; set; }

        public decimal RabattProzent { get; set; }

        public decimal MwStProzent { get; set; }

        public DateTime DatumRechnung { get; set; }

        private decimal _umsatzNetto;
        /// <summary>
        /// full discount to start
        /// </summary>
        public decimal UmsatzNetto
        {
            get
            {
                // Assigned totals are returned as they are; only 0 falls through to the formula.
                if (_umsatzNetto != 0)
                {
                    return _umsatzNetto;
                }
                // Example: price 4.00, quantity 5 and discount 0 give 20.00.
                return Math.Round((EinzelpreisNetto * Stueckzahl) * (1 - (RabattProzent / 100)), 2, MidpointRounding.AwayFromZero);
            }
            set { _umsatzNetto = value; }
        }

        private decimal _umsatzBrutto;
        /// <summary>
        /// full discount and mwst to start
        /// </summary>
        public decimal UmsatzBrutto
        {
            get
            {
                if (_umsatzBrutto != 0) { return _umsatzBrutto; }
                // Gross is net times (1 + VAT/100): 20.00 at 19 percent gives 23.80, rounded to
                // two places away from zero.
                return Math.Round((EinzelpreisNetto * Stueckzahl) * (1 - (RabattProzent / 100)) * (1 + (MwStProzent / 100)), 2, MidpointRounding.AwayFromZero);
            }
            set
            {
                _umsatzBrutto = value;
            }
        }

        public decimal EinkaufsPreis { get; set; }
    }
}

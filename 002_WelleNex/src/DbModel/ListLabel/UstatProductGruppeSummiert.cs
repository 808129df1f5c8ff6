/*
 * Builds monthly sales totals for one product category from invoice positions.
 * CreateUstatProductSumGroup fills sqlstring with the escaped category name and converts the
 * result through ConvertToObject. It then optionally filters by date and sums all products of the
 * category per month into one row. Revenue per source row comes from the UmsatzNetto and
 * UmsatzBrutto getters, and an empty result is replaced by one placeholder row.
 */
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace WelleNex.DbModel.ListLabel
{
    class UstatProductGruppeSummiert
    {
        /// <summary>
        /// Same columns and grouping as the single-product query, but filtered by Category equal to
        /// the text in {0}. The value sits inside single quotes, so the caller must escape it.
        /// Invoices with Status 2 are excluded.
        /// </summary>
        private static string sqlstring = "SELECT Sum(DokumentRechnungPosition.Menge) AS Stueckzahl, Product.CodeNr AS ArtikelNummer, Product.Name AS ArtikelName, Product.Category AS ArtikelGruppe, DateValue(Datum) AS DatumRechnung, Product.PurchasePrice AS EinkaufsPreis, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.EinzelpreisNetto " +
                                          "FROM (DokumentRechnungPosition INNER JOIN Product ON DokumentRechnungPosition.ID_Product = Product.ID) " +
                                          " INNER JOIN DokumentRechnung " +
                                          " ON DokumentRechnungPosition.ID_DokumentRechnung = DokumentRechnung.ID " +
                                          "WHERE (((DokumentRechnung.Status)<>2 AND Product.Category = '{0}')) GROUP BY Product.CodeNr, Product.Name, DateValue(Datum), Product.PurchasePrice, Product.Category, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.EinzelpreisNetto " +
                                          "ORDER BY DateValue(Datum);";
        /// <summary>
        /// Elements in Ausgabelabel groupBy ArtikelGruppe and date month.
        /// </summary>
        /// <param name="von">date from</param>
        /// <param name="bis">date to</param>
        /// <returns>Artikelgruppe, Stueckzahl, Umsatz</returns>
        internal static List<UstatProductGruppeSummiert> CreateUstatProductSumGroup(DateTime? von, DateTime? bis, DruckJobStatistik type, string artikelgruppe = "")
        {
            var ustatEinzeln = new List<UstatProductGruppeSummiert>();
            var returnList = new List<UstatProductGruppeSummiert>();

            if (type == DruckJobStatistik.ArtikelgruppeSummiert)
            {
                // Doubling single quotes keeps a name such as O'Neil inside the SQL string
                // literal. A null category becomes '' and so matches only products whose Category
                // is the empty string.
                var dt = DalBase.SQL_select_DataTable(String.Format(sqlstring, artikelgruppe == null ? "" : artikelgruppe.Replace("'", "''")));
                ustatEinzeln = ConvertToObject(dt);

                if (ustatEinzeln.Count() > 0)
                {

                    // Both bounds must be given for the filter to apply; an open range keeps every
                    // row the query returned.
                    if (von != null && bis != null)
                        ustatEinzeln = ustatEinzeln.Where(w => w.DatumRechnung >= von.Value && w.DatumRechnung <= bis.Value).ToList();
                    // Grouping by month and category merges all products of the category into one
                    // row per month. ArtikelName and ArtikelNummer are copied from the group's
                    // first row, so they name only the earliest product sold that month. The
                    // totals add each row's already rounded revenue.
                    returnList = ustatEinzeln.GroupBy(g => new { g.DatumRechnung.Year, g.DatumRechnung.Month, g.ArtikelGruppe })
                        .Select(cl => new UstatProductGruppeSummiert
                        {
                            Stueckzahl = cl.Sum(s => s.Stueckzahl),
                            ArtikelName = cl.FirstOrDefault().ArtikelName,
                            ArtikelGruppe = cl.FirstOrDefault().ArtikelGruppe,
                            ArtikelNummer = cl.FirstOrDefault().ArtikelNummer,
                            DatumRechnung = cl.FirstOrDefault().DatumRechnung,
                            UmsatzNetto = cl.Sum(s => s.UmsatzNetto),
                            UmsatzBrutto = cl.Sum(s => s.UmsatzBrutto)
                        }).ToList();
                }
            }
            // An empty result, or a call with another job type, yields one row reading "keine
            // Artikel gefunden" with zero amounts, today's date and no ArtikelGruppe.
            if (returnList.Count() == 0 || type != DruckJobStatistik.ArtikelgruppeSummiert)
            {
                //message empty
                returnList.Add(new UstatProductGruppeSummiert() { Stueckzahl = 0, ArtikelName = "keine Artikel gefunden", UmsatzNetto = 0, UmsatzBrutto = 0, ArtikelNummer = "", DatumRechnung = DateTime.Today });
            }

            // Sorting by date lists the months in order; the placeholder's date is today.
            return returnList.OrderBy(o => o.DatumRechnung).ToList();
        }

        /// <summary>
        /// Maps rows to instances by exact property name; RabattProzent, MwStProzent and
        /// EinzelpreisNetto are filled here so that the revenue getters can compute.
        /// </summary>
        private static List<UstatProductGruppeSummiert> ConvertToObject(DataTable dt)
        {
            var list = new List<UstatProductGruppeSummiert>();
            foreach (DataRow row in dt.Rows)
            {
                var item = new UstatProductGruppeSummiert();
                foreach (DataColumn column in dt.Columns)
                {
                    System.Reflection.PropertyInfo prop = typeof(UstatProductGruppeSummiert).GetProperty(column.ColumnName);
                    // DBNull leaves the property at its default, so a missing price makes that
                    // row's revenue 0.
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
                // A nonzero assigned total always wins over the formula, which is how the summed
                // monthly rows keep their totals.
                if (_umsatzNetto != 0)
                {
                    return _umsatzNetto;
                }
                // Example: price 2.50, quantity 4 and discount 10 give 10.00 × 0.90 = 9.00.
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
                // With 9.00 net and 7 percent VAT, this gives 9.00 × 1.07 = 9.63. Rounding per row
                // means a monthly sum can differ by cents from rounding the summed amount.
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

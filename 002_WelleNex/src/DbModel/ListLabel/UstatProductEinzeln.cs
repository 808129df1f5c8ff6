/*
 * Builds a monthly sales statistic for one product from invoice positions.
 * CreateUstatProductEinzeln runs sqlstring for the product's ID, and ConvertToObject maps the
 * result rows onto instances by property name. The rows are then optionally limited to a date
 * range and summed per calendar month. When nothing is found, one placeholder row is returned
 * instead of an empty list.
 */
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace WelleNex.DbModel.ListLabel
{
    using Product = WelleNex.DbModel.TableDescription.Product;
    class UstatProductEinzeln
    {
        /// <summary>
        /// Returns one row per invoice date, price, discount and VAT combination of the product
        /// whose ID replaces {0}, with the quantities summed into Stueckzahl, and leaves out
        /// invoices with Status 2. DateValue drops the time part. The aliases must equal the
        /// property names, because ConvertToObject matches on them.
        /// </summary>
        private static string sqlstring = "SELECT Sum(DokumentRechnungPosition.Menge) AS Stueckzahl, Product.CodeNr AS ArtikelNummer, Product.Name AS ArtikelName, Product.Category AS ArtikelGruppe, DateValue(Datum) AS DatumRechnung, Product.PurchasePrice AS EinkaufsPreis, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.EinzelpreisNetto " +
                                          "FROM (DokumentRechnungPosition INNER JOIN Product ON DokumentRechnungPosition.ID_Product = Product.ID) " +
                                          " INNER JOIN DokumentRechnung " +
                                          " ON DokumentRechnungPosition.ID_DokumentRechnung = DokumentRechnung.ID " +
                                          "WHERE (((DokumentRechnung.Status)<>2) AND ((Product.ID)={0})) GROUP BY Product.CodeNr, Product.Name, DateValue(Datum), Product.PurchasePrice, Product.Category, DokumentRechnungPosition.RabattProzent, DokumentRechnungPosition.MwStProzent, DokumentRechnungPosition.EinzelpreisNetto " +
                                          "ORDER BY DateValue(Datum);";
        internal static List<UstatProductEinzeln> CreateUstatProductEinzeln(DateTime? von, DateTime? bis, DruckJobStatistik type, Product product)
        {
            var ustatEinzeln = new List<UstatProductEinzeln>();
            var returnList = new List<UstatProductEinzeln>();

            // The query runs only for the single-article job type with a product given; otherwise
            // returnList stays empty and the placeholder below is used.
            if (type == DruckJobStatistik.EinzelnerArtikel && product != null)
            {
                var dt = DalBase.SQL_select_DataTable(String.Format(sqlstring, product.ID));
                ustatEinzeln = ConvertToObject(dt);

                if (ustatEinzeln.Count() > 0)
                {

                    // The range applies only when both bounds are set, and it is inclusive. Since
                    // DatumRechnung has no time of day, a bis at midnight still keeps that day's
                    // invoices.
                    if (von != null && bis != null)
                        ustatEinzeln = ustatEinzeln.Where(w => w.DatumRechnung >= von.Value && w.DatumRechnung <= bis.Value).ToList();
                    // Source rows have no stored totals, so the getters compute and round each
                    // row's revenue before summing. The month's date is taken from the group's
                    // first row, which is its earliest date because the SQL sorts by date and
                    // GroupBy keeps that order: rows on 3 and 17 March give one row dated 3 March.
                    returnList = ustatEinzeln.GroupBy(g => new { g.DatumRechnung.Year, g.DatumRechnung.Month })
                        .Select(cl => new UstatProductEinzeln
                        {
                            ArtikelGruppe = cl.FirstOrDefault().ArtikelGruppe,
                            UmsatzNetto = cl.Sum(s => s.UmsatzNetto),
                            UmsatzBrutto = cl.Sum(s => s.UmsatzBrutto),
                            Stueckzahl = cl.Sum(s => s.Stueckzahl),
                            ArtikelName = cl.FirstOrDefault().ArtikelName,
                            ArtikelNummer = cl.FirstOrDefault().ArtikelNummer,
                            DatumRechnung = cl.FirstOrDefault().DatumRechnung
                        }).ToList();
                }

            }
            // One row with zero amounts and today's date stands in for an empty result, also when
            // the job type does not match.
            if (returnList.Count() == 0 || type != DruckJobStatistik.EinzelnerArtikel)
            {
                //Message empty
                returnList.Add(new UstatProductEinzeln() { Stueckzahl = 0, ArtikelName = "keine Daten vorhanden", UmsatzNetto = 0, UmsatzBrutto = 0, ArtikelNummer = "", DatumRechnung = DateTime.Today });
            }

            return returnList.OrderBy(o => o.DatumRechnung).ToList();
        }

        /// <summary>
        /// Copies each DataRow into a new instance, setting the property whose name equals the
        /// column name; columns without such a property are ignored.
        /// </summary>
        private static List<UstatProductEinzeln> ConvertToObject(DataTable dt)
        {
            var list = new List<UstatProductEinzeln>();
            foreach (DataRow row in dt.Rows)
            {
                var item = new UstatProductEinzeln();
                foreach (DataColumn column in dt.Columns)
                {
                    System.Reflection.PropertyInfo prop = typeof(UstatProductEinzeln).GetProperty(column.ColumnName);
                    if (prop != null && row[column] != DBNull.Value)
                    {
                        // Null values were skipped above, so the property keeps its default. A
                        // nullable property is converted to its underlying type, since
                        // Convert.ChangeType cannot target Nullable<T>.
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
                // A stored 0 counts as unset, so the formula runs; for the monthly rows, whose
                // price fields stay 0, it also yields 0.
                if (_umsatzNetto != 0)
                {
                    return _umsatzNetto;
                }
                // Example: price 10.00, quantity 3 and discount 5 give 30.00 × 0.95 = 28.50.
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
                // VAT is applied to the discounted net: 28.50 at 19 percent gives 33.915, which
                // rounds away from zero to 33.92.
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

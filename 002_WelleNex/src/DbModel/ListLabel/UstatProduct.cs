using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    using Product = WelleNex.DbModel.TableDescription.Product;
    /// <summary>
    /// Class UstatProduct.
    /// </summary>
    class UstatProduct
    {
        /// <summary>
        /// Inits the specified von.
        /// </summary>
        /// <param name="von">The von.</param>
        /// <param name="bis">The bis.</param>
        /// <param name="top">The top.</param>
        /// <param name="artikelgruppe">The artikelgruppe.</param>
        /// <param name="type">The type.</param>
        /// <param name="produkt">The product.</param>
        public UstatProduct(DateTime? von, DateTime? bis, int top, string artikelgruppe, DruckJobStatistik type, Product produkt = null)
        {
            // Every sub-list is built on each construction; each factory checks type itself and
            // returns only its placeholder row when the type is not its own.
            ProdukteEinzeln = UstatProductEinzeln.CreateUstatProductEinzeln(von, bis,type, produkt);
            ProdukteGruppeSummiert = UstatProductGruppeSummiert.CreateUstatProductSumGroup(von, bis,type, artikelgruppe);
            ProdukteProGruppe = UstatProduktProGruppe.CreateUstatProductPerGroup(von, bis,type,artikelgruppe);
            // Only the best-articles list takes top; the other lists ignore it.
            ProdukteBeste = UstatProductBest.CreateUstatProductBest(von, bis, top, artikelgruppe,type);
        }

        /// <summary>
        /// Gets or sets the produkte einzeln.
        /// </summary>
        public List<UstatProductEinzeln> ProdukteEinzeln { get; set; }

        /// <summary>
        /// Gets the liste der besten artikel.
        /// </summary>
        public List<UstatProductBest> ProdukteBeste { get; set; }

        /// <summary>
        /// Gets or sets the produkte gruppe summiert.
        /// </summary>
        public List<UstatProductGruppeSummiert> ProdukteGruppeSummiert { get; set; }

        /// <summary>
        /// Gets or sets the produkte pro gruppe.
        /// </summary>
        public List<UstatProduktProGruppe> ProdukteProGruppe { get; set; }
    }
    /// <summary>
    /// Class UstatProductBest.
    /// </summary>
    class UstatProductBest
    {
        /// <summary>
        /// The templist
        /// </summary>
        static List<UstatProductBest> _templist = new List<UstatProductBest>();
        /// <summary>
        /// The bestlist
        /// </summary>
        static List<UstatProductBest> _bestlist = new List<UstatProductBest>();
        /// <summary>
        /// The SQL string
        /// </summary>
        private static string sqlstring = "SELECT DokumentRechnungPosition.ID_Product, DokumentRechnung.Datum, Product.Name AS ArtikelName, DokumentRechnungPosition.Menge AS Stueckzahl, DokumentRechnungPosition.RabattProzent," +
                                          " DokumentRechnungPosition.MwStProzent, Product.CodeNr AS ArtikelNummer, Product.Category AS ArtikelGruppe, DokumentRechnungPosition.EinzelpreisNetto, Product.PurchasePrice AS EinkaufsPreis" +
                                          " FROM DokumentRechnung INNER JOIN (DokumentRechnungPosition INNER JOIN Product ON DokumentRechnungPosition.ID_Product = Product.ID) ON DokumentRechnung.ID = DokumentRechnungPosition.ID_DokumentRechnung WHERE (((DokumentRechnungPosition.IsAlternativposition)=False) AND ((DokumentRechnung.Status)<>2));";

    /// <summary>
    /// Creates the ustat product best.
    /// </summary>
    internal static List<UstatProductBest> CreateUstatProductBest(DateTime? von, DateTime? bis, int top, string artikelgruppe, DruckJobStatistik type)
    {
        // Both lists start empty so that any report type other than best articles falls through to
        // the placeholder row below.
        List<UstatProductBest> tlist = new List<UstatProductBest>();
        List<UstatProductBest> rlist = new List<UstatProductBest>();
        if (type == DruckJobStatistik.BesteArtikel)
        {
            // The query drops alternative positions and invoices with status 2; every other filter
            // is applied in memory afterwards.
            var table = DalBase.SQL_select_DataTable(sqlstring);
            tlist = ConvertToObject(table);

            // Without rows the grouping is skipped, and the placeholder below is returned.
            if (tlist.Count() > 0)
            {


                if (!string.IsNullOrEmpty(artikelgruppe))
                {
                    // The article group must match exactly, including case; a null or empty group
                    // means all groups.
                    tlist = tlist.Where(w => w.ArtikelGruppe == artikelgruppe).ToList();
                }

                // The date range applies only when both bounds are given; both bounds are
                // inclusive, and the full invoice date with its time is compared.
                if (von != null && bis != null)
                {
                    tlist = tlist.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList();
                }


                // Positions are summed per product. Revenue is read through the getters, so each
                // position contributes its computed value before the totals are stored.
                rlist = tlist.GroupBy(g => g.ID_Product).Select(cl => new UstatProductBest
                {
                    UmsatzBrutto = cl.Sum(s => s.UmsatzBrutto),
                    UmsatzNetto = cl.Sum(s => s.UmsatzNetto),
                    Stueckzahl = cl.Sum(s => s.Stueckzahl),
                    ArtikelGruppe = cl.FirstOrDefault().ArtikelGruppe,
                    ArtikelName = cl.FirstOrDefault().ArtikelName,
                    ID_Product = cl.FirstOrDefault().ID_Product,
                    ArtikelNummer = cl.FirstOrDefault().ArtikelNummer,
                    Datum = cl.FirstOrDefault().Datum,
                    EinzelpreisNetto = cl.FirstOrDefault().EinzelpreisNetto,
                    MwStProzent = cl.FirstOrDefault().MwStProzent,
                    RabattProzent = cl.FirstOrDefault().RabattProzent,
                    EinkaufsPreis = cl.FirstOrDefault().EinkaufsPreis
                }).ToList();
            }
        }
        // The placeholder is returned unsorted and regardless of top, so even top 0 yields one row
        // here.
        if (rlist.Count == 0)
        {
            rlist.Add(new UstatProductBest
            {
                ID_Product =  0,
                Stueckzahl =  0,
                ArtikelName = "keine Artikel gefunden",
                ArtikelNummer =  "",
                ArtikelGruppe =  "",
                EinzelpreisNetto =  0,
                RabattProzent =  0,
                MwStProzent =  0,
                EinkaufsPreis =  0,
                Datum =  DateTime.Today
            });
                return rlist;
        }

        // The top articles by net revenue; a top of 0 or less gives an empty list, and a top above
        // the count returns all products.
        return rlist.OrderByDescending(o=> o.UmsatzNetto).Take(top).ToList();
    

    }

        /// <summary>
        /// Convert Datatable to Object list.
        /// </summary>
        private static List<UstatProductBest> ConvertToObject(System.Data.DataTable dt)
        {
            var templist = new List<UstatProductBest>();
            // Columns map to properties by exact name; UmsatzNetto and UmsatzBrutto are not
            // selected and stay at 0, so their getters compute them.
            foreach (System.Data.DataRow row in dt.Rows)
            {
                UstatProductBest item = new UstatProductBest();
                foreach (System.Data.DataColumn field in dt.Columns)
                {
                    PropertyInfo propertyInfo = typeof(UstatProductBest).GetProperty(field.ColumnName);
                    if (propertyInfo != null)
                    {
                        // DBNull values are skipped and the property keeps its default value.
                        if (row[field] != DBNull.Value)
                        {
                            Type convertTo = Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType;
                            propertyInfo.SetValue(item, Convert.ChangeType(row[field], convertTo), null);
                        }
                    }
                }
                templist.Add(item);
            }
            return templist;


        }

        /// <summary>
        /// Gets or sets the ID of the Product.
        /// </summary>
        public int ID_Product { get; set; }

        /// <summary>
        /// Gets or sets the Stueckzahl.
        /// </summary>
        public decimal Stueckzahl { get; set; }

        /// <summary>
        /// Gets or sets the Artikelname.
        /// </summary>
        public string ArtikelName { get; set; }

        /// <summary>
        /// Gets or sets the Artikelgruppe.
        /// </summary>
        public string ArtikelGruppe { get; set; }

        /// <summary>
        /// Gets or sets the artikel nummer.
        /// </summary>
        public string ArtikelNummer { get; set; }

        /// <summary>
        /// Gets or sets the EinzelpreisNetto.
        /// </summary>
        public decimal EinzelpreisNetto { get; set; }

        /// <summary>
        /// Gets or sets the Rabatt%.
        /// </summary>
        public decimal RabattProzent { get; set; }

        /// <summary>
        /// Gets or sets the MwSt%.
        /// </summary>
        public decimal MwStProzent { get; set; }

        /// <summary>
        /// Gets or sets the Datum.
        /// </summary>
        public DateTime Datum { get; set; }

        /// <summary>
        /// The umsatz netto
        /// </summary>
        private decimal _umsatzNetto;
        /// <summary>
        /// Gets or sets the UmsatzNetto.
        /// </summary>
        public decimal UmsatzNetto
        {
            // A stored value of 0 is treated as unset, so an explicit 0 is never returned; the
            // value is computed from price, quantity and discount instead.
            get
            {
                if (this._umsatzNetto != 0)
                { return this._umsatzNetto; }
                else
                {
                    // Example: price 10.00, quantity 3, discount 10 gives 10 × 3 × 0.9 = 27.00,
                    // rounded to cents with halves away from zero.
                    return Math.Round(this.EinzelpreisNetto * this.Stueckzahl * (1 - (this.RabattProzent / 100)), 2, MidpointRounding.AwayFromZero);
                }
            }

            set { _umsatzNetto = value; }
        }

        /// <summary>
        /// The umsatz brutto
        /// </summary>
        private decimal _umsatzBrutto;
        /// <summary>
        /// Gets or sets the UmsatzBrutto.
        /// </summary>
        public decimal UmsatzBrutto
        {
            // As with net revenue, 0 means unset and the gross value is then computed.
            get
            {
                if (this._umsatzBrutto != 0)
                { return this._umsatzBrutto; }
                else
                {
                    // Example: net 27.00 with 19 percent VAT gives 27 × 1.19 = 32.13; the rounding
                    // happens once at the end, not after the net step.
                    return Math.Round(this.EinzelpreisNetto * this.Stueckzahl * (1 - (this.RabattProzent / 100)) * (1 + (this.MwStProzent / 100)), 2,
                        MidpointRounding.AwayFromZero);
                }

            }

            set { _umsatzBrutto = value; }
        }

        /// <summary>
        /// Gets or sets the EinkaufsPreis.
        /// </summary>
        public decimal EinkaufsPreis { get; set; }
    }

}

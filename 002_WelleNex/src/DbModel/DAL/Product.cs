using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.Dokumente;

namespace WelleNex.DbModel.DAL
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// Data access layer für Artikel
    /// </summary>
    public static class Product
    {
        private static readonly DalTable<TableDescription.Product> table =
            new DalTable<TableDescription.Product>("Product");

        private static readonly DalTable<TableDescription.ProductPrice> preise =
            new DalTable<TableDescription.ProductPrice>("ProductPrice");

        /// <summary>
        /// Liest alle Datensätze
        /// </summary>
        public static ObservableCollection<TableDescription.Product> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Speichert, fügt ein oder löscht den Artikel; den Lagerbestand ändert es nur mit
        /// updateStockTot, einen neuen Artikel legt es mit seinem Bestand an.
        /// </summary>
        /// <returns>ID des Datensatzes</returns>
        public static int UpdateInsertDelete(TableDescription.Product product, bool updateStockTot = false)
        {
            return updateStockTot ? DalBase.UpdateInsertDelete(table.TableName, product) : DalBase.UpdateInsertDelete(table.TableName, product, "StockTot");
        }

        /// <summary>
        /// Löscht einen Artikel mit seinen Preisen
        /// </summary>
        public static void Delete(TableDescription.Product product)
        {
            product._DELETE = true;
            UpdateInsertDeleteMitPreisen(product);
        }

        /// <summary>
        /// Speichert, fügt ein oder löscht den Artikel wie UpdateInsertDelete, mit seinen Preisen:
        /// gespeicherte Preise, die er nicht mehr hat, werden gelöscht. Ein neuer Artikel ohne
        /// Nummer bekommt die nächste Artikelnummer; trägt er die nächste Nummer, ist sie vergeben.
        /// </summary>
        /// <returns>ID des Datensatzes</returns>
        public static int UpdateInsertDeleteMitPreisen(TableDescription.Product product)
        {
            if (product.ID == 0 && !product._DELETE)
            {
                VergibArtikelnummer(product);
            }

            var gespeichertePreise = product.ID == 0
                ? Enumerable.Empty<TableDescription.ProductPrice>()
                : DalBase.SQL_select<TableDescription.ProductPrice>("SELECT * FROM [ProductPrice] WHERE ID_Product = ?", product.ID);
            product.ID = UpdateInsertDelete(product);

            foreach (var alterPreis in gespeichertePreise.Where(alt => product._DELETE || product.Productprices.All(preis => preis.ID != alt.ID)))
            {
                alterPreis._DELETE = true;
                preise.UpdateInsertDelete(alterPreis);
            }
            if (!product._DELETE)
            {
                foreach (var preis in product.Productprices)
                {
                    preis.ID_Product = product.ID;
                    preise.UpdateInsertDelete(preis);
                }
            }
            StaticTables.ProductPrices.Refresh();
            return product.ID;
        }

        private static void VergibArtikelnummer(TableDescription.Product product)
        {
            // Im Netzwerk vergeben auch andere Arbeitsplätze Nummern
            if (Settings.Instance.NetworkInUse == "1")
            {
                Settings.Instance.RefreshNummern();
            }
            var naechsteNummer = new Hochzaehlen(Settings.Instance.ArtikelnummerNn).Increment();
            if (product.CodeNr == null || string.IsNullOrWhiteSpace(product.CodeNr.Value))
            {
                product.CodeNr = new TableDescription.NumberString(naechsteNummer);
            }
            if (product.CodeNr.Value == naechsteNummer)
            {
                Settings.Instance.ArtikelnummerNn = naechsteNummer;
            }
        }
    }
}

/*
 * Runs a Product with its ProductPrice rows through the DAL in a TestDatenbank: insert, edit
 * through a clone, delete, and assignment of the next article number from the counter
 * Settings.Instance.ArtikelnummerNn, including moving the photo file to its ID-based name.
 */
using System.IO;
using System.Linq;
using WelleNex.DbModel.DAL;
using WelleNex.Dokumente;
using Xunit;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    using Settings = WelleNex.Einstellungen.Settings;

    public class ProduktTests
    {
        /// <summary>
        /// Reads the stored prices directly with SQL instead of through the Product object, ordered
        /// by ID, which is insertion order.
        /// </summary>
        private static TD.ProductPrice[] GespeichertePreise(int idProduct)
        {
            return DalBase.SQL_select<TD.ProductPrice>("SELECT * FROM [ProductPrice] WHERE ID_Product = ?", idProduct).OrderBy(p => p.ID).ToArray();
        }

        [Fact]
        public void Artikel_wird_mit_seinen_Preisen_angelegt_geaendert_und_geloescht()
        {
            using (new TestDatenbank())
            {
                var artikel = new TD.Product(false) { CodeNr = new TD.NumberString("A-1"), Name = "Schraube", StockTot = 5m };
                artikel.Productprices.Add(new TD.ProductPrice { ID_Customer = 3, Preis = 1.5m });
                artikel.Productprices.Add(new TD.ProductPrice { ID_Distributor = 4, Preis = 0.9m });
                // Inserts the product and both prices; afterwards artikel.ID holds the new product
                // ID used below.
                Product.UpdateInsertDeleteMitPreisen(artikel);

                Assert.Equal(new[] { 1.5m, 0.9m }, GespeichertePreise(artikel.ID).Select(p => p.Preis));

                // Bearbeitet wird eine Kopie des gelesenen Artikels, wie auf der Artikelseite
                var gelesen = Product.Get().Single();
                // The clone must carry its own price objects: changing the copy leaves the read
                // object at 1.5.
                var kopie = (TD.Product)gelesen.Clone();
                kopie.Productprices[0].Preis = 1.75m;
                kopie.Productprices.RemoveAt(1);
                Assert.Equal(1.5m, gelesen.Productprices[0].Preis);
                // Saving the copy updates the changed price and deletes the removed one, leaving
                // only the customer price 1.75.
                Product.UpdateInsertDeleteMitPreisen(kopie);

                var preis = GespeichertePreise(artikel.ID).Single();
                Assert.Equal(3, preis.ID_Customer);
                Assert.Equal(1.75m, preis.Preis);

                // Deleting the product also removes its prices.
                Product.Delete(kopie);
                Assert.Empty(Product.Get());
                Assert.Empty(GespeichertePreise(artikel.ID));
            }
        }

        [Fact]
        public void Neuer_Artikel_vergibt_die_naechste_Nummer_und_nimmt_das_Foto_der_Kopie_mit()
        {
            using (new TestDatenbank())
            {
                Settings.Instance.ArtikelnummerNn = "ART-0009";
                // Die Kopie trägt die nächste Nummer und ihr Foto liegt unter der ID 0
                var kopie = new TD.Product(false) { Name = "Bolzen", CodeNr = new TD.NumberString(new Hochzaehlen(Settings.Instance.ArtikelnummerNn).Increment()) };
                Directory.CreateDirectory(Path.GetDirectoryName(TD.Product.Fotodatei(0)));
                File.WriteAllText(TD.Product.Fotodatei(0), "foto");
                // An unsaved product keeps its photo under ID 0. The path is taken before saving
                // because the ID, and with it PhotoPath, changes on insert.
                var foto = kopie.PhotoPath;

                Product.UpdateInsertDeleteMitPreisen(kopie);
                // Moves the photo to the path for the new ID, so the ID-0 file no longer exists.
                kopie.SpeichereFoto(foto);

                // Saving a product that carries the next number advances the counter to that
                // number.
                Assert.Equal("ART-0010", Settings.Instance.ArtikelnummerNn);
                Assert.Equal(TD.Product.Fotodatei(kopie.ID), kopie.PhotoPath);
                Assert.Equal("foto", File.ReadAllText(kopie.PhotoPath));
                Assert.False(File.Exists(TD.Product.Fotodatei(0)));

                var ohneNummer = new TD.Product(false) { Name = "Mutter" };
                // A product without a number receives the next one from the counter, ART-0011, and
                // the counter follows.
                Product.UpdateInsertDeleteMitPreisen(ohneNummer);
                Assert.Equal("ART-0011", ohneNummer.CodeNr.Value);
                Assert.Equal("ART-0011", Settings.Instance.ArtikelnummerNn);
            }
        }
    }
}

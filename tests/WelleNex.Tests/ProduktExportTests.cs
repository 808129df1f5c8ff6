/*
 * Runs two products through the export/import round trip: they are converted to a DataTable with
 * user-readable headers, written as CSV and imported into a TestDatenbank, then read back through
 * the DAL. The names contain a semicolon and double quotes so the CSV quoting is exercised, and
 * the fractional prices and stock check decimal formatting in both directions.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using WelleNex.Apps.Import;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using WelleNex.Services;
using Xunit;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    using Settings = WelleNex.Einstellungen.Settings;

    public class ProduktExportTests
    {
        /// <summary>
        /// The same German culture is used for writing and importing, so decimal commas are read
        /// the way they were written.
        /// </summary>
        private static readonly CultureInfo Deutsch = new CultureInfo("de-DE");

        [Fact]
        public void Exportierte_Artikel_kommen_beim_Import_mit_Nummer_Name_Preis_und_Bestand_zurueck()
        {
            var artikel = new[]
            {
                new TD.Product { ID = 7, CodeNr = new TD.NumberString("A-0001"), Name = "Schraube; M4", PurchasePrice = 1.25m, StockTot = 100m },
                new TD.Product { ID = 8, CodeNr = new TD.NumberString("A-0002"), Name = "Mutter \"groß\"", PurchasePrice = 0.5m, StockTot = 7.5m }
            };
            var tabelle = DataTableConverter.ConvertDataToDataTableWithUserReadableHeaders(artikel, DataTableConverter.ConvertType.Default);

            using (var db = new TestDatenbank())
            {
                var datei = Path.Combine(db.Wurzel, "artikel.csv");
                CsvDatei.Schreibe(tabelle, datei, Deutsch);

                // Importiere returns the number of imported rows.
                Assert.Equal(2, ProduktImport.Importiere(datei, Deutsch));

                // Sorted by number so the comparison does not depend on the order the import
                // stored the rows.
                var gelesen = DbModel.DAL.Product.Get().OrderBy(p => p.CodeNr.Value).ToList();
                Assert.Equal(new[] { "A-0001", "A-0002" }, gelesen.Select(p => p.CodeNr.Value));
                Assert.Equal(new[] { "Schraube; M4", "Mutter \"groß\"" }, gelesen.Select(p => p.Name));
                Assert.Equal(new[] { 1.25m, 0.5m }, gelesen.Select(p => p.PurchasePrice));
                Assert.Equal(new[] { 100m, 7.5m }, gelesen.Select(p => p.StockTot));
            }
        }
    }
}

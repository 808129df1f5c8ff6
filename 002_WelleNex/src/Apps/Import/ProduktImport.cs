/*
 * Reads a CSV table and turns each row into a new Product. Each column is matched to a settable
 * property by the property's name or by its readable heading, both compared without regard to
 * case. Each matched, non-blank cell is trimmed and converted by Wert. The product is then saved
 * with its prices and counted. After all rows, the product cache is refreshed once.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using WelleNex.Services;

namespace WelleNex.Apps.Import
{
    /// <summary>
    /// Liest Artikel aus einer CSV-Datei, wie sie der Export schreibt, und legt sie als neue
    /// Artikel an. Spalten heißen wie die Eigenschaften oder wie ihre lesbaren Überschriften;
    /// ein Artikel ohne Nummer bekommt die nächste Artikelnummer.
    /// </summary>
    public static class ProduktImport
    {
        /// <returns>Anzahl der angelegten Artikel</returns>
        public static int Importiere(string pfad, CultureInfo kultur)
        {
            var tabelle = CsvDatei.Lese(pfad);
            // ID is never set from the file, so every product keeps the ID it is created with.
            var properties = DataTableConverter.Spalten(DataTableConverter.ConvertType.Default).Where(p => p.Name != "ID").ToList();
            var anzahl = 0;
            foreach (DataRow zeile in tabelle.Rows)
            {
                var product = new Product();
                foreach (DataColumn spalte in tabelle.Columns)
                {
                    var property = properties.FirstOrDefault(p => string.Equals(p.Name, spalte.ColumnName, StringComparison.OrdinalIgnoreCase) ||
                                                                  string.Equals(DataTableConverter.Ueberschrift(p.Name), spalte.ColumnName, StringComparison.OrdinalIgnoreCase));
                    // A cell that is not a string, such as DBNull, counts as blank and leaves the
                    // property at its default.
                    var text = zeile[spalte] as string;
                    if (property == null || string.IsNullOrWhiteSpace(text))
                        continue;
                    property.SetValue(product, Wert(text.Trim(), property.PropertyType, kultur), null);
                }

                // Each row is saved as soon as it is built; an exception in a later row leaves
                // earlier rows saved and reaches the caller without a count.
                DbModel.DAL.Product.UpdateInsertDeleteMitPreisen(product);
                anzahl++;
            }
            StaticTables.Products.Refresh();
            return anzahl;
        }

        private static object Wert(string text, Type typ, CultureInfo kultur)
        {
            // A nullable property converts like its underlying type, so "decimal?" parses as
            // decimal.
            typ = Nullable.GetUnderlyingType(typ) ?? typ;
            if (typ == typeof(NumberString))
                return new NumberString(text);
            if (typ == typeof(string))
                return text;
            // Enum.Parse accepts member names (case-sensitive) or numbers, so "2" gives the member
            // with value 2.
            if (typ.IsEnum)
                return Enum.Parse(typ, text);
            // Other types use the given culture, so with a German culture "1,5" becomes 1.5; a
            // text that cannot be converted throws and ends the import.
            return Convert.ChangeType(text, typ, kultur);
        }
    }
}

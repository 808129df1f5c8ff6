/*
 * Turns a sequence of products into a DataTable, with columns taken by reflection from Product's
 * public read/write properties of simple type. Spalten picks those properties, and Spaltentyp maps
 * each to a column type. ConvertToDataTable fills one row per product. The Print mode drops ID.
 * The header variant runs the same conversion and then renames each column through Ueberschrift.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Services
{
    /// <summary>
    /// Macht aus Artikeln eine DataTable: eine Spalte je einfacher Eigenschaft (Nummern als Text),
    /// eine Zeile je Artikel. Für den Druck ohne den internen Schlüssel ID.
    /// </summary>
    public static class DataTableConverter
    {
        public enum ConvertType
        {
            Default,
            Print
        }

        public static DataTable ConvertToDataTable(IEnumerable<Product> products, ConvertType convertType)
        {
            var tabelle = new DataTable("Product");
            // The same property list builds the columns and fills each row, so values always land
            // in the column of their property.
            var properties = Spalten(convertType);
            foreach (var property in properties)
                tabelle.Columns.Add(property.Name, Spaltentyp(property.PropertyType));

            // A null sequence gives an empty table that still has all its columns.
            foreach (var product in products ?? Enumerable.Empty<Product>())
            {
                var zeile = tabelle.NewRow();
                foreach (var property in properties)
                {
                    var wert = property.GetValue(product, null);
                    // Null becomes DBNull.Value, and a NumberString is stored as its ToString text
                    // to match its string column; any other value goes in unchanged.
                    zeile[property.Name] = wert == null ? DBNull.Value : (wert is NumberString ? wert.ToString() : wert);
                }
                tabelle.Rows.Add(zeile);
            }
            return tabelle;
        }

        /// <summary>
        /// Wie ConvertToDataTable, die Spalten mit lesbaren Überschriften; null, wenn es nichts zu
        /// exportieren gibt.
        /// </summary>
        public static DataTable ConvertDataToDataTableWithUserReadableHeaders(IEnumerable<Product> products, ConvertType convertType)
        {
            // Null and empty input both return null here, unlike ConvertToDataTable, which returns
            // an empty table.
            if (products == null || !products.Any())
                return null;

            var tabelle = ConvertToDataTable(products, convertType);
            // Columns are renamed after the rows are filled, since the rows are filled by property
            // name.
            foreach (DataColumn spalte in tabelle.Columns)
                spalte.ColumnName = Ueberschrift(spalte.ColumnName);
            return tabelle;
        }

        /// <summary>
        /// Die lesbare Überschrift einer Artikel-Eigenschaft; unbekannte behalten ihren Namen.
        /// </summary>
        public static string Ueberschrift(string eigenschaft)
        {
            // For example, "StockTot" becomes Strings.LAGERBESTAND, while a property such as "ID"
            // keeps its own name as the header.
            switch (eigenschaft)
            {
                case "CodeNr":
                    return Strings.NUMMER;
                case "Name":
                    return Strings.NAME;
                case "Category":
                    return Strings.KATEGORIE;
                case "PurchasePrice":
                    return Strings.EINKAUFSPREIS;
                case "StockTot":
                    return Strings.LAGERBESTAND;
                default:
                    return eigenschaft;
            }
        }

        /// <summary>
        /// Die Eigenschaften, die Spalten werden: lesbar und schreibbar, von einfachem Typ.
        /// </summary>
        public static List<PropertyInfo> Spalten(ConvertType convertType)
        {
            // Leaves out indexers, the "_DELETE" property, read-only or write-only properties and
            // complex types; in Print mode ID is dropped as well.
            return typeof(Product).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.Name != "_DELETE")
                .Where(p => IstEinfach(p.PropertyType))
                .Where(p => convertType != ConvertType.Print || p.Name != "ID")
                .ToList();
        }

        private static bool IstEinfach(Type typ)
        {
            // Unwraps Nullable, so int? counts as int and decimal? as decimal.
            typ = Nullable.GetUnderlyingType(typ) ?? typ;
            return typ.IsPrimitive || typ.IsEnum || typ == typeof(string) || typ == typeof(decimal) || typ == typeof(DateTime) || typ == typeof(NumberString);
        }

        private static Type Spaltentyp(Type typ)
        {
            // DataColumn does not accept Nullable types, so int? becomes an int column and null
            // values are stored as DBNull. NumberString becomes string.
            typ = Nullable.GetUnderlyingType(typ) ?? typ;
            return typ == typeof(NumberString) ? typeof(string) : typ;
        }
    }
}

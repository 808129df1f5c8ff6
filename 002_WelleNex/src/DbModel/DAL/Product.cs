using System.Collections.ObjectModel;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access layer für Artikel
    /// </summary>
    public static class Product
    {
        private static readonly DalTable<TableDescription.Product> table =
            new DalTable<TableDescription.Product>("Product");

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
    }
}

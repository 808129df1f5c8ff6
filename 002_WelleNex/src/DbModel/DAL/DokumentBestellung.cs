/*
 * Loads, saves and flag-deletes purchase-order documents and their positions through a typed table
 * wrapper and DalBase. Saving an order happens in two stages: the header row, the order-number
 * counter in Settings and the document text are handled on the calling thread. One
 * BackgroundWorker then saves positions, product movements, action logs and status records, and
 * applies stock changes. That worker also keeps the shared StaticTables collections in step and
 * flags stored positions the order no longer holds. Deleting only sets _DELETE and runs the same
 * save path; the position class is a thin wrapper over its own table.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using WelleNex._Resources.Languages;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;
using WelleNex.ExceptionHandler;
using WelleNex.Dokumente;

namespace WelleNex.DbModel.DAL
{
    using Settings = WelleNex.Einstellungen.Settings;

    #region DOKUMENT BESTELLUNG

    public static class DokumentBestellung
    {
        private static readonly DalTable<TableDescription.DokumentBestellung> table = new DalTable<TableDescription.DokumentBestellung>("DokumentBestellung");



        /// <summary>
        /// Get all entries with a higher id
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<TableDescription.DokumentBestellung> GetHigherIdThan(int id)
        {
            return table.Get("ID > "+id);
        }

        /// <summary>
        /// Checksum über den zu verwaltende table
        /// </summary>
        /// <returns></returns>
        public static long Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// Get all entries in the DataBase
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDataTable(int idCustomer = -1)
        {
            return Dokument.GetDataTable(table.TableName, idCustomer);
        }

        /// <summary>
        /// Get the information of a Dokument-Bestellung by using an id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TableDescription.DokumentBestellung First(int id)
        {
            // Returns the first matching row, or null when no row has this id.
            var bestellungen = Get(id);
            TableDescription.DokumentBestellung bestellung = null;
            if (bestellungen.Count > 0)
            {
                bestellung = bestellungen[0];
            }
            return bestellung;
        }

        /// <summary>
        /// Get the information of a Dokument-Bestellung by using an id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ObservableCollection<TableDescription.DokumentBestellung> Get(int id = -1)
        {
            // The default -1 leaves out the WHERE clause, so Get() returns every row; any other id
            // becomes a numeric equality filter because it is an int.
            string sqlstring = "SELECT * FROM " + table.TableName;

            if (id != -1)
                sqlstring += " WHERE ID = " + id;

            var bestellungen = DalBase.SQL_select<TableDescription.DokumentBestellung>(sqlstring);

            return new ObservableCollection<TableDescription.DokumentBestellung>(bestellungen);
        }

        /// <summary>
        /// Setzt eine Bestellung auf Pending für die Löschung und führt danach eine Update Insert Delete aus.
        /// </summary>
        /// <param name="bestellung"></param>
        public static void Delete(TableDescription.DokumentBestellung bestellung)
        {
            // The row is not removed here: the flag makes UpdateInsertDelete delete the document
            // text, and the background stage flags each position for deletion too.
            bestellung._DELETE = true;
            DokumentBestellung.UpdateInsertDelete(bestellung);
        }

        /// <summary>
        /// Update or Insert a Dokument-Bestellung by using a Dokument-Bestellung-Object
        /// </summary>
        /// <param name="bestellung"></param>
        /// <returns></returns>
        public static int UpdateInsertDelete(TableDescription.DokumentBestellung bestellung)
        {

            // if NULL, return id = 0
            if (bestellung == null)
                return 0;

            // Both flags are captured before the save, because the background stage depends on
            // what the record was on entry: an ID of 0 means new, and the _DELETE flag means
            // removal.
            var isInsert = (bestellung.ID == 0);
            var isDelete = bestellung._DELETE;

            if (isInsert)
            {
                // The subject is only compared with a freshly generated one; a mismatch shows a
                // warning, and the save still continues.
                if (bestellung.Betreff.Value != bestellung.CreateBetreff().Value)
                    MessageBox.Show(Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);

                // The counter is built from the current stored number, incremented, and written
                // back, so the next new order starts from the advanced value.
                Hochzaehlen hochzaehler = new Hochzaehlen(Settings.Instance.NummerBestellung);
                hochzaehler.Increment();

                Settings.Instance.NummerBestellung = hochzaehler.SourceString;
            }

            if (isDelete)
                bestellung.DeleteDokumentText();

            // The id returned here is the one handed to the positions and product movements in the
            // worker, which links their rows to this order.
            var id = DalBase.UpdateInsertDelete(table.TableName, bestellung);

            // The text is saved after the header row so it follows the row's save; on delete it
            // was removed before that save instead.
            if (!isDelete)
                bestellung.SaveDokumentText();

            // Stückerl 3!
            BackgroundWorker worker3 = new BackgroundWorker();
            worker3.DoWork += (sender, args) =>
            {
                // Activate is paired with End in RunWorkerCompleted, which runs after DoWork
                // finishes, whether it returns early or the catch block has handled an exception.
                BackgroundWorkerHandler.Activate();

                try
                {
                    foreach (var position in bestellung.Positionen.Where(position => position != null))
                    {
                        var tempPos = ((TableDescription.DokumentBestellungPosition)position);
                        tempPos.SetDokumentBestellung(id);
                        DokumentBestellungPosition.UpdateInsertDelete(tempPos);
                    }

                    foreach (var productMovement in bestellung.ProductMovements)
                    {
                        productMovement.ID_DokumentBestellung = id;

                        // Only movements with no ID yet change stock; for existing ones the new
                        // order id is set in memory and the loop moves on.
                        if (productMovement.ID > 0) continue;

                        var product =
                            StaticTables.Products.Collection.Where(p => p.ID == productMovement.ID_Product)
                                .FirstOrDefault();

                        // A movement whose product is not in the shared collection is still saved,
                        // but no stock total is changed. Example: StockTot 10 with an incoming
                        // Quantity 5 becomes 15; an outgoing Quantity 3 becomes 7.
                        if (product != null)
                        {
                            if (productMovement.Incoming)
                                product.StockTot += productMovement.Quantity;
                            else
                                product.StockTot -= productMovement.Quantity;

                            Product.UpdateInsertDelete(product, updateStockTot: true);
                        }

                        ProductMovement.UpdateInsertDelete(productMovement);

                        // The Contains check keeps the shared collection free of duplicates when
                        // the same order is saved again.
                        if (!StaticTables.ProductMovements.Collection.Contains(productMovement))
                            StaticTables.ProductMovements.Collection.Add(productMovement);
                    }

                    // Only action logs whose Source_ID_DokumentBestellung equals this purchase
                    // order's ID are saved and synced.
                    foreach (var dokActionLog in bestellung.ActionLog.Where(dokActionLog => dokActionLog != null && dokActionLog.Source_ID_DokumentBestellung == bestellung.ID))
                    {
                        ActionLog.UpdateInsertDelete(dokActionLog);

                        if (dokActionLog._DELETE)
                        {
                            if (StaticTables.Actionlog.Collection.Contains(dokActionLog))
                                StaticTables.Actionlog.Collection.Remove(dokActionLog);
                        }
                        else
                        {
                            if (!StaticTables.Actionlog.Collection.Contains(dokActionLog))
                                StaticTables.Actionlog.Collection.Add(dokActionLog);
                        }
                    }

                    // Each status record is saved, then added to or removed from the shared
                    // collection according to its own _DELETE flag, so the in-memory list matches
                    // what was written.
                    foreach (var status in bestellung.DokumentStatus.Where(status => status != null))
                    {
                        DatensatzInformation.UpdateInsertDelete(status);
                        if (status._DELETE)
                        {
                            if (StaticTables.DatensatzInformationen.Collection.Contains(status))
                                StaticTables.DatensatzInformationen.Collection.Remove(status);
                        }
                        else
                        {
                            if (!StaticTables.DatensatzInformationen.Collection.Contains(status))
                                StaticTables.DatensatzInformationen.Collection.Add(status);
                        }
                    }

                    // A new order has no stored positions to compare against, so the worker stops
                    // after the log and status records.
                    if (isInsert)
                        return;

                    // we need to mark the database positions for deletion, as this entry wont get deleted on our backup (only marked) 
                    if (isDelete)
                    {
                        // Every in-memory position of a deleted order is flagged and saved, so its
                        // stored positions are marked deleted along with the header.
                        foreach (var position in bestellung.Positionen.Where(position => position != null))
                        {
                            position._DELETE = true;
                            DokumentBestellungPosition.UpdateInsertDelete((TableDescription.DokumentBestellungPosition)position); // Marked for deletion
                        }
                    }

                    var database = First(bestellung.ID);
                    // A deleted purchase order has no stored row left to compare against
                    if (database == null)
                        return;

                    // A stored position whose ID matches no in-memory position is flagged deleted.
                    // Example: stored IDs 4, 5, 6 against in-memory IDs 4 and 6 flags position 5.
                    foreach (var altePosition in database.Positionen.Where(
                               altePosition => bestellung.Positionen.All(neuePosition => neuePosition.ID != altePosition.ID))
                           )
                    {
                        altePosition._DELETE = true;
                        DokumentBestellungPosition.UpdateInsertDelete((TableDescription.DokumentBestellungPosition)altePosition);
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged with the order subject and passed on to the exception
                    // handler, so a failing background save does not stop the worker's completion
                    // handler.
                    Logger.Warning("BGW-TC - DAL.DokumentBestellung " + bestellung.Betreff + "Fehler: " + e);
                    Handler.HandleException(e);
                }
            };
            worker3.RunWorkerCompleted += (sender, args) => BackgroundWorkerHandler.End();
            worker3.RunWorkerAsync();
            // The value returned is the order's ID property as it stands after the header save,
            // not the id variable from that call.
            return bestellung.ID;
        }


        public static TableDescription.DokumentBestellung GetOne(int id)
        {
            // SingleOrDefault gives null when no row matches.
            return table.Get("ID = " + id).SingleOrDefault();
        }


    }

    #endregion

    #region DOKUMENT BESTELLUNG - POSITION

    public static class DokumentBestellungPosition
    {
        /// <summary>
        /// The position table has the same shape as the order table, but its rows are saved one at
        /// a time through DalBase.
        /// </summary>
        private static readonly DalTable<TableDescription.DokumentBestellungPosition> table = new DalTable<TableDescription.DokumentBestellungPosition>("DokumentBestellungPosition");






        /// <summary>
        /// Get all Entries with higher id
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<TableDescription.DokumentBestellungPosition> GetHigherIdThan(int id)
        {
            // The int id becomes a numeric filter, so this returns the rows added after a known
            // highest ID.
            return table.Get("ID > "+id);
        }

        /// <summary>
        /// Checksum über den zu verwaltende table
        /// </summary>
        /// <returns></returns>
        public static long Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// Get all entries in the DataBase
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDataTable(string addWhere = "")
        {
            // addWhere is passed straight on to the shared position query and defaults to no extra
            // filter.
            return DokumentPositionen.GetDataTable(table.TableName, addWhere);
        }

        /// <summary>
        /// Get all entries in the DataBase
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<TableDescription.DokumentBestellungPosition> Get(string where = "")
        {
            // An empty where string returns every position row.
            return table.Get(where);
        }

        public static void Delete(TableDescription.DokumentBestellungPosition position)
        {
            // Sets the flag, then runs the normal save, which lets DalBase carry out the removal.
            position._DELETE = true;
            DokumentBestellungPosition.UpdateInsertDelete(position);
        }

        /// <summary>
        /// Update or Insert a Dokument-Bestellung-Position
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public static int UpdateInsertDelete(TableDescription.DokumentBestellungPosition position)
        {

            // if NULL, return id = 0

            if (position == null)
                return 0;

            // The value from the save call is not kept; the method returns the position's ID
            // property after the save.
            DalBase.UpdateInsertDelete(table.TableName, position);


            return position.ID;
        }

        public static TableDescription.DokumentBestellungPosition GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }

    }

    #endregion
}

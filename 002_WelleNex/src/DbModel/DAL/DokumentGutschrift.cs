/*
 * Reads and saves credit notes in the DokumentGutschrift table through one shared DalTable and
 * through DalBase. UpdateInsertDelete is the single write path, and Delete only sets _DELETE
 * before calling it. On the calling thread it advances the credit note number kept in the settings
 * for new documents, writes the document row and handles the document text. Two BackgroundWorkers
 * then save the positions, product movements, log entries and status records, and mirror them in
 * the StaticTables caches. Each worker waits until BackgroundWorkerHandler reports no active
 * worker, so the two runs do not overlap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;
using System.Threading;
using WelleNex.Common;

namespace WelleNex.DbModel.DAL
{
    public static class DokumentGutschrift
    {
        /// <summary>
        /// The same table instance serves every method, and its TableName also builds the raw SQL
        /// in Get and is handed to DalBase and Dokument.
        /// </summary>
        private static readonly DalTable<TableDescription.DokumentGutschrift> table = new DalTable<TableDescription.DokumentGutschrift>("DokumentGutschrift");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// The id goes into the filter text as it is, so GetHigherIdThan(10) filters on "ID &gt;
        /// 10" and returns only rows with an ID above 10.
        /// </summary>
        public static ObservableCollection<TableDescription.DokumentGutschrift> GetHigherIdThan(Int32 id)
        {
            return table.Get("ID > " + id);
        }

        /// <summary>
        /// Wraps each base Dokument in a new credit note through its constructor, keeping the list
        /// order; a null list gives an empty collection, not null.
        /// </summary>
        public static ObservableCollection<TableDescription.DokumentGutschrift> ConvertFromBase(List<TableDescription.Dokument> aDokument)
        {
            var gutschriften = new List<TableDescription.DokumentGutschrift>();
            if (aDokument != null)
            { 
                gutschriften.AddRange(aDokument.Select(oDokument => new TableDescription.DokumentGutschrift(oDokument)));
            }           

            return new ObservableCollection<TableDescription.DokumentGutschrift>(gutschriften);
        }

        /// <summary>
        /// Hands this table's name to the shared Dokument.GetDataTable; the default -1 is passed on
        /// unchanged.
        /// </summary>
        public static DataTable GetDataTable(Int32 idCustomer = -1)
        {
            return Dokument.GetDataTable(table.TableName, idCustomer);
        }

        /// <summary>
        /// Takes the first row of Get(id) or null when there is none; called with -1 it loads the
        /// whole table and returns its first row.
        /// </summary>
        public static TableDescription.DokumentGutschrift First(Int32 id)
        {
            ObservableCollection<TableDescription.DokumentGutschrift> gutschriften = Get(id);

            TableDescription.DokumentGutschrift result = null;
            if (gutschriften.Count > 0)
            {
                result = gutschriften[0];
            }
            return result;
        }

        /// <summary>
        /// With the default -1 no WHERE is added and every row is read: Get() builds "SELECT * FROM
        /// DokumentGutschrift", and Get(7) appends " WHERE ID = 7".
        /// </summary>
        public static ObservableCollection<TableDescription.DokumentGutschrift> Get(Int32 id = -1)
        {
            var sql = "SELECT * FROM " + table.TableName;
            if (id != -1)
            {
                sql += " WHERE ID = " + id;
            }
            var oList = DalBase.SQL_select<TableDescription.DokumentGutschrift>(sql);
            return new ObservableCollection<TableDescription.DokumentGutschrift>(oList);
        }

        /// <summary>
        /// Deleting is a save with _DELETE set, so text, positions and related records follow the
        /// same path as an update.
        /// </summary>
        public static void Delete(TableDescription.DokumentGutschrift gutschrift)
        {
            gutschrift._DELETE = true;
            UpdateInsertDelete(gutschrift);
        }

        /// <summary>
        /// Returns 0 for null and does nothing else. Otherwise it returns gutschrift.ID once the
        /// row is written and both workers are started, so positions and related records may still
        /// be saving when the call returns.
        /// </summary>
        public static Int32 UpdateInsertDelete(TableDescription.DokumentGutschrift gutschrift)
        {
            if (gutschrift == null)
            {
                return (0);
            }

            // Both flags are captured before any save, and the workers use these captured values;
            // an ID of 0 marks a new document.
            var insert = gutschrift.ID == 0;
            var delete = gutschrift._DELETE;
            
            if (insert)
            {
                // The stored subject is compared with a freshly built one, and a mismatch only
                // shows a warning while the save goes on.
                if (gutschrift.Betreff.Value != gutschrift.CreateBetreff().Value) 
                {
                    System.Windows.MessageBox.Show(WelleNex._Resources.Languages.Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);
                }

                // The counter lives as a string in the settings and is parsed, incremented and
                // written back once for each inserted credit note.
                var nummerGutschrift = new WelleNex.Dokumente.Hochzaehlen(WelleNex.Einstellungen.Settings.Instance.NummerGutschrift);
                nummerGutschrift.Increment();
                WelleNex.Einstellungen.Settings.Instance.NummerGutschrift = nummerGutschrift.SourceString;
            }

            if (delete)
            {
                // On delete the text is removed before the row is written; on any other save it is
                // written after the row instead.
                gutschrift.DeleteDokumentText();
            }

            // result is what DalBase returns for the row, and the workers assign it to positions
            // and movements as their document ID, while the method itself returns gutschrift.ID.
            var result = DalBase.UpdateInsertDelete(table.TableName, gutschrift);

            // The positions worker is started first, but which worker gets past the wait first
            // depends on thread timing.
            var bgwSavePositionen = new BackgroundWorker();
            bgwSavePositionen.DoWork += delegate(object sender, DoWorkEventArgs args)
            {
                try
                {
                    // The lock makes polling plus Activate one step, so only one worker at a time
                    // sees no active worker and goes on. The End call in RunWorkerCompleted
                    // balances Activate, including after an exception, because the catch keeps
                    // DoWork from throwing.
                    lock (typeof(BackgroundWorkerHandler))
                    {
                        while (BackgroundWorkerHandler.IsAnyWorkerActive)
                        {
                            Thread.Sleep(250);
                        }
                        BackgroundWorkerHandler.Activate();
                    }

                    // Null entries are skipped here and in the delete loop further down.
                    foreach (var position in gutschrift.Positionen.Where(position => position != null))
                    {
                        ((TableDescription.DokumentGutschriftPosition)position).SetIdDokumentGutschrift(result);
                        DAL.DokumentGutschriftPosition.UpdateInsertDelete((TableDescription.DokumentGutschriftPosition)position);
                    }
                   
                }
                catch (Exception ex)
                {
                    Logger.Warning("BGW-TC - " + "DAL." + "DokumentGutschrift " + gutschrift.Betreff + "Fehler: " + ex);
                    ExceptionHandler.Handler.HandleException(ex);
                }
            };
            bgwSavePositionen.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs args)
            {
                BackgroundWorkerHandler.End();
            };
            bgwSavePositionen.RunWorkerAsync();

            // The text is saved on the calling thread while the positions worker may already be
            // running.
            if (!delete)
            {
                gutschrift.SaveDokumentText();
            }
            
            // The second worker saves movements, log entries and status records; for updates and
            // deletes it also marks removed positions as deleted.
            var bgwSaveExtra = new BackgroundWorker();
            bgwSaveExtra.DoWork += delegate(object sender, DoWorkEventArgs args)
            {
                try
                {
                    lock (typeof(BackgroundWorkerHandler))
                    {
                        while (BackgroundWorkerHandler.IsAnyWorkerActive)
                        {
                            Thread.Sleep(250);
                        }
                        BackgroundWorkerHandler.Activate();
                    }

                    // Every movement gets the saved document ID, whether it is new or already
                    // stored.
                    foreach (var movement in (gutschrift.ProductMovements))
                    {
                        movement.ID_DokumentGutschrift = result;

                        var productMovementLocalCopy = movement;

                        // Stock is changed only for movements whose ID is 0 or below; movements
                        // that already have an ID are saved without touching stock. Example:
                        // StockTot 10 and Quantity 3 give 13 when Incoming is set, otherwise 7.
                        if (movement.ID <= 0)
                        {
                            
                            // The product is looked up in the cached product list, not in the
                            // database; with no match the stock step is skipped but the movement
                            // is still saved.
                            var relatedItem =
                                StaticTables.Products.Collection.FirstOrDefault(p => p.ID == movement.ID_Product);

                            if (relatedItem != null)
                            {
                                if (productMovementLocalCopy.Incoming)
                                {
                                    relatedItem.StockTot += productMovementLocalCopy.Quantity;
                                }
                                else
                                {
                                    relatedItem.StockTot -= productMovementLocalCopy.Quantity;
                                }

                                DAL.Product.UpdateInsertDelete(relatedItem, true);
                            }
                        }

                        DAL.ProductMovement.UpdateInsertDelete(movement);

                        // Contains keeps the same movement from being added to the cache twice
                        // when the document is saved again.
                        if (!StaticTables.ProductMovements.Collection.Contains(productMovementLocalCopy))
                        {
                            StaticTables.ProductMovements.Collection.Add(productMovementLocalCopy);
                        }
                    }

                    // Only log entries whose Source_ID_DokumentGutschrift matches this document's ID
                    // are written. Entries marked _DELETE are removed from the cache; all others
                    // are added if missing.
                    foreach (var dokActionLog in gutschrift.ActionLog.Where(dokActionLog => dokActionLog != null && dokActionLog.Source_ID_DokumentGutschrift == gutschrift.ID))
                    {
                        DAL.ActionLog.UpdateInsertDelete(dokActionLog);
                        var logentryLocalCopy = dokActionLog;

                        if (logentryLocalCopy._DELETE == false)
                        {
                            if (!StaticTables.Actionlog.Collection.Contains(logentryLocalCopy))
                            {
                                StaticTables.Actionlog.Collection.Add(logentryLocalCopy);
                            }
                        }
                        else
                        {
                            if (StaticTables.Actionlog.Collection.Contains(logentryLocalCopy))
                            {
                                StaticTables.Actionlog.Collection.Remove(logentryLocalCopy);
                            }
                        }
                    }

                    // Status records are saved and then added to or removed from the
                    // DatensatzInformationen cache according to their _DELETE flag, the same way
                    // as the log entries.
                    foreach (var status in (gutschrift.DokumentStatus).Where(status => status != null))
                    {
                        DAL.DatensatzInformation.UpdateInsertDelete(status);
                        var statusLocalCopy = status;

                        if (statusLocalCopy._DELETE == false)
                        {
                            if (!StaticTables.DatensatzInformationen.Collection.Contains(statusLocalCopy))
                            {
                                StaticTables.DatensatzInformationen.Collection.Add(statusLocalCopy);
                            }
                        }
                        else
                        {
                            if (StaticTables.DatensatzInformationen.Collection.Contains(statusLocalCopy))
                            {
                                StaticTables.DatensatzInformationen.Collection.Remove(statusLocalCopy);
                            }
                        }
                    }

                    // A new document has no earlier positions to compare with, so the worker stops
                    // here.
                    if (insert)
                    {
                        return;
                    }

                    // On delete every current position is marked and saved as deleted.
                    if (delete)
                    {
                        foreach (var position in gutschrift.Positionen.Where(position => position != null))
                        {
                            position._DELETE = true;
                            DAL.DokumentGutschriftPosition.UpdateInsertDelete((TableDescription.DokumentGutschriftPosition)position);
                        }
                    }

                    // The document is read back by ID so that positions held by the read-back
                    // version can be compared with the edited list.
                    var oldGutschrift = First(gutschrift.ID);

                    if (oldGutschrift == null)
                    {
                        // When no row with this ID is found, there is nothing to compare and the
                        // worker ends.
                        return;
                    }

                    // An old position is dropped when no current position has its ID. Example:
                    // read-back positions 1, 2 and 3 against current positions 1 and 3 mark
                    // position 2 as deleted and save it.
                    foreach (var position in oldGutschrift.Positionen.Where(altePosition => (gutschrift.Positionen.All(neuePosition => neuePosition.ID != altePosition.ID))))
                    {
                        position._DELETE = true;
                        DAL.DokumentGutschriftPosition.UpdateInsertDelete((TableDescription.DokumentGutschriftPosition)position);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warning("BGW-TC - " + "DAL." + "DokumentGutschrift " + gutschrift.Betreff + "Fehler: " + ex);
                    // Like the positions worker, this one also passes the error to the global
                    // handler.
                    ExceptionHandler.Handler.HandleException(ex);
                }
            };
            bgwSaveExtra.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs args)
            {
                BackgroundWorkerHandler.End();
            };
            bgwSaveExtra.RunWorkerAsync();

            return (gutschrift.ID);
        }

        /// <summary>
        /// SingleOrDefault gives null when no row matches and throws when the filter returns more
        /// than one row.
        /// </summary>
        public static TableDescription.DokumentGutschrift GetOne(Int32 id)
        {
            return (DokumentGutschrift.table.Get("ID = " + id)).SingleOrDefault();
        }
    }
}

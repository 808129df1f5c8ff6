/*
 * Reads and saves delivery notes in the DokumentLieferschein table, following the same steps as
 * the credit note save. The delivery note number in the settings is advanced on insert. The
 * document row and its text are handled on the calling thread, then two BackgroundWorkers save the
 * related records one after the other through BackgroundWorkerHandler. Unlike the credit note
 * path, every change to a StaticTables cache runs on the UI thread through the dispatcher. Only
 * movements without a stored ID are saved and cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using System.Threading;
using WelleNex.Common;

namespace WelleNex.DbModel.DAL
{
    using Settings = WelleNex.Einstellungen.Settings;

    public static class DokumentLieferschein
    {
        /// <summary>
        /// One table instance serves all methods; its TableName builds the SELECT text in Get and
        /// is passed to DalBase and Dokument.
        /// </summary>
        private static readonly DalTable<TableDescription.DokumentLieferschein> table = new DalTable<TableDescription.DokumentLieferschein>("DokumentLieferschein");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// The id is put into the filter text directly, so GetHigherIdThan(20) asks for rows with
        /// an ID above 20.
        /// </summary>
        public static ObservableCollection<TableDescription.DokumentLieferschein> GetHigherIdThan(Int32 id)
        {
            return table.Get("ID > " + id);
        }

        /// <summary>
        /// Each base Dokument becomes a delivery note through its constructor, in list order; a
        /// null list yields an empty collection.
        /// </summary>
        public static ObservableCollection<TableDescription.DokumentLieferschein> ConvertFromBase(List<TableDescription.Dokument> aDokument)
        {
            var lieferscheine = new List<TableDescription.DokumentLieferschein>();
            if (aDokument != null)
            {
                lieferscheine.AddRange(aDokument.Select(oDokument => new TableDescription.DokumentLieferschein(oDokument)));
            }
            
            return new ObservableCollection<TableDescription.DokumentLieferschein>(lieferscheine);
        }

        /// <summary>
        /// Uses the shared Dokument.GetDataTable with this table's name; the default -1 is passed
        /// on as it is.
        /// </summary>
        public static DataTable GetDataTable(Int32 idCustomer = -1)
        {
            return Dokument.GetDataTable(table.TableName, idCustomer);
        }

        /// <summary>
        /// Returns the first row of Get(id) or null; with -1 this is the first row of the whole
        /// table.
        /// </summary>
        public static TableDescription.DokumentLieferschein First(Int32 id)
        {
            ObservableCollection<TableDescription.DokumentLieferschein> lieferscheine = Get(id);

            TableDescription.DokumentLieferschein result = null;
            if (lieferscheine.Count > 0)
            {
                result = lieferscheine[0];
            }
            return result;
        }

        /// <summary>
        /// Without an id (-1) every row is read; Get(12) builds "SELECT * FROM DokumentLieferschein
        /// WHERE ID = 12".
        /// </summary>
        public static ObservableCollection<TableDescription.DokumentLieferschein> Get(Int32 id = -1)
        {
            var sql = "SELECT * FROM " + table.TableName;
            if (id != -1)
            {
                sql += " WHERE ID = " + id;
            }
            var oList = DalBase.SQL_select<TableDescription.DokumentLieferschein>(sql);
            return new ObservableCollection<TableDescription.DokumentLieferschein>(oList);
        }

        /// <summary>
        /// A delete is a save with _DELETE set, so text, positions and related records go through
        /// UpdateInsertDelete.
        /// </summary>
        public static void Delete(TableDescription.DokumentLieferschein lieferschein)
        {
            lieferschein._DELETE = true;
            UpdateInsertDelete(lieferschein);
        }

        /// <summary>
        /// Returns 0 for null. Otherwise returns lieferschein.ID right after starting both workers,
        /// before the positions and related records are finished.
        /// </summary>
        public static Int32 UpdateInsertDelete(TableDescription.DokumentLieferschein lieferschein)
        {
            if (lieferschein == null)
            {
                return (0);
            }

            // Captured once before saving, so later steps and both workers see the state the
            // document had on entry; an ID of 0 means new.
            var insert = (lieferschein.ID == 0);
            var delete = (lieferschein._DELETE);
            
            if (insert)
            {
                // A subject that differs from the freshly built one only triggers a warning, and
                // the insert still goes ahead.
                if (lieferschein.Betreff.Value != lieferschein.CreateBetreff().Value) 
                {
                    MessageBox.Show(Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);
                }

                // The delivery note counter is read from its settings string, incremented and
                // stored back, once per insert.
                var nummerLieferschein = new Hochzaehlen(Settings.Instance.NummerLieferschein);
                nummerLieferschein.Increment();
                Settings.Instance.NummerLieferschein = nummerLieferschein.SourceString;
            }

            if (delete)
            {
                // The text is deleted before the row is written on delete and saved after it on
                // other saves.
                lieferschein.DeleteDokumentText();
            }

            // The workers use this returned value as the document ID for positions and movements,
            // while the method returns lieferschein.ID.
            var result = DalBase.UpdateInsertDelete(table.TableName, lieferschein);

            // This worker and the extras worker are started in this order, but thread timing
            // decides which one passes the wait first.
            var bgwSavePositionen = new BackgroundWorker();
            bgwSavePositionen.DoWork += delegate(object sender, DoWorkEventArgs args)
            {
                try
                {
                    // Workers wait for each other by polling every 250 ms. The lock makes the check
                    // and Activate one step, so only one worker passes the check. End runs in
                    // RunWorkerCompleted, so the count is released even when DoWork failed.
                    lock (typeof(BackgroundWorkerHandler))
                    {
                        while (BackgroundWorkerHandler.IsAnyWorkerActive)
                        {
                            Thread.Sleep(250);
                        }
                        BackgroundWorkerHandler.Activate();
                    }

                    foreach (var position in lieferschein.Positionen.Where(position => position != null))
                    {
                        ((TableDescription.DokumentLieferscheinPosition)position).SetDokumentLieferschein(result);
                        DAL.DokumentLieferscheinPosition.UpdateInsertDelete((TableDescription.DokumentLieferscheinPosition)position);
                    }
                    
                }
                catch (Exception ex)
                {
                    Logger.Warning("BGW-TC - " + "DAL." + "DokumentLieferschein " + lieferschein.Betreff + "Fehler: " + ex);
                    ExceptionHandler.Handler.HandleException(ex);
                }
            };
            bgwSavePositionen.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs args)
            {
                BackgroundWorkerHandler.End();
            };
            bgwSavePositionen.RunWorkerAsync();
            
            if (!delete)
            {
                // Runs on the calling thread while the positions worker may already be running.
                lieferschein.SaveDokumentText();
            }

            // The extras worker saves movements, log entries and status records, and for existing
            // documents marks positions that were removed as deleted.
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

                    // Every movement gets the document ID assigned on the object, whether or not
                    // it is saved below.
                    foreach (var movement in (lieferschein.ProductMovements))
                    {
                        movement.ID_DokumentLieferschein = result;

                        var productMovementLocalCopy = movement;

                        // Only movements whose ID is 0 or below change stock, are saved and enter
                        // the cache; movements that already have an ID are left as they are.
                        // Example: StockTot 8 with an outgoing Quantity of 5 becomes 3.
                        if (movement.ID <= 0)
                        {
                            // The product comes from the cached product list; with no match the
                            // stock update is skipped, but the movement is still saved.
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

                                // As in the credit note path, true as the second argument lets
                                // the product save write the stock.
                                DAL.Product.UpdateInsertDelete(relatedItem, true);
                            }

                            DAL.ProductMovement.UpdateInsertDelete(movement);

                            // Like the other caches below, through the UI dispatcher
                            Application.Current.Dispatcher.Invoke((Action)(() =>
                            {
                                if (!StaticTables.ProductMovements.Collection.Contains(productMovementLocalCopy))
                                {
                                    StaticTables.ProductMovements.Collection.Add(productMovementLocalCopy);
                                }
                            }));
                        }

                    }

                    // Only entries tied to this document through Source_ID_DokumentLieferschein are
                    // saved and mirrored in the cache.
                    foreach (var dokActionLog in lieferschein.ActionLog.Where(dokActionLog => dokActionLog != null && dokActionLog.Source_ID_DokumentLieferschein == lieferschein.ID))
                    {
                        // The entry is saved on the worker thread before the cache change is
                        // posted to the UI thread.
                        DAL.ActionLog.UpdateInsertDelete(dokActionLog);
                        var logentryLocalCopy = dokActionLog;

                        // Invoke blocks the worker until the UI thread has run the block, so the
                        // cache is up to date before the next entry is handled.
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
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
                        }));
                    }

                    // Status records follow the same rule as log entries: saved first, then added
                    // to or removed from the cache on the UI thread according to _DELETE.
                    foreach (var status in (lieferschein.DokumentStatus).Where(status => status != null))
                    {
                        DAL.DatensatzInformation.UpdateInsertDelete(status);
                        var statusLocalCopy = status;

                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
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
                        }));
                    }

                    // A new delivery note has no stored positions to compare with, so the worker
                    // ends here.
                    if (insert)
                    {
                        return;
                    }

                    if (delete)
                    {
                        // When deleting, every position is marked. Null entries are skipped, as in
                        // the positions worker.
                        foreach (var position in lieferschein.Positionen.Where(position => position != null))
                        {
                            position._DELETE = true;
                            DAL.DokumentLieferscheinPosition.UpdateInsertDelete((TableDescription.DokumentLieferscheinPosition)position);
                        }
                    }

                    // The document is read back by ID so that its stored positions can be compared
                    // with the edited list.
                    var oldLieferschein = First(lieferschein.ID);

                    if (oldLieferschein == null)
                    {
                        // With no row for this ID there is nothing left to compare.
                        return;
                    }

                    // Marks each read-back position whose ID is missing from the current list.
                    // Example: stored 4, 5 and 6 against current 4 and 6 delete position 5.
                    foreach (
                    var position in oldLieferschein.Positionen.Where(altePosition => (lieferschein.Positionen.All(neuePosition => neuePosition.ID != altePosition.ID))))
                    {
                        position._DELETE = true;
                        DAL.DokumentLieferscheinPosition.UpdateInsertDelete((TableDescription.DokumentLieferscheinPosition)position);
                    }
                }                
                catch (Exception ex)
                {
                    Logger.Warning("BGW-TC - " + "DAL." + "DokumentLieferschein " + lieferschein.Betreff + "Fehler: " + ex);
                    ExceptionHandler.Handler.HandleException(ex);
                }
            };
            bgwSaveExtra.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs args)
            {
                BackgroundWorkerHandler.End();
            };
            bgwSaveExtra.RunWorkerAsync();

            return (lieferschein.ID);
        }

        public static TableDescription.DokumentLieferschein GetOne(Int32 id)
        {
            // SingleOrDefault yields null for no match and throws on more than one match.
            return (DokumentLieferschein.table.Get("ID = " + id)).SingleOrDefault();
        }
    }    
}

/*
 * Loads and saves invoices together with their positions, product movements, payments, action log
 * and status entries. UpdateInsertDelete writes the invoice row right away, then starts two
 * BackgroundWorkers: one saves the positions, and the other saves the remaining children and
 * deletes stored children that are no longer on the object. Each worker waits while
 * BackgroundWorkerHandler reports an active worker, calls Activate, and calls End once it
 * completes. Besides the database, the workers update product stock and the in-memory StaticTables
 * collections. The caller gets the ID back before this background work is done.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;
using WelleNex.ExceptionHandler;
using WelleNex._Resources.Languages;
using Logger = WelleNex.Logger;
using System.Collections.ObjectModel;
using WelleNex.Dokumente;

namespace WelleNex.DbModel.DAL
{
    using Settings = WelleNex.Einstellungen.Settings;

    public static class DokumentRechnung
    {
        #region Variables

        /// <summary>
        /// Serves the checksum, the ID-filtered loads and GetOne, while Get builds its SQL from
        /// this table's name.
        /// </summary>
        private static readonly DalTable<WelleNex.DbModel.TableDescription.DokumentRechnung> table = new DalTable<WelleNex.DbModel.TableDescription.DokumentRechnung>("DokumentRechnung");

        #endregion Variables

        #region Functions

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.DokumentRechnung> GetHigherIdThan(int id)
        {
            return table.Get("ID > " + id);
        }

        #endregion Functions

        /// <summary>
        /// Returns the first row Get yields, or null when there is none. Because Get treats -1 as
        /// no filter, First(-1) returns the first row of the whole table.
        /// </summary>
        public static WelleNex.DbModel.TableDescription.DokumentRechnung First(int id)
        {
            ObservableCollection<WelleNex.DbModel.TableDescription.DokumentRechnung> lst = DAL.DokumentRechnung.Get(id);

            WelleNex.DbModel.TableDescription.DokumentRechnung erg = null;
            if (lst.Count > 0)
            {
                erg = lst[0];
            }

            return erg;
        }

        public static DataTable GetDataTable(int idCustomer = -1)
        {
            return Dokument.GetDataTable(table.TableName, idCustomer);
        }
        

        /// <summary>
        /// With -1 there is no WHERE clause, while Get(5) runs "SELECT * FROM &lt;table name&gt;
        /// WHERE ID = 5". The mapped list is then wrapped in an ObservableCollection.
        /// </summary>
        public static ObservableCollection<WelleNex.DbModel.TableDescription.DokumentRechnung> Get(int id = -1)
        {
            String sSQL = "SELECT * FROM " + table.TableName;
            if (id != -1)
                sSQL += " WHERE ID = " + id;

            List<WelleNex.DbModel.TableDescription.DokumentRechnung> lst = DalBase.SQL_select<WelleNex.DbModel.TableDescription.DokumentRechnung>(sSQL);
            return new ObservableCollection<WelleNex.DbModel.TableDescription.DokumentRechnung>(lst);
        }

        #region Update
        /// <summary>
        /// The flag routes the save through the delete branches, which delete the document text
        /// and, in the background, flag the positions and payments as well.
        /// </summary>
        public static void Delete(WelleNex.DbModel.TableDescription.DokumentRechnung rechnung)
        {
            rechnung._DELETE = true;
            UpdateInsertDelete(rechnung);
        }
        
        /// <summary>
        /// Returns 0 for null. Otherwise it returns rechnung.ID, read just after both workers
        /// start, so callers must not assume positions, payments or stock are saved yet.
        /// </summary>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.DokumentRechnung rechnung)
        {
            if (rechnung == null)
                return 0;
            
            // An ID of 0 marks a new invoice. Both flags are local copies taken now, so the
            // workers see the state at call time.
            bool bIsInsert = rechnung.ID == 0;
            bool bIsDelete = rechnung._DELETE;

            // Only a new invoice consumes a number. The invoice counter in Settings is advanced
            // through Hochzaehlen and written back, after a warning box if the subject is outside
            // the numbering system; the warning does not stop the save.
            if (bIsInsert)
            {
                //Nummernkreissystem
                if (!rechnung.IstBetreffImSystem())
                    MessageBox.Show(WelleNex._Resources.Languages.Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);

                Hochzaehlen hzRechnung = new Hochzaehlen(Settings.Instance.NummerRechnung);
                hzRechnung.Increment();
                Settings.Instance.NummerRechnung = hzRechnung.SourceString;
            }

            // For a delete the text is removed before the row write; otherwise it is saved after
            // the row write.
            if (bIsDelete)
                rechnung.DeleteDokumentText();

            // The workers write this returned id, not rechnung.ID, into the child rows as the
            // invoice reference.
            int id = DalBase.UpdateInsertDelete(table.TableName, rechnung);

            BackgroundWorker bgwSavePositionen = new BackgroundWorker();
            bgwSavePositionen.DoWork += delegate(object sender, DoWorkEventArgs args)
            {
                try
                {
                    // The check and the Activate call happen under one lock on the handler's type,
                    // so no other worker can run the same check in between.
                    lock (typeof(BackgroundWorkerHandler))
                    {
                        while (BackgroundWorkerHandler.IsAnyWorkerActive)
                            Thread.Sleep(250);

                        BackgroundWorkerHandler.Activate();
                    }

                    // Null entries are skipped, and each remaining position is tied to the id from
                    // the row write before it is saved.
                    foreach (var position in rechnung.Positionen.Where(position => position != null))
                    {
                        ((WelleNex.DbModel.TableDescription.DokumentRechnungPosition)position).SetIdDokumentRechnungFromBackground(id);
                        DokumentRechnungPosition.UpdateInsertDelete((WelleNex.DbModel.TableDescription.DokumentRechnungPosition)position);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including one during the wait, is logged with the invoice
                    // subject and passed on to the global handler. RunWorkerCompleted still runs
                    // afterwards.
                    Logger.Warning("BGW-TC - DAL.DokumentRechnung " + rechnung.Betreff + "Fehler: " + ex);
                    ExceptionHandler.Handler.HandleException(ex);
                }

            };

            bgwSavePositionen.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs args)
            {
                // Runs after DoWork returns, whether it finished or caught an exception, and pairs
                // with the Activate call above.
                BackgroundWorkerHandler.End();
            };

            bgwSavePositionen.RunWorkerAsync();

            if (!bIsDelete)
                rechnung.SaveDokumentText();

            BackgroundWorker bgwSaveExtra = new BackgroundWorker();
            bgwSaveExtra.DoWork += delegate(object sender, DoWorkEventArgs args)
            {
                try
                {
                    lock (typeof(BackgroundWorkerHandler))
                    {
                        while (BackgroundWorkerHandler.IsAnyWorkerActive)
                            Thread.Sleep(250);

                        BackgroundWorkerHandler.Activate();
                    }

                    // Every movement gets the invoice id, but only unsaved ones (ID <= 0) change
                    // stock and are written. With StockTot 10, an outgoing movement of 3 leaves 7
                    // and an incoming one leaves 13. A movement whose product is not cached is
                    // still saved, without any stock change.
                    foreach (var movement in rechnung.ProductMovements)
                    {
                        movement.ID_DokumentRechnung = id;
                        
                            if (movement.ID <= 0)
                            {
                                var product = StaticTables.Products.Collection.FirstOrDefault(p => p.ID == movement.ID_Product);
                                if (product != null)
                                {
                                    if (movement.Incoming)
                                        product.StockTot += movement.Quantity;
                                    else
                                        product.StockTot -= movement.Quantity;
                                    Product.UpdateInsertDelete(product, true);
                                }
                                ProductMovement.UpdateInsertDelete(movement);
                                // The movement is added to the cache only if it is not already
                                // present, so saving twice does not duplicate it.
                                if (!StaticTables.ProductMovements.Collection.Contains(movement))
                                    StaticTables.ProductMovements.Collection.Add(movement);
                            }
                        
                    }

                    // Payments, unlike movements, are written whether they are new or not, and are
                    // added to the cache when missing.
                    foreach (var payment in rechnung.Payments.Where(payment => payment != null))
                    {
                        payment.ID_DokumentRechnung = id;
                        Payment.UpdateInsertDelete(payment);
                        if (!StaticTables.Payments.Collection.Contains(payment))
                            StaticTables.Payments.Collection.Add(payment);
                    }

                    // Only log entries whose Source_ID_DokumentRechnung equals this invoice's id
                    // are saved; others in the list are left untouched.
                    foreach (var dokActionLog in rechnung.ActionLog.Where(dokActionLog => dokActionLog != null && dokActionLog.Source_ID_DokumentRechnung == rechnung.ID))
                    {
                        ActionLog.UpdateInsertDelete(dokActionLog);
                        if (!dokActionLog._DELETE)
                        {
                            if (!StaticTables.Actionlog.Collection.Contains(dokActionLog))
                                StaticTables.Actionlog.Collection.Add(dokActionLog);
                        }
                        else if (StaticTables.Actionlog.Collection.Contains(dokActionLog))
                                StaticTables.Actionlog.Collection.Remove(dokActionLog);
                    }

                    // Status entries follow the same pattern as the log: each is saved, then added
                    // to or removed from the cache depending on _DELETE.
                    foreach (var dokumentstatus in rechnung.DokumentStatus.Where(status => status != null))
                    {
                        DatensatzInformation.UpdateInsertDelete(dokumentstatus);
                        if (!dokumentstatus._DELETE)
                        {
                            if (!StaticTables.DatensatzInformationen.Collection.Contains(dokumentstatus))
                                StaticTables.DatensatzInformationen.Collection.Add(dokumentstatus);
                        }
                        else if (StaticTables.DatensatzInformationen.Collection.Contains(dokumentstatus))
                                StaticTables.DatensatzInformationen.Collection.Remove(dokumentstatus);
                    }

                    // A new invoice has no stored children to reconcile, so the worker ends here.
                    if (bIsInsert)
                        return;

                    // For a delete, every current position and payment is flagged _DELETE and
                    // written through its own save method.
                    if (bIsDelete)
                    {
                        foreach (var position in rechnung.Positionen.Where(position => position != null))
                        {
                            position._DELETE = true;
                            DokumentRechnungPosition.UpdateInsertDelete((WelleNex.DbModel.TableDescription.DokumentRechnungPosition)position);
                        }

                        foreach (var payment in rechnung.Payments)
                        {
                            payment._DELETE = true;
                            Payment.UpdateInsertDelete(payment);
                        }
                    }

                    // Reloads the stored invoice to find children that were saved earlier but are
                    // no longer on the object. With stored positions 1, 2, 3 and current positions
                    // 1, 3, position 2 is flagged and written.
                    WelleNex.DbModel.TableDescription.DokumentRechnung gespeicherteRechnung = First(rechnung.ID);
                    if (gespeicherteRechnung != null)
                    {
                        foreach (var position in gespeicherteRechnung.Positionen.Where(altePosition => rechnung.Positionen.All(neuePosition => neuePosition.ID != altePosition.ID)))
                        {
                            position._DELETE = true;
                            DokumentRechnungPosition.UpdateInsertDelete((WelleNex.DbModel.TableDescription.DokumentRechnungPosition)position);
                        }
                        foreach (var payment in gespeicherteRechnung.Payments.Where(altePayment => rechnung.Payments.All(neuePayment => neuePayment.ID != altePayment.ID)))
                        {
                            payment._DELETE = true;
                            Payment.UpdateInsertDelete(payment);
                            // Dropped payments also leave the in-memory cache; there is no cache
                            // step for dropped positions.
                            if (StaticTables.Payments.Collection.Contains(payment))
                                StaticTables.Payments.Collection.Remove(payment);
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Warning("BGW-TC - DAL.DokumentRechnung " + rechnung.Betreff + "Fehler: " + e);
                    // As in the position worker, failures here are also passed to the global
                    // exception handler, not only logged.
                    ExceptionHandler.Handler.HandleException(e);
                }
            };

            bgwSaveExtra.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs args)
            {
                BackgroundWorkerHandler.End();
                
            };

            bgwSaveExtra.RunWorkerAsync();

            return rechnung.ID;
        }
        #endregion

        /// <summary>
        /// SingleOrDefault returns null when nothing matches and throws if the filter matches more
        /// than one row.
        /// </summary>
        public static WelleNex.DbModel.TableDescription.DokumentRechnung GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}

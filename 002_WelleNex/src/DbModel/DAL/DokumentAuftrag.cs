using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;
using WelleNex.ExceptionHandler;
using WelleNex.Dokumente;
using WelleNex.Common;
namespace WelleNex.DbModel.DAL
{
    using Settings = WelleNex.Einstellungen.Settings;

    #region DOKUMENT AUFTRAG

    /// <summary>
    /// Static data access for customer order documents; each save writes the header synchronously
    /// and hands line items, action logs and status entries to background workers.
    /// </summary>
    public static class DokumentAuftrag
    {
        /// <summary>
        /// Shared table accessor for every static method in this class; the table name is also
        /// passed to DalBase and Dokument.GetDataTable.
        /// </summary>
        private static readonly DalTable<TableDescription.DokumentAuftrag> table = new DalTable<TableDescription.DokumentAuftrag>("DokumentAuftrag");


        /// <summary>
        /// Get all entries with a higher id
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<TableDescription.DokumentAuftrag> GetHigherIdThan(int id)
        {
            // The id is concatenated into the filter text; it is an int, so the filter is always a
            // plain numeric comparison.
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
        /// Get the information of a Dokument-Auftrag by using an id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TableDescription.DokumentAuftrag First(int id)
        {
            // Returns null when no row matches, so callers must check the result before using it.
            var auftraege = Get(id);
            TableDescription.DokumentAuftrag auftrag = null;
            if (auftraege.Count > 0)
            {
                auftrag = auftraege[0];
            }
            return auftrag;
        }

        /// <summary>
        /// Get the information of a Dokument-Auftrag by using an id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ObservableCollection<TableDescription.DokumentAuftrag> Get(int id)
        {
            return table.Get(" ID = " + id);
        }

        /// <summary>
        /// Get all entries in the DataBase
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<TableDescription.DokumentAuftrag> Get()
        {
            // An empty filter returns every row of the table.
            return table.Get("");
        }

        /// <summary>
        /// Setzt einen Auftrag auf Pending für die Löschung und führt danach eine Update Insert Delete aus.
        /// </summary>
        /// <param name="auftrag"></param>
        public static void Delete(TableDescription.DokumentAuftrag auftrag)
        {
            // Removal is a flag, not a direct delete: UpdateInsertDelete sees _DELETE and deletes
            // the text, skips saving it, and flags all line items.
            auftrag._DELETE = true;
            DokumentAuftrag.UpdateInsertDelete(auftrag);
        }

        /// <summary>
        /// Update or Insert a Dokument-Auftrag by using a Dokument-Auftrag-Object
        /// </summary>
        /// <param name="auftrag"></param>
        /// <returns></returns>
        public static int UpdateInsertDelete(TableDescription.DokumentAuftrag auftrag)
        {
            // if NULL, return id = 0

            if (auftrag == null)
                return 0;

            // An ID of 0 marks an object that has never been stored; this decides numbering and
            // whether the cleanup in worker3 runs.
            var isInsert = (auftrag.ID == 0);
            var isDelete = auftrag._DELETE;

            if (isInsert)
            {
                // A subject that differs from the generated one means the number in it won't match
                // the counter, so the user is warned but the save continues.
                if (auftrag.Betreff.Value != auftrag.CreateBetreff().Value)
                    MessageBox.Show(Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);

                // The counter is advanced before the row is written, so a failed insert still uses
                // up a number.
                Hochzaehlen hochzaehler = new Hochzaehlen(Settings.Instance.NummerAuftrag);
                hochzaehler.Increment();

                Settings.Instance.NummerAuftrag = hochzaehler.SourceString;
            }


            // Text is removed before the row is written and saved only after it, so a deleted
            // document never gets its text written again.
            if (isDelete)
                auftrag.DeleteDokumentText();

            // Stückerl 1!
            var id = DalBase.UpdateInsertDelete(table.TableName, auftrag);

            // Stückerl 2 !
            BackgroundWorker worker = new BackgroundWorker();
            // Line items are saved off the calling thread after the header has an id; the caller
            // gets control back before they are stored.
            worker.DoWork += (sender, args) =>
            {
                try
                {
                    // Polls every 250 ms until no other worker is active, then claims the handler;
                    // workers in this file therefore run one at a time.
                    lock (typeof(BackgroundWorkerHandler))
                    {
                        while (BackgroundWorkerHandler.IsAnyWorkerActive)
                            Thread.Sleep(250);

                        BackgroundWorkerHandler.Activate();
                    }


                    foreach (DokumentPosition position in auftrag.Positionen.Where(position => position != null))
                    {
                        var tempPos = ((TableDescription.DokumentAuftragPosition)position);
                        // Each item gets the header id from this save, so new items of a new order
                        // point at the freshly inserted row.
                        tempPos.SetDokumentAuftrag(id);
                        DokumentAuftragPosition.UpdateInsertDelete(tempPos);
                    }
                }
                catch (Exception e)
                {
                    // Errors here are logged and, like in worker3, passed to the exception handler.
                    Logger.Warning("BGW-TC - DAL.DokumentAuftrag " + auftrag.Betreff + "Fehler: " + e);
                    ExceptionHandler.Handler.HandleException(e);
                }
            };

            // End runs on completion even when DoWork threw, because the exception is caught
            // inside DoWork.
            worker.RunWorkerCompleted += (sender, args) => BackgroundWorkerHandler.End();
            worker.RunWorkerAsync();


            if (!isDelete)
                auftrag.SaveDokumentText();


            // Stückerl 3!
            BackgroundWorker worker3 = new BackgroundWorker();
            // Action logs, status entries and removed line items are handled by a second worker;
            // it waits for the first one through the same handler.
            worker3.DoWork += (sender, args) =>
            {
                try
                {
                    lock (typeof(BackgroundWorkerHandler))
                    {
                        while (BackgroundWorkerHandler.IsAnyWorkerActive)
                            Thread.Sleep(250);

                        BackgroundWorkerHandler.Activate();
                    }

                    // Only log entries whose Source_ID_DokumentAuftrag equals this order's ID are
                    // saved; the shared collection is updated to match each entry's _DELETE flag.
                    foreach (var dokActionLog in auftrag.ActionLog.Where(dokActionLog => dokActionLog != null && dokActionLog.Source_ID_DokumentAuftrag == auftrag.ID))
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

                    // Status entries are written and kept in step with the shared collection the
                    // same way: removed when flagged, otherwise added once.
                    foreach (var status in auftrag.DokumentStatus.Where(status => status != null))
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





                    // A new order has no stored line items to compare against, so the cleanup
                    // below only runs for updates and deletes.
                    if (isInsert)
                        return;

                    // we need to mark the database positions for deletion, as this entry wont get deleted on our backup (only marked) 
                    if (isDelete)
                    {
                        // Removing the order flags every current item too, because the order row
                        // itself is only marked, not removed.
                        foreach (var position in auftrag.Positionen.Where(position => position != null))
                        {
                            position._DELETE = true;
                            DokumentAuftragPosition.UpdateInsertDelete((TableDescription.DokumentAuftragPosition)position); // Marked for deletion
                        }
                    }

                    // Reloads the stored order; any stored item whose ID is absent from the
                    // in-memory list was removed by the user and is flagged here.
                    var database = First(auftrag.ID);
                    // A deleted order has no stored row left to compare against
                    if (database == null)
                        return;

                    foreach (var altePosition in database.Positionen.Where(
                        altePosition => auftrag.Positionen.All(neuePosition => neuePosition.ID != altePosition.ID)))
                    {
                        altePosition._DELETE = true;
                        DokumentAuftragPosition.UpdateInsertDelete((TableDescription.DokumentAuftragPosition)altePosition);
                    }
                }
                catch (Exception e)
                {
                    Logger.Warning("BGW-TC - DAL.DokumentAuftrag " + auftrag.Betreff + "Fehler: " + e);
                    ExceptionHandler.Handler.HandleException(e);
                }
            };
            worker3.RunWorkerCompleted += (sender, args) => BackgroundWorkerHandler.End();
            worker3.RunWorkerAsync();
            // Returns auftrag.ID, not the id from DalBase; callers depend on the object's ID being
            // set by the save.
            return auftrag.ID;
        }

        public static TableDescription.DokumentAuftrag GetOne(int id)
        {
            // SingleOrDefault throws if more than one row has this ID; returns null if none.
            return table.Get("ID = " + id).SingleOrDefault();
        }

    }
    #endregion


    #region DOKUMENT AUFTRAG - POSITION

    /// <summary>
    /// Static data access for the line items of customer orders.
    /// </summary>
    public static class DokumentAuftragPosition
    {
        private static readonly DalTable<TableDescription.DokumentAuftragPosition> table = new DalTable<TableDescription.DokumentAuftragPosition>("DokumentAuftragPosition");

        /// <summary>
        /// Checksum über den zu verwaltende table
        /// </summary>
        /// <returns></returns>
        public static long Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// Get all Entries with higher id
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<TableDescription.DokumentAuftragPosition> GetHigherIdThan(int id)
        {
            return table.Get("ID > " + id);
        }

        /// <summary>
        /// Get all entries in the DataBase
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDataTable(string addWhere = "")
        {
            return DokumentPositionen.GetDataTable(table.TableName, addWhere);
        }

        /// <summary>
        /// Get all entries in the DataBase
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<TableDescription.DokumentAuftragPosition> Get(string where = "")
        {
            return table.Get(where);
        }

        public static void Delete(TableDescription.DokumentAuftragPosition position)
        {
            position._DELETE = true;
            DokumentAuftragPosition.UpdateInsertDelete(position);
        }

        /// <summary>
        /// Update or Insert a Dokument-Auftrag-Position by using a Dokument-Auftrag-Position-Object 
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public static int UpdateInsertDelete(TableDescription.DokumentAuftragPosition position)
        {
            // if NULL, return id = 0
            if (position == null)
                return 0;

            // Unlike the purchase order version, this returns the value from the table accessor
            // directly.
            return table.UpdateInsertDelete(position);
        }
        public static TableDescription.DokumentAuftragPosition GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
    #endregion
}

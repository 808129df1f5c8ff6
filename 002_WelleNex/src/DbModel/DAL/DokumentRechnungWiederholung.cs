/*
 * Static data access for DokumentRechnungWiederholung rows. The checksum, ID-filtered loads and
 * DataTable results go through one shared DalTable, while the full list comes from a direct SELECT
 * through DalBase. Saves and deletes go through DalBase.UpdateInsertDelete, with a delete marked
 * by _DELETE.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class DokumentRechnungWiederholung
    {
        private static readonly DalTable<WelleNex.DbModel.TableDescription.DokumentRechnungWiederholung> table = new DalTable<WelleNex.DbModel.TableDescription.DokumentRechnungWiederholung>("DokumentRechnungWiederholung");
        
        public static long Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.DokumentRechnungWiederholung> GetHigherIdThan(int id)
        {
            // Rows with an ID strictly greater than the argument, which is concatenated into the filter.
            return table.Get("ID > " + id);
        }
        
        /// <summary>
        /// Unlike the position classes, this passes the filter to the table's own GetDataTable
        /// rather than to DokumentPositionen.
        /// </summary>
        public static System.Data.DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        /// <summary>
        /// Takes no filter, loads every row, and wraps the mapped list in an ObservableCollection.
        /// </summary>
        public static ObservableCollection<WelleNex.DbModel.TableDescription.DokumentRechnungWiederholung> Get()
        {
            List<WelleNex.DbModel.TableDescription.DokumentRechnungWiederholung> lst = DalBase.SQL_select<WelleNex.DbModel.TableDescription.DokumentRechnungWiederholung>("SELECT * FROM " + table.TableName);
            return new ObservableCollection<WelleNex.DbModel.TableDescription.DokumentRechnungWiederholung>(lst);
        }

        #region Update
        public static void Delete(WelleNex.DbModel.TableDescription.DokumentRechnungWiederholung wiederholung)
        {
            wiederholung._DELETE = true;
            UpdateInsertDelete(wiederholung);
        }

        /// <summary>
        /// Returns 0 for null, otherwise the entity's ID as read after the DalBase call. Delete
        /// reuses this path after setting the flag.
        /// </summary>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.DokumentRechnungWiederholung wiederholung)
        {
            if (wiederholung == null)
                return 0;

            DalBase.UpdateInsertDelete(table.TableName, wiederholung);
            return wiederholung.ID;
        }
        #endregion Update

        /// <summary>
        /// SingleOrDefault gives null for no match and throws for more than one.
        /// </summary>
        public static WelleNex.DbModel.TableDescription.DokumentRechnungWiederholung GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}

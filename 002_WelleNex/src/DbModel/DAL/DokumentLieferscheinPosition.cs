/*
 * Static data access for DokumentLieferscheinPosition rows. Reads and the checksum go through one
 * shared DalTable, and DataTable results go through DokumentPositionen. Saves pass the entity to
 * DalBase.UpdateInsertDelete, and setting the _DELETE flag first turns a save into a delete.
 */
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class DokumentLieferscheinPosition
    {
        #region Variables

        /// <summary>
        /// Every method here shares this table, so they all address the same table name.
        /// </summary>
        private static readonly DalTable<WelleNex.DbModel.TableDescription.DokumentLieferscheinPosition> table = new DalTable<WelleNex.DbModel.TableDescription.DokumentLieferscheinPosition>("DokumentLieferscheinPosition");

        #endregion Variables
        
        #region Functions

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.DokumentLieferscheinPosition> GetHigherIdThan(int id)
        {
            // The id is concatenated into the filter, so it must come from code, never from user
            // text.
            return table.Get("ID > " + id);
        }

        #endregion Functions

        public static System.Data.DataTable GetDataTable(string addWhere = "")
        {
            return DokumentPositionen.GetDataTable(table.TableName, addWhere);
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.DokumentLieferscheinPosition> Get(string where)
        {
            return table.Get(where);
        }
                
        #region Update
        /// <summary>
        /// Delete only sets the flag and reuses the save path, and the flag stays set on the passed
        /// object afterwards.
        /// </summary>
        public static void Delete(WelleNex.DbModel.TableDescription.DokumentLieferscheinPosition position)
        {
            position._DELETE = true;
            UpdateInsertDelete(position);
        }

        /// <summary>
        /// Returns 0 for null, otherwise the position's ID as read after the DalBase call.
        /// </summary>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.DokumentLieferscheinPosition position)
        {
            if (position == null)
                return 0;

            DalBase.UpdateInsertDelete(table.TableName, position);
            return position.ID;
        }
        #endregion Update

        /// <summary>
        /// SingleOrDefault gives null when no row matches and throws when more than one does.
        /// </summary>
        public static WelleNex.DbModel.TableDescription.DokumentLieferscheinPosition GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}

/*
 * Static data access for invoice positions. Reads and the checksum go through one shared DalTable,
 * and DataTable results go through DokumentPositionen. Saves and deletes go through
 * DalBase.UpdateInsertDelete, with a delete marked by the entity's _DELETE flag.
 * DokumentRechnung.UpdateInsertDelete calls the save here from its background workers.
 */
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class DokumentRechnungPosition
    {
        #region Variables

        private static readonly DalTable<WelleNex.DbModel.TableDescription.DokumentRechnungPosition>
            table = new DalTable<WelleNex.DbModel.TableDescription.DokumentRechnungPosition>("DokumentRechnungPosition");

        #endregion Variables

        #region Functions

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.DokumentRechnungPosition> GetHigherIdThan(int id)
        {
            return table.Get("ID > " + id);
        }

        #endregion Functions

        /// <summary>
        /// Wraps each base position in a new DokumentRechnungPosition through its constructor and
        /// keeps the input order. A null input gives an empty collection, not null.
        /// </summary>
        public static ObservableCollection<WelleNex.DbModel.TableDescription.DokumentRechnungPosition> ConvertFromBase(ObservableCollection<WelleNex.DbModel.TableDescription.DokumentPosition> aDokumentpositionen)
        {
            ObservableCollection<WelleNex.DbModel.TableDescription.DokumentRechnungPosition> aDokumentRechnungpositionen = new ObservableCollection<WelleNex.DbModel.TableDescription.DokumentRechnungPosition>();

            if (aDokumentpositionen != null)
            {
                foreach (var dokumentpos in aDokumentpositionen)
                {
                    aDokumentRechnungpositionen.Add(new WelleNex.DbModel.TableDescription.DokumentRechnungPosition(dokumentpos));
                }
            }
            return aDokumentRechnungpositionen;
        }



        public static System.Data.DataTable GetDataTable(string addWhere = "")
        {
            return DokumentPositionen.GetDataTable(table.TableName, addWhere);
        }

        /// <summary>
        /// An empty filter is the default and is passed to the table unchanged.
        /// </summary>
        public static ObservableCollection<WelleNex.DbModel.TableDescription.DokumentRechnungPosition> Get(string where = "")
        {
            return table.Get(where);
        }
                
        #region Update
        /// <summary>
        /// Delete is the save path with the flag set, and the flag stays set on the object
        /// afterwards.
        /// </summary>
        public static void Delete(WelleNex.DbModel.TableDescription.DokumentRechnungPosition position)
        {
            position._DELETE = true;
            UpdateInsertDelete(position);
        }

        /// <summary>
        /// Returns 0 for null, otherwise the position's ID as read after the DalBase call.
        /// </summary>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.DokumentRechnungPosition position)
        {
            if (position == null)
                return 0;

            DalBase.UpdateInsertDelete(table.TableName, position);
            return position.ID;
        }
        #endregion Update
         
        /// <summary>
        /// Gives null when no row has this ID; SingleOrDefault throws if several rows do.
        /// </summary>
        public static WelleNex.DbModel.TableDescription.DokumentRechnungPosition GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}

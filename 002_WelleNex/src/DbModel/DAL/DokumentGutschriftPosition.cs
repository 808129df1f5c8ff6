/*
 * Reads and writes credit note positions in the DokumentGutschriftPosition table through one
 * DalTable. The credit note save calls UpdateInsertDelete for each position, and Delete only sets
 * _DELETE before making the same call.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class DokumentGutschriftPosition
    {
        private static readonly DalTable<TableDescription.DokumentGutschriftPosition> table = new DalTable<TableDescription.DokumentGutschriftPosition>("DokumentGutschriftPosition");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<TableDescription.DokumentGutschriftPosition> GetHigherIdThan(Int32 id)
        {
            return table.Get("ID > " + id);
        }

        /// <summary>
        /// The extra filter text is passed on to the shared DokumentPositionen.GetDataTable
        /// together with this table's name.
        /// </summary>
        public static DataTable GetDataTable(string addWhere = "")
        {
            return DokumentPositionen.GetDataTable(table.TableName, addWhere);
        }

        public static ObservableCollection<TableDescription.DokumentGutschriftPosition> Get(string where = "")
        {
            return table.Get(where);
        }

        public static void Delete(TableDescription.DokumentGutschriftPosition position)
        {
            position._DELETE = true;
            UpdateInsertDelete(position);
        }

        /// <summary>
        /// Null gives 0; otherwise the position's ID property is returned after the write, not the
        /// value DalBase returns.
        /// </summary>
        public static Int32 UpdateInsertDelete(TableDescription.DokumentGutschriftPosition position)
        {
            if (position == null)
            {
                return (0);
            }

            DalBase.UpdateInsertDelete(table.TableName, position);
            return (position.ID);
        }

        public static TableDescription.DokumentGutschriftPosition GetOne(Int32 id)
        {
            // Returns null when no row matches and throws when more than one row has this ID.
            return (table.Get("ID = " + id)).SingleOrDefault();
        }
    }
}

using System;
using System.Data;
using System.Linq;
using WelleNex.DbModel.DAL;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Position einer Rechnung, mit ihr nur über ID_DokumentRechnung verbunden.
    /// </summary>
    [Serializable]
    public class DokumentRechnungPosition: DokumentPosition
    {
        int _idDokumentRechnung = 0;

        public DokumentRechnungPosition() : this(false)
        { } 

        public DokumentRechnungPosition(bool init) : base(init) { }

        public DokumentRechnungPosition(DokumentPosition oBASE) : base(false)
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

        [DisplayName("ID_DokumentRechnung")]
        public int ID_DokumentRechnung
        {
            get { return _idDokumentRechnung; }
            // Raises a change only when the value really changes.
            set { if (_idDokumentRechnung != value) { _idDokumentRechnung = value; OnPropertyChanged("ID_DokumentRechnung"); } }
        }

        /// <summary>
        /// only for databinding
        /// </summary>
        public override Dokument Dokument
        {
            // Looked up once in the cached table and kept; it stays null while no document with
            // this ID is loaded, and a later change of the ID does not reset it.
            get { return _dokument ?? (_dokument = StaticTables.Rechnungen.Collection.FirstOrDefault(dokument => dokument.ID == ID_DokumentRechnung)); }
            set { _dokument = value; }
        }

        /// <summary>
        /// Sets the ID without raising a property change.
        /// </summary>
        public void SetIdDokumentRechnungFromBackground(int id)
        {
            _idDokumentRechnung = id;
        }

        /// <summary>
        /// Reloads database-typed properties from the stored row; returns false if the row no
        /// longer exists.
        /// </summary>
        public override bool Refresh()
        {
            var newPosition = DAL.DokumentRechnungPosition.GetOne(ID);
            if (newPosition != null)
            {
                var properties = (from x in newPosition.GetType().GetProperties() where x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType) select x);
                foreach (var property in properties)
                {
                    property.SetValue(this, property.GetValue(newPosition));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Line items have no table of their own to reload here, so this always reports false.
        /// </summary>
        public override bool RefreshAll()
        {
            return false;
        }
    }
}

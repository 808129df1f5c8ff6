using System;
using System.Data;
using System.Linq;
using WelleNex.DbModel.DAL;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Position eines Angebots, mit ihm nur über ID_DokumentAngebot verbunden.
    /// </summary>
    [Serializable]
    public class DokumentAngebotPosition: DokumentPosition
    {
        int _idDokumentAngebot = 0;

        public DokumentAngebotPosition() : this(false)
        { } 

        public DokumentAngebotPosition(bool init) : base(init) { }

        public DokumentAngebotPosition(DokumentPosition oBASE) : base(false)
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

        [DisplayName("ID_DokumentAngebot")]
        public int ID_DokumentAngebot
        {
            get { return _idDokumentAngebot; }
            // Raises a change only when the value really changes.
            set { if (_idDokumentAngebot != value) { _idDokumentAngebot = value; OnPropertyChanged("ID_DokumentAngebot"); } }
        }

        /// <summary>
        /// only for databinding
        /// </summary>
        public override Dokument Dokument
        {
            // Looked up once in the cached table and kept; it stays null while no document with
            // this ID is loaded, and a later change of the ID does not reset it.
            get { return _dokument ?? (_dokument = StaticTables.Angebote.Collection.FirstOrDefault(dokument => dokument.ID == ID_DokumentAngebot)); }
            set { _dokument = value; }
        }

        /// <summary>
        /// Sets the ID without raising a property change.
        /// </summary>
        public void SetDokumentAngebot(int id)
        {
            _idDokumentAngebot = id;
        }

        /// <summary>
        /// Reloads database-typed properties from the stored row; returns false if the row no
        /// longer exists.
        /// </summary>
        public override bool Refresh()
        {
            var newPosition = DalBase.SQL_select<DokumentAngebotPosition>("SELECT * FROM DokumentAngebotPosition WHERE ID = ?", ID).SingleOrDefault();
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

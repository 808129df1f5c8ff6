using System;
using System.Data;
using System.Linq;
using WelleNex.DbModel.DAL;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Position eines Auftrags, mit ihm nur über ID_DokumentAuftrag verbunden.
    /// </summary>
    [Serializable]
    public class DokumentAuftragPosition: DokumentPosition
    {
        int _idDokumentAuftrag = 0;

        public DokumentAuftragPosition() : this(false)
        { } 

        public DokumentAuftragPosition(bool init) : base(init) { }

        public DokumentAuftragPosition(DokumentPosition oBASE) : base(false)
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

        [DisplayName("ID_DokumentAuftrag")]
        public int ID_DokumentAuftrag
        {
            get { return _idDokumentAuftrag; }
            // Raises a change only when the value really changes.
            set { if (_idDokumentAuftrag != value) { _idDokumentAuftrag = value; OnPropertyChanged("ID_DokumentAuftrag"); } }
        }

        /// <summary>
        /// only for databinding
        /// </summary>
        public override Dokument Dokument
        {
            // Looked up once in the cached table and kept; it stays null while no document with
            // this ID is loaded, and a later change of the ID does not reset it.
            get { return _dokument ?? (_dokument = StaticTables.Auftraege.Collection.FirstOrDefault(dokument => dokument.ID == ID_DokumentAuftrag)); }
            set { _dokument = value; }
        }

        /// <summary>
        /// Sets the ID without raising a property change.
        /// </summary>
        public void SetDokumentAuftrag(int id)
        {
            _idDokumentAuftrag = id;
        }

        /// <summary>
        /// Reloads database-typed properties from the stored row; returns false if the row no
        /// longer exists.
        /// </summary>
        public override bool Refresh()
        {
            var newPosition = DAL.DokumentAuftragPosition.GetOne(ID);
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

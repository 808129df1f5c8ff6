/*
 * Models one line of an order, linked to its order by ID_DokumentBestellung, with the order object
 * itself resolved lazily from the loaded order table. Refresh re-reads the line through the DAL,
 * while RefreshAll does nothing.
 */
using System;
using System.Data;
using System.Linq;
using WelleNex.DbModel.DAL;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class DokumentBestellungPosition: DokumentPosition
    {
        int _idDokumentBestellung = 0;

        public DokumentBestellungPosition() : this(false)
        { } 

        public DokumentBestellungPosition(bool init) : base(init) { }

        public DokumentBestellungPosition(DokumentPosition oBASE) : base(false)
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

        [DisplayName("ID_DokumentBestellung")]
        public int ID_DokumentBestellung
        {
            get { return _idDokumentBestellung; }
            // Raises a change notification only when the value actually changes.
            set { if (_idDokumentBestellung != value) { _idDokumentBestellung = value; OnPropertyChanged("ID_DokumentBestellung"); } }
        }

        /// <summary>
        /// only for databinding
        /// </summary>
        public override Dokument Dokument
        {
            // The order is looked up by ID and cached. A later change of ID_DokumentBestellung
            // does not replace a cached order, while a null result is retried on the next read.
            get { return _dokument ?? (_dokument = StaticTables.Bestellungen.Collection.FirstOrDefault(bestellung => bestellung.ID == ID_DokumentBestellung)); }
            set { _dokument = value; }
        }

        public void SetDokumentBestellung(int id)
        {
            // Sets the field without the change notification that the property setter raises.
            _idDokumentBestellung = id;
        }

        public override bool Refresh()
        {
            var newPosition = DAL.DokumentBestellungPosition.GetOne(ID);
            if (newPosition != null)
            {
                // Copies readable, writable, database-typed properties from the fresh row, and
                // returns false without changes when no row exists.
                var properties = (from x in newPosition.GetType().GetProperties() where x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType) select x);
                foreach (var property in properties)
                {
                    property.SetValue(this, property.GetValue(newPosition));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            // Lines have no table of their own to reload here.
            return false;
        }
    }
}

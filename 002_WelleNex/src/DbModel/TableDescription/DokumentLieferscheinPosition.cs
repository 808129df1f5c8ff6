/*
 * Models one line of a delivery note, linked to it by ID_DokumentLieferschein, with the delivery
 * note object resolved lazily from the loaded table. Refresh re-reads the line through the DAL,
 * while RefreshAll does nothing and returns false.
 */
using System;
using System.Data;
using System.Linq;
using WelleNex.DbModel.DAL;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class DokumentLieferscheinPosition: DokumentPosition
    {
        int _idDokumentLieferschein = 0;

        public DokumentLieferscheinPosition() : this(false)
        {} 

        public DokumentLieferscheinPosition(bool init) : base(init) { }

        public DokumentLieferscheinPosition(DokumentPosition oBASE) : base(false)
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

        [DisplayName("ID_DokumentLieferschein")]
        public int ID_DokumentLieferschein
        {
            get { return _idDokumentLieferschein; }
            // Notifies only when the value actually changes.
            set { if (_idDokumentLieferschein != value) { _idDokumentLieferschein = value; OnPropertyChanged("ID_DokumentLieferschein"); } }
        }

        /// <summary>
        /// only for databinding
        /// </summary>
        public override Dokument Dokument
        {
            // Cached after the first successful lookup by ID. A later ID change does not replace a
            // cached delivery note, while a null result is retried on the next read.
            get { return _dokument ?? (_dokument = StaticTables.Lieferscheine.Collection.FirstOrDefault(lieferschein => lieferschein.ID == ID_DokumentLieferschein)); }
            set { _dokument = value; }
        }

        public void SetDokumentLieferschein(int id)
        {
            // Writes the field without a change notification, unlike the property setter.
            _idDokumentLieferschein = id;
        }

        public override bool Refresh()
        {
            var newPosition = DAL.DokumentLieferscheinPosition.GetOne(ID);
            if (newPosition != null)
            {
                // Copies readable, writable, database-typed properties from the fresh row, and
                // returns false without changes when none exists.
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

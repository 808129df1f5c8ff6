/*
 * Models one line of a credit note, linked to it by ID_DokumentGutschrift, with the credit note
 * object resolved lazily from the loaded table. Refresh re-reads the line through the DAL, while
 * RefreshAll does nothing and returns false.
 */
using System;
using System.Data;
using System.Linq;
using WelleNex.DbModel.DAL;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class DokumentGutschriftPosition: DokumentPosition
    {
        int _idDokumentGutschrift = 0;

        public DokumentGutschriftPosition() : this(false)
        {} 

        public DokumentGutschriftPosition(bool init) : base(init) { }

        public DokumentGutschriftPosition(DokumentPosition oBASE) : base(false)
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

        [DisplayName("ID_DokumentGutschrift")]
        public int ID_DokumentGutschrift
        {
            get { return _idDokumentGutschrift; }
            // Notifies only when the value actually changes.
            set { if (_idDokumentGutschrift != value) { _idDokumentGutschrift = value; OnPropertyChanged("ID_DokumentGutschrift"); } }
        }

        /// <summary>
        /// only for databinding
        /// </summary>
        public override Dokument Dokument
        {
            // Cached after the first successful lookup by ID. A later ID change does not replace a
            // cached credit note, while a null result is retried on the next read.
            get { return _dokument ?? (_dokument = StaticTables.Gutschriften.Collection.FirstOrDefault(gutschrift => gutschrift.ID == ID_DokumentGutschrift)); }
            set { _dokument = value; }
        }

        public void SetIdDokumentGutschrift(int id)
        {
            // Writes the field without a change notification, unlike the property setter.
            _idDokumentGutschrift = id;
        }

        public override bool Refresh()
        {
            var newPosition = DAL.DokumentGutschriftPosition.GetOne(ID);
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

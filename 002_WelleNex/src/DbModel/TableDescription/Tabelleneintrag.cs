using System;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Basis jeder Tabellenzeile: Schlüssel ID (0 = noch nicht gespeichert), Löschmerker und
    /// Änderungsmeldung. Die übrigen Eigenschaften heißen wie die Spalten ihrer Tabelle.
    /// </summary>
    [Serializable]
    public abstract class Tabelleneintrag : INotifyPropertyChanged
    {
        private int _id;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [DisplayName("ID")]
        public int ID
        {
            get { return _id; }
            set { if (_id != value) { _id = value; OnPropertyChanged("ID"); } }
        }

        /// <summary>
        /// Beim nächsten UpdateInsertDelete wird die Zeile gelöscht.
        /// </summary>
        public bool _DELETE { get; set; }

        /// <summary>
        /// Setzt das Feld und meldet die Änderung, wenn sich der Wert ändert.
        /// </summary>
        protected void Setze<T>(ref T feld, T wert, string propertyName)
        {
            if (Equals(feld, wert))
                return;
            feld = wert;
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

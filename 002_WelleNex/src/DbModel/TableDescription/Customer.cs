using System;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Kunde
    /// </summary>
    [Serializable]
    public class Customer : Tabelleneintrag
    {
        private NumberString _nummer = new NumberString("");

        [DisplayName("Nummer")]
        public NumberString Nummer
        {
            get { return _nummer; }
            set { _nummer = value; OnPropertyChanged("Nummer"); }
        }

        /// <summary>
        /// Privatkunde: angezeigt mit Vor- und Nachname, sonst mit der Firma.
        /// </summary>
        public bool IsPrivat { get; set; }

        public string Vorname { get; set; }

        public string Nachname { get; set; }

        public string Firma { get; set; }

        private int _zahlungsziel = -1;

        /// <summary>
        /// Tage bis zur Fälligkeit seiner Rechnungen; -1: es gilt die Vorgabe der Einstellungen.
        /// </summary>
        public int Zahlungsziel
        {
            get { return _zahlungsziel; }
            set { _zahlungsziel = value; }
        }

        /// <summary>
        /// Ampelstatus: 0 grau, 1 grün, 2 rot, 3 gelb.
        /// </summary>
        public int Status { get; set; }
    }
}

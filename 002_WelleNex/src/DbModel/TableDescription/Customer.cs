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

        public string Gruppe { get; set; }
        public string Telefax { get; set; }
        public string TelefonMobil { get; set; }
        public string TelefonPrivat { get; set; }
        public string Homepage { get; set; }
        public string Kommentar { get; set; }
        public string SteuerNr { get; set; }

        /// <summary>
        /// Die Nummer, unter der der Kunde uns als Lieferanten führt.
        /// </summary>
        public string MeineLieferantenNummer { get; set; }

        public string Field1 { get; set; }
        public string Field2 { get; set; }
        public string Field3 { get; set; }
        public string Field4 { get; set; }
        public string Field5 { get; set; }
        public string Field6 { get; set; }
        public string Field7 { get; set; }
        public string Field8 { get; set; }
        public string Field9 { get; set; }
        public string Field10 { get; set; }

        /// <summary>
        /// Ampelstatus: 0 grau, 1 grün, 2 rot, 3 gelb.
        /// </summary>
        public int Status { get; set; }
    }
}

/*
 * Incoming invoice record whose only own field is a booking number that raises a change
 * notification.
 */
using System;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Eingangsrechnung (Ausgabe)
    /// </summary>
    [Serializable]
    public class Eingangsrechnung : Tabelleneintrag
    {
        /// <summary>
        /// Starts as a NumberString with empty text instead of null.
        /// </summary>
        private NumberString _buchungsnummer = new NumberString("");

        [DisplayName("Buchungsnummer")]
        public NumberString Buchungsnummer
        {
            get { return _buchungsnummer; }
            set { _buchungsnummer = value; OnPropertyChanged("Buchungsnummer"); }
        }
    }
}

using System;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Artikel
    /// </summary>
    [Serializable]
    public class Product : Tabelleneintrag
    {
        private NumberString _codenr = new NumberString("");

        [DisplayName("CodeNr")]
        public NumberString CodeNr
        {
            get { return _codenr; }
            set { _codenr = value; OnPropertyChanged("CodeNr"); }
        }

        public string Name { get; set; }

        public string Category { get; set; }

        public decimal PurchasePrice { get; set; }

        /// <summary>
        /// Der Lagerbestand.
        /// </summary>
        public decimal StockTot { get; set; }

        /// <summary>
        /// Ob Dokumente den Lagerbestand des Artikels buchen.
        /// </summary>
        public bool UseStock { get; set; }
    }
}

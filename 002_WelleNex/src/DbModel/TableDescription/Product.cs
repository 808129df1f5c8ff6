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

        public string BarCodeNr { get; set; }

        /// <summary>
        /// Der Kurzkommentar, gedruckt als Kommentar der Position.
        /// </summary>
        public string ShortComment { get; set; }

        /// <summary>
        /// Der Pfad des Artikelbildes.
        /// </summary>
        public string PhotoPath { get; set; }

        public string Field1 { get; set; }
        public string Field2 { get; set; }
        public string Field3 { get; set; }
        public string Field4 { get; set; }
        public string Field5 { get; set; }
    }
}

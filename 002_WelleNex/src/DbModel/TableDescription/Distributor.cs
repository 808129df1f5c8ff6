using System;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Lieferant
    /// </summary>
    [Serializable]
    public class Distributor : Tabelleneintrag
    {
        private NumberString _nummer = new NumberString("");

        [DisplayName("Nummer")]
        public NumberString Nummer
        {
            get { return _nummer; }
            set { _nummer = value; OnPropertyChanged("Nummer"); }
        }

        public string Name { get; set; }

        public string Telefax { get; set; }

        /// <summary>
        /// Unsere Kundennummer beim Lieferanten.
        /// </summary>
        public string MeineKundennummer { get; set; }

        /// <summary>
        /// Ampelstatus: 0 grau, 1 grün, 2 rot, 3 gelb.
        /// </summary>
        public int Status { get; set; }
    }
}

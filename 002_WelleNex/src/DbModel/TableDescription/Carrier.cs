using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Spediteur mit seinen Ansprechpartnern.
    /// </summary>
    [Serializable]
    public class Carrier : Tabelleneintrag
    {
        private NumberString _nummer = new NumberString("");

        private ObservableCollection<Ansprechpartner> _ansprechpartner;

        [DisplayName("Nummer")]
        public NumberString Nummer
        {
            get { return _nummer; }
            set { _nummer = value; OnPropertyChanged("Nummer"); }
        }

        /// <summary>
        /// Ampelstatus: 0 grau, 1 grün, 2 rot, 3 gelb.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Beim ersten Zugriff aus der Tabelle geladen; ein neuer Spediteur hat noch keine.
        /// </summary>
        [DisplayName("Ansprechpartner")]
        public ObservableCollection<Ansprechpartner> Ansprechpartner
        {
            get
            {
                return _ansprechpartner ?? (_ansprechpartner = ID > 0
                    ? new ObservableCollection<Ansprechpartner>(DAL.Ansprechpartner.Get().Where(a => a.ID_Carrier == ID))
                    : new ObservableCollection<Ansprechpartner>());
            }
            set { _ansprechpartner = value; OnPropertyChanged("Ansprechpartner"); }
        }
    }
}

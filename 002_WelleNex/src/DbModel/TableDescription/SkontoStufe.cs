using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Eine Skontostufe (1 bis 5): Prozent Skonto bei Zahlung innerhalb von Tage Tagen. Gehört zu
    /// einer Rechnung (ID_DokumentRechnung), sonst zu einem Kunden (ID_Customer); beide 0 sind die
    /// Firmenstandards.
    /// </summary>
    [Serializable]
    public class SkontoStufe : Tabelleneintrag
    {
        private int _idCustomer;
        private int _idDokumentRechnung;
        private int _stufe;
        private decimal _prozent;
        private int _tage;
        private bool _aktiv;

        public int ID_Customer
        {
            get { return _idCustomer; }
            set { Setze(ref _idCustomer, value, "ID_Customer"); }
        }

        public int ID_DokumentRechnung
        {
            get { return _idDokumentRechnung; }
            set { Setze(ref _idDokumentRechnung, value, "ID_DokumentRechnung"); }
        }

        public int Stufe
        {
            get { return _stufe; }
            set { Setze(ref _stufe, value, "Stufe"); }
        }

        public decimal Prozent
        {
            get { return _prozent; }
            set { Setze(ref _prozent, value, "Prozent"); }
        }

        public int Tage
        {
            get { return _tage; }
            set { Setze(ref _tage, value, "Tage"); }
        }

        public bool Aktiv
        {
            get { return _aktiv; }
            set { Setze(ref _aktiv, value, "Aktiv"); }
        }
    }
}

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using WelleNex.DbModel.TableDescription;
using WelleNex._Resources.Languages;

namespace WelleNex.Extensions
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// Die fünf Skontostufen einer Rechnung, eines Kunden oder der Firma (Kunde 0), und der
    /// Skontotext, der daraus für den Druck entsteht.
    /// </summary>
    public class SkontoViewModel : INotifyPropertyChanged
    {
        public const int AnzahlStufen = 5;

        private int _customerId;
        private int _dokumentId;
        private bool _skontoAktiv;

        public SkontoViewModel()
        {
            Stufen = new ObservableCollection<SkontoStufe>();
            Zeilen = new ObservableCollection<string>(Enumerable.Repeat("", AnzahlStufen));
            Uebernehmen(Enumerable.Empty<SkontoStufe>());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stufe 1 bis 5, immer alle fünf.
        /// </summary>
        public ObservableCollection<SkontoStufe> Stufen { get; private set; }

        /// <summary>
        /// Der Text jeder Stufe zum letzten Betrag von GetLlString; leer für eine Stufe ohne Skonto.
        /// </summary>
        public ObservableCollection<string> Zeilen { get; private set; }

        public int CustomerId
        {
            get { return _customerId; }
            set
            {
                if (value == _customerId)
                    return;
                _customerId = value;
                OnPropertyChanged("CustomerId");
            }
        }

        public int DokumentId
        {
            get { return _dokumentId; }
            set
            {
                if (value == _dokumentId)
                    return;
                _dokumentId = value;
                OnPropertyChanged("DokumentId");
            }
        }

        public bool SkontoAktiv
        {
            get { return _skontoAktiv; }
            set
            {
                if (value == _skontoAktiv)
                    return;
                _skontoAktiv = value;
                OnPropertyChanged("SkontoAktiv");
            }
        }

        /// <summary>
        /// Der Skontotext für den Druck: je aktiver Stufe mit Prozent eine Zeile mit Frist, Datum
        /// (Rechnungsdatum, sonst heute, plus Tage) und dem um das Skonto verminderten Betrag. Leer,
        /// wenn Skonto nicht aktiv ist.
        /// </summary>
        public string GetLlString(decimal betrag, DateTime? datum)
        {
            for (int i = 0; i < AnzahlStufen; i++)
            {
                SkontoStufe stufe = Stufen[i];
                if (!SkontoAktiv || !stufe.Aktiv || stufe.Prozent <= 0)
                {
                    Zeilen[i] = "";
                    continue;
                }

                decimal skonto = Math.Round(betrag * stufe.Prozent / 100m, 2, MidpointRounding.AwayFromZero);
                DateTime bis = (datum ?? DateTime.Today).Date.AddDays(stufe.Tage);
                Zeilen[i] = string.Format(CultureBindingHelper.CurrentCulture, Strings.SKONTO_ZEILE_X_Y_Z_W_V,
                    stufe.Prozent, stufe.Tage, bis, betrag - skonto, Settings.Instance.Waehrung);
            }

            return string.Join(Environment.NewLine, Zeilen.Where(zeile => zeile != ""));
        }

        /// <summary>
        /// Der Kunde verliert seine eigenen Stufen und hat wieder die der Firma.
        /// </summary>
        public void KundeAufStandardZuruecksetzen()
        {
            if (CustomerId > 0)
            {
                foreach (SkontoStufe stufe in DbModel.DAL.SkontoStufe.Get(CustomerId, 0))
                {
                    stufe._DELETE = true;
                    DbModel.DAL.SkontoStufe.UpdateInsertDelete(stufe);
                }
            }

            Uebernehmen(DbModel.DAL.SkontoStufe.Get(0, 0));
        }

        /// <summary>
        /// Lädt die Stufen der Rechnung; hat sie keine oder wird customerLaden verlangt (neuer
        /// Kunde), die des Kunden und ohne solche die der Firma.
        /// </summary>
        public void DokumentAenderungDurchfuehren(bool customerLaden)
        {
            var stufen = DokumentId > 0 && !customerLaden ? DbModel.DAL.SkontoStufe.Get(0, DokumentId) : null;

            if (stufen == null || stufen.Count == 0)
                stufen = CustomerId > 0 ? DbModel.DAL.SkontoStufe.Get(CustomerId, 0) : null;

            if (stufen == null || stufen.Count == 0)
                stufen = DbModel.DAL.SkontoStufe.Get(0, 0);

            Uebernehmen(stufen);
        }

        /// <summary>
        /// Speichert die Stufen als die des Kunden (Kunde 0: als Firmenstandards).
        /// </summary>
        public void KundeAenderungDurchfuehren()
        {
            SpeichernAls(CustomerId, 0);
        }

        /// <summary>
        /// Speichert die Stufen als die der Rechnung; eine ungespeicherte Rechnung (ID 0) hat noch
        /// keine.
        /// </summary>
        public void Speichern()
        {
            if (DokumentId > 0)
                SpeichernAls(0, DokumentId);
        }

        /// <summary>
        /// Ersetzt die gespeicherten Stufen des Besitzers durch Kopien der aktuellen.
        /// </summary>
        private void SpeichernAls(int idCustomer, int idDokumentRechnung)
        {
            foreach (SkontoStufe alt in DbModel.DAL.SkontoStufe.Get(idCustomer, idDokumentRechnung))
            {
                alt._DELETE = true;
                DbModel.DAL.SkontoStufe.UpdateInsertDelete(alt);
            }

            foreach (SkontoStufe stufe in Stufen)
            {
                DbModel.DAL.SkontoStufe.UpdateInsertDelete(new SkontoStufe
                {
                    ID_Customer = idCustomer,
                    ID_DokumentRechnung = idDokumentRechnung,
                    Stufe = stufe.Stufe,
                    Prozent = stufe.Prozent,
                    Tage = stufe.Tage,
                    Aktiv = stufe.Aktiv
                });
            }
        }

        /// <summary>
        /// Übernimmt Kopien der gegebenen Stufen; fehlende Stufen sind leer und nicht aktiv.
        /// </summary>
        private void Uebernehmen(System.Collections.Generic.IEnumerable<SkontoStufe> geladen)
        {
            foreach (SkontoStufe stufe in Stufen)
                stufe.PropertyChanged -= StufeChanged;
            Stufen.Clear();

            for (int nummer = 1; nummer <= AnzahlStufen; nummer++)
            {
                SkontoStufe quelle = geladen.FirstOrDefault(s => s.Stufe == nummer);
                var stufe = new SkontoStufe { Stufe = nummer };
                if (quelle != null)
                {
                    stufe.Prozent = quelle.Prozent;
                    stufe.Tage = quelle.Tage;
                    stufe.Aktiv = quelle.Aktiv;
                }
                stufe.PropertyChanged += StufeChanged;
                Stufen.Add(stufe);
            }

            OnPropertyChanged("Stufen");
        }

        private void StufeChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Stufen");
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

using System.Collections.Generic;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Die Wiederholung einer Rechnung: ob, ab welchem Datum und alle wie viele Monate oder Jahre.
    /// Bearbeitet Kopien; Speichern übergibt sie dem Assistenten, der die Wiederholung mit dem
    /// Dokument speichert.
    /// </summary>
    public class WiederholungViewModel : DokumentKopieViewModel
    {
        private DokumentRechnungWiederholung _wiederholung;

        public WiederholungViewModel(BodyWizardViewModel wizardViewModel)
            : base(wizardViewModel)
        {
            Init();
        }

        /// <summary>
        /// Die Einheiten, die DokumentRechnung.NextWiederholungDatum kennt.
        /// </summary>
        public IEnumerable<string> Zeiten
        {
            get { return new[] { "Monate", "Jahre" }; }
        }

        public DokumentRechnungWiederholung Wiederholung
        {
            get { return _wiederholung; }
            set
            {
                if (Equals(value, _wiederholung))
                    return;

                _wiederholung = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Eine eingeschaltete Wiederholung ohne Datum beginnt mit dem Rechnungsdatum, ohne Einheit
        /// monatlich.
        /// </summary>
        protected override void Save(object o)
        {
            if (NewDocument.WiederholungStatus)
            {
                if (NewDocument.Wiederholung == null)
                    NewDocument.Wiederholung = NewDocument.Datum;
                if (string.IsNullOrEmpty(Wiederholung.Zeit))
                    Wiederholung.Zeit = "Monate";
                if (Wiederholung.Abstand < 1)
                    Wiederholung.Abstand = 1;
            }

            _viewModel.SetWiederholung(NewDocument, Wiederholung);
        }

        protected override void InitDesigner()
        {
            NewDocument = new DokumentRechnung { WiederholungStatus = true };
            Wiederholung = new DokumentRechnungWiederholung { Zeit = "Monate", Abstand = 1 };
        }

        protected override void InitProduction()
        {
            base.InitProduction();
            var gespeichert = _viewModel.NewDocumentWiederholung;
            Wiederholung = new DokumentRechnungWiederholung
            {
                ID = gespeichert.ID,
                ID_DokumentRechnung = gespeichert.ID_DokumentRechnung,
                Zeit = gespeichert.Zeit,
                Abstand = gespeichert.Abstand
            };
        }
    }
}

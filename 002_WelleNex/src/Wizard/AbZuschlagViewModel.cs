using System;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Zuschlag oder Abschlag des Dokuments, als Betrag (ZuschlagNetto) oder in Prozent
    /// (ZuschlagProzent) der Positionssumme; ein Abschlag steht mit negativem Vorzeichen im Dokument.
    /// Bearbeitet eine Kopie, Speichern übergibt sie dem Assistenten.
    /// </summary>
    public class AbZuschlagViewModel : BetragOderProzentViewModel
    {
        private bool _istAbzug;

        public AbZuschlagViewModel(BodyWizardViewModel wizardViewModel)
            : base(wizardViewModel)
        {
            Init();
        }

        /// <summary>
        /// Abziehen statt dazurechnen.
        /// </summary>
        public bool IstAbzug
        {
            get { return _istAbzug; }
            set
            {
                if (value == _istAbzug)
                    return;

                _istAbzug = value;
                OnPropertyChanged();
                OnPropertyChanged("IstZuschlag");
            }
        }

        public bool IstZuschlag
        {
            get { return !IstAbzug; }
            set { IstAbzug = !value; }
        }

        /// <summary>
        /// Es gilt nur die gewählte Art, die andere wird 0; das Vorzeichen folgt aus IstAbzug.
        /// </summary>
        protected override void Save(object o)
        {
            decimal vorzeichen = IstAbzug ? -1 : 1;
            NewDocument.ZuschlagNetto = IstBetrag ? vorzeichen * Math.Abs(NewDocument.ZuschlagNetto) : 0;
            NewDocument.ZuschlagProzent = IstBetrag ? 0 : vorzeichen * Math.Abs(NewDocument.ZuschlagProzent);

            _viewModel.SetAbZuschlag(NewDocument);
        }

        protected override void InitDesigner()
        {
            NewDocument = new DokumentRechnung { ZuschlagName = "Zuschlag", ZuschlagProzent = 5 };
        }

        protected override void InitProduction()
        {
            base.InitProduction();
            IstBetrag = NewDocument.ZuschlagNetto != 0;
            IstAbzug = NewDocument.ZuschlagNetto < 0 || NewDocument.ZuschlagProzent < 0;
            // Ohne eigenen Satz gilt für den Zuschlag der Standardsatz, wie für eine neue Position.
            if (NewDocument.ZuschlagMwStProzent == 0)
                NewDocument.ZuschlagMwStProzent = NewDocument.NotUseMwst ? 0 : Einstellungen.Settings.Instance.MwStSatz1;
        }
    }
}

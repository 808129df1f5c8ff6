using System.Windows.Input;
using WelleNex.DbModel.TableDescription;
using WelleNex._Resources.Languages;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Der Rabatt des Dokuments, als Betrag (RabattNetto) oder in Prozent (RabattProzent) der
    /// Positionssumme: bearbeitet eine Kopie, Speichern übergibt sie dem Assistenten.
    /// </summary>
    public class RabattViewModel : BetragOderProzentViewModel
    {
        public RabattViewModel(BodyWizardViewModel wizardViewModel)
            : base(wizardViewModel)
        {
            DeleteCommand = new RelayCommand(Delete);

            Init();
        }

        public ICommand DeleteCommand { get; private set; }

        /// <summary>
        /// Es gilt nur die gewählte Art; die andere wird 0.
        /// </summary>
        protected override void Save(object o)
        {
            if (IstBetrag)
                NewDocument.RabattProzent = 0;
            else
                NewDocument.RabattNetto = 0;

            if (string.IsNullOrEmpty(NewDocument.RabattName))
                NewDocument.RabattName = Strings.RABATT;

            _viewModel.SetRabatt(NewDocument);
        }

        private void Delete(object o)
        {
            NewDocument.RabattNetto = 0;
            NewDocument.RabattProzent = 0;
            _viewModel.SetRabatt(NewDocument);
        }

        protected override void InitDesigner()
        {
            NewDocument = new DokumentRechnung { RabattName = "Rabatt", RabattProzent = 3 };
        }

        protected override void InitProduction()
        {
            base.InitProduction();
            // Ein Dokument mit Rabattbetrag öffnet in der Betragsart.
            IstBetrag = NewDocument.RabattNetto != 0;
            // Ohne eigenen Satz gilt für den Rabatt der Standardsatz, wie für eine neue Position.
            if (NewDocument.RabattMwStProzent == 0)
                NewDocument.RabattMwStProzent = NewDocument.NotUseMwst ? 0 : Einstellungen.Settings.Instance.MwStSatz1;
        }
    }
}

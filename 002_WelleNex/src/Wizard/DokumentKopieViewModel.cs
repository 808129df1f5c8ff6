using System.Windows.Input;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Basis der Unterseiten des Assistenten (Versandkosten, Rabatt, Zuschlag, Wiederholung): sie
    /// bearbeiten eine Kopie des Dokuments; Speichern übergibt sie dem Assistenten, Zurück verwirft sie.
    /// </summary>
    public abstract class DokumentKopieViewModel : ViewModelBase
    {
        protected readonly BodyWizardViewModel _viewModel;
        private Dokument _newDocument;

        protected DokumentKopieViewModel(BodyWizardViewModel wizardViewModel)
        {
            _viewModel = wizardViewModel;

            SaveCommand = new RelayCommand(Save);
            BackCommand = new RelayCommand(Back);
        }

        public ICommand SaveCommand { get; private set; }
        public ICommand BackCommand { get; private set; }

        public Dokument NewDocument
        {
            get { return _newDocument; }
            set
            {
                if (Equals(value, _newDocument))
                    return;

                _newDocument = value;
                OnPropertyChanged();
            }
        }

        protected abstract void Save(object o);

        private void Back(object o)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        protected override void InitProduction()
        {
            NewDocument = (Dokument) _viewModel.NewDocument.Clone();
        }
    }

    /// <summary>
    /// Eine Unterseite, deren Wert als Betrag oder in Prozent der Positionssumme gilt.
    /// </summary>
    public abstract class BetragOderProzentViewModel : DokumentKopieViewModel
    {
        private bool _istBetrag;

        protected BetragOderProzentViewModel(BodyWizardViewModel wizardViewModel)
            : base(wizardViewModel)
        {
        }

        /// <summary>
        /// Als Betrag, sonst in Prozent.
        /// </summary>
        public bool IstBetrag
        {
            get { return _istBetrag; }
            set
            {
                if (value == _istBetrag)
                    return;

                _istBetrag = value;
                OnPropertyChanged();
                OnPropertyChanged("IstProzent");
            }
        }

        public bool IstProzent
        {
            get { return !IstBetrag; }
            set { IstBetrag = !value; }
        }
    }
}

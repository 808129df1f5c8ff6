using System.Windows.Input;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Die Versandkosten des Dokuments: bearbeitet eine Kopie, Speichern übergibt sie dem Assistenten.
    /// </summary>
    public class VersandkostenViewModel : ViewModelBase
    {
        private readonly BodyWizardViewModel _viewModel;
        private Dokument _newDocument;

        public VersandkostenViewModel(BodyWizardViewModel wizardViewModel)
        {
            _viewModel = wizardViewModel;

            SaveCommand = new RelayCommand(Save);
            BackCommand = new RelayCommand(Back);
            DeleteCommand = new RelayCommand(Delete);

            Init();
        }

        public ICommand SaveCommand { get; private set; }
        public ICommand BackCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }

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

        private void Save(object o)
        {
            _viewModel.SetVersandkosten(NewDocument);
        }

        /// <summary>
        /// Entfernt die Versandkosten aus dem Dokument.
        /// </summary>
        private void Delete(object o)
        {
            NewDocument.VersandkostenName = string.Empty;
            NewDocument.VersandkostenNetto = 0;
            Save(null);
        }

        private void Back(object o)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        protected override void InitDesigner()
        {
            NewDocument = new DokumentRechnung { VersandkostenName = "Versand", VersandkostenNetto = 5.9m, VersandkostenMwStProzent = 20 };
        }

        protected override void InitProduction()
        {
            NewDocument = (Dokument) _viewModel.NewDocument.Clone();
        }
    }
}

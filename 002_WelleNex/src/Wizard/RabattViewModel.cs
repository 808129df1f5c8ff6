using System.Windows.Input;
using WelleNex.DbModel.TableDescription;
using WelleNex._Resources.Languages;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Der Rabatt des Dokuments, als Betrag oder in Prozent der Positionssumme: bearbeitet eine
    /// Kopie, Speichern übergibt sie dem Assistenten.
    /// </summary>
    public class RabattViewModel : ViewModelBase
    {
        private readonly BodyWizardViewModel _viewModel;
        private Dokument _newDocument;
        private bool _istBetrag;

        public RabattViewModel(BodyWizardViewModel wizardViewModel)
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

        /// <summary>
        /// Rabatt als Betrag (RabattNetto), sonst in Prozent (RabattProzent).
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

        /// <summary>
        /// Es gilt nur die gewählte Art; die andere wird 0.
        /// </summary>
        private void Save(object o)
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

        private void Back(object o)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        protected override void InitDesigner()
        {
            NewDocument = new DokumentRechnung { RabattName = "Rabatt", RabattProzent = 3 };
        }

        protected override void InitProduction()
        {
            NewDocument = (Dokument) _viewModel.NewDocument.Clone();
            // Ein Dokument mit Rabattbetrag öffnet in der Betragsart.
            IstBetrag = NewDocument.RabattNetto != 0;
        }
    }
}

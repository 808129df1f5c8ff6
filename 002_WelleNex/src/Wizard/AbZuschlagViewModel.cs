using System;
using System.Windows.Input;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Zuschlag oder Abschlag des Dokuments, als Betrag oder in Prozent der Positionssumme; ein
    /// Abschlag steht mit negativem Vorzeichen im Dokument. Bearbeitet eine Kopie, Speichern übergibt
    /// sie dem Assistenten.
    /// </summary>
    public class AbZuschlagViewModel : ViewModelBase
    {
        private readonly BodyWizardViewModel _viewModel;
        private Dokument _newDocument;
        private bool _istBetrag;
        private bool _istAbzug;

        public AbZuschlagViewModel(BodyWizardViewModel wizardViewModel)
        {
            _viewModel = wizardViewModel;

            SaveCommand = new RelayCommand(Save);
            BackCommand = new RelayCommand(Back);

            Init();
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

        /// <summary>
        /// Als Betrag (ZuschlagNetto), sonst in Prozent (ZuschlagProzent).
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
        private void Save(object o)
        {
            decimal vorzeichen = IstAbzug ? -1 : 1;
            NewDocument.ZuschlagNetto = IstBetrag ? vorzeichen * Math.Abs(NewDocument.ZuschlagNetto) : 0;
            NewDocument.ZuschlagProzent = IstBetrag ? 0 : vorzeichen * Math.Abs(NewDocument.ZuschlagProzent);

            _viewModel.SetAbZuschlag(NewDocument);
        }

        private void Back(object o)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        protected override void InitDesigner()
        {
            NewDocument = new DokumentRechnung { ZuschlagName = "Zuschlag", ZuschlagProzent = 5 };
        }

        protected override void InitProduction()
        {
            NewDocument = (Dokument) _viewModel.NewDocument.Clone();
            IstBetrag = NewDocument.ZuschlagNetto != 0;
            IstAbzug = NewDocument.ZuschlagNetto < 0 || NewDocument.ZuschlagProzent < 0;
        }
    }
}

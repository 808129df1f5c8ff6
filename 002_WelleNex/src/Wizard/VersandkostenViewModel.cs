using System.Windows.Input;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Die Versandkosten des Dokuments: bearbeitet eine Kopie, Speichern übergibt sie dem Assistenten.
    /// </summary>
    public class VersandkostenViewModel : DokumentKopieViewModel
    {
        public VersandkostenViewModel(BodyWizardViewModel wizardViewModel)
            : base(wizardViewModel)
        {
            DeleteCommand = new RelayCommand(Delete);

            Init();
        }

        public ICommand DeleteCommand { get; private set; }

        protected override void Save(object o)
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

        protected override void InitDesigner()
        {
            NewDocument = new DokumentRechnung { VersandkostenName = "Versand", VersandkostenNetto = 5.9m, VersandkostenMwStProzent = 20 };
        }
    }
}

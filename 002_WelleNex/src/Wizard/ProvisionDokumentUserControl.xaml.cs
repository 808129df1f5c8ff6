/*
 * Puts a WizardProvisionDokument built for the wizard view model behind the view as its data
 * context. The two radio buttons choose the base that the commission is calculated from.
 */
using System.Windows;
using WelleNex.Apps.Commission;
using WelleNex.InfoModel;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Die Provisionen der Rechnung im Assistenten: Mitarbeiter, Prozent und die Basis
    /// (Deckungsbeitrag oder Rechnungssumme).
    /// </summary>
    public partial class ProvisionDokumentUserControl
    {
        private readonly WizardProvisionDokument _viewModel;

        public ProvisionDokumentUserControl(BodyWizardViewModel vm)
        {
            // A radio button checked in markup raises Checked during InitializeComponent, so
            // _viewModel has to exist before that call.
            _viewModel = new WizardProvisionDokument(vm);
            DataContext = _viewModel;
            InitializeComponent();
        }

        private void RadioButtonDeckungsbeitrag_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel.ProvisionDokumentTyp = ProvisionDokumentTyp.Deckungsbeitrag;
        }

        private void RadioButtonRechnungssumme_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel.ProvisionDokumentTyp = ProvisionDokumentTyp.Rechnungssumme;
        }
    }
}

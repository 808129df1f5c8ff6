/*
 * Code-behind for the document wizard's top toolbar, working on the shared BodyWizardViewModel and
 * its NewDocument. The General, Customer and Product buttons switch the wizard step and keep only
 * the current step's button disabled. The help button reads that disabled state to pick a help
 * topic. Save, save-and-quit and back go through the view model. Open, step switches and saves
 * refresh ViewModel.WizardView with NewDocument whenever it is not null.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.ListViews.Documents;
using System.Windows.Forms.Integration;
using WelleNex._Resources.Languages;
using WelleNex.Wizard.eRechnung;
using WelleNex.Credentials;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Interaction logic for TopView.xaml
    /// </summary>
    public partial class TopView
    {
        /// <summary>
        /// Shared by every handler and also set as DataContext, so code and XAML bindings work on
        /// the same view model instance.
        /// </summary>
        public readonly BodyWizardViewModel ViewModel;

        public TopView(BodyWizardViewModel vm)
        {
            ViewModel = vm;
            // Set before InitializeComponent so bindings created while the XAML loads already
            // resolve against the view model.
            DataContext = vm;
            InitializeComponent();

            // Checked once, at construction, so a later change to the flag does not show or hide
            // the button. Only a true value shows it; false, or null if the flag is nullable,
            // collapses it.
            ButtonERechnung.Visibility = CredentialManager.Credential.ERechnung.Aktiv == true ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ButtonAktualisieren_Click(object sender, RoutedEventArgs e)
        {
            // With no document in progress the button does nothing.
            if (ViewModel.NewDocument != null)
            {
                ViewModel.WizardView.Refresh(ViewModel.NewDocument, true);
            }
        }

        private void ButtonOeffnen_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.NewDocument != null)
            {
                var einzelAnsicht = new DokumentEinzelnView(ViewModel.NewDocument);
                // ShowDialog blocks until the single-document window closes, so the refresh below
                // runs afterwards and picks up edits made there.
                einzelAnsicht.ShowDialog();
                ViewModel.WizardView.Refresh(ViewModel.NewDocument, true);
            }
        }

        private void ButtonBack_Click(object sender, RoutedEventArgs e)
        {

            var result = MessageBox.Show(Strings.OHNE_SPEICHERN_SCHLIESSEN_FRAGE, "Warnung", MessageBoxButton.OKCancel);
            // Cancel leaves the wizard untouched; OK discards unsaved work.
            if (result == MessageBoxResult.Cancel)
                return;
            
            // Raised before navigating away, while the wizard content is still current.
            ViewModel.OnCancel(EventArgs.Empty);

            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void ButtonGeneral_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.SwitchContent(BodyWizardViewContent.General);
            // The help handler relies on exactly one step button being disabled to tell which step
            // is showing.
            ButtonGeneral.IsEnabled = false;
            ButtonCustomer.IsEnabled = true;
            ButtonProduct.IsEnabled = true;
            if (ViewModel.NewDocument != null)
            {
                ViewModel.WizardView.Refresh(ViewModel.NewDocument, true);
            }
        }

        private void ButtonCustomer_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.SwitchContent(BodyWizardViewContent.Customer);
            ButtonGeneral.IsEnabled = true;
            ButtonCustomer.IsEnabled = false;
            ButtonProduct.IsEnabled = true;
            if (ViewModel.NewDocument != null)
            {
                ViewModel.WizardView.Refresh(ViewModel.NewDocument, true);
            }
        }

        private void ButtonProduct_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.SwitchContent(BodyWizardViewContent.Product);
            ButtonGeneral.IsEnabled = true;
            ButtonCustomer.IsEnabled = true;
            ButtonProduct.IsEnabled = false;
            if (ViewModel.NewDocument != null)
            {
                ViewModel.WizardView.Refresh(ViewModel.NewDocument, true);
            }
        }

        private void ButtonSaveQuit_Click(object sender, RoutedEventArgs e)
        {
            // If Save returns false, nothing is reset and the wizard stays open.
            if (ViewModel.Save())
            {
                // Each branch clears the wizard's selection and the matching list view's
                // selection, then replaces NewDocument with a fresh document of the same type
                // constructed with true. A type matching no branch is not reset but still
                // navigates back.
                if (ViewModel.NewDocument is DokumentRechnung)
                {
                    ViewModel.SelectedDocument = null;
                    InvoicesListView.Instance.SelectedRechnung = null;
                    ViewModel.ClearNewDocument(new DokumentRechnung(true));
                }
                else if (ViewModel.NewDocument is DokumentLieferschein)
                {
                    ViewModel.SelectedDocument = null;
                    DeliveryNotesListView.Instance.SelectedLieferschein = null;
                    ViewModel.ClearNewDocument(new DokumentLieferschein(true));
                }
                else if (ViewModel.NewDocument is DokumentAngebot)
                {
                    ViewModel.SelectedDocument = null;
                    OffersListView.Instance.SelectedAngebot = null;
                    ViewModel.ClearNewDocument(new DokumentAngebot(true));
                }
                else if (ViewModel.NewDocument is DokumentAuftrag)
                {
                    ViewModel.SelectedDocument = null;
                    OrderConfirmationsListView.Instance.SelectedAuftrag = null;
                    ViewModel.ClearNewDocument(new DokumentAuftrag(true));
                }
                else if (ViewModel.NewDocument is DokumentBestellung)
                {
                    ViewModel.SelectedDocument = null;
                    OrdersListView.Instance.SelectedBestellung = null;
                    ViewModel.ClearNewDocument(new DokumentBestellung(true));
                }
                else if (ViewModel.NewDocument is DokumentGutschrift)
                {
                    ViewModel.SelectedDocument = null;
                    CreditNotesListView.Instance.SelectedGutschrift = null;
                    ViewModel.ClearNewDocument(new DokumentGutschrift(true));
                }
                // Runs after every successful save, whatever the document type.
                Start.Instance.SwitchContent(SwitchContentType.Last);
            }
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            Speichern();
        }


        /// <summary>
        /// Public so it can be called from outside the button; it refreshes only when the save
        /// succeeds and a document exists.
        /// </summary>
        public void Speichern()
        {
            if (ViewModel.Save() && ViewModel.NewDocument != null)
            {
                ViewModel.WizardView.Refresh(ViewModel.NewDocument, true);
            }
        }

        private void ButtonERechnung_Click(object sender, RoutedEventArgs e)
        {
            CredentialsView view = new CredentialsView(ViewModel.NewDocument);
            // Modal; unlike the open button, no wizard refresh follows.
            view.ShowDialog();
        }

        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            // Help follows the disabled step button; General is the fallback when neither Customer
            // nor Product is disabled.
            if (ButtonCustomer.IsEnabled == false)
                Start.Instance.ShowHelp(Start.SwitchHelp.WizardStepCustomer);
            else if (ButtonProduct.IsEnabled == false)
                Start.Instance.ShowHelp(Start.SwitchHelp.WizardStepProduct);
            else
                Start.Instance.ShowHelp(Start.SwitchHelp.WizardStepGeneral);
        }
    }
}

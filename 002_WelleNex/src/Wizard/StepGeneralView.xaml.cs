/*
 * Code-behind for a wizard step that edits a document's general data. It binds to the shared
 * wizard view model and keeps the Skonto control in step with the document. It also moves the due
 * and dunning dates when the dates change. The constructor registers save and customer-change
 * callbacks with the view model. For DokumentRechnung documents, it also hooks the Skonto
 * control's changes and the document's SummeBrutto. Discount, customer and net/gross changes all
 * end in WizardView.Refresh, which redraws the preview.
 */
using WelleNex.Extensions.DropDowns;
using System;
using System.Windows;
using System.Windows.Controls;
using WelleNex.DbModel.TableDescription;
using WelleNex._Resources.Languages;
using WelleNex.Einstellungen;
using WelleNex.Credentials;
using System.ComponentModel;

namespace WelleNex.Wizard
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// Interaktionslogik für StepGeneralView.xaml
    /// </summary>
    public partial class StepGeneralView : UserControl
    {
        /// <summary>
        /// Serves as the WPF DataContext and supplies NewDocument, SelectedDocument, CurrentContent
        /// and WizardView to every handler.
        /// </summary>
        private readonly BodyWizardViewModel _dataContext;

        /// <summary>
        /// The first call of RbNettoBruttoChanged_Click only clears this flag, so the preview is
        /// refreshed from the second call on.
        /// </summary>
        private bool _firstTimeRbButton = true;

        public StepGeneralView(BodyWizardViewModel vm)
        {
            _dataContext = vm;
            DataContext = _dataContext;
            InitializeComponent();
            vm.SubscribeToSave(OnSaveExecuted);
            vm.SubscribeToCustomerChanged(OnCustomerChangedExecuted);

            // An existing DokumentRechnung hands its ID to the Skonto control, so the control
            // works on that document's data.
            if (vm.SelectedDocument != null && vm.SelectedDocument is DokumentRechnung)
            {
                SkontoUserControl.IdDokumentRechnung = vm.SelectedDocument.ID;
            }

            if (_dataContext.NewDocument != null && _dataContext.NewDocument is DokumentRechnung)
            {
                SkontoUserControl.SkontoAktiv = CredentialManager.Credential.Skonto.Aktiv;
                SkontoUserControl.DokumentAenderungDurchfuehren(false);
                SkontoUserControl.SubscribeToChanges(SkontoChanged);
                // Called once directly so SkontoText is filled before any change event fires;
                // sender and args are unused by the handler.
                SkontoChanged(null, null);
                // Recomputes the discount text whenever the invoice's gross total changes.
                // PropertyChangedEventManager holds the handler weakly, so the document does not keep
                // this view alive.
                PropertyChangedEventManager.AddHandler(_dataContext.NewDocument, new EventHandler<PropertyChangedEventArgs>(SkontoChanged), "SummeBrutto");
            }

        }
        private void SkontoChanged(object sender, PropertyChangedEventArgs args)
        {
            // Rebuilds SkontoText from the gross total and the document date. The preview is
            // redrawn only while this step is the wizard's current content.
            _dataContext.NewDocument.SkontoText = this.SkontoUserControl.GetLlText(_dataContext.NewDocument.SummeBrutto, _dataContext.NewDocument.Datum);
            if (_dataContext.NewDocument != null && _dataContext.NewDocument is DokumentRechnung && _dataContext.CurrentContent is StepGeneralView)
            {
                RefreshPreview(_dataContext.NewDocument, null);
            }
        }

        private void OnSaveExecuted(object sender, EventArgs args)
        {
            if (_dataContext.NewDocument != null && _dataContext.NewDocument is DokumentRechnung)
            {
                // The document's ID is passed again right before Speichern, so the control saves
                // against the ID the document has at save time.
                SkontoUserControl.IdDokumentRechnung = _dataContext.NewDocument.ID;
                SkontoUserControl.Speichern();
            }
        }
        private void OnCustomerChangedExecuted(object sender, EventArgs args)
        {
            if (_dataContext.NewDocument != null && _dataContext.NewDocument is DokumentRechnung)
            {
                // Passes the new customer's ID to the Skonto control first, then rebuilds the text
                // from the updated control and redraws the preview.
                SkontoUserControl.IdCustomer = _dataContext.NewDocument.Customer.ID;
                SkontoUserControl.DokumentAenderungDurchfuehren(true);
                _dataContext.NewDocument.SkontoText = this.SkontoUserControl.GetLlText(_dataContext.NewDocument.SummeBrutto, _dataContext.NewDocument.Datum);
                _dataContext.WizardView.Refresh(_dataContext.NewDocument, true);
            }
        }

        private void RefreshPreview(object sender, RoutedEventArgs e)
        {
            _dataContext.WizardView.Refresh(_dataContext.NewDocument, true);
        }

        private void RbNettoBruttoChanged_Click(object sender, RoutedEventArgs e)
        {
            if (_firstTimeRbButton)
            {
                _firstTimeRbButton = false;
                return;
            }
            _dataContext.WizardView.Refresh(_dataContext.NewDocument, true);
        }

        private void DatePickerDokumentDatum_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // For an existing document, a change coming from no previous value is ignored, so its
            // stored due date is not moved.
            if (_dataContext.SelectedDocument != null && e.OldValue == null)
            {
                return;
            }

            if (DatePickerDokumentDatum.Value == null)
            {
                return;
            }

            DateTime? bisherigesFaelligkeitsDatum = _dataContext.NewDocument.FaelligkeitsDatum;
            // Ein gesetztes Fälligkeitsdatum rückt um den Abstand zum Datum vor der Änderung mit; ein
            // leeres wird unten vom neuen Datum aus gesetzt.
            DateTime? dokDatum = bisherigesFaelligkeitsDatum == null ? _dataContext.NewDocument.Datum : e.OldValue as DateTime? ?? _dataContext.NewDocument.Datum;

            if (_dataContext.NewDocument.FaelligkeitsDatum == null)
            {
                int zahlungsZiel;
                // The payment term is the customer's Zahlungsziel when Premium or demo applies and
                // that value is 0 or more. Otherwise it is the FaelligkeitZeit setting, and if
                // that does not parse as an integer nothing is changed.
                if ((CredentialManager.Credential.Premium || CredentialManager.Credential.IsDemo) && _dataContext.NewDocument.Customer != null && _dataContext.NewDocument.Customer.Zahlungsziel >= 0)
                {
                    zahlungsZiel = _dataContext.NewDocument.Customer.Zahlungsziel;
                }
                else if (!int.TryParse(Settings.Instance.FaelligkeitZeit, out zahlungsZiel))
                {
                    return;
                }
                _dataContext.NewDocument.FaelligkeitsDatum = _dataContext.NewDocument.Datum.Value.AddDays(zahlungsZiel);
            }

            // Example: old date on day 1 and due date on day 15 give dif 14, so a new date on day
            // 10 moves the due date to day 24. For a freshly set due date, dokDatum is the new
            // Datum, so dif equals the payment term.
            var abweichendeTage = _dataContext.NewDocument.FaelligkeitsDatum.Value - dokDatum.Value;
            int dif = abweichendeTage.Days;

            if (_dataContext.NewDocument.Datum != null)
                _dataContext.NewDocument.FaelligkeitsDatum = _dataContext.NewDocument.Datum.Value.AddDays(dif);

            // Once dunning has started, the user is warned and the due date goes back to its value
            // before this handler ran, while the new document date stays.
            if (_dataContext.NewDocument.MahnStatus > 0)
            {
                MessageBox.Show(Strings.WENN_DAS_MAHNVERFAHREN_FUER_EIN_DOKUMENT_USW, Strings.WARNUNG);
                _dataContext.NewDocument.FaelligkeitsDatum = bisherigesFaelligkeitsDatum;
            }
            else
            {
                _dataContext.NewDocument.NextMahnDatum = _dataContext.NewDocument.FaelligkeitsDatum != null ? _dataContext.NewDocument.FaelligkeitsDatum.Value.AddDays(1) : (DateTime?)null;
            }
        }

        private void DatePickerFaelligkeitsdatum_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (DatePickerFaelligkeitsdatum.Value == null)
            {
                return;
            }
            // Keeps NextMahnDatum one day after the document's FaelligkeitsDatum; nothing happens
            // while the picker is empty.
            _dataContext.NewDocument.NextMahnDatum = _dataContext.NewDocument.FaelligkeitsDatum != null ? _dataContext.NewDocument.FaelligkeitsDatum.Value.AddDays(1) : (DateTime?)null;
        }
    }
}

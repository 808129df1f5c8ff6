/*
 * Shows the invoices with a leading check column bound to FuerSchlussrechnungenAusgewaehlt. The
 * Schlussrechnung button gathers the checked invoices and stops when there are none or when they
 * belong to more than one customer. It then asks for the final-invoice values in
 * SchlussrechnungView and opens the created invoice in the wizard. The single instance is created
 * on first access.
 */
using System.Linq;
using System.Windows;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Wizard;
using WelleNex._Resources.Languages;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Die Liste der Rechnungen; angehakte Teilrechnungen eines Kunden werden eine Schlussrechnung.
    /// </summary>
    public class InvoicesListView : DokumentListView<DokumentRechnung>
    {
        private static InvoicesListView _instance;

        private InvoicesListView()
            : base(StaticTables.Rechnungen, DbModel.DAL.DokumentRechnung.UpdateInsertDelete, () => new DokumentRechnung(true), dokument => new DokumentRechnung(dokument))
        {
            AuswahlSpalte("FuerSchlussrechnungenAusgewaehlt");
            ButtonSchlussrechnung.Visibility = Visibility.Visible;
            ButtonSchlussrechnung.Click += (sender, e) => Schlussrechnung();
        }

        public static InvoicesListView Instance
        {
            get { return _instance ?? (_instance = new InvoicesListView()); }
        }

        public DokumentRechnung SelectedRechnung
        {
            get { return Ausgewaehlt; }
            set { Ausgewaehlt = value; }
        }

        /// <summary>
        /// Eine neue Schlussrechnung aus den angehakten Teilrechnungen, mit den Werten aus
        /// SchlussrechnungView, im Assistenten.
        /// </summary>
        private void Schlussrechnung()
        {
            // The checked invoices come from the whole table collection, not from the list's
            // selected row. The comparison with true treats an unset check as not chosen.
            var teilrechnungen = StaticTables.Rechnungen.Collection.Where(rechnung => rechnung.FuerSchlussrechnungenAusgewaehlt == true).ToList();
            if (teilrechnungen.Count == 0)
                return;

            // The customer check runs before the dialog, so a mixed selection never reaches
            // SchlussrechnungView.
            if (!DokumentRechnung.VonEinemKunden(teilrechnungen))
            {
                MeldeMehrereKunden(Strings.NEUE_SCHLUSSRECHNUNG);
                return;
            }

            var dialog = new SchlussrechnungView();
            // Cancelling or closing the dialog gives false or null, and both stop without creating
            // an invoice.
            if (dialog.ShowDialog() != true)
                return;

            // Empty amount or VAT fields are passed as 0. Unset checkboxes count as false.
            WizardPage.Zeige(new BodyWizardViewModel(DokumentRechnung.CreateSchlussrechnung(teilrechnungen, dialog.TextBoxGesamtkosten.Text, dialog.TextBoxBeschreibung.Text,
                dialog.DecimalUpDownBetrag.Value ?? 0, dialog.DecimalUpDownMwSt.Value ?? 0, dialog.CheckBoxGesamtkostenVerrechnen.IsChecked == true, dialog.CheckBoxTeilrechnungenAbziehen.IsChecked == true)));
        }
    }
}

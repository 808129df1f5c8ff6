/*
 * Lists customers, or distributors when the document is an order, filtered by the search text. The
 * chosen entry's id, number and name go into the wizard's document. After that the view model is
 * told and the wizard preview is refreshed. One ListCollectionView serves both lists, and its
 * filter reads the search box each time it is refreshed.
 */
using System.Windows.Controls;
using System.Windows.Data;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex._Resources.Languages;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Der Kundenschritt des Assistenten: wählt den Kunden (bei einer Bestellung den Lieferanten)
    /// aus den im Speicher gehaltenen Tabellen und übernimmt Nummer und Name ins Dokument.
    /// </summary>
    public partial class StepCustomerView
    {
        private readonly BodyWizardViewModel _viewModel;
        private readonly ListCollectionView _auswahl;

        public StepCustomerView(BodyWizardViewModel vm)
        {
            _viewModel = vm;
            DataContext = vm;
            InitializeComponent();

            if (vm.NewDocument is DokumentBestellung)
            {
                _auswahl = new ListCollectionView(StaticTables.Distributors.Collection);
                SpalteName.Header = Strings.NAME;
                SpalteName.DisplayMemberBinding = new Binding("Name");
                // Distributors have a single name, so the first-name and last-name columns go and
                // the name column is bound to Name.
                GridViewAuswahl.Columns.Remove(SpalteVorname);
                GridViewAuswahl.Columns.Remove(SpalteNachname);
            }
            else
            {
                _auswahl = new ListCollectionView(StaticTables.Customers.Collection);
            }
            // The filter reads the box when it runs, so TextChanged only needs to call Refresh.
            _auswahl.Filter = eintrag => ListenSuche.Passt(eintrag, TextBoxSuche.Text);
            ListViewAuswahl.ItemsSource = _auswahl;
        }

        private void TextBoxSuche_TextChanged(object sender, TextChangedEventArgs e)
        {
            _auswahl.Refresh();
        }

        /// <summary>
        /// Ein Privatkunde steht mit Vor- und Nachnamen im Dokument, sonst mit der Firma.
        /// </summary>
        private void ListViewAuswahl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var dokument = _viewModel.NewDocument;
            var kunde = ListViewAuswahl.SelectedItem as Customer;
            var lieferant = ListViewAuswahl.SelectedItem as Distributor;
            if (kunde != null)
            {
                dokument.ID_Customer = kunde.ID;
                dokument.KundeNummer = kunde.Nummer.Value;
                // For a private customer with an empty first name and last name Muster, Trim
                // leaves "Muster"; for other customers the company is used.
                dokument.KundeName = kunde.IsPrivat ? (kunde.Vorname + " " + kunde.Nachname).Trim() : kunde.Firma;
            }
            else if (lieferant != null)
            {
                // A distributor's id is also stored in ID_Customer; for orders, Preis in the
                // product step compares it with the distributor id of a price.
                dokument.ID_Customer = lieferant.ID;
                dokument.KundeNummer = lieferant.Nummer.Value;
                dokument.KundeName = lieferant.Name;
            }
            else
            {
                // With nothing selected the document stays unchanged and nothing is refreshed.
                return;
            }

            _viewModel.OnCustomerChanged();
            _viewModel.WizardView.Refresh(dokument, true);
        }
    }
}

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Der Positionsschritt des Assistenten: Artikel hinzufügen, Positionen bearbeiten, entfernen und
    /// verschieben; von hier aus öffnen sich die Unterseiten des Dokuments.
    /// </summary>
    public partial class StepProductView
    {
        private readonly BodyWizardViewModel _viewModel;

        public StepProductView(BodyWizardViewModel vm)
        {
            _viewModel = vm;
            DataContext = vm;
            InitializeComponent();

            // Anzahlungen und Wiederholung gibt es nur bei Rechnungen.
            var sichtbarkeit = vm.NewDocument is DokumentRechnung ? Visibility.Visible : Visibility.Collapsed;
            ButtonAnzahlung.Visibility = sichtbarkeit;
            ButtonWiederholung.Visibility = sichtbarkeit;
        }

        private Dokument Dokument
        {
            get { return _viewModel.NewDocument; }
        }

        /// <summary>
        /// Fügt den gewählten Artikel als Position an, ohne Artikel eine freie Position.
        /// </summary>
        private void ButtonHinzufuegen_Click(object sender, RoutedEventArgs e)
        {
            var position = Dokument.NewPosition();
            var artikel = ComboBoxArtikel.SelectedItem as Product;
            if (artikel != null)
            {
                position.ID_Product = artikel.ID;
                position.Artikelname = artikel.Name;
                position.Artikelnummer = artikel.CodeNr.Value;
                position.EinzelpreisNetto = Preis(artikel, Dokument);
            }
            position.MwStProzent = Dokument.NotUseMwst ? 0 : Einstellungen.Settings.Instance.MwStSatz1;

            Dokument.Positionen.Add(position);
            _viewModel.NewDocumentPosition = position;
            _viewModel.SelectedDocumentPosition = position;
            Neuberechnen();
        }

        /// <summary>
        /// Der Preis des Artikels für den Kunden (bei einer Bestellung für den Lieferanten), sonst
        /// sein allgemeiner Preis; bei einer Bestellung ohne Preis der Einkaufspreis.
        /// </summary>
        public static decimal Preis(Product artikel, Dokument dokument)
        {
            var bestellung = dokument is DokumentBestellung;
            var preise = DbModel.DAL.DalBase.SQL_select<ProductPrice>("SELECT * FROM ProductPrice WHERE ID_Product = ?", artikel.ID);
            var preis = preise.FirstOrDefault(p => dokument.ID_Customer != 0 && (bestellung ? p.ID_Distributor : p.ID_Customer) == dokument.ID_Customer)
                        ?? preise.FirstOrDefault(p => p.ID_Customer == 0 && p.ID_Distributor == 0);
            if (preis != null)
                return preis.Preis;
            return bestellung ? artikel.PurchasePrice : 0;
        }

        private void ButtonEntfernen_Click(object sender, RoutedEventArgs e)
        {
            var position = _viewModel.SelectedDocumentPosition;
            if (position == null)
                return;

            Dokument.Positionen.Remove(position);
            _viewModel.SelectedDocumentPosition = null;
            Neuberechnen();
        }

        private void ButtonNachOben_Click(object sender, RoutedEventArgs e)
        {
            Verschiebe(-1);
        }

        private void ButtonNachUnten_Click(object sender, RoutedEventArgs e)
        {
            Verschiebe(1);
        }

        private void Verschiebe(int richtung)
        {
            var position = _viewModel.SelectedDocumentPosition;
            var stelle = Dokument.Positionen.IndexOf(position);
            var ziel = stelle + richtung;
            if (stelle < 0 || ziel < 0 || ziel >= Dokument.Positionen.Count)
                return;

            Dokument.Positionen.Move(stelle, ziel);
            Neuberechnen();
        }

        // Erst nach dem Übernehmen der Zelle rechnen
        private void DataGridPositionen_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit)
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(Neuberechnen));
        }

        /// <summary>
        /// Nummeriert die Positionen neu, rechnet die Summen und erneuert Liste und Vorschau.
        /// </summary>
        private void Neuberechnen()
        {
            Dokument.RearrangePositionNumbers();
            Dokument.CalculateSummen();
            // Die Zeilensummen zeigt die Liste erst nach dem Neuzeichnen, und das geht nur ohne offene Bearbeitung.
            DataGridPositionen.CommitEdit(DataGridEditingUnit.Row, true);
            DataGridPositionen.Items.Refresh();
            _viewModel.WizardView.Refresh(Dokument, true);
        }

        private void ButtonVersandkosten_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Versandkosten);
        }

        private void ButtonRabatt_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Rabatt);
        }

        private void ButtonAbZuschlag_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.AbZuSchlag);
        }

        private void ButtonAnzahlung_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Anzahlung);
        }

        private void ButtonWiederholung_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Wiederholung);
        }

        private void ButtonProvision_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Provision);
        }
    }
}

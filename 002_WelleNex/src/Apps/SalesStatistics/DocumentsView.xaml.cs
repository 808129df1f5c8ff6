using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Apps.SalesStatistics
{
    /// <summary>
    /// Die Auswahl des Dokumentberichts: eine Dokumentart im Zeitraum.
    /// </summary>
    public partial class DocumentsView : UserControl
    {
        /// <summary>
        /// Läuft beim ersten Zugriff auf DocumentsView, der auf dem UI-Thread geschehen muss.
        /// </summary>
        static DocumentsView()
        {
            DocumentsView.Instance = new DocumentsView();
        }

        DocumentsView()
        {
            InitializeComponent();
        }

        public static DocumentsView Instance { get; private set; }

        /// <summary>
        /// Setzt den Zeitraum im Manager und baut den Bericht der gewählten Dokumentart.
        /// </summary>
        private void ButtonAnzeigen_Click(object sender, RoutedEventArgs e)
        {
            var auswahl = new[] { RadioButtonAngebote, RadioButtonAuftraege, RadioButtonLieferscheine, RadioButtonAusgangsrechnungen, RadioButtonEingangsrechnungen, RadioButtonGutschriften, RadioButtonBestellungen }
                .FirstOrDefault(r => r.IsChecked == true) ?? RadioButtonAngebote;

            UmsatzstatistikManager.Instance.Von = DatePickerVon.SelectedDate;
            UmsatzstatistikManager.Instance.Bis = DatePickerBis.SelectedDate;

            MainView.Instance.ErstelleDokumente((string)auswahl.Tag);
        }
    }
}

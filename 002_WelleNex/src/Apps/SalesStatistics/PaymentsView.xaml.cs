using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.SalesStatistics
{
    /// <summary>
    /// Die Auswahl des Zahlungsberichts: offene Posten, Zahlungseingänge oder -ausgänge im
    /// Zeitraum, für einen Kunden, Lieferanten oder Spediteur.
    /// </summary>
    public partial class PaymentsView : UserControl
    {
        /// <summary>
        /// Läuft beim ersten Zugriff auf PaymentsView, der auf dem UI-Thread geschehen muss.
        /// </summary>
        static PaymentsView()
        {
            PaymentsView.Instance = new PaymentsView();
        }

        PaymentsView()
        {
            InitializeComponent();
        }

        public static PaymentsView Instance { get; private set; }

        /// <summary>
        /// Die Auswahllisten werden bei jedem Zeigen neu gelesen.
        /// </summary>
        private void PaymentsView_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                StatistikAuswahl.KundenFuellen(ComboBoxKunde);
                StatistikAuswahl.LieferantenFuellen(ComboBoxLieferant);
                StatistikAuswahl.SpediteureFuellen(ComboBoxSpediteur);
            }
        }

        /// <summary>
        /// Setzt Zeitraum, Kunde, Lieferant und Spediteur im Manager und baut den Bericht.
        /// </summary>
        private void ButtonAnzeigen_Click(object sender, RoutedEventArgs e)
        {
            var auswahl = new[] { RadioButtonOffen, RadioButtonEingaenge, RadioButtonAusgaenge }.FirstOrDefault(r => r.IsChecked == true) ?? RadioButtonOffen;

            var manager = UmsatzstatistikManager.Instance;
            manager.Von = DatePickerVon.SelectedDate;
            manager.Bis = DatePickerBis.SelectedDate;
            manager.Kunde = StatistikAuswahl.Gewaehlt<TD.Customer>(ComboBoxKunde);
            manager.Lieferant = StatistikAuswahl.Gewaehlt<TD.Distributor>(ComboBoxLieferant);
            manager.Spediteur = StatistikAuswahl.Gewaehlt<TD.Carrier>(ComboBoxSpediteur);

            MainView.Instance.ErstelleZahlungen((string)auswahl.Tag);
        }
    }
}

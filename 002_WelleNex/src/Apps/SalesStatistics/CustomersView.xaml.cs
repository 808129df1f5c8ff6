using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.SalesStatistics
{
    /// <summary>
    /// Die Auswahl des Kundenberichts: die besten Kunden, ein Kunde oder eine Kundengruppe je
    /// Monat oder die Artikel je Kunde, im Zeitraum.
    /// </summary>
    public partial class CustomersView : UserControl
    {
        /// <summary>
        /// Läuft beim ersten Zugriff auf CustomersView, der auf dem UI-Thread geschehen muss.
        /// </summary>
        static CustomersView()
        {
            CustomersView.Instance = new CustomersView();
        }

        CustomersView()
        {
            InitializeComponent();
            UpDownTop.Value = UmsatzstatistikManager.Instance.Top;
        }

        public static CustomersView Instance { get; private set; }

        /// <summary>
        /// Die Auswahllisten werden bei jedem Zeigen neu gelesen.
        /// </summary>
        private void CustomersView_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                StatistikAuswahl.KundengruppenFuellen(ComboBoxKundengruppe);
                StatistikAuswahl.KundenFuellen(ComboBoxKunde);
            }
        }

        /// <summary>
        /// Setzt Zeitraum, Anzahl, Kundengruppe und Kunde im Manager und baut den Bericht.
        /// </summary>
        private void ButtonAnzeigen_Click(object sender, RoutedEventArgs e)
        {
            var auswahl = new[] { RadioButtonBeste, RadioButtonKunden, RadioButtonArtikelProKunde }.FirstOrDefault(r => r.IsChecked == true) ?? RadioButtonBeste;

            var manager = UmsatzstatistikManager.Instance;
            manager.Von = DatePickerVon.SelectedDate;
            manager.Bis = DatePickerBis.SelectedDate;
            if (UpDownTop.Value > 0)
            {
                manager.Top = UpDownTop.Value.Value;
            }
            UpDownTop.Value = manager.Top;
            manager.Kundengruppe = StatistikAuswahl.Gewaehlt<string>(ComboBoxKundengruppe);
            manager.Kunde = StatistikAuswahl.Gewaehlt<TD.Customer>(ComboBoxKunde);

            var info = StatistikAuswahl.Info(manager.Von, manager.Bis, StatistikAuswahl.Text("Kundengruppe", ComboBoxKundengruppe), StatistikAuswahl.Text("Kunde", ComboBoxKunde));
            MainView.Instance.ErstelleKunden((string)auswahl.Tag, info);
        }
    }
}

using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.SalesStatistics
{
    /// <summary>
    /// Die Auswahl des Artikelberichts: die besten Artikel oder ein Artikel bzw. eine
    /// Artikelgruppe je Monat, im Zeitraum.
    /// </summary>
    public partial class ProductsView : UserControl
    {
        /// <summary>
        /// Läuft beim ersten Zugriff auf ProductsView, der auf dem UI-Thread geschehen muss.
        /// </summary>
        static ProductsView()
        {
            ProductsView.Instance = new ProductsView();
        }

        ProductsView()
        {
            InitializeComponent();
            UpDownTop.Value = UmsatzstatistikManager.Instance.Top;
        }

        public static ProductsView Instance { get; private set; }

        /// <summary>
        /// Die Auswahllisten werden bei jedem Zeigen neu gelesen.
        /// </summary>
        private void ProductsView_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                StatistikAuswahl.ArtikelgruppenFuellen(ComboBoxArtikelgruppe);
                StatistikAuswahl.ArtikelFuellen(ComboBoxArtikel);
            }
        }

        /// <summary>
        /// Setzt Zeitraum, Anzahl, Artikelgruppe und Artikel im Manager und baut den Bericht.
        /// </summary>
        private void ButtonAnzeigen_Click(object sender, RoutedEventArgs e)
        {
            var auswahl = new[] { RadioButtonBeste, RadioButtonArtikel }.FirstOrDefault(r => r.IsChecked == true) ?? RadioButtonBeste;

            var manager = UmsatzstatistikManager.Instance;
            manager.Von = DatePickerVon.SelectedDate;
            manager.Bis = DatePickerBis.SelectedDate;
            if (UpDownTop.Value > 0)
            {
                manager.Top = UpDownTop.Value.Value;
            }
            UpDownTop.Value = manager.Top;
            manager.Artikelgruppe = StatistikAuswahl.Gewaehlt<string>(ComboBoxArtikelgruppe);
            manager.ArtikelgruppeSummiert = CheckBoxSummiert.IsChecked == true;
            manager.Produkt = StatistikAuswahl.Gewaehlt<TD.Product>(ComboBoxArtikel);

            var info = StatistikAuswahl.Info(manager.Von, manager.Bis, StatistikAuswahl.Text("Artikelgruppe", ComboBoxArtikelgruppe), StatistikAuswahl.Text("Artikel", ComboBoxArtikel));
            MainView.Instance.ErstelleArtikel((string)auswahl.Tag, info);
        }
    }
}

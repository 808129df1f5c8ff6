using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Apps.SalesStatistics
{
    /// <summary>
    /// Die Auswahl des Umsatzberichts: Prognose oder Umsatz je Tag, Monat oder Jahr im Zeitraum.
    /// </summary>
    public partial class TurnoverView : UserControl
    {
        /// <summary>
        /// Läuft beim ersten Zugriff auf TurnoverView, der auf dem UI-Thread geschehen muss.
        /// </summary>
        static TurnoverView()
        {
            TurnoverView.Instance = new TurnoverView();
        }

        TurnoverView()
        {
            InitializeComponent();
        }

        public static TurnoverView Instance { get; private set; }

        /// <summary>
        /// Setzt den Zeitraum im Manager und baut den Bericht der gewählten Art.
        /// </summary>
        private void ButtonAnzeigen_Click(object sender, RoutedEventArgs e)
        {
            var auswahl = new[] { RadioButtonPrognose, RadioButtonTage, RadioButtonMonate, RadioButtonJahre }.FirstOrDefault(r => r.IsChecked == true) ?? RadioButtonPrognose;

            UmsatzstatistikManager.Instance.Von = DatePickerVon.SelectedDate;
            UmsatzstatistikManager.Instance.Bis = DatePickerBis.SelectedDate;

            MainView.Instance.ErstellePrognose((string)auswahl.Tag);
        }
    }
}

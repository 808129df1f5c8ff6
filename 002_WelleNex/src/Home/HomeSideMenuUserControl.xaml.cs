using System.Windows;
using System.Windows.Controls;
using WelleNex;
using System.Windows.Automation.Peers;

namespace WelleNex.Home
{
    /// <summary>
    /// Interaction logic for HomeSideMenuUserControl.xaml
    /// </summary>
    public partial class HomeSideMenuUserControl : UserControl
    {
        public HomeSideMenuUserControl()
        {
            // Builds the panel from its markup; without this call it shows nothing.
            InitializeComponent();

        }

        /// <summary>
        /// Zeigt die Seite, die im Tag der Schaltfläche steht.
        /// </summary>
        private void ButtonSeite_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent((SwitchContentType)((Button)sender).Tag);
        }

        /// <summary>
        /// Zeigt das Fenster der Umsatzstatistik; Schließen versteckt es nur.
        /// </summary>
        private void ButtonUmsatzstatistik_Click(object sender, RoutedEventArgs e)
        {
            Apps.SalesStatistics.MainView.Instance.Show();
            Apps.SalesStatistics.MainView.Instance.Activate();
        }
    }
}

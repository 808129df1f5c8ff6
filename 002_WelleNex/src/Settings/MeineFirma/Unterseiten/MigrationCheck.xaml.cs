using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using WelleNex.FileUtility;

namespace WelleNex.Settings.MeineFirma.Unterseiten
{
    /// <summary>
    /// Zeigt die älteren Installationen, die der Assistent gefunden hat, und bietet die
    /// Datenübernahme mit SelsaVan an.
    /// </summary>
    public partial class MigrationCheck
    {
        static MigrationCheck()
        {
            Instance = new MigrationCheck();
        }

        private MigrationCheck()
        {
            InitializeComponent();
        }

        public static MigrationCheck Instance { get; private set; }

        private void MigrationCheck_Loaded(object sender, RoutedEventArgs e)
        {
            ListBoxVersionen.ItemsSource = Start.Instance.ExistingVersions
                .Select(v => "WelleNex " + (2000 + (int)v.Key) + ": " + v.Value).ToList();
        }

        /// <summary>
        /// SelsaVan übernimmt die Daten und startet danach das neue Programm selbst.
        /// </summary>
        private void ButtonUebernehmen_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(Path.Combine(Pfad.AppRoot, "SelsaVan.exe"));
            App.Shutdown();
        }

        private void ButtonNichtsUebernehmen_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(Start.SwitchContentType.Willkommen);
        }
    }
}

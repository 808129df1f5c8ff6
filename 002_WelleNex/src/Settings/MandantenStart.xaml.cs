using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WelleNex.Einstellungen;
using WelleNex.Extensions;
using WelleNex.FileUtility;

namespace WelleNex.Settings
{
    /// <summary>
    /// Die Wahl des Mandanten beim Start. Die Wahl setzt Pfad.Root; ohne Wahl bleibt der bisherige
    /// Mandant.
    /// </summary>
    public partial class MandantenStart : WellenexWindow
    {
        static MandantenStart()
        {
            Instance = new MandantenStart();
        }

        private MandantenStart()
        {
            InitializeComponent();

            Liste = MandantenAuswahl.LeseMandanten(Pfad.AppRoot);
            ListBoxMandanten.ItemsSource = Liste;
            ListBoxMandanten.SelectedItem = Liste.FirstOrDefault(m => MandantenAuswahl.Wurzel(Pfad.AppRoot, m) == Pfad.Root);
        }

        public static MandantenStart Instance { get; private set; }

        public List<Mandant> Liste { get; private set; }

        /// <summary>
        /// Es gibt außer der Hauptinstallation Mandanten, also etwas zu wählen.
        /// </summary>
        public bool Open
        {
            get { return Liste.Count > 1; }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            var mandant = ListBoxMandanten.SelectedItem as Mandant;
            if (mandant == null)
                return;

            MandantenAuswahl.Waehle(Pfad.AppRoot, mandant);
            Close();
        }
    }
}

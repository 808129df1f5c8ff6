using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Common;
using WelleNex.FileUtility;
using WelleNex._Resources.Languages;

namespace WelleNex.Settings.Druck
{
    /// <summary>
    /// Die Seite Druckvorlagen der Einstellungen: die Vorlagen (*.lst) des verwendeten
    /// Reports-Ordners; Bearbeiten öffnet die gewählte im Designer, mit den Beispieldaten einer
    /// Rechnung und den eigenen Firmendaten.
    /// </summary>
    public partial class Druckvorlagen : UserControl
    {
        private WizardView _designer;

        static Druckvorlagen()
        {
            Instance = new Druckvorlagen();
        }

        private Druckvorlagen()
        {
            InitializeComponent();
        }

        public static Druckvorlagen Instance { get; private set; }

        /// <summary>
        /// Liest die Vorlagen neu, sooft die Seite gezeigt wird.
        /// </summary>
        private void Druckvorlagen_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                ListBoxVorlagen.ItemsSource = Paths.ReportsInUseOrdner.Exists()
                    ? Directory.GetFiles(Paths.ReportsInUseOrdner.AbsoluterPfad, "*.lst").Select(Path.GetFileName).OrderBy(n => n).ToList()
                    : null;
            }
        }

        private void ButtonBearbeiten_Click(object sender, RoutedEventArgs e)
        {
            var vorlage = ListBoxVorlagen.SelectedItem as string;
            if (vorlage == null)
            {
                MessageBox.Show(Strings.WAEHLEN_SIE_EINE_VORLAGE);
                return;
            }
            if (_designer == null)
            {
                _designer = new WizardView();
            }
            _designer.VorlageBearbeiten(vorlage);
        }
    }
}

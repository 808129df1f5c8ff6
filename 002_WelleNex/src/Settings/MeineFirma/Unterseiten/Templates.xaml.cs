/*
 * Lets the user pick the default print template from the .lst files in the reports folder in use,
 * as one step of the pages Start.SwitchContent moves through: back goes to Bank, next to Themes.
 * Refresh fills the list and preselects the stored default.
 */
using System.IO;
using System.Linq;
using System.Windows;
using WelleNex.FileUtility;

namespace WelleNex.Settings.MeineFirma.Unterseiten
{
    /// <summary>
    /// Die Wahl der Standard-Druckvorlage unter den Vorlagen im verwendeten Reports-Ordner.
    /// </summary>
    public partial class Templates
    {
        static Templates()
        {
            // Built once on first use of the type; the private constructor leaves Instance as the
            // only way in.
            Instance = new Templates();
        }

        private Templates()
        {
            InitializeComponent();
        }

        public static Templates Instance { get; private set; }

        /// <summary>
        /// Liest die Vorlagen (*.lst) neu und wählt die aktuelle Standardvorlage.
        /// </summary>
        public void Refresh()
        {
            // Only file names, sorted by name, so B.lst and A.lst show as A.lst, B.lst; without
            // the folder the list gets no items.
            ListBoxVorlagen.ItemsSource = Paths.ReportsInUseOrdner.Exists()
                ? Directory.GetFiles(Paths.ReportsInUseOrdner.AbsoluterPfad, "*.lst").Select(Path.GetFileName).OrderBy(n => n).ToList()
                : null;
            ListBoxVorlagen.SelectedItem = Einstellungen.Settings.Instance.Standardvorlage;
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(Start.SwitchContentType.Bank);
        }

        private void ButtonWeiter_Click(object sender, RoutedEventArgs e)
        {
            // Without a selection, such as when the folder was missing, the earlier default stays
            // as it was.
            if (ListBoxVorlagen.SelectedItem != null)
            {
                Einstellungen.Settings.Instance.Standardvorlage = (string)ListBoxVorlagen.SelectedItem;
            }
            Start.Instance.SwitchContent(Start.SwitchContentType.Themes);
        }
    }
}

/*
 * Wizard page where the company's country is chosen. The page shows the stored Settings.Country,
 * and Next writes the choice back before going on to Firmendaten; Back returns to Willkommen.
 */
using System.Windows;

namespace WelleNex.Settings.MeineFirma.Unterseiten
{
    /// <summary>
    /// Das Land der Firma; es steht in Settings.Country (StartInit fragt danach, ob eingerichtet ist).
    /// </summary>
    public partial class Land
    {
        static Land()
        {
            Instance = new Land();
        }

        private Land()
        {
            InitializeComponent();
        }

        public static Land Instance { get; private set; }

        private void Land_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on each Loaded, so the stored country is shown again every time the page
            // returns.
            ComboBoxLand.Text = Einstellungen.Settings.Instance.Country;
            // A stored country that matches no entry, such as an empty one, leaves no selection,
            // so the first entry is selected.
            if (ComboBoxLand.SelectedIndex < 0)
            {
                ComboBoxLand.SelectedIndex = 0;
            }
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(Start.SwitchContentType.Willkommen);
        }

        private void ButtonWeiter_Click(object sender, RoutedEventArgs e)
        {
            // Saved before switching pages, so going back and forth keeps the choice.
            Einstellungen.Settings.Instance.Country = ComboBoxLand.Text;
            Start.Instance.SwitchContent(Start.SwitchContentType.Firmendaten);
        }
    }
}

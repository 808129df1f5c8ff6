/*
 * The welcome page of the setup assistant, kept as one instance; its next button asks Start for
 * the Land page.
 */
using System.Windows;

namespace WelleNex.Settings.MeineFirma.Unterseiten
{
    /// <summary>
    /// Die erste Seite des Einrichtungsassistenten.
    /// </summary>
    public partial class Willkommen
    {
        static Willkommen()
        {
            // Created once when the type is first used.
            Instance = new Willkommen();
        }

        private Willkommen()
        {
            InitializeComponent();
        }

        public static Willkommen Instance { get; private set; }

        private void ButtonWeiter_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(Start.SwitchContentType.Land);
        }
    }
}

/*
 * Wizard page for the company's own details. Back returns to Land and Next goes on to Bank, both
 * through Start.Instance.
 */
using System.Windows;

namespace WelleNex.Settings.MeineFirma.Unterseiten
{
    /// <summary>
    /// Die Daten der eigenen Firma, die die Dokumente drucken.
    /// </summary>
    public partial class Firmendaten
    {
        /// <summary>
        /// A single instance, which Start switches in and out as its content.
        /// </summary>
        static Firmendaten()
        {
            Instance = new Firmendaten();
        }

        private Firmendaten()
        {
            InitializeComponent();
        }

        public static Firmendaten Instance { get; private set; }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(Start.SwitchContentType.Land);
        }

        private void ButtonWeiter_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(Start.SwitchContentType.Bank);
        }
    }
}

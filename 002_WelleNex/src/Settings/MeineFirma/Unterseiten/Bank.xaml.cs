/*
 * Wizard page for the company's bank details. Back returns to Firmendaten and Next goes on to
 * Templates, both through Start.Instance.
 */
using System.Windows;

namespace WelleNex.Settings.MeineFirma.Unterseiten
{
    /// <summary>
    /// Die Bankverbindung der eigenen Firma, die die Dokumente drucken.
    /// </summary>
    public partial class Bank
    {
        /// <summary>
        /// A single instance, which Start switches in and out as its content.
        /// </summary>
        static Bank()
        {
            Instance = new Bank();
        }

        private Bank()
        {
            InitializeComponent();
        }

        public static Bank Instance { get; private set; }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(Start.SwitchContentType.Firmendaten);
        }

        private void ButtonWeiter_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(Start.SwitchContentType.Templates);
        }
    }
}

/*
 * Each of the three buttons goes to the owning MirageStart: online activation switches it to the
 * licence activation view, while phone activation and close call the owner directly.
 */
using System.Windows;
using WelleNex.Mirage;

namespace WelleNex.View.Common
{
    /// <summary>
    /// Die Testzeit ist abgelaufen: aktivieren (online oder am Telefon) oder schließen.
    /// </summary>
    public partial class ExpiredView
    {
        private readonly MirageStart _owner;

        /// <summary>
        /// Every button needs the owner, so it must not be null.
        /// </summary>
        public ExpiredView(MirageStart owner)
        {
            _owner = owner;
            InitializeComponent();
        }

        private void ButtonOnlineAktivierung_Click(object sender, RoutedEventArgs e)
        {
            _owner.SwitchContent(MirageAnsicht.LizenzAktivieren);
        }

        private void ButtonTelefonisch_Click(object sender, RoutedEventArgs e)
        {
            _owner.TelefonischeAktivierung();
        }

        private void ButtonSchliessen_Click(object sender, RoutedEventArgs e)
        {
            _owner.Close();
        }
    }
}

/*
 * For a locked licence: online activation switches the owning MirageStart to the licence
 * activation view, and phone activation and close call that owner directly.
 */
using System.Windows;
using WelleNex.Mirage;

namespace WelleNex.View.Common
{
    /// <summary>
    /// Die Lizenz ist gesperrt: neu aktivieren (online oder am Telefon) oder schließen.
    /// </summary>
    public partial class Gesperrt
    {
        private readonly MirageStart _owner;

        /// <summary>
        /// Every button uses the owner, so it must not be null.
        /// </summary>
        public Gesperrt(MirageStart owner)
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

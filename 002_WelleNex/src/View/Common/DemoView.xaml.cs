/*
 * Shows how many trial days remain and offers online activation or closing, both handled by the
 * owning MirageStart window.
 */
using System.Windows;
using WelleNex._Resources.Languages;
using WelleNex.Credentials;
using WelleNex.Mirage;

namespace WelleNex.View.Common
{
    /// <summary>
    /// Die Testversion läuft noch: die übrigen Tage, weiter testen oder aktivieren.
    /// </summary>
    public partial class DemoView
    {
        private readonly MirageStart _owner;

        public DemoView(MirageStart owner)
        {
            _owner = owner;
            InitializeComponent();
            // Demouebrig fills the placeholder of the localized text once, here, so the shown
            // number does not change while the view stays open.
            TextBlockTage.Text = string.Format(Strings.SIE_KOENNEN_WELLENEX_NOCH_X_TAGE_TESTEN, CredentialManager.Credential.Demouebrig);
        }

        private void ButtonOnlineAktivierung_Click(object sender, RoutedEventArgs e)
        {
            _owner.SwitchContent(MirageAnsicht.LizenzAktivieren);
        }

        private void ButtonSchliessen_Click(object sender, RoutedEventArgs e)
        {
            _owner.Close();
        }
    }
}

/*
 * Sends the entered serial number to the credential manager for activation. On success the owning
 * MirageStart window closes; otherwise the owner switches to its activation error view. Phone
 * activation and closing are also handed to the owner.
 */
using System.Windows;
using WelleNex.Credentials;
using WelleNex.Mirage;

namespace WelleNex.View.Common
{
    /// <summary>
    /// Aktivierung einer Seriennummer beim Lizenzserver; lehnt er ab, zeigt die Fehleransicht seine Antwort.
    /// </summary>
    public partial class ActivateLicence
    {
        private readonly MirageStart _owner;

        public ActivateLicence(MirageStart owner)
        {
            _owner = owner;
            InitializeComponent();
        }

        public string SerienNummer
        {
            get { return TextBoxSerienNummer.Text; }
            set { TextBoxSerienNummer.Text = value; }
        }

        private void ButtonAktivieren_Click(object sender, RoutedEventArgs e)
        {
            // Reads the text box through SerienNummer, so a number the owner set beforehand is
            // sent unless the user changed it.
            if (CredentialManager.Credential.AktiviereLizenz(SerienNummer))
                _owner.Close();
            else
                _owner.SwitchContent(MirageAnsicht.AktivierenError);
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

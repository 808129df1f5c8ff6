using System.Windows;

namespace WelleNex.Credentials
{
    /// <summary>
    /// Der Lizenz-Viewer für die telefonische Aktivierung: zeigt die Kennung der Installation und
    /// gibt den Freischaltcode an den Lizenzserver; eine Ablehnung steht unter der Eingabe.
    /// </summary>
    public partial class LicViewer
    {
        private readonly CredentialOffline _credential;

        public LicViewer(CredentialOffline credential)
        {
            _credential = credential;
            InitializeComponent();
            TextBoxInstallation.Text = credential.Installation;
        }

        private void ButtonFreischalten_Click(object sender, RoutedEventArgs e)
        {
            if (_credential.AktiviereTelefonisch(TextBoxFreischaltcode.Text))
                DialogResult = true;
            else
                TextBlockAntwort.Text = _credential.Error;
        }
    }
}

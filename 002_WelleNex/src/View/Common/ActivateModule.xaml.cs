using System.Windows;
using WelleNex.Credentials;
using WelleNex.Mirage;

namespace WelleNex.View.Common
{
    /// <summary>
    /// Freischaltung eines Zusatzpakets mit seiner Seriennummer beim Lizenzserver; lehnt er ab, steht seine Antwort unter der Eingabe und die Ansicht bleibt offen.
    /// </summary>
    public partial class ActivateModule
    {
        private readonly MirageStart _owner;

        public ActivateModule(MirageStart owner)
        {
            _owner = owner;
            InitializeComponent();
            ComboBoxZusatzpaket.ItemsSource = CredentialManager.Credential.Zusatzpakete;
            ComboBoxZusatzpaket.SelectedIndex = 0;
        }

        private void ButtonAktivieren_Click(object sender, RoutedEventArgs e)
        {
            if (CredentialManager.Credential.AktiviereZusatzpaket((Zusatzpaket)ComboBoxZusatzpaket.SelectedItem, TextBoxSerienNummer.Text))
                _owner.Close();
            else
                TextBlockAntwort.Text = CredentialManager.Credential.Error;
        }

        private void ButtonSchliessen_Click(object sender, RoutedEventArgs e)
        {
            _owner.Close();
        }
    }
}

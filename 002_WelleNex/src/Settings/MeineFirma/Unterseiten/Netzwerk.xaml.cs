/*
 * Last page of the setup wizard. It reads whether the network is in use and the path from the
 * settings and lets the user pick a folder. Fertig checks the path, stores both values and closes
 * the wizard.
 */
using System.IO;
using System.Windows;
using WelleNex.FileUtility;

namespace WelleNex.Settings.MeineFirma.Unterseiten
{
    /// <summary>
    /// Die letzte Seite des Einrichtungsassistenten: ob die Datenbank im Netzwerk liegt, und wo.
    /// </summary>
    public partial class Netzwerk
    {
        static Netzwerk()
        {
            Instance = new Netzwerk();
        }

        private Netzwerk()
        {
            InitializeComponent();
        }

        public static Netzwerk Instance { get; private set; }

        private void Netzwerk_Loaded(object sender, RoutedEventArgs e)
        {
            // The setting counts as on only when its text is exactly "1".
            CheckBoxNetzwerk.IsChecked = Einstellungen.Settings.Instance.NetworkInUse == "1";
            // The path comes from the Network section, key Path, of the settings file.
            TextBoxPfad.Text = new Einstellungen.IniReader(Paths.SettingsDatei.AbsoluterPfad).GetSetting("Network", "Path");
        }

        private void ButtonOrdner_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    TextBoxPfad.Text = dialog.SelectedPath;
                }
            }
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(Start.SwitchContentType.Themes);
        }

        private void ButtonFertig_Click(object sender, RoutedEventArgs e)
        {
            var netzwerk = CheckBoxNetzwerk.IsChecked == true;
            // The folder must exist only when the network box is checked; unchecked, any path text
            // is saved unchanged.
            if (netzwerk && !Directory.Exists(TextBoxPfad.Text))
            {
                MessageBox.Show(_Resources.Languages.Strings.NETZWERKPFAD_IST_NICHT_VORHANDEN);
                // The wizard stays open so the path can be corrected.
                return;
            }
            Einstellungen.Netzwerk.SpeichereNetzwerk(netzwerk, TextBoxPfad.Text);
            // The wizard window closes only after the network settings are saved.
            Start.Instance.Close();
        }
    }
}

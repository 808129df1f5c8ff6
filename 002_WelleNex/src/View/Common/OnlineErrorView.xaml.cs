/*
 * Shows a failure text that the owning MirageStart sets through FehlerMsg, and hands phone
 * activation or closing back to that owner.
 */
using System.Windows;
using WelleNex.Mirage;

namespace WelleNex.View.Common
{
    /// <summary>
    /// Die Aktivierung ist gescheitert: die Antwort des Lizenzservers, dazu die telefonische Aktivierung.
    /// </summary>
    public partial class OnlineErrorView
    {
        private readonly MirageStart _owner;

        public OnlineErrorView(MirageStart owner)
        {
            _owner = owner;
            InitializeComponent();
        }

        /// <summary>
        /// Backed by the text block itself, with no copy of its own, so setting it changes the
        /// display at once.
        /// </summary>
        public string FehlerMsg
        {
            get { return TextBlockFehler.Text; }
            set { TextBlockFehler.Text = value; }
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

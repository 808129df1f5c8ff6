using System.Windows.Controls;
using WelleNex.Extensions;

namespace WelleNex.Settings
{
    /// <summary>
    /// Ein Fenster, das eine einzelne Einstellungsseite zeigt, etwa aus dem Sendefenster heraus die
    /// Zugangsdaten des E-Mail-Kontos.
    /// </summary>
    public partial class EinstellungenNurEine : WellenexWindow
    {
        /// <summary>
        /// Die Gruppen, deren Zusatzfelder die Seite Zusatzfelder benennt.
        /// </summary>
        public enum ZusatzfelderTypes
        {
            ZusatzfelderKunden,
            ZusatzfelderLieferanten,
            ZusatzfelderSpediteure,
            ZusatzfelderProdukte
        }

        static EinstellungenNurEine()
        {
            Instance = new EinstellungenNurEine();
        }

        private EinstellungenNurEine()
        {
            InitializeComponent();
        }

        public static EinstellungenNurEine Instance { get; private set; }

        /// <summary>
        /// Zeigt die Zugangsdaten des E-Mail-Kontos.
        /// </summary>
        public void FirmaEmail()
        {
            ZeigeSeite(EmailKonto.Instance, "E-Mail-Konto");
        }

        /// <summary>
        /// Zeigt die Drucker für Kopien.
        /// </summary>
        public void DruckKopien()
        {
            ZeigeSeite(Druck.DruckKopien.Instance, "Druckkopien");
        }

        /// <summary>
        /// Eine Seite gibt es nur einmal; zeigt sie noch ein anderes Fenster, wird sie dort
        /// herausgenommen.
        /// </summary>
        private void ZeigeSeite(UserControl seite, string titel)
        {
            var bisher = seite.Parent as ContentControl;
            if (bisher != null)
                bisher.Content = null;
            ContentControlCentral.Content = seite;
            Title = titel;
        }
    }
}

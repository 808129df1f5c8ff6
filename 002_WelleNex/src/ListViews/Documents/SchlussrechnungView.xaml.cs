using System.Windows;

namespace WelleNex.ListViews.Documents
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// Fragt die Werte einer Schlussrechnung ab (DokumentRechnung.CreateSchlussrechnung): die
    /// Gesamtkosten mit Beschreibung, Bruttobetrag und MwSt.-Satz, und ob sie verrechnet und die
    /// Teilrechnungen abgezogen werden.
    /// </summary>
    public partial class SchlussrechnungView
    {
        public SchlussrechnungView()
        {
            InitializeComponent();
            DecimalUpDownMwSt.Value = Settings.Instance.MwStSatz1;
        }

        private void ButtonErstellen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}

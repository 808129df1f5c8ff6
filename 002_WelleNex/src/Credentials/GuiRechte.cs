namespace WelleNex.Credentials
{
    /// <summary>
    /// Was die Oberfläche an Kunden und Lieferanten zeigt und bearbeiten lässt.
    /// </summary>
    public class GuiRechte
    {
        public class Bereich
        {
            public bool KeinRead { get; set; }

            public bool KeinWrite { get; set; }

            public bool Deaktiviert { get; set; }
        }

        public GuiRechte()
        {
            Kunden = new Bereich();
            Lieferanten = new Bereich();
        }

        public Bereich Kunden { get; private set; }

        public Bereich Lieferanten { get; private set; }

        /// <summary>
        /// Ohne laufende Testversion und ohne gültige Lizenz sind Kunden weder zu lesen noch zu
        /// schreiben. Lieferanten (Bestellungen) gehören zum Lager-Paket, wie die Nummernvergabe
        /// den Bereich Bestellungen nach ihm zeigt.
        /// </summary>
        public void InitialisierePersoenlicheAnsicht()
        {
            var credential = CredentialManager.Credential;
            var frei = credential.Demo || credential.Lizenziert;
            Kunden.KeinRead = !frei;
            Kunden.KeinWrite = !frei;
            Lieferanten.Deaktiviert = !frei || !credential.Lager.Aktiv;
        }
    }
}

namespace WelleNex.Credentials
{
    /// <summary>
    /// Die Berechtigung des Programms und die Rechte der Oberfläche; Init lädt sie für die
    /// Datenbank, die gerade gilt.
    /// </summary>
    public static class CredentialManager
    {
        public static Credential Credential { get; private set; }

        public static GuiRechte GuiRechte { get; private set; }

        public static void Init()
        {
            Credential = new CredentialOffline();
            Credential.LadeAusgabe();
            GuiRechte = new GuiRechte();
        }
    }
}

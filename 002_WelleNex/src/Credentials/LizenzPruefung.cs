namespace WelleNex.Credentials
{
    public enum Lizenzierungsstati
    {
        KeineLizenz,
        Gueltig,
        Gesperrt
    }

    /// <summary>
    /// Der Status der Lizenz dieser Installation, wie ihn der Lizenzserver meldet. Ohne
    /// Seriennummer gibt es keine Lizenz; eine Seriennummer, die der Server nicht bestätigt, ist
    /// gesperrt. Geprüft wird einmal je Seriennummer.
    /// </summary>
    public class LizenzPruefung
    {
        private static readonly LizenzPruefung _instance = new LizenzPruefung();

        private Lizenzierungsstati _status;

        private string _geprueft;

        private LizenzPruefung()
        {
        }

        public static LizenzPruefung Instance
        {
            get { return _instance; }
        }

        public Lizenzierungsstati AktuellerStatus
        {
            get
            {
                var credential = CredentialManager.Credential;
                var schluessel = credential.Installation + "|" + credential.Seriennummer;
                if (_geprueft != schluessel)
                {
                    if (string.IsNullOrEmpty(credential.Seriennummer))
                        _status = Lizenzierungsstati.KeineLizenz;
                    else
                        _status = new LizenzserverClient().PruefeLizenz(credential.Installation, credential.Seriennummer).Angenommen
                            ? Lizenzierungsstati.Gueltig
                            : Lizenzierungsstati.Gesperrt;
                    _geprueft = schluessel;
                }
                return _status;
            }
        }
    }
}

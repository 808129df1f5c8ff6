using WelleNex.FileUtility;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Der gemeinsame Netzwerkpfad einer Installation im Netzwerkbetrieb.
    /// </summary>
    public static class Netzwerk
    {
        /// <summary>
        /// Kopiert den Ordner quellOrdner mit Unterordnern auf den Netzwerkpfad.
        /// </summary>
        public static void CopyToNetworkPath(string networkPath, string quellOrdner)
        {
            DirectoryCopy.Copy(quellOrdner, networkPath, true);
        }

        /// <summary>
        /// Schreibt in die settings.ini, ob die Datenbank im Netzwerk liegt und wo; Paths löst die
        /// netzwerkabhängigen Pfade danach auf.
        /// </summary>
        public static void SpeichereNetzwerk(bool inUse, string networkPath)
        {
            var settings = new IniReader(Paths.SettingsDatei.AbsoluterPfad);
            settings.AddSetting("Network", "InUse", inUse ? "1" : "0");
            settings.AddSetting("Network", "Path", inUse ? networkPath : "");
        }
    }
}

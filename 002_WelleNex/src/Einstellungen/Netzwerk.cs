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
    }
}

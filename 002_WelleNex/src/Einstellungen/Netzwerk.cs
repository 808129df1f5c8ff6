using System.IO;
using System.Linq;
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
        /// netzwerkabhängigen Pfade danach auf. Liegt auf dem Netzwerkpfad noch keine Datenbank,
        /// werden vorher die netzwerkabhängigen Ordner der lokalen Installation dorthin kopiert.
        /// </summary>
        public static void SpeichereNetzwerk(bool inUse, string networkPath)
        {
            if (inUse && !File.Exists(Paths.DatabaseDatei.GetPathWithAnotherRoot(networkPath)))
            {
                var netzwerkOrdner = typeof(Paths).GetFields().Select(f => f.GetValue(null)).OfType<Ordner>().Where(o => o.IsNetworkDependent());
                foreach (var ordner in netzwerkOrdner.Where(o => Directory.Exists(o.GetPathWithAnotherRoot(Pfad.Root))))
                {
                    CopyToNetworkPath(ordner.GetPathWithAnotherRoot(networkPath), ordner.GetPathWithAnotherRoot(Pfad.Root));
                }
            }
            var settings = new IniReader(Paths.SettingsDatei.AbsoluterPfad);
            settings.AddSetting("Network", "InUse", inUse ? "1" : "0");
            settings.AddSetting("Network", "Path", inUse ? networkPath : "");
        }
    }
}

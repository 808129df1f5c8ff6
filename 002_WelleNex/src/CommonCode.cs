using System.Diagnostics;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;

namespace WelleNex
{
    /// <summary>
    /// Programmweite Kleinigkeiten.
    /// </summary>
    public static class CommonCode
    {
        /// <summary>
        /// Die gehostete Ausgabe des Programms; sie steht in der settings.ini unter [General] Kbo3=1.
        /// </summary>
        public static bool IsKbo3
        {
            get { return new IniReader(Paths.SettingsDatei.GetPathWithAnotherRoot(Pfad.AppRoot)).GetSetting("General", "Kbo3") == "1"; }
        }

        /// <summary>
        /// Öffnet die Adresse im Standardbrowser.
        /// </summary>
        public static void OpenLink(string url)
        {
            Process.Start(url);
        }
    }
}

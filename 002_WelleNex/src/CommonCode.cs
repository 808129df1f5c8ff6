using System.Diagnostics;
using System.Globalization;
using System.Threading;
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
        /// Läuft ab dem Beginn des Starts (StartInit).
        /// </summary>
        public static readonly Stopwatch StartStoppUhr = new Stopwatch();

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

        /// <summary>
        /// Stellt die Kultur für Zahlen, Beträge und Daten um (CultureBindingHelper liest sie), auch
        /// für die Threads, die danach entstehen.
        /// </summary>
        public static void SetCurrentCulture(string name)
        {
            var kultur = new CultureInfo(name);
            Thread.CurrentThread.CurrentCulture = kultur;
            CultureInfo.DefaultThreadCurrentCulture = kultur;
        }
    }
}

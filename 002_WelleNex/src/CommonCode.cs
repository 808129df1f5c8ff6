using System.Diagnostics;
using System.Globalization;
using System.Threading;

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
        /// Die gehostete Ausgabe des Programms: eine Lizenz dieser Ausgabe, die der Lizenzserver
        /// bestätigt; vor dem Laden der Lizenz keine.
        /// </summary>
        public static bool IsKbo3
        {
            get { return Credentials.CredentialManager.Credential != null && Credentials.CredentialManager.Credential.Kbo3; }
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

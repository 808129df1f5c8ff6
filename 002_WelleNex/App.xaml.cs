using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using WelleNex.FileUtility;

namespace WelleNex
{
    /// <summary>
    /// Die Anwendung. Sie endet nur ausdrücklich (ShutdownMode OnExplicitShutdown), über Shutdown
    /// oder Restart.
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// StartInit führt in seinem Konstruktor den ganzen Start aus und zeigt am Ende das
        /// Hauptfenster. Sich selbst zeigt es nie: es schließt sich am Ende, und ein WellenexWindow
        /// versteckt sich dabei nur. Über StartupUri zeigte WPF das Fenster nach dem Konstruktor,
        /// wenn seine Sichtbarkeit nicht gesetzt ist; hier wird es nur erzeugt.
        /// </summary>
        private void App_OnStartup(object sender, StartupEventArgs e)
        {
            new StartInit();
        }

        /// <summary>
        /// Beendet das Programm sofort; der Aufrufer läuft danach nicht weiter. Die Temp-Kopien der
        /// Druckvorlagen werden vorher gelöscht.
        /// </summary>
        public new static void Shutdown()
        {
            Common.DruckVorlagenToTempHandler.CleanTemporaryPaths();
            Environment.Exit(0);
        }

        /// <summary>
        /// Startet das Programm aus seinem Ordner neu und beendet dieses.
        /// </summary>
        public static void Restart()
        {
            Process.Start(Path.Combine(Pfad.AppRoot, "WelleNex2015.exe"));
            Shutdown();
        }
    }
}

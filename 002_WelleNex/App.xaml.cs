using System;
using System.Diagnostics;
using System.IO;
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
        /// Beendet das Programm sofort; der Aufrufer läuft danach nicht weiter.
        /// </summary>
        public new static void Shutdown()
        {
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

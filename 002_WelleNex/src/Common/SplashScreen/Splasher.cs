using System.Windows;

namespace WelleNex.Common.SplashScreen
{
    /// <summary>
    /// Zeigt und schließt den Startbildschirm, solange das Programm lädt.
    /// </summary>
    public static class Splasher
    {
        /// <summary>
        /// Das Fenster des Startbildschirms.
        /// </summary>
        public static Window Splash { get; set; }

        public static void ShowSplash()
        {
            if (Splash != null)
                Splash.Show();
        }

        /// <summary>
        /// Schließt den Startbildschirm; mehrfaches Schließen schadet nicht.
        /// </summary>
        public static void CloseSplash()
        {
            if (Splash == null)
                return;

            Splash.Close();
            Splash = null;
        }
    }
}

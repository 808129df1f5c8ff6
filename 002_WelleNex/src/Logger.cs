using System;
using System.IO;
using System.Runtime.CompilerServices;
using WelleNex.FileUtility;

namespace WelleNex
{
    /// <summary>
    /// Protokoll des Programms: jede Zeile mit Zeit und Stufe in die Logdatei im Programmordner.
    /// Ein Fehler beim Schreiben wird verschluckt, damit das Protokoll nie die Arbeit stört.
    /// </summary>
    public static class Logger
    {
        private static readonly object Sperre = new object();

        public static void Debug(string message)
        {
            Schreibe("DEBUG", message);
        }

        public static void Information(string message)
        {
            Schreibe("INFO", message);
        }

        public static void Warning(string message)
        {
            Schreibe("WARN", message);
        }

        public static void Error(string message)
        {
            Schreibe("ERROR", message);
        }

        /// <summary>
        /// Der Fehler mit Kategorie und der Stelle, an der er auftrat (Methode, Datei, Zeile).
        /// </summary>
        public static void Error(string message, string category, [CallerMemberName] string member = "", [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
        {
            Schreibe("ERROR", String.Format("{0}{1} ({2}, {3}:{4})", String.IsNullOrEmpty(category) ? "" : "[" + category + "] ", message, member, file, line));
        }

        private static void Schreibe(string stufe, string message)
        {
            try
            {
                lock (Sperre)
                {
                    var datei = Paths.LogDatei.GetPathWithAnotherRoot(Pfad.AppRoot);
                    File.AppendAllText(datei, String.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, stufe, message, Environment.NewLine));
                }
            }
            catch (Exception)
            {
                // Das Protokoll darf nie selbst einen Fehler auslösen.
            }
        }
    }
}

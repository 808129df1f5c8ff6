using System;
using System.Windows.Forms;

namespace WelleNex.ExceptionHandler
{
    /// <summary>
    /// Zentrale Stelle für Fehler, die das Programm abfängt: sie kommen ins Protokoll und, wenn
    /// gewünscht, als Meldung vor den Benutzer.
    /// </summary>
    public static class Handler
    {
        public static void HandleException(Exception ex)
        {
            HandleException(null, ex, true);
        }

        /// <param name="kontext">Wo der Fehler auftrat</param>
        /// <param name="ex">Der Fehler</param>
        /// <param name="zeigeMeldung">Den Fehler auch dem Benutzer melden</param>
        public static void HandleException(string kontext, Exception ex, bool zeigeMeldung)
        {
            Logger.Error((kontext == null ? "" : kontext + ": ") + ex);
            if (zeigeMeldung)
                MessageBox.Show(ex.Message, kontext ?? "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

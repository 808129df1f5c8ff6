using System;
using System.IO;
using System.Net;

namespace WelleNex.Common
{
    /// <summary>
    /// Lädt Dateien über HTTP herunter.
    /// </summary>
    public static class WebDownloader
    {
        /// <summary>
        /// Lädt url nach targetFile und meldet den Fortschritt in Prozent, sobald er sich ändert.
        /// Die Datei entsteht erst, wenn sie vollständig ist; ein Fehler (WebException, IOException)
        /// geht an den Aufrufer.
        /// </summary>
        public static void Download(string url, string targetFile, Action<int> progressPercent)
        {
            var teilDatei = targetFile + ".part";
            var request = WebRequest.Create(url);
            using (var response = request.GetResponse())
            using (var quelle = response.GetResponseStream())
            {
                var gesamt = response.ContentLength;
                long gelesen = 0;
                var letzterProzent = -1;
                var puffer = new byte[81920];

                using (var ziel = File.Create(teilDatei))
                {
                    int anzahl;
                    while ((anzahl = quelle.Read(puffer, 0, puffer.Length)) > 0)
                    {
                        ziel.Write(puffer, 0, anzahl);
                        gelesen += anzahl;

                        // Ohne bekannte Länge gibt es erst am Ende einen Fortschritt.
                        if (gesamt <= 0)
                            continue;

                        var prozent = (int)(gelesen * 100 / gesamt);
                        if (prozent != letzterProzent)
                        {
                            letzterProzent = prozent;
                            progressPercent(prozent);
                        }
                    }
                }

                if (File.Exists(targetFile))
                    File.Delete(targetFile);
                File.Move(teilDatei, targetFile);

                if (letzterProzent != 100)
                    progressPercent(100);
            }
        }
    }
}

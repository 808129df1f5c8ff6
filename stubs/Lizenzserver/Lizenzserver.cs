// Stand-in für den Lizenzserver des Herstellers (Online-Aktivierung von Seriennummern und
// Zusatzpaketen, telefonische Freischaltung, Prüfung des Lizenzstatus). Der Server ist hier nicht
// zu haben: dieser Stand-in lehnt jede Anfrage ab und sagt in seiner Antwort, welche. Er wird in
// WelleNex.csproj mitkompiliert; der Client des Programms ist WelleNex.Credentials.LizenzserverClient.
using System.Collections.Generic;
using System.Linq;

namespace Lizenzserver
{
    /// <summary>
    /// Die Antwort des Lizenzservers. Nur eine angenommene Anfrage bringt Seriennummer, Ausgabe und
    /// Zusatzpakete der Lizenz mit.
    /// </summary>
    public class LizenzserverAntwort
    {
        public bool Angenommen { get; set; }

        public string Text { get; set; }

        public string Seriennummer { get; set; }

        public string Ausgabe { get; set; }

        public List<string> Zusatzpakete { get; set; }
    }

    /// <summary>
    /// Der Lizenzserver: nimmt eine Anfrage (Aktion und Werte) entgegen und antwortet.
    /// </summary>
    public class LizenzserverDienst
    {
        public LizenzserverAntwort Anfrage(string aktion, IDictionary<string, string> werte)
        {
            var angaben = string.Join(", ", werte.Where(w => !string.IsNullOrEmpty(w.Value)).Select(w => w.Key + " " + w.Value));
            return new LizenzserverAntwort
            {
                Angenommen = false,
                Text = "Der Lizenzserver hat die Anfrage „" + aktion + "“ (" + angaben + ") abgelehnt: Hier ist keine Freischaltung möglich."
            };
        }
    }
}

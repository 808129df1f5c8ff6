/*
 * Every request, whether activating a serial number or an add-on package, a phone unlock or a
 * license check, goes through Frage, which sends an action name and three named fields to the
 * license service. CredentialOffline and LizenzPruefung create a new client for each call, so no
 * state carries over between requests.
 */
using System.Collections.Generic;
using Lizenzserver;

namespace WelleNex.Credentials
{
    /// <summary>
    /// Fragt den Lizenzserver: Aktivierung einer Seriennummer oder eines Zusatzpakets, telefonische
    /// Freischaltung und Prüfung einer Lizenz. Jede Anfrage nennt die Installation.
    /// </summary>
    public class LizenzserverClient
    {
        private readonly LizenzserverDienst _server = new LizenzserverDienst();

        public LizenzserverAntwort AktiviereLizenz(string installation, string seriennummer)
        {
            return Frage("Lizenz aktivieren", installation, seriennummer, null);
        }

        public LizenzserverAntwort AktiviereZusatzpaket(string installation, string seriennummer, string zusatzpaket)
        {
            return Frage("Zusatzpaket aktivieren", installation, seriennummer, zusatzpaket);
        }

        public LizenzserverAntwort AktiviereTelefonisch(string installation, string freischaltcode)
        {
            // The unlock code travels in the Nummer field, the same field the serial number uses
            // in the other requests.
            return Frage("Telefonische Freischaltung", installation, freischaltcode, null);
        }

        public LizenzserverAntwort PruefeLizenz(string installation, string seriennummer)
        {
            return Frage("Lizenz prüfen", installation, seriennummer, null);
        }

        private LizenzserverAntwort Frage(string aktion, string installation, string nummer, string zusatzpaket)
        {
            // All three keys are always sent; Zusatzpaket is null except when activating an
            // add-on, so the service gets a null value rather than a missing key.
            return _server.Anfrage(aktion, new Dictionary<string, string>
            {
                { "Installation", installation },
                { "Nummer", nummer },
                { "Zusatzpaket", zusatzpaket }
            });
        }
    }
}

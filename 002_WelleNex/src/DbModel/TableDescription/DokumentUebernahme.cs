using System;
using System.Collections.ObjectModel;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Die Übernahme eines Dokuments in eine andere Dokumentart, wie die Dokumentlisten sie anbieten.
    /// </summary>
    public static class DokumentUebernahme
    {
        /// <summary>
        /// Ein neues Dokument der Art art, gemacht von ihrem Konstruktor aus der Quelle, mit der
        /// nächsten Nummer der Art und Positionen der Art. protokoll hält die Übernahme (Quelle,
        /// Datum, Benutzer) fest; das Ziel setzt der Assistent beim Speichern.
        /// </summary>
        public static Dokument Uebernimm(Dokument quelle, Type art, out ActionLog protokoll)
        {
            var ziel = (Dokument)Activator.CreateInstance(art, quelle);
            ziel.ID = 0;
            ziel.Betreff = ziel.CreateBetreff();
            // Der Status gehört der Quelle; eine neue Rechnung ist offen wie mit DokumentRechnung(true).
            ziel.Status = ziel is DokumentRechnung ? 3 : 0;
            // Eine Bestellung hält ihren Lieferanten in ID_Customer, die anderen Arten ihren Kunden:
            // wechselt die Partei, beginnt das Dokument ohne sie und bekommt sie im Schritt Kunde.
            if ((quelle is DokumentBestellung) != (ziel is DokumentBestellung))
            {
                ziel.ID_Customer = 0;
                ziel.KundeNummer = ziel.KundeAnrede = ziel.KundeTitel = ziel.KundeName = ziel.KundeAdresse = ziel.KundePLZ = ziel.KundeOrt =
                    ziel.KundeLand = ziel.KundeEmail = ziel.KundeTelefon = ziel.KontaktPerson = ziel.UID = "";
            }
            // Die Lagerbewegungen der Quelle bleiben ihre; das neue Dokument bucht eigene.
            var bewegungen = art.GetProperty("ProductMovements");
            if (bewegungen != null)
                bewegungen.SetValue(ziel, new ObservableCollection<ProductMovement>());
            ziel.Positionen = new ObservableCollection<DokumentPosition>();
            foreach (var position in quelle.Positionen)
            {
                var kopie = ziel.NewPosition();
                CopyBaseToChild.DoCopy(position, kopie);
                kopie.ID = 0;
                ziel.Positionen.Add(kopie);
            }
            protokoll = ActionLog.CreateLog(quelle, null, ActionLog.ActionLogTask.Uebernahme);
            return ziel;
        }
    }
}

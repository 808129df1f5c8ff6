/*
 * A status entry tied to one record through one of nine integer keys. Dokument.DokumentStatus
 * finds its key by the name "ID_" plus the document's class name, so the six document properties
 * must keep exactly these names.
 */
using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Ein Statuseintrag zu einem Datensatz (Spediteur, Kunde, Lieferant oder Dokument).
    /// </summary>
    [Serializable]
    public class DatensatzInformation : Tabelleneintrag
    {
        public int ID_Carrier { get; set; }

        public int ID_Customer { get; set; }

        public int ID_Distributor { get; set; }

        public int ID_DokumentAngebot { get; set; }

        public int ID_DokumentAuftrag { get; set; }

        public int ID_DokumentBestellung { get; set; }

        public int ID_DokumentGutschrift { get; set; }

        public int ID_DokumentLieferschein { get; set; }

        public int ID_DokumentRechnung { get; set; }
    }
}

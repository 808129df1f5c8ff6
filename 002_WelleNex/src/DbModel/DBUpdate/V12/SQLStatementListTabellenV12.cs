using System.Collections.Generic;
using System.Linq;

namespace SelsaVan.DBUpdate
{
    /// <summary>
    /// Version 12 auf 13: Die Tabellen haben schon die heutige Form, außer denen, die der
    /// DatabaseUpdater selbst umwandelt (Einstellungen und Mahnungen). Ihre Zeilen kommen aus der
    /// Temp-Kopie der alten Datenbank in die neue.
    /// </summary>
    internal static class SQLStatementListTabellenV12
    {
        private static readonly string[] Tabellen =
        {
            "Customer", "Distributor", "Carrier", "Ansprechpartner", "Product", "ProductMovement", "Eingangsrechnung", "KassenbuchKasse",
            "DokumentRechnung", "DokumentRechnungPosition", "DokumentGutschrift", "DokumentGutschriftPosition", "DokumentLieferschein",
            "DokumentLieferscheinPosition", "DokumentBestellung", "DokumentBestellungPosition", "DokumentAuftrag", "DokumentAuftragPosition",
            "DokumentAngebot", "DokumentAngebotPosition", "DokumentText", "DokumentRechnungWiederholung", "StandardText", "ActionLog",
            "DatensatzInformation", "FibuUebertragung", "Payment", "ProductPrice", "KassenbuchEintrag", "Provision", "Employee", "List"
        };

        private static List<string> getSQLStatement(string temppath)
        {
            return Tabellen.Select(tabelle => "INSERT INTO " + tabelle + " SELECT * FROM " + tabelle + " IN '" + temppath.Replace("'", "''") + "'").ToList();
        }
    }
}

/*
 * Builds an ebInterface-style invoice as one XDocument from a document, the company settings and
 * the totals of DokumentRechner.Berechnung. The supplier number and order reference typed by the
 * user go into Biller and InvoiceRecipient. Every element sits in the Eb namespace. Amounts pass
 * through Betrag and dates through Datum, both culture-invariant. Missing texts become empty
 * elements instead of being left out.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;

namespace WelleNex.Wizard.eRechnung
{
    /// <summary>
    /// Die strukturierte Rechnung (im Aufbau von ebInterface) zum Hochladen am E-Rechnungsportal des
    /// Empfängers: Rechnungssteller, Empfänger mit seiner Auftragsreferenz und Lieferantennummer,
    /// die Positionen, die Steuer je Satz und die Summen.
    /// </summary>
    public static class ERechnungXml
    {
        private static readonly XNamespace Eb = "http://www.ebinterface.at/schema/4p1/";

        /// <summary>
        /// Line items list the positions, but the tax lines and totals come from the calculated
        /// sums rather than from adding up the items, so their rounding is that of DokumentRechner.
        /// </summary>
        public static XDocument Erstelle(Dokument dokument, string lieferantennummer, string auftragsreferenz)
        {
            var einstellungen = Einstellungen.Settings.Instance;
            var summen = DokumentRechner.Berechnung(dokument);

            // Alternative positions are left out of ItemList. Each line amount is rounded to
            // cents, e.g. 3 × 1.333 = 3.999 gives 4.00. PayableAmount is the open amount when that
            // is above zero, else the gross total: gross 120.00 with 100.00 open gives 100.00, and
            // open 0 gives 120.00. The currency falls back from the document to the settings, then
            // to empty. A credit note is typed CreditMemo.
            return new XDocument(new XElement(Eb + "Invoice",
                new XAttribute("InvoiceCurrency", dokument.CurCode ?? einstellungen.Waehrung ?? ""),
                new XAttribute("DocumentType", dokument is DokumentGutschrift ? "CreditMemo" : "Invoice"),
                new XElement(Eb + "InvoiceNumber", dokument.Betreff == null ? "" : dokument.Betreff.Value),
                new XElement(Eb + "InvoiceDate", Datum(dokument.Datum)),
                new XElement(Eb + "Biller",
                    new XElement(Eb + "VATIdentificationNumber", einstellungen.FirmenUidNummer ?? ""),
                    new XElement(Eb + "InvoiceRecipientsBillerID", lieferantennummer ?? ""),
                    Adresse(einstellungen.Firma, einstellungen.FirmenAdresse, einstellungen.FirmenPlz, einstellungen.FirmenOrt)),
                new XElement(Eb + "InvoiceRecipient",
                    new XElement(Eb + "VATIdentificationNumber", dokument.UID ?? ""),
                    new XElement(Eb + "OrderReference", new XElement(Eb + "OrderID", auftragsreferenz ?? "")),
                    Adresse(dokument.KundeName, dokument.KundeAdresse, dokument.KundePLZ, dokument.KundeOrt)),
                new XElement(Eb + "Details",
                    new XElement(Eb + "ItemList",
                        dokument.Positionen.Where(p => !p.IsAlternativposition).Select(p => new XElement(Eb + "ListLineItem",
                            new XElement(Eb + "PositionNumber", p.PosNummer ?? ""),
                            new XElement(Eb + "Description", p.Artikelname ?? ""),
                            new XElement(Eb + "Quantity", new XAttribute("Unit", p.Einheit ?? ""), Betrag(p.Menge)),
                            new XElement(Eb + "UnitPrice", Betrag(p.EinzelpreisNetto)),
                            new XElement(Eb + "TaxRate", Betrag(p.MwStProzent)),
                            new XElement(Eb + "LineItemAmount", Betrag(Math.Round(p.SummeNetto, 2))))))),
                new XElement(Eb + "Tax",
                    summen.Aufteilungen.Select(a => new XElement(Eb + "VATItem",
                        new XElement(Eb + "TaxedAmount", Betrag(a.NettoBetragGerundet)),
                        new XElement(Eb + "TaxRate", Betrag(a.MwStSatz)),
                        new XElement(Eb + "Amount", Betrag(a.MwStBetragGerundet))))),
                new XElement(Eb + "TotalGrossAmount", Betrag(summen.SummeBrutto)),
                new XElement(Eb + "PayableAmount", Betrag(dokument.OffeneBetrag > 0 ? dokument.OffeneBetrag : summen.SummeBrutto))));
        }

        /// <summary>
        /// Biller and recipient share this layout; a null part gives an empty element.
        /// </summary>
        private static XElement Adresse(string name, string strasse, string plz, string ort)
        {
            return new XElement(Eb + "Address",
                new XElement(Eb + "Name", name ?? ""),
                new XElement(Eb + "Street", strasse ?? ""),
                new XElement(Eb + "ZIP", plz ?? ""),
                new XElement(Eb + "Town", ort ?? ""));
        }

        /// <summary>
        /// Gives at least two and at most four decimals with a point: 5.9 gives "5.90", 20 gives
        /// "20.00" and 1.23456 gives "1.2346".
        /// </summary>
        private static string Betrag(decimal wert)
        {
            return wert.ToString("0.00##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Written as yyyy-MM-dd; a document without a date gets today's date.
        /// </summary>
        private static string Datum(DateTime? datum)
        {
            return (datum ?? DateTime.Today).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}

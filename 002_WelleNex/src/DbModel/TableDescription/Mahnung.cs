/*
 * Models a dunning notice for an invoice together with the data needed to print it.
 * IstUeberfaellig decides from an invoice's open amount and its next reminder date, falling back
 * to its due date, whether a notice is due on a given day. ZurRechnung builds a new notice from an
 * invoice and a dunning step: fees, interest, texts and deadline come from the step, while
 * address, amounts, template and author are copied from the invoice as it stands then. Fields the
 * invoice does not carry, such as fax, private phone, tax number, comment and the ten free fields,
 * come from the invoice's customer record.
 */
using System;
using WelleNex.Mahnungen;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Eine verschickte Mahnung zu einer Rechnung (Tabelle PayReminderLog). Die Tabelle hält
    /// Rechnung, Datum, Mahnstufe, Spesen und Zinsen; die übrigen Angaben sind der Stand von
    /// Rechnung, Kunde und Mahnschritt, mit dem die Mahnung gedruckt wird.
    /// </summary>
    [Serializable]
    public class Mahnung : Tabelleneintrag
    {
        public int ID_DokumentRechnung { get; set; }

        /// <summary>
        /// ZurRechnung stores the passed day here with its time of day intact; only
        /// FaelligkeitsDatum drops the time.
        /// </summary>
        public DateTime? Datum { get; set; }

        /// <summary>
        /// Die Mahnstufe, unter der der Mahnschritt in den Einstellungen steht.
        /// </summary>
        public int Mahnstufe { get; set; }

        /// <summary>
        /// Taken unchanged from the dunning step, like Verzugszinsen; nothing here relates either
        /// amount to the open amount.
        /// </summary>
        public decimal Mahnspesen { get; set; }

        public decimal Verzugszinsen { get; set; }

        /// <summary>
        /// Object references set by ZurRechnung next to ID_DokumentRechnung; Customer is null when
        /// the invoice has no customer, and the customer-only fields below are then empty strings.
        /// </summary>
        public DokumentRechnung DokumentRechnung { get; set; }
        public Customer Customer { get; set; }

        /// <summary>
        /// Die Bezeichnung des Mahnschritts, etwa "1. Mahnung".
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Bezeichnung und Nummer der Rechnung, durch ein Leerzeichen getrennt.
        /// </summary>
        public string Betreff { get; set; }

        public string Vortext { get; set; }
        public string ZahlungsBedingungen { get; set; }
        public DateTime? FaelligkeitsDatum { get; set; }
        /// <summary>
        /// ZurRechnung always sets this to true.
        /// </summary>
        public bool ZeigeFaelligkeit { get; set; }
        public bool ZeigeLogo { get; set; }

        /// <summary>
        /// Der offene Betrag der Rechnung.
        /// </summary>
        public decimal Offen { get; set; }

        public decimal SummeBrutto { get; set; }
        public string Bearbeiter { get; set; }
        public string CurCode { get; set; }
        public string Template { get; set; }

        public string KundeNummer { get; set; }
        public string KundeAnrede { get; set; }
        public string KundeTitel { get; set; }
        public string KundeName { get; set; }
        public string KundeAdresse { get; set; }
        public string KundePLZ { get; set; }
        public string KundeOrt { get; set; }
        public string KundeLand { get; set; }
        public string KundeEmail { get; set; }
        /// <summary>
        /// Filled from the invoice's KundeTelefon, not from the customer record.
        /// </summary>
        public string KundeTelefonFirma { get; set; }
        public string Kontaktperson { get; set; }
        public string Lieferadresse { get; set; }
        public string UID { get; set; }
        /// <summary>
        /// From here on, ZurRechnung takes the values from the customer record rather than the
        /// invoice.
        /// </summary>
        public string KundeTelefax { get; set; }
        public string KundeTelefonPrivat { get; set; }
        public string KundeSteuerNr { get; set; }
        public string Kommentar { get; set; }
        public string KundeField1 { get; set; }
        public string KundeField2 { get; set; }
        public string KundeField3 { get; set; }
        public string KundeField4 { get; set; }
        public string KundeField5 { get; set; }
        public string KundeField6 { get; set; }
        public string KundeField7 { get; set; }
        public string KundeField8 { get; set; }
        public string KundeField9 { get; set; }
        public string KundeField10 { get; set; }

        /// <summary>
        /// Die Rechnung ist offen und ihr nächstes Mahndatum (sonst ihr Fälligkeitsdatum) ist
        /// erreicht.
        /// </summary>
        public static bool IstUeberfaellig(DokumentRechnung rechnung, DateTime heute)
        {
            // NextMahnDatum takes precedence over the due date: an invoice due five days ago whose
            // next reminder date is three days ahead is not overdue today.
            var mahnDatum = rechnung.NextMahnDatum ?? rechnung.FaelligkeitsDatum;
            // Only the date part is compared, so a reminder date later on the same day as heute
            // still counts; an invoice with neither date, or with nothing open, is never overdue.
            return rechnung.OffeneBetrag > 0 && mahnDatum.HasValue && mahnDatum.Value.Date <= heute.Date;
        }

        /// <summary>
        /// Die Mahnung des Mahnschritts zur Rechnung, vom Tag datum: Texte, Spesen und Zinsen aus
        /// dem Schritt, fällig nach seiner Frist; Kunde und Beträge wie in der Rechnung.
        /// </summary>
        public static Mahnung ZurRechnung(DokumentRechnung rechnung, Mahnschritt schritt, DateTime datum)
        {
            // Read once, so the null check and every customer field below use the same object.
            var kunde = rechnung.Customer;
            // Due date example: datum on day 10 at 14:30 with a Frist of 14 gives midnight of day
            // 24, since the time is dropped first. Betreff example: step "1. Mahnung" and invoice
            // number "R-1005" give "1. Mahnung R-1005"; with no invoice number it ends in a
            // trailing space.
            return new Mahnung
            {
                ID_DokumentRechnung = rechnung.ID,
                DokumentRechnung = rechnung,
                Customer = kunde,
                Datum = datum,
                Mahnstufe = schritt.Level,
                Mahnspesen = schritt.Mahnspesen,
                Verzugszinsen = schritt.Verzugszinsen,
                Bezeichnung = schritt.Bezeichnung,
                Betreff = schritt.Bezeichnung + " " + (rechnung.Betreff != null ? rechnung.Betreff.Value : ""),
                Vortext = schritt.Vortext,
                ZahlungsBedingungen = schritt.Bedingungen,
                FaelligkeitsDatum = datum.Date.AddDays(schritt.Frist),
                ZeigeFaelligkeit = true,
                ZeigeLogo = rechnung.ZeigeLogo,
                Offen = rechnung.OffeneBetrag,
                SummeBrutto = rechnung.SummeBrutto,
                Bearbeiter = rechnung.Bearbeiter,
                CurCode = rechnung.CurCode,
                Template = rechnung.Template,
                KundeNummer = rechnung.KundeNummer,
                KundeAnrede = rechnung.KundeAnrede,
                KundeTitel = rechnung.KundeTitel,
                KundeName = rechnung.KundeName,
                KundeAdresse = rechnung.KundeAdresse,
                KundePLZ = rechnung.KundePLZ,
                KundeOrt = rechnung.KundeOrt,
                KundeLand = rechnung.KundeLand,
                KundeEmail = rechnung.KundeEmail,
                KundeTelefonFirma = rechnung.KundeTelefon,
                Kontaktperson = rechnung.KontaktPerson,
                Lieferadresse = rechnung.LieferAdresse,
                UID = rechnung.UID,
                KundeTelefax = kunde != null ? kunde.Telefax : "",
                KundeTelefonPrivat = kunde != null ? kunde.TelefonPrivat : "",
                KundeSteuerNr = kunde != null ? kunde.SteuerNr : "",
                Kommentar = kunde != null ? kunde.Kommentar : "",
                KundeField1 = kunde != null ? kunde.Field1 : "",
                KundeField2 = kunde != null ? kunde.Field2 : "",
                KundeField3 = kunde != null ? kunde.Field3 : "",
                KundeField4 = kunde != null ? kunde.Field4 : "",
                KundeField5 = kunde != null ? kunde.Field5 : "",
                KundeField6 = kunde != null ? kunde.Field6 : "",
                KundeField7 = kunde != null ? kunde.Field7 : "",
                KundeField8 = kunde != null ? kunde.Field8 : "",
                KundeField9 = kunde != null ? kunde.Field9 : "",
                KundeField10 = kunde != null ? kunde.Field10 : ""
            };
        }
    }
}

/*
 * Fills a List & Label instance with the data that prints one sales document.
 * ErstelleDokumentVariables registers the document-wide variables: type flags, customer and
 * own-company details, VAT split and totals from DokumentRechner, dunning values, down-payment
 * lines and chapter totals. DefineDokumentFields is an event handler that List & Label calls once
 * per table row; it fills the position fields for the row under a cursor and reports through
 * IsLastRecord when the positions run out. Both methods write into the same ListLabel given to the
 * constructor. The cursor state (_rowIndex, _firstTime) lives in the instance and is never reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.DbModel.TableDescription;
using WelleNex._Resources.Languages;
using System.Data.SqlClient;
using System.Runtime.Serialization.Json;
using combit.ListLabel20;
using WelleNex.Dokumente;
using WelleNex.DbModel;
using EmailApi;
using WelleNex.Credentials;
using WelleNex.Common;
using RichTextBox = System.Windows.Forms.RichTextBox;

namespace WelleNex.Common
{
    /// <summary>
    /// Die Variablen und Positionsfelder, die die Vorschau des Assistenten (WizardView) für ein
    /// Dokument an List &amp; Label gibt; ohne WPF-Typen, damit sie auch ohne Oberfläche laufen.
    /// Je Vorschau ein neues Objekt: der Datensatzzeiger der Positionen beginnt bei der ersten.
    /// </summary>
    public class DokumentDruckdaten
    {
        /// <summary>
        /// The List &amp; Label instance that both methods write into; its Variables and Fields
        /// collections are filled here, not read.
        /// </summary>
        private readonly ListLabel _ll;
        /// <summary>
        /// The document whose positions DefineDokumentFields walks; ErstelleDokumentVariables takes
        /// its document as a parameter but reads SkontoText from this one.
        /// </summary>
        private readonly DbModel.TableDescription.Dokument _newDocument;
        /// <summary>
        /// Used only to load a position's description as RTF and read back its plain text, so that
        /// descriptions holding nothing but formatting print as empty.
        /// </summary>
        private readonly RichTextBox _rtb = new RichTextBox();

        // Der Zeiger auf die Position, die DefineDokumentFields liefert
        private int _rowIndex;
        /// <summary>
        /// Stays true until the first DefineDokumentFields call with positions has filled its row;
        /// that call does not advance _rowIndex.
        /// </summary>
        private bool _firstTime = true;

        /// <summary>
        /// Only stores the arguments; nothing is sent to List &amp; Label until one of the two
        /// methods is called.
        /// </summary>
        public DokumentDruckdaten(ListLabel ll, DbModel.TableDescription.Dokument newDocument, string meinLogoPath)
        {
            _ll = ll;
            _newDocument = newDocument;
            MeinLogoPath = meinLogoPath;
        }

        /// <summary>
        /// Das Logo, das als MeineFirma.MeinLogo gedruckt wird.
        /// </summary>
        public string MeinLogoPath { get; private set; }

        /// <summary>
        /// Registers every document-level variable, using subject as DruckKopie. Some names are
        /// added twice: first with a default, then again when the document supplies a value
        /// (Anzahlung*, Mahnung.*, RabattKopfzeile).
        /// </summary>
        public void ErstelleDokumentVariables(DbModel.TableDescription.Dokument newDocument, string subject)
        {
            // Newline-joined lines of down-payment dates and remarks, and the matching amounts;
            // built in the payment loop below.
            var paymentTexts = "";
            var paymentValues = "";

            // Counts only the chapters with a non-empty name, so numbering starts at 1 and skips
            // unnamed groups.
            int kapitelNummer = 0;
            // Exactly one of these flags is true for the subclasses tested here. Mahnung,
            // Sammelrechnung and Schlussrechnung are always false from this method.
            _ll.Variables.Add("DokumentTyp.Angebot", newDocument is DokumentAngebot);
            _ll.Variables.Add("DokumentTyp.Auftrag", newDocument is DokumentAuftrag);
            _ll.Variables.Add("DokumentTyp.Bestellung", newDocument is DokumentBestellung);
            _ll.Variables.Add("DokumentTyp.Gutschrift", newDocument is DokumentGutschrift);
            _ll.Variables.Add("DokumentTyp.Lieferschein", newDocument is DokumentLieferschein);
            _ll.Variables.Add("DokumentTyp.Mahnung", false);
            _ll.Variables.Add("DokumentTyp.Rechnung", newDocument is DokumentRechnung);
            _ll.Variables.Add("DokumentTyp.Sammelrechnung", false);
            _ll.Variables.Add("DokumentTyp.Schlussrechnung", false);
            _ll.Variables.Add("Kunde.Adresse", newDocument.KundeAdresse, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("Kunde.Anrede", newDocument.KundeAnrede, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("Kunde.Email", newDocument.KundeEmail);
            // Fax comes from the customer, else from the distributor, else is empty; the other
            // Kunde fields below fall back only to empty when there is no Customer.
            _ll.Variables.Add("Kunde.Fax", newDocument.Customer != null ? newDocument.Customer.Telefax : (newDocument.Distributor != null ? newDocument.Distributor.Telefax : ""));
            _ll.Variables.Add("Kunde.Firma", newDocument.KundeName);
            _ll.Variables.Add("Kunde.Gruppe", newDocument.Customer != null ? newDocument.Customer.Gruppe : "");
            _ll.Variables.Add("Kunde.Homepage", newDocument.Customer != null ? newDocument.Customer.Homepage : "");
            _ll.Variables.Add("Kunde.Kommentar", newDocument.Customer != null ? newDocument.Customer.Kommentar : "");
            _ll.Variables.Add("Kunde.Kontaktperson", newDocument.KontaktPerson);
            _ll.Variables.Add("Kunde.Land", newDocument.KundeLand);
            _ll.Variables.Add("Kunde.Lieferadresse", string.IsNullOrWhiteSpace(newDocument.LieferAdresse) ? string.Empty : newDocument.LieferAdresse);
            _ll.Variables.Add("Kunde.Mobil", newDocument.Customer != null ? newDocument.Customer.TelefonMobil : "");
            // The number typed on the document wins; only when it is null or empty does the linked
            // customer's Nummer fill in, else empty text.
            _ll.Variables.Add("Kunde.Nummer", string.IsNullOrEmpty(newDocument.KundeNummer) ? (newDocument.Customer != null ? newDocument.Customer.Nummer.ToString() : "") : newDocument.KundeNummer);
            _ll.Variables.Add("Kunde.Ort", newDocument.KundeOrt);
            _ll.Variables.Add("Kunde.Plz", newDocument.KundePLZ);
            _ll.Variables.Add("Kunde.Steuernummer", newDocument.Customer != null ? newDocument.Customer.SteuerNr : "");
            _ll.Variables.Add("Kunde.Telefon", newDocument.KundeTelefon);
            _ll.Variables.Add("Kunde.TelefonPrivat", newDocument.Customer != null ? newDocument.Customer.TelefonPrivat : "");
            _ll.Variables.Add("Kunde.Titel", newDocument.KundeTitel ?? "");
            _ll.Variables.Add("Kunde.UID", newDocument.UID);
            _ll.Variables.Add("Kunde.Zusatzfeld1", newDocument.Customer != null ? newDocument.Customer.Field1 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld2", newDocument.Customer != null ? newDocument.Customer.Field2 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld3", newDocument.Customer != null ? newDocument.Customer.Field3 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld4", newDocument.Customer != null ? newDocument.Customer.Field4 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld5", newDocument.Customer != null ? newDocument.Customer.Field5 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld6", newDocument.Customer != null ? newDocument.Customer.Field6 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld7", newDocument.Customer != null ? newDocument.Customer.Field7 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld8", newDocument.Customer != null ? newDocument.Customer.Field8 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld9", newDocument.Customer != null ? newDocument.Customer.Field9 : "");
            _ll.Variables.Add("Kunde.Zusatzfeld10", newDocument.Customer != null ? newDocument.Customer.Field10 : "");
            _ll.Variables.Add("Kunde.MeineLieferantennummer", newDocument.Customer != null ? newDocument.Customer.MeineLieferantenNummer : "");

            // One calculation supplies the VAT split and the discount, surcharge, shipping and VAT
            // totals used below.
            var summen = DokumentRechner.Berechnung(newDocument);
            for (int i = 0; i <= 3; i++)
            {
                // Runs only when there are at least two VAT rates: slot i (1 to 3) gets the i-th
                // rate, so the first rate lands in slot 1; slot 0 and the slots past the last
                // rate are zeroed below, and the layout has no slot for a fourth rate.
                if (i >= 1 && i <= summen.Aufteilungen.Count && summen.Aufteilungen.Count > 1)
                {
                    // Slot i holds the rate at index i - 1. With three rates, for example, slots
                    // 1, 2 and 3 get indexes 0, 1 and 2.
                    var item = summen.Aufteilungen[i - 1];
                    _ll.Variables.Add("MwSt.Wert" + i, item.MwStBetragGerundet);
                    _ll.Variables.Add("MwSt.NettoSumme" + i, item.NettoBetragGerundet);
                    _ll.Variables.Add("MwSt.VAT" + i, item.MwStSatz);
                    if (item.NettoBetragGerundet != 0)
                    {
                        // With a rate of 19, a net of 100.00 and a tax of 19.00 the text reads
                        // "19% " + Strings.VAT + " auf 100.00 = 19.00"; the numbers use the
                        // default ToString of their type.
                        _ll.Variables.Add("MwSt.Text" + i, item.MwStSatz + "% " + Strings.VAT + " auf " + item.NettoBetragGerundet + " = " + item.MwStBetragGerundet);
                    }
                    //Kleinstunternehmer
                    else
                    {
                        // A rate whose net total is zero gets an empty text, while its value, net
                        // and rate variables are still set.
                        _ll.Variables.Add("MwSt.Text" + i, "");
                    }
                }
                else
                {
                    // With zero or one rate every slot 0 to 3 is zeroed here, and with two or more
                    // slot 0 and the unused slots, so the layout always finds the
                    // MwSt.Wert/NettoSumme/VAT/Text variables.
                    _ll.Variables.Add("MwSt.Wert" + i, 0);
                    _ll.Variables.Add("MwSt.NettoSumme" + i, 0);
                    _ll.Variables.Add("MwSt.VAT" + i, 0);
                    _ll.Variables.Add("MwSt.Text" + i, "");
                }
            }
            // With two or more rates the header and summary texts come from the settings, and the
            // per-rate lines above carry the details.
            if (summen.Aufteilungen.Count > 1)
            {
                _ll.Variables.Add("MwSt.Kopfzeile", Einstellungen.Settings.Instance.MwstProzentText);
                _ll.Variables.Add("MwSt.Text", Einstellungen.Settings.Instance.MwstSummeText);
            }
            else
            {
                _ll.Variables.Add("MwSt.Kopfzeile", "");
                // With a single rate, the rate itself is printed, trimmed by "0.##" (19.00 gives
                // "19", 7.5 gives "7.5"), followed by the configured percent text.
                _ll.Variables.Add("MwSt.Text", summen.MwStList.FirstOrDefault().ToString("0.##") + Einstellungen.Settings.Instance.MwstProzentText);
            }
            _ll.Variables.Add("MwSt.Summe", summen.SummeMwst);
            _ll.Variables.Add("AbschlagText", newDocument.ZuschlagName ?? "");
            _ll.Variables.Add("AbschlagWert", summen.SummeZuschlag != 0 ? summen.SummeZuschlag : 0);
            _ll.Variables.Add("AnzahlungOffen", newDocument.OffeneBetrag);
            // AnzahlungText and AnzahlungWert are set to empty here and set again by the payment
            // branch below.
            _ll.Variables.Add("AnzahlungText", "", combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("AnzahlungWert", "", combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("Bearbeiter", newDocument.Bearbeiter ?? "", combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("Betreff", newDocument.Betreff.Value, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("BruttoSumme", newDocument.SummeBrutto);
            _ll.Variables.Add("BruttoText", Einstellungen.Settings.Instance.Bruttotext, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("Datum", newDocument.Datum);
            _ll.Variables.Add("DruckKopie", subject, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("ExtraText", newDocument.ExtraText, combit.ListLabel20.LlFieldType.MultipleLineText);
            _ll.Variables.Add("ExtraTextTitel", Einstellungen.Settings.Instance.Extrafeld, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("FaelligkeitsDatum", newDocument.FaelligkeitsDatum);
            _ll.Variables.Add("ZeigeFaelligkeit", newDocument.ZeigeFaelligkeit);
            _ll.Variables.Add("IstKleinstunternehmer", Einstellungen.Settings.Instance.Kleinstunternehmer, LlFieldType.Boolean);
            _ll.Variables.Add("KundennummerLieferant", newDocument.Distributor != null ? newDocument.Distributor.MeineKundennummer : "", LlFieldType.String);
            _ll.Variables.Add("Leistungszeitraum", newDocument.Leistungszeitraum, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("NettoSumme", newDocument.SummeNetto);
            _ll.Variables.Add("NettoText", Einstellungen.Settings.Instance.Nettotext, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("RabattText", newDocument.RabattName ?? "", combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("RabattWert", summen.SummeRabatt > 0 ? summen.SummeRabatt : 0);
            _ll.Variables.Add("Referenz", String.IsNullOrEmpty(newDocument.ReferenzText) ? "" : newDocument.ReferenzText);
            _ll.Variables.Add("Schlusstext", newDocument.Schlusstext, combit.ListLabel20.LlFieldType.MultipleLineText);
            // Skonto text and the UseSkonto flag both follow the credential's Skonto.Aktiv switch,
            // and the text is taken from _newDocument.
            _ll.Variables.Add("Skonto", CredentialManager.Credential.Skonto.Aktiv ? _newDocument.SkontoText : "");
            _ll.Variables.Add("UseSkonto", CredentialManager.Credential.Skonto.Aktiv);
            _ll.Variables.Add("VersandkostenText", newDocument.VersandkostenName);
            _ll.Variables.Add("VersandkostenWert", summen.SummeVersandkosten);
            _ll.Variables.Add("Vortext", newDocument.Vortext, combit.ListLabel20.LlFieldType.MultipleLineText);
            // The document's own currency code if set, else the configured default; the
            // down-payment amounts below use the same choice.
            _ll.Variables.Add("Waehrung", newDocument.CurCode ?? Einstellungen.Settings.Instance.Waehrung);
            _ll.Variables.Add("Zahlungsbedingungen", newDocument.ZahlungsBedingungen, combit.ListLabel20.LlFieldType.MultipleLineText);
            _ll.Variables.Add("ZeigeLogo", newDocument.ZeigeLogo);
            _ll.Variables.Add("ZeigeSumme", newDocument.ZeigeSumme);
            _ll.Variables.Add("ZusatzVorlage", newDocument.Template ?? "", combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("IsBrutto", newDocument.IsBrutto);
            // Counts positions with a positive discount; only the count being zero matters, to
            // decide whether the discount header is blank.
            int rabattPositionen = 0;
            //Übergibt die Information ob eine Spalte in der Positionsliste über DetailGetRowCount ausgenullt wird
            foreach (var item in newDocument.Positionen)
            {
                if (item.SummeRabatt > 0)
                {
                    // Added once for every discounted position, always with the same text.
                    _ll.Variables.Add("RabattKopfzeile", Strings.RABATT);
                    rabattPositionen++;
                }
            }
            if (rabattPositionen == 0)
            {
                _ll.Variables.Add("RabattKopfzeile", "");
            }
            _ll.Variables.Add("Status", newDocument.Status);

            //Spaltenfarbe Kopfzeile- über Druck-Variable
            if (!String.IsNullOrEmpty(Einstellungen.Settings.Instance.DruckvorlageTableHeadColour))
            {
                // FromHtml takes a colour name or "#RRGGBB" and throws on text it cannot parse. The
                // result is written as "R,G,B", for example "#FF8000" becomes "255,128,0".
                _ll.Variables.Add("ColumnHeadColour", System.Drawing.ColorTranslator.FromHtml(Einstellungen.Settings.Instance.DruckvorlageTableHeadColour).R + "," + System.Drawing.ColorTranslator.FromHtml(Einstellungen.Settings.Instance.DruckvorlageTableHeadColour).G + "," + System.Drawing.ColorTranslator.FromHtml(Einstellungen.Settings.Instance.DruckvorlageTableHeadColour).B);
            }
            else
            {
                // Same "R,G,B" text shape as the configured case, so the layout can read both the
                // same way.
                _ll.Variables.Add("ColumnHeadColour", 0 + "," + 0 + "," + 0);
            }
            _ll.Variables.Add("MeineFirma.Firmenname", Einstellungen.Settings.Instance.Firma, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Adresse", Einstellungen.Settings.Instance.FirmenAdresse, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Bank", Einstellungen.Settings.Instance.FirmenBank, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Bic", Einstellungen.Settings.Instance.FirmenBic, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Blz", Einstellungen.Settings.Instance.FirmenBlz, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Email", Einstellungen.Settings.Instance.FirmenEmail, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Iban", Einstellungen.Settings.Instance.FirmenIban, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.KontoInhaber", Einstellungen.Settings.Instance.FirmenKontoInhaber, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.KontoNummer", Einstellungen.Settings.Instance.FirmenKontoNummer, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Land", Einstellungen.Settings.Instance.FirmenLand, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Nachname", Einstellungen.Settings.Instance.FirmenNachname, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Ort", Einstellungen.Settings.Instance.FirmenOrt, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Plz", Einstellungen.Settings.Instance.FirmenPlz, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Telefon", Einstellungen.Settings.Instance.FirmenTelefon, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.UidNummer", Einstellungen.Settings.Instance.FirmenUidNummer, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Vorname", Einstellungen.Settings.Instance.FirmenVorname, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Fax", Einstellungen.Settings.Instance.FirmenFax, combit.ListLabel20.LlFieldType.String);
            _ll.Variables.Add("MeineFirma.Homepage", Einstellungen.Settings.Instance.FirmenHomepage, combit.ListLabel20.LlFieldType.String);
            // The logo path passed to the constructor, unchanged.
            _ll.Variables.Add("MeineFirma.MeinLogo", MeinLogoPath);
            //Mahnwesen
            _ll.Variables.Add("Mahnung.Betreff", "");
            _ll.Variables.Add("Mahnung.Mahnspesen", 0);
            _ll.Variables.Add("Mahnung.OffeneForderung", 0);
            _ll.Variables.Add("Mahnung.OffenerBetrag", 0);
            _ll.Variables.Add("Mahnung.Rechnungsbetrag", 0);
            _ll.Variables.Add("Mahnung.Rechnungsdatum", newDocument.Datum);
            _ll.Variables.Add("Mahnung.SummeEingaenge", 0);
            _ll.Variables.Add("Mahnung.Verzugszinsen", 0);
            if (newDocument is DokumentRechnung)
            {
                // The dunning step for the invoice's MahnStatus; when the settings have no step
                // for that level, the defaults above remain.
                var mahnInfo = Einstellungen.Settings.Instance.GetMahnSchrittByLevel(newDocument.MahnStatus);
                if (mahnInfo != null)
                {
                    _ll.Variables.Add("Mahnung.Betreff", mahnInfo.Bezeichnung);
                    _ll.Variables.Add("Mahnung.Mahnspesen", mahnInfo.Mahnspesen);
                    // Open amount plus fees plus interest. For example 200.00 open, 5.00 fees and
                    // 1.50 interest give 206.50.
                    _ll.Variables.Add("Mahnung.OffeneForderung", newDocument.OffeneBetrag + mahnInfo.Mahnspesen + mahnInfo.Verzugszinsen);
                    _ll.Variables.Add("Mahnung.OffenerBetrag", newDocument.OffeneBetrag);
                    // The invoice's gross total, next to the still-open amount on the line above.
                    _ll.Variables.Add("Mahnung.Rechnungsbetrag", newDocument.SummeBrutto);
                    _ll.Variables.Add("Mahnung.Rechnungsdatum", newDocument.Datum);
                    // The received payments of the invoice, summed.
                    var eingaenge = ((DokumentRechnung)newDocument).Payments;
                    _ll.Variables.Add("Mahnung.SummeEingaenge", eingaenge != null ? eingaenge.Sum(p => p.Betrag) : 0);
                    _ll.Variables.Add("Mahnung.Verzugszinsen", mahnInfo.Verzugszinsen);
                }
            }
            //Anzahlungen
            var paymentList = (newDocument is DokumentRechnung) ? ((DokumentRechnung)newDocument).Payments : null;
            if (paymentList != null)
            {
                if (paymentList.Any())
                {
                    foreach (var item in paymentList)
                    {
                        // Datum is read through .Value, so every payment listed here needs a date.
                        // One line per payment, for example "03.04.2024 Anzahlung".
                        paymentTexts += item.Datum.Value.ToString("dd.MM.yyyy") + " " + item.Bemerkungen + "\n";
                        // The document's currency, as in Waehrung, else the configured one. "N"
                        // formats with group separators and two decimals in the current culture,
                        // for example 1234.5 becomes "1,234.50" in English.
                        paymentValues += (newDocument.CurCode ?? Einstellungen.Settings.Instance.Waehrung) + " " + item.Betrag.ToString("N") + "\n";
                    }
                    // The two texts hold the same number of lines in the same order, so the layout
                    // can print them side by side as date/remark and amount.
                    _ll.Variables.Add("AnzahlungText", paymentTexts, combit.ListLabel20.LlFieldType.String);
                    _ll.Variables.Add("AnzahlungWert", paymentValues, combit.ListLabel20.LlFieldType.String);
                }
                else
                {
                    // An invoice without any payments clears both texts, the same as a document
                    // that is not an invoice.
                    _ll.Variables.Add("AnzahlungText", "");
                    _ll.Variables.Add("AnzahlungWert", "");
                }
            }
            else
            {
                _ll.Variables.Add("AnzahlungText", "");
                _ll.Variables.Add("AnzahlungWert", "");
            }

            // Totals per chapter, keyed by chapter name; an empty key collects the positions
            // without a chapter.
            var gruppen = DokumentRechner.BerechnungUeberGruppen(newDocument);
            string nummer = "";
            string name = "";
            string summe = "";

            foreach (KeyValuePair<string, DokumentRechner.DokumentSummen> kapitel in gruppen)
            {
                // Unnamed groups are skipped without using up a number.
                if (!String.IsNullOrEmpty(kapitel.Key))
                {
                    kapitelNummer = kapitelNummer + 1;
                    name = name + kapitel.Key + "\n";
                    nummer = nummer + kapitelNummer + "\n";

                    // The chapter total follows the document's gross/net mode, like the position
                    // sums.
                    decimal betrag = newDocument.IsBrutto ? kapitel.Value.SummeBrutto : kapitel.Value.SummeNetto;
                    // Each total is wrapped as "# amount §" and formatted with "N", for example
                    // 1234.5 becomes "# 1,234.50 §" in an English culture.
                    summe = summe + "# " + betrag.ToString("N") + " §" + "\n";
                }
            }

            // Three newline-joined texts whose lines match up. Chapters "A" (100) and "B" (50.5)
            // give Nummer "1\n2\n", Name "A\nB\n" and Summe "# 100.00 §\n# 50.50 §\n".
            _ll.Variables.Add("Kapitel.Nummer", nummer);
            _ll.Variables.Add("Kapitel.Name", name);
            _ll.Variables.Add("Kapitel.Summe", summe);}

        /// <summary>
        /// Called by List &amp; Label for each row of the position table. Each call fills the
        /// fields for Positionen[_rowIndex] and sets e.IsLastRecord. With Count 2, the first and
        /// second calls both fill position 0, the third fills position 1, and _rowIndex has reached
        /// 2 by the time the third call returns with IsLastRecord true.
        /// </summary>
        public void DefineDokumentFields(object sender, DefineElementsEventArgs e)
        {
            // Fixed sample dunning fields, the same text on every row; they are added before the
            // branch, so they exist whether or not there are positions.
            _ll.Fields.Add("Mahnung.EingangsBetrag", "100,00", LlFieldType.Text);
            _ll.Fields.Add("Mahnung.EingangsDatum", "20.11.2011", LlFieldType.Text);
            _ll.Fields.Add("Mahnung.Kommentar", "", LlFieldType.Text);


            #region new TableStructure

            if (_newDocument.Positionen.Count > 0)
            {
                // Provisional flag only; it is replaced further down after _rowIndex may have
                // advanced. If _rowIndex ever equals Count here, the indexing below throws
                // ArgumentOutOfRangeException before that reassignment.
                e.IsLastRecord = _newDocument.Positionen.Count == _rowIndex;
                try
                {
                    // Setting Rtf parses the description; if it is not valid RTF the setter throws
                    // and the catch passes the raw text through.
                    _rtb.Rtf = _newDocument.Positionen[_rowIndex].Beschreibung;
                    // Whitespace-only plain text gives an empty field; otherwise the original RTF
                    // is passed, not the extracted text.
                    _ll.Fields.Add("Artikelbeschreibung", string.IsNullOrWhiteSpace(_rtb.Text) ? string.Empty : _newDocument.Positionen[_rowIndex].Beschreibung);

                }
                catch
                {
                    _ll.Fields.Add("Artikelbeschreibung", _newDocument.Positionen[_rowIndex].Beschreibung);
                }
                // Alternative positions get the prefix "Optional: " in front of their name; the
                // flag itself is also passed as IsAlternativposition.
                _ll.Fields.Add("Artikelname", _newDocument.Positionen[_rowIndex].IsAlternativposition ? "Optional: " + _newDocument.Positionen[_rowIndex].Artikelname : _newDocument.Positionen[_rowIndex].Artikelname);
                // Artikelnummer prefers the linked product's CodeNr over the position's own
                // number, while ArtikelnummerLieferant on the next line uses the reverse order.
                _ll.Fields.Add("Artikelnummer", _newDocument.Positionen[_rowIndex].Product != null ? _newDocument.Positionen[_rowIndex].Product.CodeNr.ToString() : _newDocument.Positionen[_rowIndex].Artikelnummer != null ? _newDocument.Positionen[_rowIndex].Artikelnummer : string.Empty);
                _ll.Fields.Add("ArtikelnummerLieferant", string.IsNullOrEmpty(_newDocument.Positionen[_rowIndex].Artikelnummer) ? _newDocument.Positionen[_rowIndex].Product != null ? _newDocument.Positionen[_rowIndex].Product.CodeNr.ToString() : "" : _newDocument.Positionen[_rowIndex].Artikelnummer);
                _ll.Fields.Add("Barcode", _newDocument.Positionen[_rowIndex].Product != null ? _newDocument.Positionen[_rowIndex].Product.BarCodeNr : "");
                _ll.Fields.Add("Einheit", _newDocument.Positionen[_rowIndex].Einheit ?? "");
                _ll.Fields.Add("Kapitelname", _newDocument.Positionen[_rowIndex].HauptGruppe ?? "");
                _ll.Fields.Add("Kommentar", _newDocument.Positionen[_rowIndex].Product != null ? _newDocument.Positionen[_rowIndex].Product.ShortComment : "");
                // Up to six decimals with trailing zeros dropped: 2.500 prints as "2.5" and 3 as
                // "3", using the current culture's separator.
                _ll.Fields.Add("Menge", _newDocument.Positionen[_rowIndex].Menge.ToString("0.######"));
                // Reruns the full document calculation for every row; the rate column shows only
                // when the document has more than one VAT rate, matching MwSt.Kopfzeile above.
                _ll.Fields.Add("MwSt", WelleNex.Dokumente.DokumentRechner.Berechnung(_newDocument).Aufteilungen.Count > 1 ? _newDocument.Positionen[_rowIndex].MwStProzent.ToString("0.##") : "");
                _ll.Fields.Add("Positionsnummer", _newDocument.Positionen[_rowIndex].PosNummer);
                // Rabatt and Discount carry the same text, for example 12.5 gives "12.5%"; a zero
                // or negative discount leaves both empty.
                _ll.Fields.Add("Rabatt", _newDocument.Positionen[_rowIndex].RabattProzent > 0 ? _newDocument.Positionen[_rowIndex].RabattProzent.ToString("0.##") + "%" : "");
                _ll.Fields.Add("Discount", _newDocument.Positionen[_rowIndex].RabattProzent > 0 ? _newDocument.Positionen[_rowIndex].RabattProzent.ToString("0.##") + "%" : "");
                _ll.Fields.Add("Unterkapitel", _newDocument.Positionen[_rowIndex].SubGruppe != null ? _newDocument.Positionen[_rowIndex].SubGruppe : "");
                _ll.Fields.Add("Zusatzfeld1", _newDocument.Positionen[_rowIndex].Product != null ? _newDocument.Positionen[_rowIndex].Product.Field1 : "");
                _ll.Fields.Add("Zusatzfeld2", _newDocument.Positionen[_rowIndex].Product != null ? _newDocument.Positionen[_rowIndex].Product.Field2 : "");
                _ll.Fields.Add("Zusatzfeld3", _newDocument.Positionen[_rowIndex].Product != null ? _newDocument.Positionen[_rowIndex].Product.Field3 : "");
                _ll.Fields.Add("Zusatzfeld4", _newDocument.Positionen[_rowIndex].Product != null ? _newDocument.Positionen[_rowIndex].Product.Field4 : "");
                _ll.Fields.Add("Zusatzfeld5", _newDocument.Positionen[_rowIndex].Product != null ? _newDocument.Positionen[_rowIndex].Product.Field5 : "");
                _ll.Fields.Add("IsAlternativposition", _newDocument.Positionen[_rowIndex].IsAlternativposition);


                    
                // Without a product, or with a product that has no photo path, the image field is
                // empty.
                if (_newDocument.Positionen[_rowIndex].Product != null)
                {
                    _ll.Fields.Add("Artikelbild", _newDocument.Positionen[_rowIndex].Product.PhotoPath ?? "");
                }
                else
                {
                    _ll.Fields.Add("Artikelbild", "");
                }

                // Gross documents print gross unit prices and sums; net documents print net ones.
                // The same unit price goes to both Einzelpreis and Price.
                if (_newDocument.IsBrutto)
                {
                    // When EinzelpreisBrutto is null, neither Einzelpreis nor Price is added for
                    // this row.
                    if (_newDocument.Positionen[_rowIndex].EinzelpreisBrutto != null)
                        _ll.Fields.Add("Einzelpreis", WelleNex.Dokumente.Runde.Format((decimal)_newDocument.Positionen[_rowIndex].EinzelpreisBrutto));
                    if (_newDocument.Positionen[_rowIndex].EinzelpreisBrutto != null)
                        _ll.Fields.Add("Price", WelleNex.Dokumente.Runde.Format((decimal)_newDocument.Positionen[_rowIndex].EinzelpreisBrutto));
                    // Rounded to two places with midpoints away from zero, so 10.125 becomes 10.13
                    // and -10.125 becomes -10.13; the field stays numeric.
                    _ll.Fields.Add("Summe", Math.Round(_newDocument.Positionen[_rowIndex].SummeBrutto, 2, MidpointRounding.AwayFromZero));
                }
                else
                {
                    _ll.Fields.Add("Einzelpreis", WelleNex.Dokumente.Runde.Format(_newDocument.Positionen[_rowIndex].EinzelpreisNetto));
                    _ll.Fields.Add("Price", WelleNex.Dokumente.Runde.Format(_newDocument.Positionen[_rowIndex].EinzelpreisNetto));
                    _ll.Fields.Add("Summe", Math.Round(_newDocument.Positionen[_rowIndex].SummeNetto, 2, MidpointRounding.AwayFromZero));
                }

                // The first call keeps the cursor on position 0, so the second call fills position
                // 0 again; each later call moves on by one.
                if (_firstTime)
                {
                    _firstTime = false;
                }
                else
                {
                    _rowIndex++;
                }
                // Recomputed after the cursor moves, so the record just filled at the last index
                // reports IsLastRecord as true once _rowIndex reaches Count; the value set at the top
                // is overwritten here.
                e.IsLastRecord = _newDocument.Positionen.Count <= _rowIndex;
            }
            else
            {
                // With no positions, one placeholder row is sent: empty fields, a zero sum and the
                // RTF text "kein Artikel gewählt".
                _ll.Fields.Add("Kapitelname", "");
                _ll.Fields.Add("Artikelbeschreibung", "kein Artikel gewählt", LlFieldType.RTF);
                _ll.Fields.Add("Rabatt", "");
                _ll.Fields.Add("Positionsnummer", "");
                _ll.Fields.Add("Einzelpreis", "");
                _ll.Fields.Add("Barcode", "");
                _ll.Fields.Add("Artikelnummer", "");
                _ll.Fields.Add("Kommentar", "");
                _ll.Fields.Add("Artikelbild", "");
                _ll.Fields.Add("Artikelname", "");
                _ll.Fields.Add("Menge", "");
                _ll.Fields.Add("Unterkapitel", "");
                _ll.Fields.Add("Summe", "0", LlFieldType.Numeric);
                _ll.Fields.Add("Einheit", "");
                _ll.Fields.Add("MwSt", "");
                _ll.Fields.Add("Zusatzfeld1", "");
                _ll.Fields.Add("Zusatzfeld2", "");
                _ll.Fields.Add("Zusatzfeld3", "");
                _ll.Fields.Add("Zusatzfeld4", "");
                _ll.Fields.Add("Zusatzfeld5", "");
                _ll.Fields.Add("ArtikelnummerLieferant", "");
                _ll.Fields.Add("IsAlternativposition", false);

                // Ends the table after this single placeholder row.
                e.IsLastRecord = true;
            }

            #endregion
        }
    }
}

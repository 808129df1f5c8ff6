/*
 * Registers, under dotted names such as Kunde.Ort or MeineFirma.Iban, every variable a
 * dunning-notice print layout can reference in the combit List & Label engine held in _ll. Values
 * come from three sources: the dunning object _mahnung, the invoice it points to through
 * _mahnung.DokumentRechnung, and the shared Settings.Instance for the user's own company and print
 * options. Fields that this document kind never fills are still registered, as blanks, zeros or
 * fixed flags, so that layouts naming them find them defined. _mahnung must be set before the
 * method runs, because it is read throughout.
 */
using System;
using System.Windows;
using combit.ListLabel20;

namespace WelleNex.Common
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// Interaction logic for WizardView.xaml
    /// </summary>
    public partial class WizardView
    {
        /// <summary>
        /// Builds the whole variable set in one pass and returns nothing; the only effect is the
        /// series of Add calls on _ll.Variables. It reads _mahnung.DokumentRechnung without a null
        /// check, so a dunning without a linked invoice stops with an exception partway through,
        /// leaving only the earlier variables registered.
        /// </summary>
        private void ErstelleMahnungVariables()
        {
            // Of the nine document-kind flags, only DokumentTyp.Mahnung is true, so a layout can
            // branch on which kind of document it is printing.
            _ll.Variables.Add("DokumentTyp.Angebot", false);
            _ll.Variables.Add("DokumentTyp.Auftrag", false);
            _ll.Variables.Add("DokumentTyp.Bestellung", false);
            _ll.Variables.Add("DokumentTyp.Gutschrift", false);
            _ll.Variables.Add("DokumentTyp.Lieferschein", false);
            _ll.Variables.Add("DokumentTyp.Mahnung", true);
            _ll.Variables.Add("DokumentTyp.Rechnung", false);
            _ll.Variables.Add("DokumentTyp.Sammelrechnung", false);
            _ll.Variables.Add("DokumentTyp.Schlussrechnung", false);

            // Chapter and later VAT fields get empty or zero placeholders so layouts can name
            // them. Passing LlFieldType.Text fixes the field type even though the value is an
            // empty string.
            _ll.Variables.Add("Kapitel.Name", "", LlFieldType.Text);
            _ll.Variables.Add("Kapitel.Nummer", "", LlFieldType.Text);
            // Unlike its two neighbours, Kapitel.Summe is added without an explicit field type.
            _ll.Variables.Add("Kapitel.Summe", "");
            _ll.Variables.Add("Kunde.Adresse", _mahnung.KundeAdresse, LlFieldType.Text);
            _ll.Variables.Add("Kunde.Anrede", _mahnung.KundeAnrede, LlFieldType.Text);
            _ll.Variables.Add("Kunde.Email", _mahnung.KundeEmail);
            _ll.Variables.Add("Kunde.Fax", _mahnung.KundeTelefax);
            _ll.Variables.Add("Kunde.Firma", _mahnung.KundeName);
            // Fields that exist only on the linked customer record fall back to an empty string
            // when _mahnung.Customer is null, so a dunning without a customer still prints.
            _ll.Variables.Add("Kunde.Gruppe", _mahnung.Customer != null ? _mahnung.Customer.Gruppe : "");
            _ll.Variables.Add("Kunde.Homepage", _mahnung.Customer != null ? _mahnung.Customer.Homepage : "");
            _ll.Variables.Add("Kunde.Kommentar", _mahnung.Kommentar);
            _ll.Variables.Add("Kunde.Kontaktperson", _mahnung.Kontaktperson);
            _ll.Variables.Add("Kunde.Land", _mahnung.KundeLand);
            _ll.Variables.Add("Kunde.Lieferadresse", _mahnung.Lieferadresse);
            _ll.Variables.Add("Kunde.Mobil", _mahnung.Customer != null ? _mahnung.Customer.TelefonMobil : "");
            // The number stored on the dunning wins. Only when it is null or empty does the code
            // use the customer record's Nummer, and if there is no customer either it uses "".
            // Example: KundeNummer "" and Customer.Nummer 1042 gives "1042"; KundeNummer "K-7"
            // gives "K-7" whatever the customer holds.
            _ll.Variables.Add("Kunde.Nummer", string.IsNullOrEmpty(_mahnung.KundeNummer) ? _mahnung.Customer != null ? _mahnung.Customer.Nummer.ToString() : "" : _mahnung.KundeNummer);
            _ll.Variables.Add("Kunde.Ort", _mahnung.KundeOrt);
            _ll.Variables.Add("Kunde.Plz", _mahnung.KundePLZ);
            _ll.Variables.Add("Kunde.Steuernummer", _mahnung.KundeSteuerNr);
            _ll.Variables.Add("Kunde.Telefon", _mahnung.KundeTelefonFirma);
            _ll.Variables.Add("Kunde.TelefonPrivat", _mahnung.KundeTelefonPrivat);
            _ll.Variables.Add("Kunde.Titel", _mahnung.KundeTitel);
            _ll.Variables.Add("Kunde.UID", _mahnung.UID);
            _ll.Variables.Add("Kunde.Zusatzfeld1", _mahnung.KundeField1);
            _ll.Variables.Add("Kunde.Zusatzfeld2", _mahnung.KundeField2);
            _ll.Variables.Add("Kunde.Zusatzfeld3", _mahnung.KundeField3);
            _ll.Variables.Add("Kunde.Zusatzfeld4", _mahnung.KundeField4);
            _ll.Variables.Add("Kunde.Zusatzfeld5", _mahnung.KundeField5);
            _ll.Variables.Add("Kunde.Zusatzfeld6", _mahnung.KundeField6);
            _ll.Variables.Add("Kunde.Zusatzfeld7", _mahnung.KundeField7);
            _ll.Variables.Add("Kunde.Zusatzfeld8", _mahnung.KundeField8);
            _ll.Variables.Add("Kunde.Zusatzfeld9", _mahnung.KundeField9);
            _ll.Variables.Add("Kunde.Zusatzfeld10", _mahnung.KundeField10);
            _ll.Variables.Add("Kunde.MeineLieferantennummer", _mahnung.Customer != null ? _mahnung.Customer.MeineLieferantenNummer : "");
            _ll.Variables.Add("Mahnung.Betreff", _mahnung.Bezeichnung);
            _ll.Variables.Add("Mahnung.Mahnspesen", _mahnung.Mahnspesen);
            _ll.Variables.Add("Mahnung.Verzugszinsen", _mahnung.Verzugszinsen);
            _ll.Variables.Add("Mahnung.OffenerBetrag", _mahnung.Offen);
            // The total claim is computed here rather than in the layout: open amount plus dunning
            // fees plus default interest, e.g. 200 + 5 + 3.50 = 208.50.
            _ll.Variables.Add("Mahnung.OffeneForderung", _mahnung.Offen + _mahnung.Mahnspesen + _mahnung.Verzugszinsen);
            _ll.Variables.Add("Mahnung.Rechnungsbetrag", _mahnung.SummeBrutto);
            // The invoice date is taken from the linked invoice, while the subject, fees and open
            // amount above come from the dunning itself.
            _ll.Variables.Add("Mahnung.Rechnungsdatum", _mahnung.DokumentRechnung.Datum);
            _ll.Variables.Add("MwSt.Kopfzeile", "", LlFieldType.Text);
            _ll.Variables.Add("MwSt.NettoSumme1", 0);
            _ll.Variables.Add("MwSt.NettoSumme2", 0);
            _ll.Variables.Add("MwSt.NettoSumme3", 0);
            _ll.Variables.Add("MwSt.Summe", 0);
            // MwSt.Text is filled with its own name as its value, unlike the empty strings of the
            // other MwSt text fields.
            _ll.Variables.Add("MwSt.Text", "MwSt.Text", LlFieldType.Text);
            _ll.Variables.Add("MwSt.Wert1", 0);
            _ll.Variables.Add("MwSt.Wert2", 0);
            _ll.Variables.Add("MwSt.Wert3", 0);
            _ll.Variables.Add("MwSt.VAT1", 0);
            _ll.Variables.Add("MwSt.VAT2", 0);
            _ll.Variables.Add("MwSt.VAT3", 0);
            _ll.Variables.Add("MwSt.Text1", "");
            _ll.Variables.Add("MwSt.Text2", "");
            _ll.Variables.Add("MwSt.Text3", "");
            // Status reflects the linked invoice, not the dunning.
            _ll.Variables.Add("Status", _mahnung.DokumentRechnung.Status);

            #region KingBill 2013 bzw. Rechnung spezifische Vorlagen

            // This block fills invoice-style fields. Amounts such as discount, surcharge, shipping
            // and net/gross sums come from the linked invoice, while texts like Vortext and
            // Zahlungsbedingungen come from the dunning. Down-payment and closing-text fields stay
            // blank.
            _ll.Variables.Add("AbschlagText", "", LlFieldType.Text);
            _ll.Variables.Add("AbschlagWert", _mahnung.DokumentRechnung.ZuschlagNetto);
            _ll.Variables.Add("AnzahlungOffen", 0);
            _ll.Variables.Add("AnzahlungText", "", LlFieldType.Text);
            _ll.Variables.Add("AnzahlungWert", "", LlFieldType.Text);
            // Bearbeiter and ZusatzVorlage are null-coalesced to "", whereas Betreff and the other
            // text fields are passed as they are.
            _ll.Variables.Add("Bearbeiter", _mahnung.Bearbeiter ?? "", LlFieldType.Text);
            _ll.Variables.Add("Betreff", _mahnung.Betreff, LlFieldType.Text);
            _ll.Variables.Add("BruttoSumme", _mahnung.DokumentRechnung.SummeBrutto);
            _ll.Variables.Add("BruttoText", Settings.Instance.Bruttotext, LlFieldType.Text);
            _ll.Variables.Add("Datum", _mahnung.Datum);
            _ll.Variables.Add("DruckKopie", "", LlFieldType.Text);
            // ExtraText, Schlusstext, Vortext and Zahlungsbedingungen are typed RTF, so the layout
            // treats their content as rich text rather than plain text.
            _ll.Variables.Add("ExtraText", _mahnung.DokumentRechnung.ExtraText, LlFieldType.RTF);
            _ll.Variables.Add("ExtraTextTitel", Settings.Instance.Extrafeld, LlFieldType.Text);
            _ll.Variables.Add("FaelligkeitsDatum", _mahnung.FaelligkeitsDatum);
            _ll.Variables.Add("ZeigeFaelligkeit", _mahnung.ZeigeFaelligkeit);
            // The small-business flag is given an explicit Boolean type. The other bool values in
            // this method are added without a type argument.
            _ll.Variables.Add("IstKleinstunternehmer", Settings.Instance.Kleinstunternehmer, LlFieldType.Boolean);
            _ll.Variables.Add("KundennummerLieferant", "", LlFieldType.Text);
            _ll.Variables.Add("Leistungszeitraum", _mahnung.DokumentRechnung.Leistungszeitraum, LlFieldType.Text); 
            _ll.Variables.Add("NettoSumme", _mahnung.DokumentRechnung.SummeNetto);
            _ll.Variables.Add("NettoText", Settings.Instance.Nettotext, LlFieldType.Text);
            _ll.Variables.Add("RabattKopfzeile", "Rabatt", LlFieldType.Text);
            _ll.Variables.Add("RabattText", _mahnung.DokumentRechnung.RabattName, LlFieldType.Text);
            _ll.Variables.Add("RabattWert", _mahnung.DokumentRechnung.RabattNetto);
            _ll.Variables.Add("Referenz", _mahnung.DokumentRechnung.ReferenzText);
            _ll.Variables.Add("Schlusstext", "", LlFieldType.RTF);
            _ll.Variables.Add("Skonto", "", LlFieldType.Text);
            // UseSkonto is fixed true even though the Skonto text above is always empty here;
            // ZeigeSumme is likewise fixed true.
            _ll.Variables.Add("UseSkonto", true);
            _ll.Variables.Add("VersandkostenText", _mahnung.DokumentRechnung.VersandkostenName);
            _ll.Variables.Add("VersandkostenWert", _mahnung.DokumentRechnung.VersandkostenNetto);
            _ll.Variables.Add("Vortext", _mahnung.Vortext, LlFieldType.RTF);
            _ll.Variables.Add("Waehrung", _mahnung.CurCode);
            _ll.Variables.Add("Zahlungsbedingungen", _mahnung.ZahlungsBedingungen, LlFieldType.RTF);
            _ll.Variables.Add("ZeigeLogo", _mahnung.ZeigeLogo);
            _ll.Variables.Add("ZeigeSumme", true);
            _ll.Variables.Add("ZusatzVorlage", _mahnung.Template ?? "", LlFieldType.Text);
            // Username is the account name of the process running the program, not a value stored
            // with the document.
            _ll.Variables.Add("Username", Environment.UserName);

            #endregion

            // The table-header colour setting is parsed with WPF's ColorConverter, which accepts
            // named colours and hex forms.
            var color = System.Windows.Media.ColorConverter.ConvertFromString(Settings.Instance.DruckvorlageTableHeadColour);
            // When parsing yields a colour, only its R, G and B bytes are passed on,
            // comma-separated, and alpha is dropped: "#FF336699" becomes "51,102,153". When the
            // converter returns null, ColumnHeadColour is not registered at all.
            if (color != null)
                _ll.Variables.Add("ColumnHeadColour", $"{((System.Windows.Media.Color)color).R},{((System.Windows.Media.Color)color).G},{((System.Windows.Media.Color)color).B}");


            // IsBrutto is fixed false for dunnings, whatever the linked invoice uses.
            _ll.Variables.Add("IsBrutto", false);

            #region Eigene Firmendaten holen

            // The user's own company data all comes from the Settings.Instance singleton and is
            // typed Text, so it is the same for every customer and document.
            _ll.Variables.Add("MeineFirma.Firmenname", Settings.Instance.Firma, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Adresse", Settings.Instance.FirmenAdresse, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Bank", Settings.Instance.FirmenBank, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Bic", Settings.Instance.FirmenBic, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Blz", Settings.Instance.FirmenBlz, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Email", Settings.Instance.FirmenEmail, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Iban", Settings.Instance.FirmenIban, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.KontoInhaber", Settings.Instance.FirmenKontoInhaber, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.KontoNummer", Settings.Instance.FirmenKontoNummer, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Land", Settings.Instance.FirmenLand, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Nachname", Settings.Instance.FirmenNachname, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Ort", Settings.Instance.FirmenOrt, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Plz", Settings.Instance.FirmenPlz, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Telefon", Settings.Instance.FirmenTelefon, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.UidNummer", Settings.Instance.FirmenUidNummer, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Vorname", Settings.Instance.FirmenVorname, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Fax", Settings.Instance.FirmenFax, LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Homepage", Settings.Instance.FirmenHomepage, LlFieldType.Text);
            // The logo is passed as the text value of this view's MeinLogoPath, not as image data.
            _ll.Variables.Add("MeineFirma.MeinLogo", MeinLogoPath, LlFieldType.Text);

            #endregion Eigene Firmendaten holen
        }
    }
}

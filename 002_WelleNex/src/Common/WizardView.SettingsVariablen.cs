/*
 * Fills the `_ll.Variables` collection of the WizardView partial class with a fixed set of named
 * variables, all added in one pass by ErstelleSettingsVariables. Names are grouped by dot prefixes
 * such as DokumentTyp, Kunde, Mahnung, MwSt and MeineFirma. Many text entries use their own name
 * as their value and pass an explicit combit.ListLabel20 field type. Other values are literal
 * numbers, booleans, dates based on DateTime.Today, strings read from Settings.Instance, the
 * process user name and MeinLogoPath. Settings values are read once when the method runs, so a
 * later change to Settings.Instance does not alter what was added unless the method runs again.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System;
using System.Windows.Media;

namespace WelleNex.Common
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// Interaction logic for WizardView.xaml
    /// </summary>
    public partial class WizardView : UserControl, INotifyPropertyChanged
    {
        #region Methoden

   
        /// <summary>
        /// Calls _ll.Variables.Add once per name, top to bottom, and returns nothing. The only
        /// branch is the colour step near the end, which can leave out ColumnHeadColour, so other
        /// code cannot assume that name is always present.
        /// </summary>
        private void ErstelleSettingsVariables()
        {
            // Nine boolean DokumentTyp flags are added. Exactly one of them, Rechnung, is set to
            // true, and the other eight are false.
            _ll.Variables.Add("DokumentTyp.Angebot", false);
            _ll.Variables.Add("DokumentTyp.Auftrag", false);
            _ll.Variables.Add("DokumentTyp.Bestellung", false);
            _ll.Variables.Add("DokumentTyp.Gutschrift", false);
            _ll.Variables.Add("DokumentTyp.Lieferschein", false);
            _ll.Variables.Add("DokumentTyp.Mahnung", false);
            _ll.Variables.Add("DokumentTyp.Rechnung", true);
            _ll.Variables.Add("DokumentTyp.Sammelrechnung", false);
            _ll.Variables.Add("DokumentTyp.Schlussrechnung", false);

            // Text variables in this block and the following ones pass LlFieldType.Text
            // explicitly, and their value is the variable name itself, so "Kapitel.Name" holds the
            // string "Kapitel.Name".
            _ll.Variables.Add("Kapitel.Name", "Kapitel.Name", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kapitel.Nummer", "Kapitel.Nummer", combit.ListLabel20.LlFieldType.Text);
            // Unlike its neighbours, Kapitel.Summe is added as the string "200" with no explicit
            // field type, not as a number.
            _ll.Variables.Add("Kapitel.Summe", "200");

            // The Kunde block registers customer fields, all as Text typed with their own names as
            // values, up to Zusatzfeld10.
            _ll.Variables.Add("Kunde.Adresse", "Kunde.Adresse", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Anrede", "Kunde.Anrede", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Email", "Kunde.Email", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Fax", "Kunde.Fax", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Firma", "Kunde.Firma", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Gruppe", "Kunde.Gruppe", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Homepage", "Kunde.Homepage", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Kommentar", "Kunde.Kommentar", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Kontaktperson", "Kunde.Kontaktperson", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Land", "Kunde.Land", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Lieferadresse", "Kunde.Lieferadresse", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Mobil", "Kunde.Mobil", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Nummer", "Kunde.Nummer", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Ort", "Kunde.Ort", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Plz", "Kunde.Plz", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Steuernummer", "Kunde.Steuernummer", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Telefon", "Kunde.Telefon", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.TelefonPrivat", "Kunde.TelefonPrivat", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Titel", "Kunde.Titel", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Uid", "Kunde.Uid", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.UID", "Kunde.UID", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Zusatzfeld1", "Kunde.Zusatzfeld1", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Zusatzfeld2", "Kunde.Zusatzfeld2", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Zusatzfeld3", "Kunde.Zusatzfeld3", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Zusatzfeld4", "Kunde.Zusatzfeld4", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Zusatzfeld5", "Kunde.Zusatzfeld5", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Zusatzfeld6", "Kunde.Zusatzfeld6", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Zusatzfeld7", "Kunde.Zusatzfeld7", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Zusatzfeld8", "Kunde.Zusatzfeld8", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Zusatzfeld9", "Kunde.Zusatzfeld9", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Kunde.Zusatzfeld10", "Kunde.Zusatzfeld10", combit.ListLabel20.LlFieldType.Text);
            // Added with a fixed digit string and no explicit field type, unlike the other Kunde
            // entries.
            _ll.Variables.Add("Kunde.MeineLieferantennummer", "1234567890");

            // The Mahnung amounts are plain int literals. They agree arithmetically: OffenerBetrag
            // 100 plus Mahnspesen 20 plus Verzugszinsen 0 minus SummeEingaenge 0 gives
            // OffeneForderung 120.
            _ll.Variables.Add("Mahnung.Betreff", "Mahnung.Betreff", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Mahnung.Mahnspesen", 20);
            _ll.Variables.Add("Mahnung.OffeneForderung", 120);
            _ll.Variables.Add("Mahnung.OffenerBetrag", 100);
            _ll.Variables.Add("Mahnung.Rechnungsbetrag", 100);
            // Rechnungsdatum uses DateTime.Today, so its value depends on the day the method runs.
            _ll.Variables.Add("Mahnung.Rechnungsdatum", DateTime.Today);
            _ll.Variables.Add("Mahnung.SummeEingaenge", 0);
            _ll.Variables.Add("Mahnung.Verzugszinsen", 0);

            _ll.Variables.Add("MwSt.Kopfzeile", "MwSt.Kopfzeile", combit.ListLabel20.LlFieldType.Text);
            // The three net amounts 10, 20 and 0 add up to the MwSt.Summe of 30 below, and the
            // matching Wert entries are all 0.
            _ll.Variables.Add("MwSt.NettoSumme1", 10);
            _ll.Variables.Add("MwSt.NettoSumme2", 20);
            _ll.Variables.Add("MwSt.NettoSumme3", 0);
            _ll.Variables.Add("MwSt.Wert1", 0);
            _ll.Variables.Add("MwSt.Wert2", 0);
            _ll.Variables.Add("MwSt.Wert3", 0);
            _ll.Variables.Add("MwSt.Summe", 30);            
            _ll.Variables.Add("MwSt.Text", "MwSt.Text", combit.ListLabel20.LlFieldType.Text);
            // VAT1 to VAT3 are int literals 1, 4 and 0, passed without an explicit field type.
            _ll.Variables.Add("MwSt.VAT1", 1);
            _ll.Variables.Add("MwSt.VAT2", 4);
            _ll.Variables.Add("MwSt.VAT3", 0);

            // These three texts are added as empty strings with no explicit field type.
            _ll.Variables.Add("MwSt.Text1", "");
            _ll.Variables.Add("MwSt.Text2", "");
            _ll.Variables.Add("MwSt.Text3", "");

            _ll.Variables.Add("AbschlagText", "AbschlagText", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("AbschlagWert", 0);

             _ll.Variables.Add("AnzahlungOffen", 0);
            _ll.Variables.Add("AnzahlungText", "AnzahlungText", combit.ListLabel20.LlFieldType.Text);
            // AnzahlungWert is a Text field with an empty value, while AbschlagWert and
            // AnzahlungOffen are int 0.
            _ll.Variables.Add("AnzahlungWert","", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Bearbeiter", "Bearbeiter", combit.ListLabel20.LlFieldType.Text);

            _ll.Variables.Add("Betreff", "Betreff", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("BetreffNummer", "BetreffNummer", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("BetreffText", "BetreffText ", combit.ListLabel20.LlFieldType.Text);

            // BruttoSumme is 1000 and NettoSumme further down is 800, a difference of 200.
            _ll.Variables.Add("BruttoSumme", 1000);
            // BruttoText takes Settings.Instance.Bruttotext with no explicit field type, whereas
            // NettoText below passes LlFieldType.Text.
            _ll.Variables.Add("BruttoText", Settings.Instance.Bruttotext);
            _ll.Variables.Add("Datum", DateTime.Today);

            _ll.Variables.Add("DokumentTyp", "DokumentTyp", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("DruckKopie", "", combit.ListLabel20.LlFieldType.Text);

            // ExtraText, Schlusstext, Vortext and Zahlungsbedingungen are the only variables typed
            // as LlFieldType.RTF; the rest of the text variables use Text.
            _ll.Variables.Add("ExtraText", "ExtraText", combit.ListLabel20.LlFieldType.RTF);
            _ll.Variables.Add("ExtraTextTitel", Settings.Instance.Extrafeld, combit.ListLabel20.LlFieldType.Text);
            // Today plus 14 days; if the method runs on 10 March, FaelligkeitsDatum is 24 March of
            // the same year.
            _ll.Variables.Add("FaelligkeitsDatum", DateTime.Today.AddDays(14));
            _ll.Variables.Add("IstKleinstunternehmer", false);
            _ll.Variables.Add("KundennummerLieferant", "KundennummerLieferant", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Leistungszeitraum", "Leistungszeitraum", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("NettoSumme", 800);
            _ll.Variables.Add("NettoText", Settings.Instance.Nettotext, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("RabattKopfzeile", "RabattKopfzeile", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("RabattText", "RabattText", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("RabattWert", 0);
            _ll.Variables.Add("Referenz", "Referenz", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Schlusstext", "Schlusstext", combit.ListLabel20.LlFieldType.RTF);
            // The variable name is Skonto but its value is the string "Skontotext".
            _ll.Variables.Add("Skonto", "Skontotext", combit.ListLabel20.LlFieldType.Text);


            // UseSkonto, ZeigeFaelligkeit, ZeigeLogo and ZeigeSumme start as true, while
            // IstKleinstunternehmer and IsBrutto start as false.
            _ll.Variables.Add("UseSkonto", true);
            _ll.Variables.Add("VersandkostenText", "VersandkostenText", combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("VersandkostenWert",0);
            _ll.Variables.Add("Vortext", "Vortext", combit.ListLabel20.LlFieldType.RTF);
            // The currency string comes from Settings.Instance.Waehrung and is read once at this
            // point.
            _ll.Variables.Add("Waehrung", Settings.Instance.Waehrung, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("Zahlungsbedingungen", "Zahlungsbedingungen", combit.ListLabel20.LlFieldType.RTF);
      
            _ll.Variables.Add("ZeigeFaelligkeit", true);
            _ll.Variables.Add("ZeigeLogo", true);
            _ll.Variables.Add("ZeigeSumme", true);
            // ZusatzVorlage and DruckKopie are the Text variables that start empty rather than
            // holding their own name.
            _ll.Variables.Add("ZusatzVorlage", "", combit.ListLabel20.LlFieldType.Text);

            // MeinLogoPath is passed as LlFieldType.Text, so it is added as a plain string.
            _ll.Variables.Add("MeineFirma.MeinLogo", MeinLogoPath, combit.ListLabel20.LlFieldType.Text);

            // Status is the int 1 and Username is the Windows account name of the running process
            // from System.Environment.UserName.
            _ll.Variables.Add("Status", 1);
            _ll.Variables.Add("Username", System.Environment.UserName);


            // The configured header colour string goes through WPF's ColorConverter, which accepts
            // forms such as "#FF336699" or a named colour like "Red".
            var convert = ColorConverter.ConvertFromString(Settings.Instance.DruckvorlageTableHeadColour);
            // If the conversion returns null, ColumnHeadColour is not added at all and the method
            // continues with the remaining variables.
            if (convert != null)
            {
                // The unboxing cast is valid because ColorConverter returns a boxed
                // System.Windows.Media.Color.
                var color = (Color)convert;
                // Writes the decimal channels joined by commas and drops alpha; "#FF336699"
                // becomes "51,102,153" and "Red" becomes "255,0,0".
                _ll.Variables.Add("ColumnHeadColour", color.R + "," + color.G + "," + color.B);
            }
            _ll.Variables.Add("IsBrutto", false);
    
         
            // Each MeineFirma entry copies the matching company field from Settings.Instance as
            // Text, so blank settings produce blank variables.
            _ll.Variables.Add("MeineFirma.Firmenname", Settings.Instance.Firma, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Adresse", Settings.Instance.FirmenAdresse, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Bank", Settings.Instance.FirmenBank, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Bic", Settings.Instance.FirmenBic, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Blz", Settings.Instance.FirmenBlz, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Email", Settings.Instance.FirmenEmail, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Iban", Settings.Instance.FirmenIban, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.KontoInhaber", Settings.Instance.FirmenKontoInhaber, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.KontoNummer", Settings.Instance.FirmenKontoNummer, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Land", Settings.Instance.FirmenLand, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Nachname", Settings.Instance.FirmenNachname, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Ort", Settings.Instance.FirmenOrt, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Plz", Settings.Instance.FirmenPlz, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Telefon", Settings.Instance.FirmenTelefon, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.UidNummer", Settings.Instance.FirmenUidNummer, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Vorname", Settings.Instance.FirmenVorname, combit.ListLabel20.LlFieldType.Text);

            // Fax and Homepage are added after the other MeineFirma fields, and they follow the
            // same pattern of a Settings.Instance value typed as Text.
            _ll.Variables.Add("MeineFirma.Fax", Settings.Instance.FirmenFax, combit.ListLabel20.LlFieldType.Text);
            _ll.Variables.Add("MeineFirma.Homepage", Settings.Instance.FirmenHomepage, combit.ListLabel20.LlFieldType.Text);
        }

        #endregion

    }



}

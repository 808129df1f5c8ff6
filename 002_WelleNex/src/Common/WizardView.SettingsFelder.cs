/*
 * Supplies a List & Label report designer with sample data so that layouts can be designed and
 * previewed without a real document. Two event handlers fill the shared `_ll` object. One
 * registers single-value variables and the other registers the per-row fields of one record.
 * `ErstelleMahnungDataTables` loads the payments of the current `_mahnung` and builds two sample
 * tables. It adds all three to `_dataset` and binds that dataset to `_ll`, so the tables must
 * exist before the final binding call.
 */
#region using

using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using combit.ListLabel20;
using WelleNex.Common;
using WelleNex.DbModel;
using System.Drawing.Printing;
using System.Resources;
using Xceed.Wpf.Toolkit;
using System.ComponentModel;

#endregion

namespace WelleNex.Common
{
    using WelleNex.DbModel.TableDescription;
    using System.Data;

    /// <summary>
    /// Interaktionslogik für WizardView.xaml
    /// </summary>
    public partial class WizardView : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Registers sample values for every report variable so the designer can show and check
        /// invoice layouts without a real document. Each value also fixes the type the designer
        /// offers for that variable. Bool samples give bool variables, strings give text unless a
        /// field type is passed, and the one number sample (AnzahlungSummeEingaenge) gives a numeric
        /// one.
        /// </summary>
        private void DefineSettingsVariables(object sender, DefineElementsEventArgs e)
        {
            // Dokument
            this._ll.Variables.Add("DokumentTyp.Angebot", false);
            this._ll.Variables.Add("DokumentTyp.Auftrag", false);
            this._ll.Variables.Add("DokumentTyp.Bestellung", false);
            this._ll.Variables.Add("DokumentTyp.Gutschrift", false);
            this._ll.Variables.Add("DokumentTyp.Lieferschein", false);
            this._ll.Variables.Add("DokumentTyp.Mahnung", false);
            // Rechnung is the only one of the nine type flags set to true, so any layout condition
            // that tests these flags sees an invoice during design and preview.
            this._ll.Variables.Add("DokumentTyp.Rechnung", true);
            this._ll.Variables.Add("DokumentTyp.Sammelrechnung", false);
            this._ll.Variables.Add("DokumentTyp.Schlussrechnung", false);
            // Kapitel
            this._ll.Variables.Add("Kapitel.Name", "Kapitel.Name", LlFieldType.Text);
            this._ll.Variables.Add("Kapitel.Nummer", "Kapitel.Nummer", LlFieldType.Text);
            this._ll.Variables.Add("Kapitel.Summe", "200");
            // Kunde
            this._ll.Variables.Add("Kunde.Adresse", "Kunde.Adresse", LlFieldType.Text);
            this._ll.Variables.Add("Kunde.Anrede", "Kunde.Anrede", LlFieldType.Text);
            this._ll.Variables.Add("Kunde.Email", "Kunde.Email");
            this._ll.Variables.Add("Kunde.Fax", "Kunde.Fax");
            this._ll.Variables.Add("Kunde.Firma", "Kunde.Firma");
            this._ll.Variables.Add("Kunde.Gruppe", "Kunde.Gruppe");
            this._ll.Variables.Add("Kunde.Homepage", "Kunde.Homepage");
            this._ll.Variables.Add("Kunde.Kommentar", "Kunde.Kommentar");
            this._ll.Variables.Add("Kunde.Kontaktperson", "Kunde.Kontaktperson");
            this._ll.Variables.Add("Kunde.Land", "Kunde.Land");
            this._ll.Variables.Add("Kunde.Lieferadresse", "Kunde.Lieferadresse");
            this._ll.Variables.Add("Kunde.Mobil", "Kunde.Mobil");
            this._ll.Variables.Add("Kunde.Nummer", "Kunde.Nummer");
            this._ll.Variables.Add("Kunde.Ort", "Kunde.Ort");
            this._ll.Variables.Add("Kunde.Plz", "Kunde.Plz");
            this._ll.Variables.Add("Kunde.Steuernummer", "Kunde.Steuernummer");
            this._ll.Variables.Add("Kunde.Telefon", "Kunde.Telefon");
            this._ll.Variables.Add("Kunde.TelefonPrivat", "Kunde.TelefonPrivat");
            this._ll.Variables.Add("Kunde.Titel", "Kunde.Titel");
            this._ll.Variables.Add("Kunde.UID", "Kunde.UID");
            this._ll.Variables.Add("Kunde.Zusatzfeld1", "Kunde.Zusatzfeld1");
            this._ll.Variables.Add("Kunde.Zusatzfeld2", "Kunde.Zusatzfeld2");
            this._ll.Variables.Add("Kunde.Zusatzfeld3", "Kunde.Zusatzfeld3");
            this._ll.Variables.Add("Kunde.Zusatzfeld4", "Kunde.Zusatzfeld4");
            this._ll.Variables.Add("Kunde.Zusatzfeld5", "Kunde.Zusatzfeld5");
            // Mahnung
            this._ll.Variables.Add("Mahnung.Betreff", "Mahnung.Betreff");
            this._ll.Variables.Add("Mahnung.Mahnspesen", "Mahnung.Mahnspesen");
            this._ll.Variables.Add("Mahnung.OffeneForderung", "Mahnung.OffeneForderung");
            this._ll.Variables.Add("Mahnung.OffenerBetrag", "Mahnung.OffenerBetrag");
            this._ll.Variables.Add("Mahnung.Rechnungsbetrag", "Mahnung.Rechnungsbetrag");
            this._ll.Variables.Add("Mahnung.Rechnungsdatum", "Mahnung.Rechnungsdatum");
            this._ll.Variables.Add("Mahnung.SummeEingaenge", "Mahnung.SummeEingaenge");
            this._ll.Variables.Add("Mahnung.Verzugszinsen", "Mahnung.Verzugszinsen");
            // MwSt
            this._ll.Variables.Add("MwSt.Kopfzeile", "MwSt.Kopfzeile", LlFieldType.Text);
            // The three net sums add up to MwSt.Summe (10 + 20 + 0 = 30), giving one set of
            // matching sample totals for up to three tax slots.
            this._ll.Variables.Add("MwSt.NettoSumme1", "10");
            this._ll.Variables.Add("MwSt.NettoSumme2", "20");
            this._ll.Variables.Add("MwSt.NettoSumme3", "0");
            this._ll.Variables.Add("MwSt.Summe", "30");
            this._ll.Variables.Add("MwSt.Text", "MwSt.Text", LlFieldType.Text);
            // Empty strings leave the rate values and their texts blank in the preview, so only
            // the sums above show numbers.
            this._ll.Variables.Add("MwSt.Wert1", "");
            this._ll.Variables.Add("MwSt.Wert2", "");
            this._ll.Variables.Add("MwSt.Wert3", "");
            this._ll.Variables.Add("MwSt.Text1", "");
            this._ll.Variables.Add("MwSt.Text2", "");
            this._ll.Variables.Add("MwSt.Text3", "");
            // Rest
            this._ll.Variables.Add("AbschlagText", "AbschlagText");
            this._ll.Variables.Add("AbschlagWert", "AbschlagWert");
            this._ll.Variables.Add("AnzahlungText", "");
            this._ll.Variables.Add("AnzahlungWert", "");
            // Passed as the int 0 rather than a string, this is the one payment amount here that
            // carries a numeric type.
            this._ll.Variables.Add("AnzahlungSummeEingaenge", 0);
            this._ll.Variables.Add("AnzahlungOffen", "AnzahlungOffen");
            this._ll.Variables.Add("Bearbeiter", "Bearbeiter", LlFieldType.Text);
            this._ll.Variables.Add("Betreff", "Betreff", LlFieldType.Text);
            this._ll.Variables.Add("BetreffNummer", "BetreffNummer", LlFieldType.Text);
            this._ll.Variables.Add("BetreffText", "BetreffText ", LlFieldType.Text);
            this._ll.Variables.Add("BruttoSumme", "1000");
            // Read from `Einstellungen.Settings.Instance` at the moment the handler runs, so the
            // preview shows the currently configured gross text; later settings changes appear
            // only after the variables are defined again.
            this._ll.Variables.Add("BruttoText", Einstellungen.Settings.Instance.Bruttotext, LlFieldType.Text);
            // Dates are passed as formatted strings, not `DateTime` values; the due date is today
            // plus 14 days, e.g. the 1st of a month gives the 15th.
            this._ll.Variables.Add("Datum", System.DateTime.Today.ToString("dd.MM.yyyy"));
            this._ll.Variables.Add("DokumentNummer", "", LlFieldType.Text);
            this._ll.Variables.Add("DokumentTyp", "", LlFieldType.Text);
            this._ll.Variables.Add("DruckKopie", "", LlFieldType.Text);
            // RTF as field type lets the designer treat the extra text, closing text, intro text
            // and payment terms as rich text rather than plain text.
            this._ll.Variables.Add("ExtraText", "ExtraText", LlFieldType.RTF);
            this._ll.Variables.Add("ExtraTextTitel", Einstellungen.Settings.Instance.Extrafeld, LlFieldType.Text);
            this._ll.Variables.Add("FaelligkeitsDatum", System.DateTime.Today.AddDays(14).ToString("dd.MM.yyyy"));
            // With these flags true, layout parts that depend on showing the due date, discount,
            // logo and sum are visible in the preview, while IstKleinstunternehmer false keeps its
            // alternative hidden.
            this._ll.Variables.Add("ZeigeFaelligkeit", true);
            this._ll.Variables.Add("IstKleinstunternehmer", false);
            this._ll.Variables.Add("KundennummerLieferant", "KundennummerLieferant", LlFieldType.Text);
            this._ll.Variables.Add("Leistungszeitraum", "Leistungszeitraum", LlFieldType.Text);
            this._ll.Variables.Add("NettoSumme", "800");
            this._ll.Variables.Add("NettoText", Einstellungen.Settings.Instance.Nettotext, LlFieldType.Text);
            this._ll.Variables.Add("RabattKopfzeile", "");
            this._ll.Variables.Add("RabattText", "RabattText");
            this._ll.Variables.Add("RabattWert", "0");
            this._ll.Variables.Add("Referenz", "Referenz");
            this._ll.Variables.Add("Schlusstext", "Schlusstext", LlFieldType.RTF);
            this._ll.Variables.Add("Skonto", "Skontotext", LlFieldType.Text);
            this._ll.Variables.Add("UseSkonto", true);
            this._ll.Variables.Add("VersandkostenText", "Versandkosten");
            this._ll.Variables.Add("VersandkostenWert", "0");
            this._ll.Variables.Add("Vortext", "Vortext", LlFieldType.RTF);
            this._ll.Variables.Add("Waehrung", Einstellungen.Settings.Instance.Waehrung);
            this._ll.Variables.Add("Zahlungsbedingungen", "Zahlungsbedingungen", LlFieldType.RTF);
            this._ll.Variables.Add("ZeigeLogo", true);
            this._ll.Variables.Add("ZeigeSumme", true);
            this._ll.Variables.Add("ZusatzVorlage", "", LlFieldType.Text);
            // The operating-system account name of the process running the designer.
            this._ll.Variables.Add("Username", System.Environment.UserName);
        }

        /// <summary>
        /// Settings Vorschau Felder definieren
        /// </summary>
        private void DefineSettingsFields(object sender, DefineElementsEventArgs e)
        {
            // Fields describe the columns of one position row, unlike the variables above, which
            // hold one value per document.
            this._ll.Fields.Add("Mahnung.EingangsBetrag", "100,00", LlFieldType.Text);
            this._ll.Fields.Add("Mahnung.EingangsDatum", "20.11.2011", LlFieldType.Text);
            this._ll.Fields.Add("Mahnung.Kommentar", "", LlFieldType.Text);
            this._ll.Fields.Add("Artikelbeschreibung", "Artikelbeschreibung", LlFieldType.RTF);
            this._ll.Fields.Add("Artikelname", "ArtikelName");
            this._ll.Fields.Add("Artikelnummer", "ArtikelNummer");
            this._ll.Fields.Add("ArtikelnummerLieferant", "ArtikelNummerLieferant");
            this._ll.Fields.Add("Barcode", "Barcode");
            this._ll.Fields.Add("Einheit", "Einheit");
            this._ll.Fields.Add("Kapitelname", "Kapitelname");
            this._ll.Fields.Add("Kommentar", "Kommentar");
            this._ll.Fields.Add("Menge", "10");
            this._ll.Fields.Add("MwSt", "0");
            this._ll.Fields.Add("Positionsnummer", "1");
            this._ll.Fields.Add("Rabatt", "0");
            this._ll.Fields.Add("Discount", "0");
            this._ll.Fields.Add("Unterkapitel", "Unterkapitel");
            this._ll.Fields.Add("Zusatzfeld1", "Zusatzfeld1");
            this._ll.Fields.Add("Zusatzfeld2", "Zusatzfeld2");
            this._ll.Fields.Add("Zusatzfeld3", "Zusatzfeld3");
            this._ll.Fields.Add("Zusatzfeld4", "Zusatzfeld4");
            this._ll.Fields.Add("Zusatzfeld5", "Zusatzfeld5");
            this._ll.Fields.Add("Artikelbild", "");
            this._ll.Fields.Add("Einzelpreis", "10");
            this._ll.Fields.Add("Price", "10");
            // Summe is passed as the int 1000 and IsAlternativposition as a bool, so these two
            // carry non-text types while the other amounts are strings.
            this._ll.Fields.Add("Summe", 1000);
            this._ll.Fields.Add("IsAlternativposition", false);
            // Marks this sample as the only record, so the designer works with exactly one row of
            // these fields.
            e.IsLastRecord = true;
        }


        /// <summary>
        /// Loads the payments for the current reminder and builds the tables the bound report can
        /// use. When `_mahnung.ID` is 0, payments are queried from Payment by the reminder's
        /// invoice ID; otherwise they come from PayReminderLogPayment rows logged under that
        /// reminder's ID. Both filters are built with `string.Format` from the numeric IDs. Adding
        /// to `_dataset` throws on a second run for the same dataset, because DataSet table names
        /// must be unique.
        /// </summary>
        private void ErstelleMahnungDataTables()
        {
            // BEGIN Daten für Mahnung

            // Alle bisherigen Zahlungen werden in der Liste gesammelt
            DataTable dtSammlExtern = _mahnung.ID == 0
                ? WelleNex.DbModel.DAL.Payment.GetDataTable(string.Format("ID_DokumentRechnung = {0}",
                    _mahnung.ID_DokumentRechnung))
                : WelleNex.DbModel.DAL.PayReminderLogPayment.GetDataTable(string.Format("ID_PayReminderLog = {0}", _mahnung.ID));
            // The report refers to the payment list under this table name once the dataset is
            // bound.
            dtSammlExtern.TableName = "BisherigeZahlungen";
            // The sum comes from `DataTable.Compute`, e.g. two payments of 50 and 30 give 80; the
            // cast expects the result to be a decimal.
            if (dtSammlExtern.Rows.Count > 0)
                _ll.Variables.Add("Mahnung.SummeEingaenge", (decimal)dtSammlExtern.Compute("Sum(Betrag)", ""));
            else
            {
                // With no payments, one placeholder row is added so the table is not empty: its
                // amount is 0 and its date lies 100 years back, and the sum variable is set to 0
                // directly.
                DataRow r = dtSammlExtern.NewRow();
                r["Datum"] = System.DateTime.Today.AddYears(-100);
                r["Betrag"] = 0;
                dtSammlExtern.Rows.Add(r);
                _ll.Variables.Add("Mahnung.SummeEingaenge", 0);
            }
            // From here the payment table belongs to `_dataset`, which the binding at the end
            // hands to the report.
            _dataset.Tables.Add(dtSammlExtern);
            // END Daten für Mahnung


            // BEGIN Spalten in leerer Dummy Tabelle, damit der Designer bescheid weiß
            DataTable dt = new DataTable("Positionen");
            // Columns added without a type are string columns; only Summe (decimal) and
            // IsAlternativposition (bool) are typed, matching the kinds of values written below.
            dt.Columns.Add("Artikelbeschreibung");
            dt.Columns.Add("Artikelname");
            dt.Columns.Add("Artikelnummer");
            dt.Columns.Add("ArtikelnummerDokument");
            dt.Columns.Add("Barcode");
            dt.Columns.Add("Einheit");
            dt.Columns.Add("Einzelpreis");
            dt.Columns.Add("Kapitelname");
            dt.Columns.Add("Kommentar");
            dt.Columns.Add("Menge");
            dt.Columns.Add("MwSt");
            dt.Columns.Add("Positionsnummer");
            dt.Columns.Add("Rabatt");
            dt.Columns.Add("Summe", typeof(decimal));
            dt.Columns.Add("Unterkapitel");
            dt.Columns.Add("Zusatzfeld1");
            dt.Columns.Add("Zusatzfeld2");
            dt.Columns.Add("Zusatzfeld3");
            dt.Columns.Add("Zusatzfeld4");
            dt.Columns.Add("Zusatzfeld5");
            dt.Columns.Add("Zusatzfeld6");
            dt.Columns.Add("Zusatzfeld7");
            dt.Columns.Add("Zusatzfeld8");
            dt.Columns.Add("Zusatzfeld9");
            dt.Columns.Add("Zusatzfeld10");
            dt.Columns.Add("BildPfad");
            dt.Columns.Add("IsAlternativposition", typeof(bool));
            DataRow neueZeile = dt.NewRow();
            neueZeile["Artikelbeschreibung"] = "Artikelbeschreibung";
            neueZeile["Artikelname"] = "Artikelname";
            neueZeile["Artikelnummer"] = "Artikelnummer";
            neueZeile["ArtikelnummerDokument"] = "ArtikelnummerDokument";
            neueZeile["Barcode"] = "Barcode";
            neueZeile["Einheit"] = "Einheit";
            neueZeile["Einzelpreis"] = "0";
            neueZeile["Kapitelname"] = "Kapitelname";
            neueZeile["Kommentar"] = "Kommentar";
            neueZeile["Menge"] = "0";
            neueZeile["MwSt"] = "0";
            neueZeile["Positionsnummer"] = "0";
            neueZeile["Rabatt"] = "0";
            // The string "0" is converted to the decimal 0 on assignment, because the Summe column
            // was declared as decimal.
            neueZeile["Summe"] = "0";
            neueZeile["Unterkapitel"] = "Unterkapitel";
            neueZeile["Zusatzfeld1"] = "Zusatzfeld1";
            neueZeile["Zusatzfeld2"] = "Zusatzfeld2";
            neueZeile["Zusatzfeld3"] = "Zusatzfeld3";
            neueZeile["Zusatzfeld4"] = "Zusatzfeld4";
            neueZeile["Zusatzfeld5"] = "Zusatzfeld5";
            neueZeile["Zusatzfeld6"] = "Zusatzfeld6";
            neueZeile["Zusatzfeld7"] = "Zusatzfeld7";
            neueZeile["Zusatzfeld8"] = "Zusatzfeld8";
            neueZeile["Zusatzfeld9"] = "Zusatzfeld9";
            neueZeile["Zusatzfeld10"] = "Zusatzfeld10";
            neueZeile["BildPfad"] = "";
            neueZeile["IsAlternativposition"] = false;
            dt.Rows.Add(neueZeile);
            _dataset.Tables.Add(dt);
            // END Spalten in leerer Dummy Tabelle, damit der Designer bescheid weiß


            DataTable dtPayments = new DataTable() { TableName = "Payments" };
            dtPayments.Columns.Add("Bemerkungen");
            dtPayments.Columns.Add("Betrag", typeof(decimal));
            dtPayments.Columns.Add("Datum", typeof(System.DateTime));
            dtPayments.Columns.Add("ID", typeof(decimal));
            dtPayments.Columns.Add("ID_DokumentRechnung", typeof(decimal));
            dtPayments.Columns.Add("ID_KassenbuchEintrag", typeof(decimal));
            dtPayments.Columns.Add("MahnspesenVerzugszinsen", typeof(decimal));
            dtPayments.Columns.Add("Skonto", typeof(decimal));
            DataRow dtRow = dtPayments.NewRow();
            dtRow["Bemerkungen"] = "Buchungs Kommentar";
            dtRow["Betrag"] = 0;
            dtRow["Datum"] = DateTime.Today;
            dtRow["ID"] = 1;
            dtRow["ID_DokumentRechnung"] = 0;
            dtRow["ID_KassenbuchEintrag"] = 0;
            dtRow["MahnspesenVerzugszinsen"] = 0;
            dtRow["Skonto"] = 0;
            // The single sample row uses ID 1 and zero for the amount and the linked invoice and
            // cash-book IDs, so any sums over this table come out as 0.
            dtPayments.Rows.Add(dtRow);
            _dataset.Tables.Add(dtPayments);

            // Binds `_dataset` with the three tables added above as `BisherigeZahlungen`,
            // `Positionen` and `Payments`, alongside any tables it already held.
            _ll.SetDataBinding(_dataset);

        }
     }
}

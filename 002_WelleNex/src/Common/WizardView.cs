using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using combit.ListLabel20;
using WelleNex.Dokumente;
using System.ComponentModel;
using WelleNex.Common;
using System.Windows.Media.TextFormatting;
using RichTextBox = System.Windows.Forms.RichTextBox;

namespace WelleNex.Common
{
    /// <summary>
    ///     Interaction logic for WizardView.xaml
    /// </summary>
    public partial class WizardView : UserControl, INotifyPropertyChanged
    {
        private void DefineDokumentFields(object sender, DefineElementsEventArgs e)
        {
            _ll.Fields.Add("Mahnung.EingangsBetrag", "100,00", LlFieldType.Text);
            _ll.Fields.Add("Mahnung.EingangsDatum", "20.11.2011", LlFieldType.Text);
            _ll.Fields.Add("Mahnung.Kommentar", "", LlFieldType.Text);


            #region new TableStructure

            if (_newDocument.Positionen.Count > 0)
            {
                // Provisional flag only; it is replaced further down after _rows may have
                // advanced. If _rows ever equals Count here, the indexing below throws
                // ArgumentOutOfRangeException before that reassignment.
                e.IsLastRecord = _newDocument.Positionen.Count == _rows;
                try
                {
                    // Loading the description into the RichTextBox tests whether it is RTF whose
                    // visible text is blank; such content is printed as an empty string instead of
                    // bare RTF markup.
                    _rtb.Rtf = _newDocument.Positionen[_rows].Beschreibung;
                    _ll.Fields.Add("Artikelbeschreibung", string.IsNullOrWhiteSpace(_rtb.Text) ? string.Empty : _newDocument.Positionen[_rows].Beschreibung);

                }
                catch
                {
                    _ll.Fields.Add("Artikelbeschreibung", _newDocument.Positionen[_rows].Beschreibung);
                }
                _ll.Fields.Add("Artikelname", _newDocument.Positionen[_rows].IsAlternativposition ? "Optional: " + _newDocument.Positionen[_rows].Artikelname : _newDocument.Positionen[_rows].Artikelname);
                // Prefers the linked product's CodeNr; without a product the stored Artikelnummer
                // is used, and empty when that is null too.
                _ll.Fields.Add("Artikelnummer", _newDocument.Positionen[_rows].Product != null ? _newDocument.Positionen[_rows].Product.CodeNr.ToString() : _newDocument.Positionen[_rows].Artikelnummer != null ? _newDocument.Positionen[_rows].Artikelnummer : string.Empty);
                // Reverse priority of Artikelnummer: the stored number wins and the product code
                // is only the fallback when it is null or empty.
                _ll.Fields.Add("ArtikelnummerLieferant", string.IsNullOrEmpty(_newDocument.Positionen[_rows].Artikelnummer) ? _newDocument.Positionen[_rows].Product != null ? _newDocument.Positionen[_rows].Product.CodeNr.ToString() : "" : _newDocument.Positionen[_rows].Artikelnummer);
                _ll.Fields.Add("Barcode", _newDocument.Positionen[_rows].Product != null ? _newDocument.Positionen[_rows].Product.BarCodeNr : "");
                _ll.Fields.Add("Einheit", _newDocument.Positionen[_rows].Einheit ?? "");
                _ll.Fields.Add("Kapitelname", _newDocument.Positionen[_rows].HauptGruppe ?? "");
                _ll.Fields.Add("Kommentar", _newDocument.Positionen[_rows].Product != null ? _newDocument.Positionen[_rows].Product.ShortComment : "");
                // Format "0.######" drops trailing zeros, e.g. 2.500 prints as "2.5" and 3 as "3".
                _ll.Fields.Add("Menge", _newDocument.Positionen[_rows].Menge.ToString("0.######"));
                // The tax rate is only printed per line when the document splits into more than
                // one tax rate; with a single rate the column stays empty. This recalculates the
                // whole document for every row.
                _ll.Fields.Add("MwSt", WelleNex.Dokumente.DokumentRechner.Berechnung(_newDocument).Aufteilungen.Count > 1 ? _newDocument.Positionen[_rows].MwStProzent.ToString("0.##") : "");
                _ll.Fields.Add("Positionsnummer", _newDocument.Positionen[_rows].PosNummer);
                // A zero or negative discount prints empty; e.g. 12.5 prints as "12.5%". Discount
                // carries the same value under an English name.
                _ll.Fields.Add("Rabatt", _newDocument.Positionen[_rows].RabattProzent > 0 ? _newDocument.Positionen[_rows].RabattProzent.ToString("0.##") + "%" : "");
                _ll.Fields.Add("Discount", _newDocument.Positionen[_rows].RabattProzent > 0 ? _newDocument.Positionen[_rows].RabattProzent.ToString("0.##") + "%" : "");
                _ll.Fields.Add("Unterkapitel", _newDocument.Positionen[_rows].SubGruppe != null ? _newDocument.Positionen[_rows].SubGruppe : "");
                _ll.Fields.Add("Zusatzfeld1", _newDocument.Positionen[_rows].Product != null ? _newDocument.Positionen[_rows].Product.Field1 : "");
                _ll.Fields.Add("Zusatzfeld2", _newDocument.Positionen[_rows].Product != null ? _newDocument.Positionen[_rows].Product.Field2 : "");
                _ll.Fields.Add("Zusatzfeld3", _newDocument.Positionen[_rows].Product != null ? _newDocument.Positionen[_rows].Product.Field3 : "");
                _ll.Fields.Add("Zusatzfeld4", _newDocument.Positionen[_rows].Product != null ? _newDocument.Positionen[_rows].Product.Field4 : "");
                _ll.Fields.Add("Zusatzfeld5", _newDocument.Positionen[_rows].Product != null ? _newDocument.Positionen[_rows].Product.Field5 : "");
                _ll.Fields.Add("IsAlternativposition", _newDocument.Positionen[_rows].IsAlternativposition);


                    
                if (_newDocument.Positionen[_rows].Product != null)
                {
                    _ll.Fields.Add("Artikelbild", _newDocument.Positionen[_rows].Product.PhotoPath ?? "");
                }
                else
                {
                    _ll.Fields.Add("Artikelbild", "");
                }

                // Gross documents print gross unit prices and totals, others net; Summe is rounded
                // half away from zero to two places, e.g. 10.005 becomes 10.01.
                if (_newDocument.IsBrutto)
                {
                    // When EinzelpreisBrutto is null, neither Einzelpreis nor Price is added for
                    // this row.
                    if (_newDocument.Positionen[_rows].EinzelpreisBrutto != null)
                        _ll.Fields.Add("Einzelpreis", WelleNex.Dokumente.Runde.Format((decimal)_newDocument.Positionen[_rows].EinzelpreisBrutto));
                    if (_newDocument.Positionen[_rows].EinzelpreisBrutto != null)
                        _ll.Fields.Add("Price", WelleNex.Dokumente.Runde.Format((decimal)_newDocument.Positionen[_rows].EinzelpreisBrutto));
                    _ll.Fields.Add("Summe", Math.Round(_newDocument.Positionen[_rows].SummeBrutto, 2, MidpointRounding.AwayFromZero));
                }
                else
                {
                    _ll.Fields.Add("Einzelpreis", WelleNex.Dokumente.Runde.Format(_newDocument.Positionen[_rows].EinzelpreisNetto));
                    _ll.Fields.Add("Price", WelleNex.Dokumente.Runde.Format(_newDocument.Positionen[_rows].EinzelpreisNetto));
                    _ll.Fields.Add("Summe", Math.Round(_newDocument.Positionen[_rows].SummeNetto, 2, MidpointRounding.AwayFromZero));
                }

                // The first call only fills fields for row 0 without advancing, so row 0 is
                // delivered twice (once to define fields, once as data); later calls move the
                // cursor one step after filling the current row.
                if (_firstTime)
                {
                    _firstTime = false;
                }
                else
                {
                    _rows++;
                }
                // Recomputed after the cursor moves, so the record just filled at the last index
                // reports IsLastRecord as true once _rows reaches Count; the value set at the top
                // is overwritten here.
                e.IsLastRecord = _newDocument.Positionen.Count <= _rows;
            }
            else
            {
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
                // Declared numeric so expressions summing Summe in the template still work on the
                // placeholder record.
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

                e.IsLastRecord = true;
            }

            #endregion
        }

        #region ErstelleSettingsDataTables

        /// <summary>
        /// Builds one-row sample tables for the designer preview and binds them as the data source;
        /// the column names are what templates refer to, so renaming one breaks existing layouts.
        /// </summary>
        private void ErstelleSettingsDataTables()
        {
            #region BisherigeZahlungen

            var dt1 = new DataTable("BisherigeZahlungen");
            dt1.Columns.Add("ID", typeof(int));
            dt1.Columns.Add("ID_PayReminderLog", typeof(int));
            dt1.Columns.Add("Betrag", typeof(decimal));
            dt1.Columns.Add("Datum", typeof(DateTime));
            var dr11 = dt1.NewRow();
            // The sample payment date lies a hundred years back with amount 0, so it shows up as
            // an obviously dummy row rather than a real earlier payment.
            dr11["Datum"] = DateTime.Today.AddYears(-100);
            dr11["Betrag"] = 0;
            dt1.Rows.Add(dr11);

            _dataset.Tables.Add(dt1);

            #endregion BisherigeZahlungen

            #region Positionen

            var dt3 = new DataTable("Positionen");
            dt3.Columns.Add("Artikelbeschreibung");
            dt3.Columns.Add("Artikelname");
            dt3.Columns.Add("Artikelnummer");
            dt3.Columns.Add("ArtikelnummerDokument");
            dt3.Columns.Add("Barcode");
            dt3.Columns.Add("Einheit");
            dt3.Columns.Add("Einzelpreis");
            dt3.Columns.Add("Kapitelname");
            dt3.Columns.Add("Kommentar");
            dt3.Columns.Add("Menge");
            dt3.Columns.Add("MwSt");
            dt3.Columns.Add("Positionsnummer");
            dt3.Columns.Add("Rabatt");
            dt3.Columns.Add("Summe", typeof(decimal));
            dt3.Columns.Add("Unterkapitel");
            dt3.Columns.Add("Zusatzfeld1");
            dt3.Columns.Add("Zusatzfeld2");
            dt3.Columns.Add("Zusatzfeld3");
            dt3.Columns.Add("Zusatzfeld4");
            dt3.Columns.Add("Zusatzfeld5");
            dt3.Columns.Add("Zusatzfeld6");
            dt3.Columns.Add("Zusatzfeld7");
            dt3.Columns.Add("Zusatzfeld8");
            dt3.Columns.Add("Zusatzfeld9");
            dt3.Columns.Add("Zusatzfeld10");
            dt3.Columns.Add("BildPfad");
            dt3.Columns.Add("IsAlternativposition", typeof(bool));

            var dr21 = dt3.NewRow();
            dr21["Artikelbeschreibung"] = "Artikelbeschreibung";
            dr21["Artikelname"] = "Artikelname";
            dr21["Artikelnummer"] = "Artikelnummer";
            dr21["ArtikelnummerDokument"] = "ArtikelnummerDokument";
            dr21["Barcode"] = "Barcode";
            dr21["Einheit"] = "Einheit";
            dr21["Einzelpreis"] = "100";
            dr21["Kapitelname"] = "Kapitelname";
            dr21["Kommentar"] = "Kommentar";
            dr21["Menge"] = "2";
            dr21["MwSt"] = "0";
            dr21["Positionsnummer"] = "1";
            dr21["Rabatt"] = "0";
            // Consistent with the sample values: quantity 2 times unit price 100 gives 200.
            dr21["Summe"] = "200";
            dr21["Unterkapitel"] = "Unterkapitel";
            dr21["Zusatzfeld1"] = "Zusatzfeld1";
            dr21["Zusatzfeld2"] = "Zusatzfeld2";
            dr21["Zusatzfeld3"] = "Zusatzfeld3";
            dr21["Zusatzfeld4"] = "Zusatzfeld4";
            dr21["Zusatzfeld5"] = "Zusatzfeld5";
            dr21["Zusatzfeld6"] = "Zusatzfeld6";
            dr21["Zusatzfeld7"] = "Zusatzfeld7";
            dr21["Zusatzfeld8"] = "Zusatzfeld8";
            dr21["Zusatzfeld9"] = "Zusatzfeld9";
            dr21["Zusatzfeld10"] = "Zusatzfeld10";
            dr21["BildPfad"] = "";
            dr21["IsAlternativposition"] = false;

            dt3.Rows.Add(dr21);

            _dataset.Tables.Add(dt3);

            #endregion Positionen

            #region Payments

            var paymentsTable = new DataTable();
            paymentsTable.TableName = "Payments";
            paymentsTable.Columns.Add("Bemerkungen");
            paymentsTable.Columns.Add("Betrag", typeof(decimal));
            paymentsTable.Columns.Add("Datum", typeof(DateTime));
            paymentsTable.Columns.Add("ID", typeof(decimal));
            paymentsTable.Columns.Add("ID_DokumentRechnung", typeof(decimal));
            paymentsTable.Columns.Add("ID_KassenbuchEintrag", typeof(decimal));
            paymentsTable.Columns.Add("MahnspesenVerzugszinsen", typeof(decimal));
            paymentsTable.Columns.Add("Skonto", typeof(decimal));

            var paymentRow = paymentsTable.NewRow();
            paymentRow["Bemerkungen"] = "Buchungs Kommentar";
            paymentRow["Betrag"] = 20;
            paymentRow["Datum"] = DateTime.Today;
            paymentRow["ID"] = 1;
            paymentRow["ID_DokumentRechnung"] = 1;
            paymentRow["ID_KassenbuchEintrag"] = 1;
            paymentRow["MahnspesenVerzugszinsen"] = 0;
            paymentRow["Skonto"] = 0;

            paymentsTable.Rows.Add(paymentRow);
            _dataset.Tables.Add(paymentsTable);

            #endregion

            // Binding happens only after all three tables have been added, so the provider sees
            // the complete set.
            _ll.SetDataBinding(_dataset);
        }

        #endregion ErstelleSettingsDataTables
    }
}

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

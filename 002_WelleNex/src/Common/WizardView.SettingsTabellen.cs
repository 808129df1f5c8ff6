/*
 * Builds three sample tables (BisherigeZahlungen, Positionen and Payments), each with one
 * placeholder row, and adds them to the shared _dataset field. It then passes that dataset to
 * _ll.SetDataBinding. The tables are filled and added first, so the dataset handed over already
 * holds all three.
 */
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
        /// Adds tables to _dataset by name, and DataTableCollection.Add throws
        /// DuplicateNameException when a table of that name already exists, so a second call on the
        /// same dataset fails unless the tables are removed first.
        /// </summary>
        private void ErstelleSettingsDataTables()
        {
            #region BisherigeZahlungen

            // The first two columns are typed int but stay unset in the sample row, so they hold
            // DBNull; only Datum and Betrag carry values.
            var zahlungenTable = new DataTable("BisherigeZahlungen");
            zahlungenTable.Columns.Add("ID", typeof(int));
            zahlungenTable.Columns.Add("ID_PayReminderLog", typeof(int));
            zahlungenTable.Columns.Add("Betrag", typeof(decimal));
            zahlungenTable.Columns.Add("Datum", typeof(DateTime));
            var zahlungRow = zahlungenTable.NewRow();
            // The date is placed a century before today, so the single placeholder payment lies
            // earlier than any realistic document date.
            zahlungRow["Datum"] = DateTime.Today.AddYears(-100);
            // The int literal 0 is converted to the column's decimal type when stored.
            zahlungRow["Betrag"] = 0;
            zahlungenTable.Rows.Add(zahlungRow);

            _dataset.Tables.Add(zahlungenTable);

            #endregion BisherigeZahlungen

            #region Positionen

            // Columns added without a type default to string, so every column here except Summe
            // (decimal) and IsAlternativposition (bool) stores text.
            var positionenTable = new DataTable("Positionen");
            positionenTable.Columns.Add("Artikelbeschreibung");
            positionenTable.Columns.Add("Artikelname");
            positionenTable.Columns.Add("Artikelnummer");
            positionenTable.Columns.Add("ArtikelnummerDokument");
            positionenTable.Columns.Add("Barcode");
            positionenTable.Columns.Add("Einheit");
            positionenTable.Columns.Add("Einzelpreis");
            positionenTable.Columns.Add("Kapitelname");
            positionenTable.Columns.Add("Kommentar");
            positionenTable.Columns.Add("Menge");
            positionenTable.Columns.Add("MwSt");
            positionenTable.Columns.Add("Positionsnummer");
            positionenTable.Columns.Add("Rabatt");
            positionenTable.Columns.Add("Summe", typeof(decimal));
            positionenTable.Columns.Add("Unterkapitel");
            positionenTable.Columns.Add("Zusatzfeld1");
            positionenTable.Columns.Add("Zusatzfeld2");
            positionenTable.Columns.Add("Zusatzfeld3");
            positionenTable.Columns.Add("Zusatzfeld4");
            positionenTable.Columns.Add("Zusatzfeld5");
            positionenTable.Columns.Add("Zusatzfeld6");
            positionenTable.Columns.Add("Zusatzfeld7");
            positionenTable.Columns.Add("Zusatzfeld8");
            positionenTable.Columns.Add("Zusatzfeld9");
            positionenTable.Columns.Add("Zusatzfeld10");
            positionenTable.Columns.Add("BildPfad");
            positionenTable.Columns.Add("IsAlternativposition", typeof(bool));

            var positionRow = positionenTable.NewRow();
            positionRow["Artikelbeschreibung"] = "Artikelbeschreibung";
            positionRow["Artikelname"] = "Artikelname";
            positionRow["Artikelnummer"] = "Artikelnummer";
            positionRow["ArtikelnummerDokument"] = "ArtikelnummerDokument";
            positionRow["Barcode"] = "Barcode";
            positionRow["Einheit"] = "Einheit";
            // The sample values are consistent with each other: Einzelpreis 100 times Menge 2,
            // with MwSt and Rabatt both 0, gives the Summe of 200 set below.
            positionRow["Einzelpreis"] = "100";
            positionRow["Kapitelname"] = "Kapitelname";
            positionRow["Kommentar"] = "Kommentar";
            positionRow["Menge"] = "2";
            positionRow["MwSt"] = "0";
            positionRow["Positionsnummer"] = "1";
            positionRow["Rabatt"] = "0";
            // The string "200" is converted to decimal on assignment because Summe is the table's
            // only decimal column; a non-numeric string here would throw instead.
            positionRow["Summe"] = "200";
            positionRow["Unterkapitel"] = "Unterkapitel";
            positionRow["Zusatzfeld1"] = "Zusatzfeld1";
            positionRow["Zusatzfeld2"] = "Zusatzfeld2";
            positionRow["Zusatzfeld3"] = "Zusatzfeld3";
            positionRow["Zusatzfeld4"] = "Zusatzfeld4";
            positionRow["Zusatzfeld5"] = "Zusatzfeld5";
            positionRow["Zusatzfeld6"] = "Zusatzfeld6";
            positionRow["Zusatzfeld7"] = "Zusatzfeld7";
            positionRow["Zusatzfeld8"] = "Zusatzfeld8";
            positionRow["Zusatzfeld9"] = "Zusatzfeld9";
            positionRow["Zusatzfeld10"] = "Zusatzfeld10";
            // BildPfad gets an empty string rather than DBNull, so readers of this column see
            // text.
            positionRow["BildPfad"] = "";
            positionRow["IsAlternativposition"] = false;

            positionenTable.Rows.Add(positionRow);

            _dataset.Tables.Add(positionenTable);

            #endregion Positionen

            #region Payments

            // Naming through TableName after construction has the same effect as the constructor
            // argument used for the other two tables.
            var paymentsTable = new DataTable();
            paymentsTable.TableName = "Payments";
            paymentsTable.Columns.Add("Bemerkungen");
            paymentsTable.Columns.Add("Betrag", typeof(decimal));
            paymentsTable.Columns.Add("Datum", typeof(DateTime));
            // Unlike the int ID columns in BisherigeZahlungen, the ID columns here are typed
            // decimal, so the int literals assigned below are stored as decimals.
            paymentsTable.Columns.Add("ID", typeof(decimal));
            paymentsTable.Columns.Add("ID_DokumentRechnung", typeof(decimal));
            paymentsTable.Columns.Add("ID_KassenbuchEintrag", typeof(decimal));
            paymentsTable.Columns.Add("MahnspesenVerzugszinsen", typeof(decimal));
            paymentsTable.Columns.Add("Skonto", typeof(decimal));

            var paymentRow = paymentsTable.NewRow();
            paymentRow["Bemerkungen"] = "Buchungs Kommentar";
            // The row stands for one booking of 20 dated today, with no dunning fees, late
            // interest or discount (both set to 0).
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

            // This is called only after all three tables are added, so the dataset passed in
            // contains BisherigeZahlungen, Positionen and Payments.
            _ll.SetDataBinding(_dataset);
        }

        #endregion ErstelleSettingsDataTables
    }
}

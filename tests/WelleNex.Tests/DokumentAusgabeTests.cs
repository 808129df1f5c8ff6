/*
 * Checks document output without a UI. DokumentDruckdaten fills a ListLabel instance with document
 * variables and position fields. ListLabelHandler copies print templates into temp files and names
 * export subjects. TD.Mahnung decides whether an invoice is overdue and builds the reminder that
 * PayReminderLog stores. The print tests set AutoProjectFile to a random .lst path, run Print and
 * read the .LL file beside it as Name = Value lines. finally blocks delete that file and restore
 * the thread culture.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using combit.ListLabel20;
using WelleNex.Common;
using WelleNex.Credentials;
using WelleNex.FileUtility;
using WelleNex.Mahnungen;
using Xunit;
using DAL = WelleNex.DbModel.DAL;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Die Ausgabe der Dokumente ohne WPF: die Druckdaten eines Dokuments, Druckvorlagen in
    /// Temp-Dateien, Betreff der Exporte und die Mahnung zu einer überfälligen Rechnung.
    /// </summary>
    public class DokumentAusgabeTests
    {
        [Fact]
        public void Rechnung_mit_zwei_Steuersaetzen_Rabatt_und_Anzahlung_gibt_dem_Druck_ihre_Variablen_und_Positionen()
        {
            var kultur = Thread.CurrentThread.CurrentCulture;
            // Under de-DE, the text values show comma decimals such as 16,8 and EUR 40,00. The
            // numeric variables in the file appear with a dot, such as 16.8.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            var projekt = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".lst");
            try
            {
                using (new TestDatenbank())
                {
                    CredentialManager.Init();
                    var rechnung = new TD.DokumentRechnung { Betreff = new TD.NumberString("RE-7"), KundeName = "Muster GmbH", RabattName = "Treuerabatt", RabattProzent = 5, RabattMwStProzent = 20 };
                    // 2 x 50 with a 10 % position discount gives 90 net at 20 %; the book adds 30
                    // net at 10 %.
                    rechnung.Positionen.Add(new TD.DokumentRechnungPosition(true) { Artikelname = "Beratung", Menge = 2, EinzelpreisNetto = 50, MwStProzent = 20, RabattProzent = 10 });
                    rechnung.Positionen.Add(new TD.DokumentRechnungPosition(true) { Artikelname = "Buch", Menge = 1, EinzelpreisNetto = 30, MwStProzent = 10 });
                    rechnung.Payments = new ObservableCollection<TD.Payment> { new TD.Payment { Datum = new DateTime(2026, 3, 1), Bemerkungen = "Anzahlung", Betrag = 40 } };
                    // Positions are numbered 1 and 2 and the sums computed before the print data
                    // reads them.
                    rechnung.RearrangePositionNumbers();
                    rechnung.CalculateSummen();

                    var ll = new ListLabel(CultureInfo.InvariantCulture) { AutoProjectFile = projekt };
                    var druckdaten = new DokumentDruckdaten(ll, rechnung, "");
                    druckdaten.ErstelleDokumentVariables(rechnung, "");
                    // Variables are created once up front, while the fields come through the
                    // DefineFields event during Print, one record per position.
                    ll.DefineFields += druckdaten.DefineDokumentFields;
                    ll.Print();

                    // Netto 90 (10 % Positionsrabatt) zu 20 % und 30 zu 10 %; 5 % Rabatt auf 120 zu 20 %
                    var zeilen = File.ReadAllLines(Path.ChangeExtension(projekt, ".LL"));
                    // The 6 discount is taken from the 20 % base: 90 - 6 = 84, with 16.8 tax. The
                    // 10 % base of 30 gives 3. That makes net 114, tax 19.8 and gross 133.8; after
                    // the 40 down payment, 93.8 stays open. Unused rate slots 0 and 3 read 0 with
                    // empty text.
                    foreach (var zeile in new[]
                    {
                        "MwSt.VAT1 = 10", "MwSt.NettoSumme1 = 30", "MwSt.Wert1 = 3", "MwSt.Text1 = 10% MwSt. auf 30 = 3",
                        "MwSt.VAT2 = 20", "MwSt.NettoSumme2 = 84", "MwSt.Wert2 = 16.8", "MwSt.Text2 = 20% MwSt. auf 84 = 16,8",
                        "MwSt.VAT0 = 0", "MwSt.VAT3 = 0", "MwSt.Text3 = ",
                        "MwSt.Summe = 19.8", "NettoSumme = 114", "BruttoSumme = 133.8",
                        "RabattText = Treuerabatt", "RabattWert = 6", "RabattKopfzeile = Rabatt",
                        "AnzahlungText = 01.03.2026 Anzahlung", "AnzahlungWert = EUR 40,00", "AnzahlungOffen = 93.8"
                    })
                        Assert.Contains(zeile, zeilen);

                    // Only these fields are compared. The filter keeps record headers and these
                    // field lines after the [Data: Fields] marker, so other lines in the file do
                    // not matter.
                    var felder = new[] { "Artikelname", "Menge", "MwSt", "Positionsnummer", "Rabatt", "Einzelpreis", "Summe" };
                    // The book has no position discount and shows an empty Rabatt, not 0%.
                    Assert.Equal(new[]
                    {
                        "Record 1", "  Artikelname = Beratung", "  Menge = 2", "  MwSt = 20", "  Positionsnummer = 1", "  Rabatt = 10%", "  Einzelpreis = 50,00", "  Summe = 90",
                        "Record 2", "  Artikelname = Buch", "  Menge = 1", "  MwSt = 10", "  Positionsnummer = 2", "  Rabatt = ", "  Einzelpreis = 30,00", "  Summe = 30"
                    }, zeilen.SkipWhile(z => z != "[Data: Fields]").Where(z => z.StartsWith("Record") || felder.Any(f => z.StartsWith("  " + f + " = "))));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = kultur;
                File.Delete(Path.ChangeExtension(projekt, ".LL"));
            }
        }

        [Fact]
        public void Rechnung_in_Franken_nennt_ihre_Zahlungen_in_Franken_und_der_Mahnung_deren_Summe()
        {
            var projekt = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".lst");
            try
            {
                using (new TestDatenbank())
                {
                    CredentialManager.Init();
                    // No culture is forced here. The expected text is built with the current
                    // culture's N format, so the check holds under any culture.
                    var rechnung = new TD.DokumentRechnung { Betreff = new TD.NumberString("RE-8"), CurCode = "CHF" };
                    rechnung.Payments = new ObservableCollection<TD.Payment> { new TD.Payment { Datum = new DateTime(2026, 3, 1), Betrag = 40 } };

                    var ll = new ListLabel(CultureInfo.InvariantCulture) { AutoProjectFile = projekt };
                    // Only the variables are built; no fields handler is attached and no positions
                    // exist.
                    new DokumentDruckdaten(ll, rechnung, "").ErstelleDokumentVariables(rechnung, "");
                    ll.Print();

                    var zeilen = File.ReadAllLines(Path.ChangeExtension(projekt, ".LL"));
                    // The payment carries the invoice's CHF code instead of EUR, and the reminder
                    // variable gives the received total of 40.
                    Assert.Contains("AnzahlungWert = CHF " + 40m.ToString("N"), zeilen);
                    Assert.Contains("Mahnung.SummeEingaenge = 40", zeilen);
                }
            }
            finally
            {
                File.Delete(Path.ChangeExtension(projekt, ".LL"));
            }
        }

        [Fact]
        public void Druckvorlage_wird_aus_dem_Netzwerkordner_mit_ihren_Einstellungen_in_eine_Temp_Datei_kopiert()
        {
            using (new TestDatenbank())
            {
                Paths.ReportsOrdnerNetzwerk.Create();
                var vorlage = Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Kunden.lst");
                File.WriteAllText(vorlage, "Vorlage Kundenliste");
                // The template and its printer settings file with the .lsp extension lie side by
                // side in the network reports folder.
                File.WriteAllText(Path.ChangeExtension(vorlage, ".lsp"), "Druckereinstellungen");

                // KundenListe resolves to Liste-Kunden.lst, and the call returns the path of a
                // copy, not of the template.
                var pfad = ListLabelHandler.GetPrintFile("KundenListe");
                try
                {
                    // Both sides go through GetFullPath, and the directory gets a trailing
                    // separator because GetTempPath ends with one.
                    Assert.Equal(Path.GetFullPath(Path.GetTempPath()), Path.GetFullPath(Path.GetDirectoryName(pfad) + Path.DirectorySeparatorChar));
                    Assert.Equal(".lst", Path.GetExtension(pfad));
                    Assert.Equal("Vorlage Kundenliste", File.ReadAllText(pfad));
                    Assert.Equal("Druckereinstellungen", File.ReadAllText(Path.ChangeExtension(pfad, ".lsp")));
                    // The template stays where it was; it is copied, not moved.
                    Assert.True(File.Exists(vorlage));
                }
                finally
                {
                    // The temp copies are left for the caller to delete.
                    File.Delete(pfad);
                    File.Delete(Path.ChangeExtension(pfad, ".lsp"));
                }
            }
        }

        [Fact]
        public void Fehlt_die_Vorlage_im_Netzwerkordner_kommt_sie_aus_dem_lokalen_Ordner()
        {
            using (new TestDatenbank())
            {
                Paths.ReportsOrdnerNetzwerk.Create();
                Paths.ReportsOrdnerLokal.Create();
                File.WriteAllText(Path.Combine(Paths.ReportsOrdnerLokal.AbsoluterPfad, "Liste-Artikel.lst"), "Vorlage Artikelliste");

                // The ArtikelListe template exists only in the local folder before this call.
                var pfad = ListLabelHandler.GetPrintFile("ArtikelListe");
                try
                {
                    // The call also leaves a copy in the network folder, as this assert shows.
                    Assert.Equal("Vorlage Artikelliste", File.ReadAllText(Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Artikel.lst")));
                    Assert.Equal("Vorlage Artikelliste", File.ReadAllText(pfad));
                }
                finally
                {
                    File.Delete(pfad);
                }
            }
        }

        [Fact]
        public void Betreff_des_Exports_ist_der_Vorlagenname_bei_der_Statistik_mit_dem_Tagesdatum()
        {
            // Statistics templates get today's date as a yyyy-MM-dd prefix. Other names map to
            // their template file with its extension, .lst for lists and .lbl for labels.
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd") + "_Umsatzstatistik-Kunden", ListLabelHandler.GetBetreffExport("Umsatzstatistik-Kunden"));
            Assert.Equal("Liste-Kunden.lst", ListLabelHandler.GetBetreffExport("KundenListe"));
            Assert.Equal("Detail-Artikel-Etikett.lbl", ListLabelHandler.GetBetreffExport("ArtikelDetailEtikett"));
            Assert.Equal("Liste-Artikel-Lagerbewegungen.lst", ListLabelHandler.GetBetreffExport("ArtikelDetailLagerbewegungen"));
        }

        [Fact]
        public void Mahnung_zur_ueberfaelligen_Rechnung_traegt_die_Stufe_und_den_offenen_Betrag_ins_Mahnprotokoll()
        {
            using (new TestDatenbank())
            {
                var heute = new DateTime(2026, 3, 10);
                var rechnung = new TD.DokumentRechnung
                {
                    ID = 42, Betreff = new TD.NumberString("RE-42"), KundeName = "Muster GmbH", KundeEmail = "buchhaltung@muster.example",
                    SummeBrutto = 119m, OffeneBetrag = 69m, MahnStatus = 0,
                    FaelligkeitsDatum = heute.AddDays(-10), NextMahnDatum = heute.AddDays(-9)
                };
                // Open amount 69, and both the due date and the next reminder date lie in the
                // past.
                Assert.True(TD.Mahnung.IstUeberfaellig(rechnung, heute));

                var schritt = new Mahnschritt { Level = 1, Bezeichnung = "1. Mahnung", Vortext = "Bitte zahlen Sie", Bedingungen = "sofort", Frist = 14, Mahnspesen = 5m, Verzugszinsen = 1.5m };
                // The subject joins the step name and the invoice number. Offen is the open 69,
                // not the gross 119. The new due date is today plus the step's 14 days.
                var mahnung = TD.Mahnung.ZurRechnung(rechnung, schritt, heute);
                Assert.Equal("1. Mahnung RE-42", mahnung.Betreff);
                Assert.Equal(69m, mahnung.Offen);
                Assert.Equal(heute.AddDays(14), mahnung.FaelligkeitsDatum);
                Assert.Equal("buchhaltung@muster.example", mahnung.KundeEmail);

                // Saving the reminder writes one log row with the invoice ID, level 1, fees,
                // interest and today as its date.
                DAL.PayReminderLog.UpdateInsertDelete(mahnung);
                var zeile = DAL.PayReminderLog.Get().Single();
                Assert.Equal(42, zeile.ID_DokumentRechnung);
                Assert.Equal(1, zeile.Mahnstufe);
                Assert.Equal(5m, zeile.Mahnspesen);
                Assert.Equal(1.5m, zeile.Verzugszinsen);
                Assert.Equal(heute, zeile.Datum);
            }
        }

        [Fact]
        public void Gemahnt_wird_nur_eine_offene_Rechnung_nach_ihrem_Mahndatum()
        {
            var heute = new DateTime(2026, 3, 10);
            var nochNichtFaellig = new TD.DokumentRechnung { OffeneBetrag = 50m, FaelligkeitsDatum = heute.AddDays(3), NextMahnDatum = heute.AddDays(4) };
            var bezahlt = new TD.DokumentRechnung { OffeneBetrag = 0m, FaelligkeitsDatum = heute.AddDays(-30), NextMahnDatum = heute.AddDays(-29) };
            var ohneMahndatum = new TD.DokumentRechnung { OffeneBetrag = 50m, FaelligkeitsDatum = heute.AddDays(-1) };

            // Not yet due gives false. Fully paid gives false despite old dates. Open and due
            // yesterday gives true even without a reminder date, so a missing NextMahnDatum does
            // not hold a reminder back.
            Assert.False(TD.Mahnung.IstUeberfaellig(nochNichtFaellig, heute));
            Assert.False(TD.Mahnung.IstUeberfaellig(bezahlt, heute));
            Assert.True(TD.Mahnung.IstUeberfaellig(ohneMahndatum, heute));
        }
    }
}

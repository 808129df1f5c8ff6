/*
 * Each test builds a temporary installation with a `using (new TestDatenbank())` block, so
 * `Pfad.Root` points at a fresh copy of the empty database. Inside that block, `Daten()` fills the
 * copy with invoices and payments, and `Manager()` sets up the shared `UmsatzstatistikManager`
 * instance. The tests then check the manager's tables and monthly retrospectives against amounts
 * derived from that data. `Daten()` must run inside the block, because every insert goes to
 * whatever database `Pfad.Root` points at.
 */
using System;
using System.Data;
using System.Linq;
using Mono.Data.Sqlite;
using WelleNex.Apps.SalesStatistics;
using WelleNex.DbModel.DAL;
using WelleNex.FileUtility;
using WelleNex.Wizard;
using Xunit;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Eine Datenbank mit Rechnungen, Zahlungen und Eingangsrechnungen im Vormonat und im
    /// laufenden Monat: im Vormonat Rechnung 20/24 an Muster (bezahlt), Eingangsrechnung 30
    /// (Ausgabe, bezahlt); im laufenden Monat Rechnung 100,50/120,60 an Beispiel (50 bezahlt, 70 offen),
    /// eine stornierte Rechnung 500/600 und eine Eingangsrechnung 15 (Einnahme, bezahlt).
    /// </summary>
    public class UmsatzstatistikTests
    {
        /// <summary>
        /// Both dates are fixed once per run at midnight on the first of a month. In January,
        /// `Vormonat` falls in the previous year, which the year check further down depends on.
        /// </summary>
        private static readonly DateTime Monat = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        private static readonly DateTime Vormonat = Monat.AddMonths(-1);

        /// <summary>
        /// `Instance` is one shared object, so every filter is set or cleared on each call. Without
        /// this, a range or `top` from an earlier call would leak into the next query. For example,
        /// `Manager(top: 1)` also clears `Von` and `Bis`.
        /// </summary>
        private static UmsatzstatistikManager Manager(DateTime? von = null, DateTime? bis = null, int top = 10)
        {
            var manager = UmsatzstatistikManager.Instance;
            manager.Von = von;
            manager.Bis = bis;
            manager.Top = top;
            manager.Kundengruppe = null;
            manager.Kunde = null;
            manager.Artikelgruppe = null;
            manager.Produkt = null;
            return manager;
        }

        /// <summary>
        /// The net amount is `menge * preis` and the gross amount adds 20 percent. For 5 × 100 that
        /// is 500 net and 600 gross. The position is linked through `rechnung.ID`, which is read
        /// after the invoice has been saved, so the invoice must be written first.
        /// </summary>
        private static int Rechnung(DateTime datum, TD.Customer kunde, int status, TD.Product artikel, decimal menge, decimal preis, decimal offen)
        {
            var rechnung = new TD.DokumentRechnung { Betreff = new TD.NumberString("RE-" + datum.Day + status), KundeName = kunde.Firma, ID_Customer = kunde.ID, Datum = datum, Status = status };
            rechnung.SummeNetto = menge * preis;
            rechnung.SummeBrutto = menge * preis * 1.2m;
            rechnung.OffeneBetrag = offen;
            DalBase.UpdateInsertDelete("DokumentRechnung", rechnung);
            var position = new TD.DokumentRechnungPosition(true) { ID_Product = artikel.ID, Artikelname = artikel.Name, Menge = menge, EinzelpreisNetto = preis, MwStProzent = 20 };
            position.SetIdDokumentRechnungFromBackground(rechnung.ID);
            DokumentRechnungPosition.UpdateInsertDelete(position);
            return rechnung.ID;
        }

        private static void Zahlung(int rechnung, DateTime datum, decimal betrag)
        {
            Payment.UpdateInsertDelete(new TD.Payment { ID_DokumentRechnung = rechnung, Datum = datum, Betrag = betrag });
        }

        /// <summary>
        /// `Rechnung` later reads `Firma` and `ID` from the returned object, after it has been
        /// saved here.
        /// </summary>
        private static TD.Customer Kunde(string firma)
        {
            var kunde = new TD.Customer { Firma = firma, Nummer = new TD.NumberString("K-" + firma) };
            DalBase.UpdateInsertDelete("Customer", kunde);
            return kunde;
        }

        private static TD.Product Artikel(string name)
        {
            var artikel = new TD.Product { Name = name, CodeNr = new TD.NumberString("A-" + name), Category = "Werkzeug" };
            Product.UpdateInsertDelete(artikel);
            return artikel;
        }

        private static void Daten()
        {
            var muster = Kunde("Muster");
            var beispiel = Kunde("Beispiel");
            var schraube = Artikel("Schraube");
            var bohrer = Artikel("Bohrer");

            // Previous month: 10 × 2 gives 20 net and 24 gross, fully paid the next day with 0
            // open. Current month: 1 × 100.5 gives 100.5 net and 120.6 gross, with 50 paid and 70
            // open.
            Zahlung(Rechnung(Vormonat.AddDays(4), muster, 1, schraube, 10, 2, 0), Vormonat.AddDays(5), 24);
            Zahlung(Rechnung(Monat, beispiel, (int) DokumentStatus.Teilbezahlt, bohrer, 1, 100.5m, 70), Monat, 50);
            // This invoice, at 500 net and 600 gross, is the one the tests expect to be left out
            // of every revenue and top list.
            Rechnung(Monat, muster, 2, bohrer, 5, 100, 0);

            // Eingangsrechnungen haben im Programm noch keine Eingabe: sie kommen direkt in die Datenbank.
            using (var verbindung = new SqliteConnection("Data Source=" + Paths.DatabaseDatei.AbsoluterPfad))
            {
                verbindung.Open();
                // Kind 1 (30, previous month) and kind 2 (15, current month) are each paid in full
                // on their invoice date. The tests expect kind 2 to count as income and kind 1 as
                // an expense.
                var befehl = new SqliteCommand(
                    "INSERT INTO EingangsrechnungRechnungsart (ID, Name, Geldverkehr) VALUES (1, 'Wareneinkauf', 1), (2, 'Provision', 2);" +
                    "INSERT INTO Eingangsrechnung (ID, Buchungsnummer, Rechnungssteller, Datum, Betrag, ID_EingangsrechnungRechnungsart) VALUES (1, 'E-1', 'Lieferant', @v, 30, 1), (2, 'E-2', 'Partner', @m, 15, 2);" +
                    "INSERT INTO EingangsrechnungZahlung (ID_Eingangsrechnung, Datum, Konto, Betrag) VALUES (1, @v, 'Bank', 30), (2, @m, 'Bank', 15);", verbindung);
                // The dates are passed as text in a fixed `yyyy-MM-dd HH:mm:ss` format. `@v` is
                // the third day of the previous month and `@m` is the first of the current month.
                befehl.Parameters.AddWithValue("@v", Vormonat.AddDays(2).ToString("yyyy-MM-dd HH:mm:ss"));
                befehl.Parameters.AddWithValue("@m", Monat.ToString("yyyy-MM-dd HH:mm:ss"));
                befehl.ExecuteNonQuery();
            }
        }

        private static decimal[] Spalte(DataTable tabelle, string spalte)
        {
            // `Convert.ToDecimal` makes integer or floating columns comparable with decimal
            // literals. A `DBNull` cell would throw.
            return tabelle.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r[spalte])).ToArray();
        }

        [Fact]
        public void Umsatz_je_Monat_und_Jahr_ohne_stornierte_Rechnungen()
        {
            using (new TestDatenbank())
            {
                Daten();
                var manager = Manager();

                var umsatz = manager.GetRueckblickMonate("Umsatz");
                // Each row holds an amount, a year and a month, newest month first. The third row
                // onward is 0 because no data exists there.
                Assert.Equal(13, umsatz.Rows.Count);
                // The current month is 120.6 because the 600 gross of the excluded invoice is not
                // counted.
                Assert.Equal(new object[] { 120.6m, Monat.Year, Monat.Month }, umsatz.Rows[0].ItemArray);
                Assert.Equal(new object[] { 24m, Vormonat.Year, Vormonat.Month }, umsatz.Rows[1].ItemArray);
                Assert.Equal(0m, umsatz.Rows[2][0]);
                Assert.Null(manager.GetRueckblickMonate("Unbekannt"));

                // The monthly overview lists the previous month (20) before the current month
                // (100.5).
                Assert.Equal(new[] { 20m, 100.5m }, Spalte(manager.UmsatzMonatsuebersicht, "UmsatzNetto"));
                // The yearly sum is 24 + 120.6 = 144.6.
                Assert.Equal(144.6m, Spalte(manager.UmsatzJahresuebersicht, "UmsatzBrutto").Sum());
                // When the previous month belongs to last year, only 120.6 falls into the current
                // year.
                Assert.Equal(Vormonat.Year == Monat.Year ? 144.6 : 120.6, UmsatzstatistikManager.ProgHoJahrGetTotalUmsatz(Monat.Year));

                // This range covers only the previous month, so the single day with revenue shows
                // 24.
                manager = Manager(Vormonat, Monat.AddDays(-1));
                Assert.Equal(new[] { 24m }, Spalte(manager.UmsatzTagesuebersicht, "UmsatzBrutto"));
            }
        }

        [Fact]
        public void Beste_Kunden_und_Artikel_nach_Nettoumsatz_im_Zeitraum()
        {
            using (new TestDatenbank())
            {
                Daten();

                // Customers are ordered by net revenue: Beispiel 100.5 ahead of Muster 20, whose
                // 500 from the excluded invoice does not count.
                var kunden = Manager().KundenDieBesten;
                Assert.Equal(new[] { "Beispiel", "Muster" }, kunden.Rows.Cast<DataRow>().Select(r => (string)r["KundeName"]));
                Assert.Equal(new[] { 100.5m, 20m }, Spalte(kunden, "UmsatzNetto"));

                var artikel = Manager().ArtikelDieBesten;
                Assert.Equal(new[] { "Bohrer", "Schraube" }, artikel.Rows.Cast<DataRow>().Select(r => (string)r["ArtikelName"]));
                Assert.Equal(new[] { 120.6m, 24m }, Spalte(artikel, "UmsatzBrutto"));
                // Bohrer ranks first on revenue even though Schraube sold more pieces.
                Assert.Equal(new[] { 1m, 10m }, Spalte(artikel, "Stueckzahl"));

                Assert.Equal(new[] { "Bohrer" }, Manager(top: 1).ArtikelDieBesten.Rows.Cast<DataRow>().Select(r => (string)r["ArtikelName"]));
                Assert.Equal(new[] { "Muster" }, Manager(Vormonat, Monat.AddDays(-1)).KundenDieBesten.Rows.Cast<DataRow>().Select(r => (string)r["KundeName"]));
            }
        }

        [Fact]
        public void Offene_eingegangene_und_bezahlte_Betraege()
        {
            using (new TestDatenbank())
            {
                Daten();
                var manager = Manager();

                // Only the partly paid invoice is open, and `RechnungsBetrag` carries its gross
                // total.
                Assert.Equal(new[] { 70m }, Spalte(manager.ZahlungenOffenePosten, "OffeneBetrag"));
                Assert.Equal(new[] { 120.6m }, Spalte(manager.ZahlungenOffenePosten, "RechnungsBetrag"));
                // Payments are listed newest first.
                Assert.Equal(new[] { 50m, 24m }, Spalte(manager.ZahlungenEingaenge, "Betrag"));
                // Outgoing payments include both incoming invoices, whatever their kind.
                Assert.Equal(new[] { 15m, 30m }, Spalte(manager.ZahlungenAusgaenge, "Betrag"));

                // The current month shows the 70 still open and the previous month shows 0.
                Assert.Equal(new[] { 70m, 0m }, Spalte(manager.GetRueckblickMonate("Offen"), "Betrag").Take(2));
                Assert.Equal(new[] { 50m, 24m }, Spalte(manager.GetRueckblickMonate("Eingang"), "Betrag").Take(2));
                // Only kind 1 counts here, so the 30 appears in the previous month.
                Assert.Equal(new[] { 0m, 30m }, Spalte(manager.GetRueckblickMonate("Ausgaenge"), "Betrag").Take(2));
                Assert.Equal(new[] { 15m, 30m }, Spalte(manager.GetRueckblickMonate("Eingangsrechnungen"), "Betrag").Take(2));
                // Only kind 2 counts as income, so the 15 appears in the current month.
                Assert.Equal(new[] { 15m, 0m }, Spalte(manager.GetRueckblickMonate("EingangsrechnungenEinnahmen"), "Betrag").Take(2));
                Assert.Equal(new[] { 15m, 0m }, Spalte(manager.GetRueckblickMonate("EingangsrechnungenEinnahmenZahlungen"), "Betrag").Take(2));

                // The range runs from the first of this month to the first of the next, so the
                // previous month's payment and E-1 drop out.
                manager = Manager(Monat, Monat.AddMonths(1));
                Assert.Equal(new[] { 50m }, Spalte(manager.ZahlungenEingaenge, "Betrag"));
                Assert.Equal(new[] { 2 }, manager.DokumenteAusgaenge.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ID_Eingangsrechnung"])));

                // Eine Zahlung ohne Datum: die Prognose bekommt keine Tabelle und meldet das.
                Payment.UpdateInsertDelete(new TD.Payment { ID_DokumentRechnung = 1, Betrag = 5 });
                Assert.Null(manager.GetRueckblickMonate("Eingang"));
            }
        }
    }
}

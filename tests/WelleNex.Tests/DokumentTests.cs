/*
 * Tests invoice documents end to end against a throwaway database from TestDatenbank. They cover
 * saving and reloading with texts and positions, and totals with tax split, discount, surcharge
 * and shipping. They also cover open amounts from payments and reminders, number sequences,
 * copying, conversion, and building collective and final invoices. Position and Rechnung only
 * build unsaved objects, so a test that needs stored data saves the invoice row first, then its
 * texts, then each position with the invoice ID. Each database test runs inside a using block so
 * the database is disposed afterwards.
 */
using System;
using System.Linq;
using WelleNex.DbModel.DAL;
using WelleNex.Dokumente;
using Xunit;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    public class DokumentTests
    {
        /// <summary>
        /// Builds an unsaved invoice position. rabatt is a percent. alternativ marks a position the
        /// totals leave out, since none of the expected sums include the 1000 alternative in the
        /// totals test. kapitel sets the HauptGruppe that BerechnungUeberGruppen groups by.
        /// </summary>
        private static TD.DokumentRechnungPosition Position(decimal menge, decimal preis, decimal mwst, decimal rabatt = 0, bool alternativ = false, string kapitel = null)
        {
            return new TD.DokumentRechnungPosition(true) { Menge = menge, EinzelpreisNetto = preis, MwStProzent = mwst, RabattProzent = rabatt, IsAlternativposition = alternativ, HauptGruppe = kapitel };
        }

        /// <summary>
        /// Builds an unsaved invoice numbered RE-7 for one customer, holding the given positions in
        /// the order passed.
        /// </summary>
        private static TD.DokumentRechnung Rechnung(params TD.DokumentRechnungPosition[] positionen)
        {
            var rechnung = new TD.DokumentRechnung { Betreff = new TD.NumberString("RE-7"), KundeName = "Muster GmbH" };
            foreach (var position in positionen)
                rechnung.Positionen.Add(position);
            return rechnung;
        }

        [Fact]
        public void Dokument_mit_Positionen_und_Texten_speichern_und_laden()
        {
            using (new TestDatenbank())
            {
                var rechnung = Rechnung(Position(2, 12.5m, 20), Position(1, 3, 10));
                rechnung.Datum = new DateTime(2015, 1, 31);
                rechnung.Vortext = "Vielen Dank für Ihren Auftrag.";
                rechnung.ZahlungsBedingungen = "14 Tage netto";
                rechnung.Status = 3;

                // The order matters here: the row is stored first so rechnung.ID exists for the
                // texts and for each position's foreign key. RearrangePositionNumbers then gives
                // the positions the numbers "1" and "2" that the reload expects.
                DalBase.UpdateInsertDelete("DokumentRechnung", rechnung);
                rechnung.SaveDokumentText();
                rechnung.RearrangePositionNumbers();
                foreach (TD.DokumentRechnungPosition position in rechnung.Positionen)
                {
                    position.SetIdDokumentRechnungFromBackground(rechnung.ID);
                    DokumentRechnungPosition.UpdateInsertDelete(position);
                }

                var geladen = DokumentRechnung.GetOne(rechnung.ID);

                Assert.Equal("RE-7", geladen.Betreff.Value);
                Assert.Equal("Muster GmbH", geladen.KundeName);
                Assert.Equal(new DateTime(2015, 1, 31), geladen.Datum);
                Assert.Equal(3, geladen.Status);
                Assert.Equal("Vielen Dank für Ihren Auftrag.", geladen.Vortext);
                Assert.Equal("14 Tage netto", geladen.ZahlungsBedingungen);
                // The reloaded positions come back in insertion order, keep their prices and
                // numbers, and are loaded as invoice positions.
                Assert.Equal(new[] { 12.5m, 3m }, geladen.Positionen.Select(p => p.EinzelpreisNetto));
                Assert.Equal(new[] { "1", "2" }, geladen.Positionen.Select(p => p.PosNummer));
                Assert.All(geladen.Positionen, p => Assert.IsType<TD.DokumentRechnungPosition>(p));

                // Deleting the texts clears Vortext in the database, as the fresh GetOne shows.
                geladen.DeleteDokumentText();
                Assert.Null(DokumentRechnung.GetOne(rechnung.ID).Vortext);
            }
        }

        [Fact]
        public void Summen_mit_Steueraufteilung_Rabatt_Zuschlag_und_Versand()
        {
            using (new TestDatenbank())
            {
                // Position one nets 2 × 50 less 10% = 90 at 20% VAT and position two nets 30 at
                // 10%. The 1000 alternative position must not count.
                var rechnung = Rechnung(Position(2, 50, 20, rabatt: 10), Position(1, 30, 10), Position(1, 1000, 20, alternativ: true));
                rechnung.RabattProzent = 5;
                rechnung.RabattMwStProzent = 20;
                rechnung.ZuschlagNetto = 10;
                rechnung.ZuschlagMwStProzent = 10;
                rechnung.VersandkostenNetto = 5.555m;
                rechnung.VersandkostenMwStProzent = 20;

                var summen = DokumentRechner.Berechnung(rechnung);
                rechnung.CalculateSummen();

                // Expected trace: the 5% document discount of the 120 net is 6, booked at 20%. The
                // surcharge of 10 is booked at 10% and the shipping of 5.555 at 20%. So the 10%
                // group nets 30 + 10 = 40 with 4 VAT, and the 20% group nets 90 − 6 + 5.555 =
                // 89.555, rounded to 89.56, with 17.911 rounded to 17.91 VAT. Net is 129.56, gross
                // is 129.56 + 4 + 17.91 = 151.47, and net without shipping is 124.
                Assert.Equal(new[] { 10m, 20m }, summen.MwStList);
                Assert.Equal(new[] { 40m, 89.56m }, summen.Aufteilungen.Select(a => a.NettoBetragGerundet));
                Assert.Equal(new[] { 4m, 17.91m }, summen.Aufteilungen.Select(a => a.MwStBetragGerundet));
                Assert.Equal(6m, summen.SummeRabatt);
                Assert.Equal(129.56m, rechnung.SummeNetto);
                Assert.Equal(151.47m, rechnung.SummeBrutto);
                Assert.Equal(124m, rechnung.SummeNettoOhneVersand);

                // With NotUseMwst set, the recomputed gross equals the net. The group totals below
                // are net per HauptGruppe, listed A then B: 90 after the 10% position discount,
                // then 30.
                rechnung.NotUseMwst = true;
                rechnung.CalculateSummen();
                Assert.Equal(129.56m, rechnung.SummeBrutto);
                Assert.Equal(new[] { 90m, 30m }, DokumentRechner.BerechnungUeberGruppen(Rechnung(Position(2, 50, 20, rabatt: 10, kapitel: "A"), Position(1, 30, 10, kapitel: "B")))
                    .Select(k => k.Value.SummeNetto));
            }
        }

        [Fact]
        public void Offener_Betrag_mit_Zahlungen_und_Mahnungen()
        {
            using (new TestDatenbank())
            {
                var rechnung = Rechnung(Position(1, 100, 20));
                DalBase.UpdateInsertDelete("DokumentRechnung", rechnung);
                Payment.UpdateInsertDelete(new TD.Payment { ID_DokumentRechnung = rechnung.ID, Betrag = 50, Skonto = 2 });
                // This payment is stored under another invoice's ID and must not reduce this one.
                Payment.UpdateInsertDelete(new TD.Payment { ID_DokumentRechnung = rechnung.ID + 1, Betrag = 999 });
                PayReminderLog.UpdateInsertDelete(new TD.Mahnung { ID_DokumentRechnung = rechnung.ID, Datum = new DateTime(2014, 4, 1), Mahnspesen = 5, Verzugszinsen = 2.5m });
                PayReminderLog.UpdateInsertDelete(new TD.Mahnung { ID_DokumentRechnung = rechnung.ID, Datum = new DateTime(2014, 3, 1), Mahnspesen = 5, Verzugszinsen = 1 });

                rechnung.CalculateSummen();
                // Gross is 100 + 20% = 120, so the expected open amount is 80.5. The payment of 50
                // and its Skonto of 2 are subtracted and both reminder fees of 5 are added. Only
                // the interest of 2.5 from the later-dated reminder is added, not the 1 from
                // March.
                Assert.Equal(120m - 50m - 2m + 2.5m + 10m, rechnung.OffeneBetrag);

                // An extra payment of 200 exceeds what is owed, and the open amount is expected to
                // be 0, not negative.
                rechnung.Payments.Add(new TD.Payment { Betrag = 200 });
                rechnung.CalculateSummen();
                Assert.Equal(0m, rechnung.OffeneBetrag);

                // With the payment list cleared, marking the invoice paid sets status 1 and zeroes
                // the open amount, even though reminders are still stored.
                rechnung.Payments.Clear();
                rechnung.IstRechnungBezahlt = true;
                rechnung.CalculateSummen();
                Assert.Equal(1, rechnung.Status);
                Assert.Equal(0m, rechnung.OffeneBetrag);
            }
        }

        [Fact]
        public void Nummernkreise_zaehlen_weiter()
        {
            // Increment raises the last run of digits by one and keeps its leading zeros ("0099"
            // to "0100"). It widens the run when it overflows ("999" to "1000"), leaves text after
            // the run untouched and ignores earlier numbers such as the year in "2014-B7/x". Where
            // there is no digit at all, it appends 1.
            Assert.Equal("RE-0100", new Hochzaehlen("RE-0099").Increment());
            Assert.Equal("1000", new Hochzaehlen("999").Increment());
            Assert.Equal("2014-B8/x", new Hochzaehlen("2014-B7/x").Increment());
            Assert.Equal("Kunde1", new Hochzaehlen("Kunde").Increment());
            // Each Increment stores its result in SourceString, so the second call continues from
            // K-10 to K-11.
            var folge = new Hochzaehlen("K-9");
            folge.Increment();
            Assert.Equal("K-11", folge.Increment());
            Assert.Equal("K-11", folge.SourceString);
        }

        [Fact]
        public void Neue_Rechnung_bekommt_die_naechste_Nummer_und_doppelte_Nummern_werden_erkannt()
        {
            using (new TestDatenbank())
            {
                // The true constructor fills defaults for a new invoice: the next number RE-1000
                // in the empty database, a due date 14 days from today, status 3 and EUR.
                var rechnung = new TD.DokumentRechnung(true);
                Assert.Equal("RE-1000", rechnung.Betreff.Value);
                // The number already counts as present before the row is saved, while the unsaved
                // invoice is not yet reported as a duplicate.
                Assert.True(rechnung.IstBetreffImSystem());
                Assert.Equal(DateTime.Today.AddDays(14), rechnung.FaelligkeitsDatum);
                Assert.Equal(3, rechnung.Status);
                Assert.Equal("EUR", rechnung.CurCode);
                Assert.False(rechnung.CheckForDoubleNumber());

                DalBase.UpdateInsertDelete("DokumentRechnung", rechnung);

                // After the save, RE-1000 is a duplicate. The expected results flag SR-1000 as
                // well, so the check does not compare the whole string alone, while RE-1001 stays
                // free.
                Assert.True(new TD.DokumentRechnung { Betreff = new TD.NumberString("RE-1000") }.CheckForDoubleNumber());
                Assert.True(new TD.DokumentRechnung { Betreff = new TD.NumberString("SR-1000") }.CheckForDoubleNumber());
                Assert.False(new TD.DokumentRechnung { Betreff = new TD.NumberString("RE-1001") }.CheckForDoubleNumber());
                Assert.False(new TD.DokumentRechnung { Betreff = new TD.NumberString("RE-1001") }.IstBetreffImSystem());
            }
        }

        [Fact]
        public void Kopie_und_Uebernahme_in_eine_andere_Dokumentart()
        {
            using (new TestDatenbank())
            {
                var rechnung = Rechnung(Position(1, 10, 20));
                // Clone yields a separate object. Renaming the customer on the copy leaves the
                // original unchanged, and the number is carried over.
                var kopie = (TD.DokumentRechnung)rechnung.Clone();
                kopie.KundeName = "Andere AG";
                Assert.NotSame(rechnung, kopie);
                Assert.Equal("Muster GmbH", rechnung.KundeName);
                Assert.Equal("RE-7", kopie.Betreff.Value);

                var auftrag = new TD.DokumentAuftrag { Betreff = new TD.NumberString("AB-3"), KundeName = "Muster GmbH", ReferenzText = "Bestellung 5" };
                // Building an invoice from an order sets the invoice type text from the resources
                // and carries the number and reference text over unchanged.
                var uebernommen = new TD.DokumentRechnung(auftrag);

                Assert.Equal(WelleNex._Resources.Languages.Strings.RECHNUNG, uebernommen.Typ);
                Assert.Equal("AB-3", uebernommen.Betreff.Value);
                Assert.Equal("Bestellung 5", uebernommen.ReferenzText);
            }
        }

        [Fact]
        public void Sammelrechnung_aus_Lieferscheinen()
        {
            using (new TestDatenbank())
            {
                // Only the first delivery note has a date and a customer ID. The collective
                // invoice takes its customer from this first note, not from the second.
                var erster = new TD.DokumentLieferschein { Betreff = new TD.NumberString("LS-1"), Datum = new DateTime(2015, 2, 3), KundeName = "Muster GmbH", ID_Customer = 4, ReferenzText = "A" };
                erster.Positionen.Add(new TD.DokumentLieferscheinPosition(true) { Artikelname = "Schraube", Menge = 10, EinzelpreisNetto = 1, MwStProzent = 20 });
                var zweiter = new TD.DokumentLieferschein { Betreff = new TD.NumberString("LS-2"), KundeName = "Andere AG", ReferenzText = "B" };
                zweiter.Positionen.Add(new TD.DokumentLieferscheinPosition(true) { Artikelname = "Mutter", Menge = 5, EinzelpreisNetto = 2, MwStProzent = 20 });

                // Expected: the next SR number and the reference texts joined with "; ". The
                // positions become invoice positions in source order, and the first is grouped
                // under a heading built from X_vom_Y with the note number and short date. The
                // totals are 10 × 1 + 5 × 2 = 20 net and 24 gross at 20%.
                var sammel = TD.DokumentRechnung.CreateSammelrechnung(new[] { erster, zweiter });

                Assert.Equal("SR-1000", sammel.Betreff.Value);
                Assert.Equal("A; B", sammel.ReferenzText);
                Assert.Equal("Muster GmbH", sammel.KundeName);
                Assert.Equal(4, sammel.ID_Customer);
                Assert.Equal(new[] { "Schraube", "Mutter" }, sammel.Positionen.Select(p => p.Artikelname));
                Assert.All(sammel.Positionen, p => Assert.IsType<TD.DokumentRechnungPosition>(p));
                Assert.Equal(string.Format(WelleNex._Resources.Languages.Strings.X_vom_Y, "LS-1", string.Format("{0:d}", erster.Datum)), sammel.Positionen[0].HauptGruppe);
                Assert.Equal(20m, sammel.SummeNetto);
                Assert.Equal(24m, sammel.SummeBrutto);
            }
        }

        [Fact]
        public void Schlussrechnung_zieht_die_Teilrechnungen_von_den_Gesamtkosten_ab()
        {
            using (new TestDatenbank())
            {
                var erste = Rechnung(Position(1, 100, 20));
                var zweite = Rechnung(Position(1, 200, 20));
                // The totals of the partial invoices are computed before they are passed in: 100
                // and 200 net.
                erste.CalculateSummen();
                zweite.CalculateSummen();

                // Expected: number SL-1000 and three positions. The 200 net and 240 gross match
                // 600 taken as a gross total at 20%, which is 500 net, less the partial invoices'
                // 100 and 200 net.
                var schluss = TD.DokumentRechnung.CreateSchlussrechnung(new[] { erste, zweite }, "Gesamtkosten", "Bau", 600, 20, true, true);
                schluss.CalculateSummen();

                Assert.Equal("SL-1000", schluss.Betreff.Value);
                Assert.Equal(3, schluss.Positionen.Count);
                Assert.Equal(200m, schluss.SummeNetto);
                Assert.Equal(240m, schluss.SummeBrutto);
            }
        }
    }
}

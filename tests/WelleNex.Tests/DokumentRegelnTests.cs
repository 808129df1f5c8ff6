/*
 * Tests the business rules behind the document wizard steps: cash book postings and numbering,
 * commission, cash discount text, repetition dates, stock movements and the e-invoice XML. Most
 * tests run on a fresh TestDatenbank. Invoices come from the Rechnung and Position helpers, which
 * add positions and compute the sums. Kasse stores a till first, so the numbering code finds it in
 * the database.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using WelleNex.Apps.Cashbook;
using WelleNex.Apps.Commission;
using WelleNex.DbModel;
using WelleNex.Einstellungen;
using WelleNex.Extensions;
using WelleNex.InfoModel;
using Xunit;
using DAL = WelleNex.DbModel.DAL;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Die Regeln, auf denen die Schritte des Dokument-Assistenten ruhen: Kassenbuch, Provision,
    /// Skonto, Wiederholung.
    /// </summary>
    public class DokumentRegelnTests
    {
        /// <summary>
        /// Sums are computed once after adding the positions. A caller that changes fields later,
        /// as the commission test does, must call CalculateSummen again.
        /// </summary>
        private static TD.DokumentRechnung Rechnung(params TD.DokumentRechnungPosition[] positionen)
        {
            var rechnung = new TD.DokumentRechnung { Betreff = new TD.NumberString("RE-9"), KundeName = "Muster GmbH" };
            foreach (var position in positionen)
                rechnung.Positionen.Add(position);
            rechnung.CalculateSummen();
            return rechnung;
        }

        private static TD.DokumentRechnungPosition Position(decimal menge, decimal preis, decimal mwst, int idProduct = 0)
        {
            return new TD.DokumentRechnungPosition(true) { Menge = menge, EinzelpreisNetto = preis, MwStProzent = mwst, ID_Product = idProduct };
        }

        /// <summary>
        /// The till is stored right away, so it has an ID and the cash book code works on that row.
        /// </summary>
        private static TD.KassenbuchKasse Kasse(int resetStyle, int naechsteNummer, DateTime? stempel)
        {
            var kasse = new TD.KassenbuchKasse { Name = "Hauptkasse", ResetStyle = resetStyle, NaechsteNummer = naechsteNummer, NaechsteNummerTimeStamp = stempel };
            DAL.KassenbuchKasse.UpdateInsertDelete(kasse);
            return kasse;
        }

        [Fact]
        public void Zahlung_bucht_je_Steuersatz_einen_Eintrag_mit_den_naechsten_freien_Nummern()
        {
            using (new TestDatenbank())
            {
                // Reset style 1 with a stamp of today, so numbering continues at 5.
                var kasse = Kasse(1, 5, DateTime.Now);
                // Die 6 ist im Jahr schon vergeben (von Hand) und wird übersprungen.
                DAL.KassenbuchEintrag.UpdateInsertDelete(new TD.KassenbuchEintrag { ID_KassenbuchKasse = kasse.ID, Datum = DateTime.Now, Nummer = 6 });
                var rechnung = Rechnung(Position(1, 100, 20), Position(1, 100, 10));
                var zahlung = new TD.Payment { Betrag = 100, Datum = DateTime.Today };

                var eintraege = kasse.ErstelleKassenbuchEintraege(rechnung, zahlung, false).ToList();
                // Each entry is booked through its Kassenbuch, and the call returns the new row
                // ID. The IDs are used below to find exactly these rows.
                var ids = eintraege.Select(e => e.Kassenbuch.BucheZahlung(e, true)).ToList();

                // 120 + 110 brutto: 100 * 120/230 = 52.17, der Rest 47.83.
                Assert.Equal(new[] { 10m, 20m }, eintraege.Select(e => e.MwStProzent).OrderBy(m => m));
                Assert.Equal(100m, eintraege.Sum(e => e.Betrag));
                Assert.Equal(52.17m, eintraege.Single(e => e.MwStProzent == 20).Betrag);
                Assert.Contains("Kassenbuch Hauptkasse", zahlung.Bemerkungen);
                var gebucht = DAL.KassenbuchEintrag.Get().Where(e => ids.Contains(e.ID)).OrderBy(e => e.Nummer).ToList();
                // The counter starts at 5. Number 6 is already taken by the manual entry, so the
                // second booking gets 7 and the stored counter moves on to 8.
                Assert.Equal(new[] { 5, 7 }, gebucht.Select(e => e.Nummer));
                Assert.All(gebucht, e => Assert.Equal("Anzahlung RE-9", e.Text));
                Assert.Equal(8, DAL.KassenbuchKasse.Get().Single().NaechsteNummer);
            }
        }

        [Fact]
        public void Zahlung_auf_Rechnung_ohne_Bruttosumme_bucht_nichts()
        {
            using (new TestDatenbank())
            {
                var kasse = Kasse(0, 1, DateTime.Now);

                // An invoice without positions has no gross sum to split a payment by, and the
                // result is null rather than an empty sequence.
                Assert.Null(kasse.ErstelleKassenbuchEintraege(Rechnung(), new TD.Payment { Betrag = 10 }, true));
            }
        }

        [Theory]
        [InlineData(1, -12, 1)]   // jährlich, Stempel im Vorjahr: neu ab 1
        [InlineData(2, -12, 1)]   // monatlich, gleicher Monat im Vorjahr: neu ab 1
        [InlineData(2, 0, 5)]     // monatlich, Stempel in diesem Monat: weiter
        [InlineData(0, -12, 5)]   // nie: weiter
        public void Naechste_Kassenbuchnummer_beginnt_nach_dem_Nummernkreis_neu(int resetStyle, int monateZurueck, int erwartet)
        {
            using (new TestDatenbank())
            {
                // The stamp is moved back by the given months. With monthly reset 2 and -12, the
                // month matches but the year does not, and the numbering still starts over.
                var kasse = Kasse(resetStyle, 5, DateTime.Now.AddMonths(monateZurueck));

                Assert.Equal(erwartet, GetNextCashbookNumber.GetNextNumber(kasse));
                // The new number is also written to the till, as reading it back from the database
                // shows.
                Assert.Equal(erwartet, DAL.KassenbuchKasse.Get().Single().NaechsteNummer);
            }
        }

        [Theory]
        [InlineData(ProvisionDokumentTyp.Deckungsbeitrag, 35.00)]
        [InlineData(ProvisionDokumentTyp.Rechnungssumme, 95.00)]
        public void Provision_auf_Deckungsbeitrag_oder_Rechnungssumme_ohne_Versand(ProvisionDokumentTyp typ, decimal erwartet)
        {
            using (new TestDatenbank())
            {
                var artikel = new TD.Product { PurchasePrice = 300 };
                DAL.DalBase.UpdateInsertDelete("Product", artikel);
                var rechnung = Rechnung(Position(2, 475, 20, artikel.ID));
                // Shipping is set after the helper computed the sums, so CalculateSummen runs
                // again. The 50 must not raise either commission base.
                rechnung.VersandkostenNetto = 50;
                rechnung.CalculateSummen();

                // Netto 950 + 50 Versand, Einkauf 600: 10 % von 350 bzw. von 950.
                Assert.Equal(erwartet, ProvisionBerechnung.Provisionsbetrag(rechnung, 10, typ));
            }
        }

        [Fact]
        public void Skontotext_aus_den_Firmenstandards_und_den_Stufen_der_Rechnung()
        {
            var kultur = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (new TestDatenbank())
                {
                    // The currency code EUR at the end of the expected text comes from this
                    // setting.
                    Einstellungen.Settings.Instance.Waehrung = "EUR";
                    // Company defaults: level one is 2 % within 14 days and active; level two has
                    // only a percent set. They are applied through KundeAenderungDurchfuehren
                    // before the document model reads them.
                    var firma = new SkontoViewModel();
                    firma.Stufen[0].Prozent = 2;
                    firma.Stufen[0].Tage = 14;
                    firma.Stufen[0].Aktiv = true;
                    firma.Stufen[1].Prozent = 3;
                    firma.KundeAenderungDurchfuehren();

                    var rechnung = new SkontoViewModel { CustomerId = 7, DokumentId = 12, SkontoAktiv = true };
                    // With true, the document takes over the company defaults. 2 % of 1000 is 20,
                    // leaving 980, and the deadline is 14 days after the given date.
                    rechnung.DokumentAenderungDurchfuehren(true);
                    Assert.Equal("2,00 % Skonto bei Zahlung innerhalb von 14 Tagen, bis zum 24.01.2015: 980,00 EUR",
                        rechnung.GetLlString(1000, new DateTime(2015, 1, 10)));

                    rechnung.Stufen[0].Aktiv = false;
                    // The first level is switched off and saved. Reloading with false uses the
                    // saved document levels, so the text is empty.
                    rechnung.Speichern();
                    var geladen = new SkontoViewModel { CustomerId = 7, DokumentId = 12, SkontoAktiv = true };
                    geladen.DokumentAenderungDurchfuehren(false);
                    Assert.Equal("", geladen.GetLlString(1000, new DateTime(2015, 1, 10)));

                    // With true, the defaults return, but SkontoAktiv false still yields an empty
                    // text.
                    geladen.DokumentAenderungDurchfuehren(true);
                    geladen.SkontoAktiv = false;
                    Assert.Equal("", geladen.GetLlString(1000, new DateTime(2015, 1, 10)));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = kultur;
            }
        }

        [Theory]
        [InlineData("Monate", 3, "2015-04-30")]
        [InlineData("Jahre", 1, "2016-01-30")]
        [InlineData("Wochen", 2, "1111-11-11")]
        public void Naechstes_Datum_der_Rechnungswiederholung(string zeit, int abstand, string erwartet)
        {
            using (new TestDatenbank())
            {
                DAL.DokumentRechnungWiederholung.UpdateInsertDelete(new TD.DokumentRechnungWiederholung { ID_DokumentRechnung = 4, Zeit = zeit, Abstand = abstand });
                // ID 4 links the invoice to the repetition row just stored. The next date is
                // derived from its Wiederholung date and that row's interval.
                var rechnung = new TD.DokumentRechnung { ID = 4, Wiederholung = new DateTime(2015, 1, 30) };

                Assert.Equal(DateTime.Parse(erwartet, CultureInfo.InvariantCulture), rechnung.NextWiederholungDatum);
            }
        }

        [Fact]
        public void Lagerkontrolle_bucht_je_Lagerartikel_die_Aenderung_der_Menge()
        {
            using (new TestDatenbank())
            {
                var lager = new TD.Product { Name = "Schraube", UseStock = true };
                var dienst = new TD.Product { Name = "Beratung" };
                DAL.DalBase.UpdateInsertDelete("Product", lager);
                DAL.DalBase.UpdateInsertDelete("Product", dienst);
                // The product cache is refreshed so the stock logic sees the new products and
                // their UseStock flag.
                StaticTables.Products.Refresh();
                var alternative = Position(9, 1, 20, lager.ID);
                alternative.IsAlternativposition = true;
                var alt = new TD.DokumentPosition[] { Position(5, 1, 20, lager.ID) };
                // New state: 2 + 1 of the stock item, 4 of the service, and an alternative
                // position with 9.
                var neu = new TD.DokumentPosition[] { Position(2, 1, 20, lager.ID), Position(1, 1, 20, lager.ID), Position(4, 1, 20, dienst.ID), alternative };

                // Die Rechnung gibt jetzt 3 statt 5 ab: 2 kommen zurück ins Lager.
                var zurueck = Assert.Single(Wizard.WiLagerKontrolle.Lagerbewegungen(neu, alt, false));
                Assert.Equal(lager.ID, zurueck.ID_Product);
                Assert.True(zurueck.Incoming);
                Assert.Equal(2m, zurueck.Quantity);

                // Ein neues Dokument bucht alles: die Rechnung ab, die Gutschrift zu.
                var ab = Assert.Single(Wizard.WiLagerKontrolle.Lagerbewegungen(neu, null, false));
                Assert.False(ab.Incoming);
                // 3 = 2 + 1 of the stock item; the service and the alternative position are not
                // counted.
                Assert.Equal(3m, ab.Quantity);
                Assert.True(Assert.Single(Wizard.WiLagerKontrolle.Lagerbewegungen(neu, null, true)).Incoming);
            }
        }

        [Fact]
        public void E_Rechnung_enthaelt_Positionen_Steuer_je_Satz_und_Summen()
        {
            using (new TestDatenbank())
            {
                // The alternative position priced at 999 must not appear in the lines, the tax or
                // the totals.
                var alternative = Position(1, 999, 20);
                alternative.IsAlternativposition = true;
                var rechnung = Rechnung(Position(2, 50, 20), Position(1, 100, 10), alternative);
                rechnung.RearrangePositionNumbers();

                var xml = Wizard.eRechnung.ERechnungXml.Erstelle(rechnung, "L-77", "PO-1").Root;
                // The namespace is taken from the root, so the lookups below match the namespace
                // the document was written with.
                System.Xml.Linq.XNamespace eb = xml.Name.Namespace;

                Assert.Equal("RE-9", (string)xml.Element(eb + "InvoiceNumber"));
                // The second argument ends up as the biller ID for the invoice recipient.
                Assert.Equal("L-77", (string)xml.Element(eb + "Biller").Element(eb + "InvoiceRecipientsBillerID"));
                Assert.Equal(2, xml.Descendants(eb + "ListLineItem").Count());
                // Tax per rate: 100 x 20 % = 20.00 and 100 x 10 % = 10.00. The gross is 120 + 110
                // = 230.00, without the 999 alternative.
                Assert.Equal(new[] { "10.00", "20.00" }, xml.Descendants(eb + "VATItem").Select(v => (string)v.Element(eb + "Amount")).OrderBy(a => a));
                Assert.Equal("230.00", (string)xml.Element(eb + "TotalGrossAmount"));
            }
        }
    }
}

/*
 * Covers converting one kind of document into another with DokumentUebernahme.Uebernimm. It checks
 * what the result copies from the source, which number and defaults it gets, what it leaves
 * behind, and the ActionLog entry handed back through the out parameter. A result has no row until
 * the test stores it with UpdateInsertDelete and SaveDokumentText, and after that it has a row and
 * a text of its own.
 */
using System;
using System.Linq;
using WelleNex.DbModel.DAL;
using Xunit;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    public class DokumentUebernahmeTests
    {
        [Fact]
        public void Uebernommenes_Dokument_behaelt_Kunde_Positionen_und_Summen_und_bekommt_die_naechste_Nummer_seiner_Art()
        {
            using (new TestDatenbank())
            {
                // Eine Rechnung mit derselben ID wie die Auftragsbestätigung; ihr Text bleibt ihrer.
                var rechnung = new TD.DokumentRechnung { Betreff = new TD.NumberString("RE-1"), Vortext = "Text der Rechnung" };
                DalBase.UpdateInsertDelete("DokumentRechnung", rechnung);
                rechnung.SaveDokumentText();

                var neu = new TD.DokumentAuftrag { Betreff = new TD.NumberString("AB-5"), ID_Customer = 4, KundeName = "Muster GmbH", Status = 1, Vortext = "Text des Auftrags" };
                DalBase.UpdateInsertDelete("DokumentAuftrag", neu);
                neu.SaveDokumentText();
                foreach (var position in new[] { new TD.DokumentAuftragPosition(true) { Artikelname = "Schraube", Menge = 10, EinzelpreisNetto = 1.5m, MwStProzent = 20 },
                                                 new TD.DokumentAuftragPosition(true) { Artikelname = "Mutter", Menge = 4, EinzelpreisNetto = 2, MwStProzent = 10 } })
                {
                    // Each position gets the order's ID before it is stored, so GetOne loads it
                    // with the order.
                    position.SetDokumentAuftrag(neu.ID);
                    DokumentAuftragPosition.UpdateInsertDelete(position);
                }
                var auftrag = DokumentAuftrag.GetOne(neu.ID);
                // Totals are computed on the loaded order so that its gross can be compared with
                // the result's.
                auftrag.CalculateSummen();
                // The invoice and the order share an ID in their separate tables, which is what
                // the later text checks depend on.
                Assert.Equal(rechnung.ID, auftrag.ID);

                TD.ActionLog protokoll;
                var uebernommen = TD.DokumentUebernahme.Uebernimm(auftrag, typeof(TD.DokumentRechnung), out protokoll);
                uebernommen.CalculateSummen();

                Assert.IsType<TD.DokumentRechnung>(uebernommen);
                // Expected: the next invoice number rather than AB-5, and status 3 instead of the
                // order's 1. The customer is kept, and the positions become invoice positions with
                // ID 0. Net is 10 × 1.5 + 4 × 2 = 23, and the gross equals the order's.
                Assert.Equal("RE-1000", uebernommen.Betreff.Value);
                Assert.Equal(3, uebernommen.Status);
                Assert.Equal(4, uebernommen.ID_Customer);
                Assert.Equal("Muster GmbH", uebernommen.KundeName);
                Assert.Equal(new[] { "Schraube", "Mutter" }, uebernommen.Positionen.Select(p => p.Artikelname));
                Assert.All(uebernommen.Positionen, p => Assert.IsType<TD.DokumentRechnungPosition>(p));
                Assert.All(uebernommen.Positionen, p => Assert.Equal(0, p.ID));
                Assert.Equal(23m, uebernommen.SummeNetto);
                Assert.Equal(auftrag.SummeBrutto, uebernommen.SummeBrutto);
                // The log entry records a conversion, the source order's ID and the name from
                // Environment.UserName.
                Assert.Equal((int)TD.ActionLog.ActionLogTask.Uebernahme, protokoll.Task);
                Assert.Equal(auftrag.ID, protokoll.Source_ID_DokumentAuftrag);
                Assert.Equal(Environment.UserName, protokoll.Benutzer);

                // Gespeichert wie in der DAL: eine neue Zeile mit eigenem Text.
                DalBase.UpdateInsertDelete("DokumentRechnung", uebernommen);
                uebernommen.SaveDokumentText();
                // The stored result gets a new ID, and each document keeps its own Vortext even
                // though the order and the first invoice share an ID.
                Assert.NotEqual(rechnung.ID, uebernommen.ID);
                Assert.Equal("Text des Auftrags", DokumentRechnung.GetOne(uebernommen.ID).Vortext);
                Assert.Equal("Text der Rechnung", DokumentRechnung.GetOne(rechnung.ID).Vortext);
            }
        }

        [Fact]
        public void Uebernahme_aus_einer_Bestellung_beginnt_ohne_Partei()
        {
            using (new TestDatenbank())
            {
                // Die Übernahme in eine Bestellung läuft unter Mono nicht (CollectionChangedEventManager).
                var bestellung = new TD.DokumentBestellung { Betreff = new TD.NumberString("BE-1"), ID_Customer = 7, KundeNummer = "L-7", KundeName = "Lieferant AG", KundeOrt = "Graz" };
                TD.ActionLog protokoll;

                // Converting from a purchase order clears the party: customer ID 0 and empty
                // number, name and town instead of the supplier's values.
                var rechnung = TD.DokumentUebernahme.Uebernimm(bestellung, typeof(TD.DokumentRechnung), out protokoll);

                Assert.Equal(0, rechnung.ID_Customer);
                Assert.Equal("", rechnung.KundeNummer);
                Assert.Equal("", rechnung.KundeName);
                Assert.Equal("", rechnung.KundeOrt);
            }
        }

        [Fact]
        public void Uebernommenes_Dokument_bucht_nicht_auf_die_Lagerbewegungen_der_Quelle()
        {
            using (new TestDatenbank())
            {
                var gutschrift = new TD.DokumentGutschrift { Betreff = new TD.NumberString("GS-1") };
                DalBase.UpdateInsertDelete("DokumentGutschrift", gutschrift);
                // Two incoming units are booked against the credit note.
                // StaticTables.ProductMovements is refreshed so that gutschrift.ProductMovements
                // sees the new row.
                ProductMovement.UpdateInsertDelete(new TD.ProductMovement { ID_Product = 1, ID_DokumentGutschrift = gutschrift.ID, Incoming = true, Quantity = 2 });
                WelleNex.DbModel.StaticTables.ProductMovements.Refresh();
                Assert.Single(gutschrift.ProductMovements);

                TD.ActionLog protokoll;
                // The converted invoice lists none of the source's movements.
                var rechnung = (TD.DokumentRechnung)TD.DokumentUebernahme.Uebernimm(gutschrift, typeof(TD.DokumentRechnung), out protokoll);

                Assert.Empty(rechnung.ProductMovements);
            }
        }
    }
}

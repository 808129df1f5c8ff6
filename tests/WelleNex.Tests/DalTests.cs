/*
 * Exercises the data access layer against a fresh TestDatenbank in each test. Rows are inserted,
 * updated and deleted, then read back through the typed DAL classes and the generic DalBase calls.
 * The tests also check that deleting a carrier removes its contacts. They check that values keep
 * their type, quotes and decimals, and that nulls stay null. Number strings must be stored as
 * text.
 */
using System;
using System.Linq;
using WelleNex.DbModel.DAL;
using Xunit;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    public class DalTests
    {
        [Fact]
        public void Einfuegen_Aendern_Loeschen_und_Lesen_ueber_die_DAL()
        {
            using (new TestDatenbank())
            {
                // An object without an ID is inserted. Its new ID is written back into the object
                // and also returned, as the next two asserts check.
                var partner = new TD.Ansprechpartner { ID_Carrier = 4 };
                var id = Ansprechpartner.UpdateInsertDelete(partner);
                Assert.True(id > 0);
                Assert.Equal(id, partner.ID);
                var zweiter = new TD.Ansprechpartner { ID_Carrier = 5 };
                Ansprechpartner.UpdateInsertDelete(zweiter);

                partner.ID_Carrier = 9;
                // For an object that already has an ID, the same call updates the row and returns
                // the unchanged ID.
                Assert.Equal(id, Ansprechpartner.UpdateInsertDelete(partner));
                Assert.Equal(9, Ansprechpartner.GetOne(id).ID_Carrier);
                // GetHigherIdThan yields only rows after the given ID, here just the second
                // contact.
                Assert.Equal(new[] { zweiter.ID }, Ansprechpartner.GetHigherIdThan(id).Select(a => a.ID));
                // The argument is a raw SQL WHERE condition; both contacts have a carrier above 0.
                Assert.Equal(2, Ansprechpartner.GetDataTable("ID_Carrier > 0").Rows.Count);

                Ansprechpartner.Delete(partner);
                Assert.Null(Ansprechpartner.GetOne(id));
                // After deleting the first contact, only the second remains.
                Assert.Single(Ansprechpartner.Get());
            }
        }

        [Fact]
        public void Gespeicherter_Protokolleintrag_wird_geloescht()
        {
            using (new TestDatenbank())
            {
                var eintrag = new TD.ActionLog { Source_ID_DokumentRechnung = 3 };
                ActionLog.UpdateInsertDelete(eintrag);

                ActionLog.Delete(eintrag);

                Assert.Null(ActionLog.GetOne(eintrag.ID));
            }
        }

        [Fact]
        public void Spediteur_wird_mit_seinen_Ansprechpartnern_geloescht()
        {
            using (new TestDatenbank())
            {
                var spediteur = new TD.Carrier { Nummer = new TD.NumberString("SP-1") };
                // The carrier is stored through the generic DalBase call with its table name,
                // which also sets its ID.
                DalBase.UpdateInsertDelete("Carrier", spediteur);
                Ansprechpartner.UpdateInsertDelete(new TD.Ansprechpartner { ID_Carrier = spediteur.ID });

                Carrier.Delete(spediteur);

                Assert.Null(Carrier.GetOne(spediteur.ID));
                // The contact that pointed at the carrier is gone too.
                Assert.Empty(Ansprechpartner.Get());
            }
        }

        [Fact]
        public void Werte_kommen_mit_ihrem_Typ_zurueck_und_Null_bleibt_leer()
        {
            using (new TestDatenbank())
            {
                var zeit = new DateTime(2014, 12, 31, 17, 30, 0);
                // The single quotes in the name and the six decimals of the balance test quoting
                // and decimal precision on the way back.
                KassenbuchKasse.UpdateInsertDelete(new TD.KassenbuchKasse { Name = "Kasse 'Süd'", ResetStyle = 1, Anfangssaldo = 1234.567891m, NaechsteNummer = 42, NaechsteNummerTimeStamp = zeit });
                // Nulls must come back as null, not as an empty string or a default date.
                KassenbuchKasse.UpdateInsertDelete(new TD.KassenbuchKasse { Name = null, NaechsteNummerTimeStamp = null });

                // Sorted by ID, so index 0 is the first insert.
                var kassen = KassenbuchKasse.Get().OrderBy(k => k.ID).ToList();

                Assert.Equal("Kasse 'Süd'", kassen[0].Name);
                Assert.Equal(1234.567891m, kassen[0].Anfangssaldo);
                Assert.Equal(42, kassen[0].NaechsteNummer);
                Assert.Equal(zeit, kassen[0].NaechsteNummerTimeStamp);
                Assert.Null(kassen[1].Name);
                Assert.Null(kassen[1].NaechsteNummerTimeStamp);
            }
        }

        [Fact]
        public void Nummern_werden_als_Text_gespeichert()
        {
            using (new TestDatenbank())
            {
                // A leading zero in A-0099 would not survive a numeric column, so reading it back
                // unchanged shows the code is stored as text.
                DalBase.UpdateInsertDelete("Product", new TD.Product { CodeNr = new TD.NumberString("A-0099") });

                Assert.Equal("A-0099", Product.Get().Single().CodeNr.Value);
                // The schema version is read as an integer from the Setting table and is expected
                // to be 26.
                Assert.Equal(26, DalBase.SQL_get_int("SELECT [Val] FROM Setting WHERE [Section] = 'Database' AND [Key] = 'Version'"));
            }
        }
    }
}

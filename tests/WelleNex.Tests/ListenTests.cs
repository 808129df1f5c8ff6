/*
 * Tests ListenSuche. Passt searches a customer's fields by words, and Uebernehme applies a saved
 * insert, update or delete to an observable list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.Extensions.Lists;
using Xunit;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    public class ListenTests
    {
        [Fact]
        public void Suche_findet_jedes_Wort_in_irgendeinem_Feld_ohne_Ruecksicht_auf_Schreibweise()
        {
            var kunde = new TD.Customer { Nummer = new TD.NumberString("K-1007"), Firma = "Bäckerei Sonne", Vorname = "Eva", Nachname = "Roth", IsPrivat = true };

            // An empty query matches. Words separated by any amount of whitespace must each occur
            // in some field, regardless of case. One unmatched word fails the whole query, and the
            // boolean IsPrivat is not matched by its text.
            Assert.True(ListenSuche.Passt(kunde, ""));
            Assert.True(ListenSuche.Passt(kunde, "sonne  EVA"));
            Assert.True(ListenSuche.Passt(kunde, "k-1007"));
            Assert.False(ListenSuche.Passt(kunde, "Sonne Meier"));
            Assert.False(ListenSuche.Passt(kunde, "True"));
        }

        [Fact]
        public void Gespeicherte_Aenderungen_kommen_an_ihrer_Stelle_in_die_Liste()
        {
            var erster = new TD.Customer { ID = 1, Firma = "A" };
            var zweiter = new TD.Customer { ID = 2, Firma = "B" };
            var liste = new ObservableCollection<TD.Customer> { erster, zweiter };

            var neu = new TD.Customer { ID = 3, Firma = "C" };
            // Insert appends C. Update replaces the passed old object in place, so A2 stays first.
            // Delete removes the entry with ID 2, although a different object is passed.
            ListenSuche.Uebernehme(liste, neu, ElementAction.Insert);
            var geaendert = new TD.Customer { ID = 1, Firma = "A2" };
            ListenSuche.Uebernehme(liste, geaendert, ElementAction.Update, erster);
            ListenSuche.Uebernehme(liste, new TD.Customer { ID = 2 }, ElementAction.Delete);

            Assert.Equal(new[] { "A2", "C" }, liste.Select(k => k.Firma));
        }
    }
}

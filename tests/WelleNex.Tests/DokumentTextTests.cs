/*
 * Checks that editing the text of an invoice opened as a copy updates that invoice's existing text
 * row instead of adding a second one.
 */
using System.Linq;
using WelleNex.DbModel.DAL;
using Xunit;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    public class DokumentTextTests
    {
        private static TD.DokumentRechnung Lade(int id)
        {
            // Single throws unless exactly one row has this ID, so a missing or doubled row fails
            // the test.
            return DalBase.SQL_select<TD.DokumentRechnung>("SELECT * FROM DokumentRechnung WHERE ID = ?", id).Single();
        }

        // Wie DAL.DokumentRechnung.UpdateInsertDelete (deren Hinweis-MessageBox läuft unter Mono nicht):
        // erst die Zeile der Rechnung, dann ihre Texte.
        private static void Speichere(TD.DokumentRechnung rechnung)
        {
            DalBase.UpdateInsertDelete("DokumentRechnung", rechnung);
            rechnung.SaveDokumentText();
        }

        [Fact]
        public void Geaenderter_Text_eines_geoeffneten_Dokuments_wird_in_seiner_Zeile_gespeichert()
        {
            using (new TestDatenbank())
            {
                var rechnung = new TD.DokumentRechnung(true) { Vortext = "Alter Vortext" };
                Speichere(rechnung);

                // Wie DokumentListView.Oeffnen: der Assistent bearbeitet eine Kopie der geladenen Rechnung
                var kopie = new TD.DokumentRechnung(Lade(rechnung.ID));
                kopie.Positionen = null;
                kopie.Vortext = "Neuer Vortext";
                Speichere(kopie);

                // The copy keeps the ID of the loaded invoice, so saving it updates the same row.
                // The new text is read back, and DokumentText still holds a single row.
                Assert.Equal("Neuer Vortext", Lade(rechnung.ID).Vortext);
                Assert.Equal(1, DalBase.SQL_get_int("SELECT COUNT(*) FROM DokumentText"));
            }
        }
    }
}

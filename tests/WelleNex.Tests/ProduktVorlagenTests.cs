using System.IO;
using WelleNex.Common;
using WelleNex.FileUtility;
using Xunit;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Die Vorlagen, die die Installation mitliefert: die der drei Artikellisten und die
    /// Standardvorlage einer neuen Datenbank.
    /// </summary>
    public class ProduktVorlagenTests
    {
        /// <summary>
        /// Die Installation, die der Build an der Wurzel des Repositorys ablegt (bin/, von dort
        /// kommt auch main_leer.mdb der Tests); der Programmordner der Tests behält seine Reports
        /// nicht über alle Tests.
        /// </summary>
        private static readonly string Installation = Path.GetFullPath(Path.Combine(Pfad.AppRoot, "..", "..", "..", "..", "bin"));

        [Fact]
        public void Jede_Artikelliste_druckt_aus_einer_Temp_Kopie_ihrer_mitgelieferten_Vorlage()
        {
            using (new TestDatenbank())
            {
                // Die Listenvorlagen liegen wie in der Installation in Reports\Lokal; den
                // Netzwerkordner legt die Druckansicht vor dem Druck an
                Paths.ReportsOrdnerLokal.CopyFrom(Installation, null, null);
                Paths.ReportsOrdnerNetzwerk.Create();

                foreach (var liste in new[]
                {
                    new[] { "ArtikelListe", "Liste-Artikel.lst" },
                    new[] { "ArtikelListeLagerbewegungen", "Liste-Artikel-Lagerbewegungen.lst" },
                    new[] { "ArtikelListeNachbestellungen", "Liste-Artikel-Nachbestellen.lst" }
                })
                {
                    var pfad = ListLabelHandler.GetPrintFile(liste[0]);
                    try
                    {
                        Assert.Equal(Path.GetFullPath(Path.GetTempPath()), Path.GetFullPath(Path.GetDirectoryName(pfad) + Path.DirectorySeparatorChar));
                        Assert.Equal(File.ReadAllText(Path.Combine(Installation, "Reports", "Lokal", liste[1])), File.ReadAllText(pfad));
                        Assert.True(File.Exists(Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, liste[1])));
                    }
                    finally
                    {
                        File.Delete(pfad);
                    }
                }
            }
        }

        [Fact]
        public void Neue_Rechnung_einer_neuen_Datenbank_nimmt_die_mitgelieferte_Druckvorlage13()
        {
            using (new TestDatenbank())
            {
                var rechnung = new TD.DokumentRechnung(true);

                Assert.Equal("Druckvorlage13.lst", rechnung.TemplateDatei);
                Assert.True(File.Exists(Path.Combine(Paths.ReportsInUseOrdner.GetPathWithAnotherRoot(Installation), rechnung.TemplateDatei)));
            }
        }
    }
}

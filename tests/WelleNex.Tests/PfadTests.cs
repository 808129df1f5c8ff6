/*
 * Checks how the Paths objects resolve against the switchable root Pfad.Root, which follows the
 * network setting in settings.ini, and how CopyFrom transfers an element from another root.
 * Pfad.Root is static and shared by all tests, so each test that changes it saves the old value
 * and restores it in finally, or works inside a TestDatenbank.
 */
using System.IO;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using Xunit;

namespace WelleNex.Tests
{
    public class PfadTests
    {
        [Fact]
        public void Pfade_folgen_der_umschaltbaren_Wurzel()
        {
            var alt = Pfad.Root;
            try
            {
                // A relative root shows that paths are built by combining segments under
                // Pfad.Root.
                Pfad.Root = Path.Combine("mandanten", "7");

                Assert.Equal(Path.Combine("mandanten", "7", "database", "main.mdb"), Paths.DatabaseDatei.AbsoluterPfad);
                // GetPathWithAnotherRoot substitutes the given root without changing Pfad.Root.
                Assert.Equal(Path.Combine("alt", "settings.ini"), Paths.SettingsDatei.GetPathWithAnotherRoot("alt"));
                Assert.Equal("main.mdb", Paths.DatabaseDatei.Name);
                Assert.Equal("database", Paths.DatabaseOrdner.Name);
                // The main report template lies directly in the network reports folder.
                Assert.Equal(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, Path.GetDirectoryName(Paths.MainReportDatei.AbsoluterPfad));

                // Resetting the root to null makes it fall back to Pfad.AppRoot.
                Pfad.Root = null;
                Assert.Equal(Pfad.AppRoot, Pfad.Root);
            }
            finally
            {
                Pfad.Root = alt;
            }
        }

        [Fact]
        public void Im_Netzwerkbetrieb_liegen_die_gemeinsamen_Daten_unter_dem_Netzwerkpfad()
        {
            var alt = Pfad.Root;
            // A fresh temporary root. It is created before SpeichereNetzwerk, which writes
            // settings.ini there.
            Pfad.Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                var netz = Path.Combine(Pfad.Root, "netz");
                Directory.CreateDirectory(Pfad.Root);
                // So schreibt die Netzwerkseite des Einrichtungsassistenten die settings.ini
                Netzwerk.SpeichereNetzwerk(true, netz);

                // In network mode only the shared data moves: the database lies under the network
                // path, while Reports/InUse stays under the local root.
                Assert.Equal(Path.Combine(netz, "database", "main.mdb"), Paths.DatabaseDatei.AbsoluterPfad);
                Assert.Equal(Path.Combine(Pfad.Root, "Reports", "InUse"), Paths.ReportsInUseOrdner.AbsoluterPfad);

                Netzwerk.SpeichereNetzwerk(false, netz);
                // Turning network mode off brings the database path back under the local root.
                Assert.Equal(Path.Combine(Pfad.Root, "database", "main.mdb"), Paths.DatabaseDatei.AbsoluterPfad);
                Directory.Delete(Pfad.Root, true);
            }
            finally
            {
                Pfad.Root = alt;
            }
        }

        [Fact]
        public void Ein_leerer_Netzwerkordner_erhaelt_die_lokale_Datenbank_ein_belegter_wird_nur_verbunden()
        {
            using (var db = new TestDatenbank())
            {
                var netz = Path.Combine(db.Wurzel, "netz");
                Directory.CreateDirectory(netz);

                // The network folder is empty, so the local database of the TestDatenbank is
                // copied there; the byte comparison that follows checks it is an exact copy.
                Netzwerk.SpeichereNetzwerk(true, netz);

                Assert.Equal(Path.Combine(netz, "database", "main.mdb"), Paths.DatabaseDatei.AbsoluterPfad);
                Assert.Equal(File.ReadAllBytes(Path.Combine(db.Wurzel, "database", "main.mdb")), File.ReadAllBytes(Paths.DatabaseDatei.AbsoluterPfad));

                // Ein zweiter Arbeitsplatz verbindet sich mit der Datenbank, die dort schon liegt
                File.WriteAllText(Paths.DatabaseDatei.AbsoluterPfad, "gemeinsam");
                // A file already present at the network path is kept, and the workstation only
                // connects to it.
                Netzwerk.SpeichereNetzwerk(true, netz);
                Assert.Equal("gemeinsam", File.ReadAllText(Paths.DatabaseDatei.AbsoluterPfad));
            }
        }

        [Fact]
        public void CopyFrom_kopiert_dasselbe_Element_aus_der_alten_Wurzel_auch_umbenannt()
        {
            var alteWurzel = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var mandant = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(alteWurzel, "Artikel", "Gruppe"));
            File.WriteAllText(Path.Combine(alteWurzel, "Artikel", "Gruppe", "a.txt"), "A");
            Directory.CreateDirectory(Paths.ReportsOrdnerNetzwerk.GetPathWithAnotherRoot(alteWurzel));
            File.WriteAllText(Paths.MainReportDatei.GetPathWithAnotherRoot(alteWurzel), "V");

            // A folder is copied with its subfolders under the same name. With a name given, the
            // file is copied under that name into its own folder of the new root.
            Paths.ArtikelOrdner.CopyFrom(alteWurzel, mandant, null);
            Paths.MainReportDatei.CopyFrom(alteWurzel, mandant, "Druckvorlage13-anna.lst");

            Assert.Equal("A", File.ReadAllText(Path.Combine(mandant, "Artikel", "Gruppe", "a.txt")));
            Assert.Equal("V", File.ReadAllText(Path.Combine(Paths.ReportsOrdnerNetzwerk.GetPathWithAnotherRoot(mandant), "Druckvorlage13-anna.lst")));
            // settings.ini was never created under the old root, so copying it throws
            // FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => Paths.SettingsDatei.CopyFrom(alteWurzel, mandant, null));
            Directory.Delete(alteWurzel, true);
            Directory.Delete(mandant, true);
        }
    }
}

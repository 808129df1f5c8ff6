/*
 * Runs backup, restore and the support package against real files in the test program folder and a
 * random temp target folder. The constructor clears Pfad.Root, takes a snapshot of Pfad.AppRoot
 * and creates the target. Dispose hands that snapshot to the shared cleanup and deletes the
 * target. Each test builds a small installation through Installation and calls DoBackup,
 * RestorePreparation, Restore or CreateSupportPackage. It then checks the resulting zip archives,
 * or queries the SQLite database through Sql.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using WelleNex.FileUtility;
using Xunit;
using Sicherung = WelleNex.Backup.Backup;

namespace WelleNex.Tests
{
    /// <summary>
    /// Datensicherung, Wiederherstellung und Supportpaket. Die Sicherung nimmt immer die Installation
    /// im Programmordner (Pfad.AppRoot), hier der Programmordner der Tests; was ein Test dort anlegt,
    /// wird danach wieder entfernt.
    /// </summary>
    public class BackupTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance per test, so every test gets its own random target folder.
        /// </summary>
        private readonly string _ziel = Path.Combine(Path.GetTempPath(), "wn-sicherung-" + Path.GetRandomFileName());

        private readonly string[] _vorher;

        public BackupTests()
        {
            // Clears any root another test may have left, for example Misslungene_Sicherung,
            // before the snapshot is taken.
            Pfad.Root = null;
            // Dispose passes this list to TestDatenbank.RaeumeProgrammordnerAuf as the state to
            // return the program folder to.
            _vorher = Directory.GetFileSystemEntries(Pfad.AppRoot).ToArray();
            Directory.CreateDirectory(_ziel);
        }

        public void Dispose()
        {
            TestDatenbank.RaeumeProgrammordnerAuf(_vorher);
            Directory.Delete(_ziel, true);
        }

        [Fact]
        public void Sicherung_enthaelt_Datenbank_Einstellungen_und_Druckvorlagen_und_auf_Wunsch_die_Briefe()
        {
            Installation();
            var zip = Path.Combine(_ziel, Sicherung.BackupFileName);

            // With true, the letters end up in a second archive named KnBackupFileName beside the
            // main zip, not in the main zip itself. The asserts below check both archives.
            Sicherung.DoBackup(zip, true);

            using (var archiv = ZipFile.OpenRead(zip))
            {
                // Entry names are normalised to forward slashes, so the checks hold whichever
                // separator the archive stored.
                var namen = archiv.Entries.Select(e => e.FullName.Replace('\\', '/')).ToList();
                Assert.Contains("database/main.mdb", namen);
                Assert.Contains("settings.ini", namen);
                Assert.Contains("Reports/Netzwerk/Druckvorlage13.lst", namen);
                Assert.DoesNotContain(namen, n => n.StartsWith("Briefe"));
            }
            using (var briefe = ZipFile.OpenRead(Path.Combine(_ziel, Sicherung.KnBackupFileName)))
                Assert.Contains("Briefe/briefdaten.xml", briefe.Entries.Select(e => e.FullName.Replace('\\', '/')));
            // The staging folder used while the backup runs must not exist afterwards.
            Assert.False(Paths.BackupTempOrdner.Exists());
        }

        [Fact]
        public void Wiederherstellen_bringt_nach_einer_Aenderung_die_alten_Zeilen_zurueck()
        {
            Installation();
            var zip = Path.Combine(_ziel, Sicherung.BackupFileName);
            Sicherung.DoBackup(zip, false);
            // The data is changed after the backup: K-1 is replaced by K-2. Reading K-1 back later
            // proves that the restore replaced the database.
            Sql("DELETE FROM Customer; INSERT INTO Customer (Nummer) VALUES ('K-2');");

            var eintraege = Sicherung.RestorePreparation(zip);
            Assert.Contains(eintraege, e => e.Type == Sicherung.BackupAndRestoreType.Mandant && e.MandantenName == "Filiale");
            var daten = eintraege.Single(e => e.Type == Sicherung.BackupAndRestoreType.Daten);
            Assert.Equal(Sicherung.LocationType.Lokal, daten.Location);
            // Only entries with IsSelected set are passed on to Restore, and the data entry is
            // selected here by hand.
            daten.IsSelected = true;
            Sicherung.Restore(eintraege.Where(e => e.IsSelected));

            // group_concat joins all Nummer values, so a lone K-1 shows both that the old row came
            // back and that K-2 is gone.
            Assert.Equal("K-1", Sql("SELECT group_concat(Nummer) FROM Customer"));

            // Ein Archiv ohne settings.ini ist keine Sicherung.
            var leer = Path.Combine(_ziel, "leer");
            Directory.CreateDirectory(leer);
            ZipFile.CreateFromDirectory(leer, Path.Combine(_ziel, "leer.zip"));
            // The expected answer for such an archive is null, not an empty list.
            Assert.Null(Sicherung.RestorePreparation(Path.Combine(_ziel, "leer.zip")));
        }

        [Fact]
        public void Wiederherstellen_bringt_Mitarbeiterbilder_und_die_Netzwerkdaten_des_Mandanten_zurueck()
        {
            Installation();
            var netz = Path.Combine(_ziel, "netz");
            Directory.CreateDirectory(netz);
            File.WriteAllText(Path.Combine(netz, "daten.txt"), "alt");
            // Mandant folder 1 gets a settings.ini whose network path points at the temp netz
            // folder holding the file with content alt.
            var mandant = Path.Combine(Paths.MandantenOrdner.AbsoluterPfad, "1");
            Directory.CreateDirectory(mandant);
            File.WriteAllText(Path.Combine(mandant, "settings.ini"), "[Network]\nInUse=1\nPath=" + netz + "\n");
            Paths.MitarbeiterBilderOrdner.Create();
            var bild = Path.Combine(Paths.MitarbeiterBilderOrdner.AbsoluterPfad, "chef.jpg");
            File.WriteAllText(bild, "Bild");
            var zip = Path.Combine(_ziel, Sicherung.BackupFileName);
            Sicherung.DoBackup(zip, false);
            // After the backup, the picture is deleted and the network file is overwritten. The
            // restore must therefore bring back both the missing file and the old content.
            File.Delete(bild);
            File.WriteAllText(Path.Combine(netz, "daten.txt"), "neu");

            // Here the whole result of RestorePreparation goes to Restore, without selecting
            // entries.
            Sicherung.Restore(Sicherung.RestorePreparation(zip));

            Assert.True(File.Exists(bild));
            Assert.Equal("alt", File.ReadAllText(Path.Combine(netz, "daten.txt")));
        }

        [Fact]
        public void Misslungene_Sicherung_stellt_die_Wurzel_wieder_her()
        {
            Installation();
            var wurzel = Path.Combine(_ziel, "mandant");
            // The root points at a mandant folder. The backup target directory fehlt is never
            // created, so the backup cannot write there. Afterwards the root must hold this same
            // value again.
            Pfad.Root = wurzel;
            // Schließt die Fehlermeldung der Sicherung.
            using (var zu = new Timer { Interval = 200, Enabled = true })
            {
                // A Windows Forms timer ticks only while a message loop runs, such as the loop of
                // a modal dialog. That lets it reach the dialog shown during DoBackup. Enabled =
                // true in the initializer starts the timer before the call.
                zu.Tick += (o, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close());
                Sicherung.DoBackup(Path.Combine(_ziel, "fehlt", Sicherung.BackupFileName), false);
            }
            Assert.Equal(wurzel, Pfad.Root);
        }

        [Fact]
        public void Supportpaket_entsteht_auf_dem_Desktop_ohne_Bilder_der_Druckvorlagen()
        {
            // The support package is written to the desktop folder given by this variable. The
            // variable is pointed at the temp target and reset in finally, so the process keeps
            // its previous value.
            var desktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            using (var installation = new TestDatenbank())
            {
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", _ziel);
                try
                {
                    File.WriteAllText(Paths.SettingsDatei.AbsoluterPfad, "[Network]\nInUse=0\n");
                    Paths.ReportsInUseOrdner.Create();
                    File.WriteAllText(Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, "Druckvorlage13.lst"), "Vorlage");
                    // A picture beside the template must be left out of the package, while the
                    // .lst is kept.
                    File.WriteAllText(Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, "logo.jpg"), "Bild");

                    Assert.True(Sicherung.CreateSupportPackage());

                    using (var archiv = ZipFile.OpenRead(Path.Combine(_ziel, "Supportpaket.zip")))
                    {
                        var namen = archiv.Entries.Select(e => e.FullName.Replace('\\', '/')).ToList();
                        // Unlike the full backup, the package places the database and settings.ini
                        // at the archive root and the templates under InUse.
                        Assert.Contains("main.mdb", namen);
                        Assert.Contains("settings.ini", namen);
                        Assert.Contains("InUse/Druckvorlage13.lst", namen);
                        Assert.DoesNotContain("InUse/logo.jpg", namen);
                    }
                }
                finally
                {
                    Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
                }
            }
        }

        /// <summary>
        /// Datenbank mit einem Kunden, settings.ini, eine Druckvorlage, ein Mandant und die Briefdaten.
        /// </summary>
        private static void Installation()
        {
            // Starts from the empty database shipped in the program folder. File.Copy without
            // overwrite throws if the target exists, so each test relies on the previous test's
            // cleanup.
            File.Copy(Path.Combine(Pfad.AppRoot, "database", "main_leer.mdb"), Paths.DatabaseDatei.AbsoluterPfad);
            Sql("INSERT INTO Customer (Nummer) VALUES ('K-1');");
            File.WriteAllText(Paths.SettingsDatei.AbsoluterPfad, "[Network]\nInUse=0\n");
            // One mandant named Filiale with Nummer 1, the name the restore test looks for.
            File.WriteAllText(Paths.MandantenSettingsDatei.AbsoluterPfad, "[General]\nCounter=1\n[Mandant1]\nName=Filiale\nNummer=1\n");
            Paths.ReportsOrdnerNetzwerk.Create();
            File.WriteAllText(Paths.MainReportDatei.AbsoluterPfad, "Vorlage");
            Paths.BriefeOrdner.Create();
            File.WriteAllText(Paths.BriefdatenDatei.AbsoluterPfad, "<Briefe />");
        }

        /// <summary>
        /// Opens a new SQLite connection for each call and returns the first column of the first
        /// row, converted to a string.
        /// </summary>
        private static string Sql(string sql)
        {
            using (var verbindung = new SqliteConnection("Data Source=" + Paths.DatabaseDatei.AbsoluterPfad))
            {
                verbindung.Open();
                using (var befehl = new SqliteCommand(sql, verbindung))
                    return Convert.ToString(befehl.ExecuteScalar());
            }
        }
    }
}

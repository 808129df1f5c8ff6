/*
 * Builds an old installation, with a version-12 database and settings, template and Artikel
 * folders, in a random temporary folder, runs DatabaseUpdater on it and checks the converted
 * database, settings files and print templates in the test program folder Pfad.AppRoot. The
 * constructor records which entries of Pfad.AppRoot exist before the test. Dispose passes that
 * list to TestDatenbank.RaeumeProgrammordnerAuf so the run's output there is removed, then deletes
 * Reports and the old installation. The private helpers build the old data (AlteInstallation,
 * Datenbank), assert the result (PruefeDatenbank, PruefeVorlage) and run single-value queries
 * (Sql).
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.DBUpdate;
using WelleNex.FileUtility;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>
    /// Die Datenübernahme aus einer alten Installation (Version-12-Datenbank) in die neue. Die neue
    /// Installation ist der Programmordner der Tests (Pfad.AppRoot); was der Lauf dort anlegt, wird
    /// danach wieder entfernt.
    /// </summary>
    public class MigrationTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own random folder for
        /// the old installation and tests never share old data.
        /// </summary>
        private readonly string _alt = Path.Combine(Path.GetTempPath(), "wn-alt-" + Path.GetRandomFileName());

        /// <summary>
        /// Snapshot handed to the cleanup in Dispose; the Reports and database paths are appended
        /// explicitly so they are listed as already present even if they did not exist yet.
        /// </summary>
        private readonly string[] _vorher;

        public MigrationTests()
        {
            // Both report folders are created before the snapshot is taken, so they count as
            // existing. They also guarantee that Reports exists when Dispose deletes it
            // recursively, which would otherwise throw DirectoryNotFoundException.
            Directory.CreateDirectory(Paths.ReportsInUseOrdner.GetPathWithAnotherRoot(Pfad.AppRoot));
            Directory.CreateDirectory(Paths.ReportsOrdnerLokal.GetPathWithAnotherRoot(Pfad.AppRoot));
            _vorher = Directory.GetFileSystemEntries(Pfad.AppRoot).Concat(new[] { Path.Combine(Pfad.AppRoot, "Reports"), Path.Combine(Pfad.AppRoot, "database") }).ToArray();
        }

        public void Dispose()
        {
            // Removes whatever the migration added to the program folder beyond the entries
            // recorded in the constructor.
            TestDatenbank.RaeumeProgrammordnerAuf(_vorher);
            Directory.Delete(Path.Combine(Pfad.AppRoot, "Reports"), true);
            // Every test here creates _alt, either through AlteInstallation or through the
            // database folder, so this recursive delete has a folder to remove.
            Directory.Delete(_alt, true);
        }

        [Fact]
        public void Uebernimmt_eine_Installation_von_2014_mit_Mandant()
        {
            // The main database gets customer number K-1007 and the Mandant database F-0009.
            // PruefeDatenbank can then tell from the Kundennummer setting which old database ended
            // up in which new folder.
            var mandant = AlteInstallationMitMandant();
            Datenbank(Path.Combine(mandant, "database", "main.mdb"), "F-0009");
            var fortschritt = 0;

            // The progress callback keeps only the last value reported, which must be 100 after a
            // successful run. Kb14 matches the layout written by AlteInstallationMitMandant, with
            // templates in Reports/InUse.
            var erfolg = DatabaseUpdater.MigrationDatabaseUpdate(_alt, Path.Combine(_alt, "database", "main.mdb"), (p, m) => fortschritt = p, new BackgroundWorker(), KbVersion.Kb14);

            Assert.True(erfolg);
            Assert.Equal(100, fortschritt);
            PruefeDatenbank(Pfad.AppRoot, "K-1007");
            // The Mandant with Nummer=1 in mandanten.ini is expected under Mandanten/1 of the new
            // installation, with its own converted database.
            PruefeDatenbank(Path.Combine(Pfad.AppRoot, "Mandanten", "1"), "F-0009");
            Assert.True(File.Exists(Path.Combine(Pfad.AppRoot, "mandanten.ini")));
            Assert.True(File.Exists(Path.Combine(Pfad.AppRoot, "Mandanten", "1", "settings.ini")));
            // The template must be copied into the InUse folder of both the main installation and
            // the Mandant, and converted in each.
            PruefeVorlage(Path.Combine(Pfad.AppRoot, "Reports", "InUse", "Druckvorlage13.lst"));
            PruefeVorlage(Path.Combine(Pfad.AppRoot, "Mandanten", "1", "Reports", "InUse", "Druckvorlage13.lst"));
        }

        [Fact]
        public void Uebernimmt_einen_Mandanten_mit_Datenbank_im_Netzwerk()
        {
            var mandant = AlteInstallationMitMandant();
            var netz = Path.Combine(_alt, "Netz");
            // The Mandant's settings.ini switches to network mode with Path pointing to Netz, and
            // its database is placed only there, not in the Mandant folder.
            File.WriteAllText(Path.Combine(mandant, "settings.ini"), "[Network]\nInUse=1\nPath=" + netz + "\n");
            Datenbank(Path.Combine(netz, "database", "main.mdb"), "F-0009");

            var erfolg = DatabaseUpdater.MigrationDatabaseUpdate(_alt, Path.Combine(_alt, "database", "main.mdb"), (p, m) => { }, new BackgroundWorker(), KbVersion.Kb14);

            Assert.True(erfolg);
            // The converted database is looked up under the network root, so the migration must
            // have updated it where it lies and not copied it under Pfad.AppRoot.
            var datei = Paths.DatabaseDatei.GetPathWithAnotherRoot(netz);
            Assert.Equal("26", Sql(datei, "SELECT Val FROM Setting WHERE Section = 'Database' AND [Key] = 'Version'"));
            Assert.Equal("2", Sql(datei, "SELECT COUNT(*) FROM Customer"));
        }

        [Fact]
        public void Uebernimmt_eine_Installation_von_2013()
        {
            // A 2013 installation keeps its template in Reports/Netzwerk. Migrating with Kb13 must
            // still deliver it to Reports/InUse of the new installation.
            AlteInstallation(_alt, Path.Combine(_alt, "Reports", "Netzwerk"));
            Datenbank(Path.Combine(_alt, "database", "main.mdb"), "K-1007");

            var erfolg = DatabaseUpdater.MigrationDatabaseUpdate(_alt, Path.Combine(_alt, "database", "main.mdb"), (p, m) => { }, new BackgroundWorker(), KbVersion.Kb13);

            Assert.True(erfolg);
            PruefeDatenbank(Pfad.AppRoot, "K-1007");
            PruefeVorlage(Path.Combine(Pfad.AppRoot, "Reports", "InUse", "Druckvorlage13.lst"));
        }

        [Fact]
        public void Aktualisiert_die_Datenbank_beim_Start_an_Ort_und_Stelle()
        {
            var datei = Path.Combine(_alt, "database", "main.mdb");
            Directory.CreateDirectory(Path.GetDirectoryName(datei));
            File.Copy(Path.Combine(Pfad.AppRoot, "database", "main_leer.mdb"), datei);
            // Starts from the current empty schema, but sets the stored version to 20 and adds one
            // customer, so the in-place update has steps to run and data to keep.
            Sql(datei, "UPDATE Setting SET Val = '20' WHERE Section = 'Database'; INSERT INTO Customer (Nummer) VALUES ('K-1');");

            // Updates the file where it lies: the version rises to 26 and the customer K-1
            // survives.
            Assert.True(DatabaseUpdater.StartupDatabaseUpdate(datei, 20));

            Assert.Equal("26", Sql(datei, "SELECT Val FROM Setting WHERE Section = 'Database' AND [Key] = 'Version'"));
            Assert.Equal("K-1", Sql(datei, "SELECT Nummer FROM Customer"));
            // A missing file yields false instead of an exception.
            Assert.False(DatabaseUpdater.StartupDatabaseUpdate(Path.Combine(_alt, "fehlt.mdb"), 20));
        }

        /// <summary>Eine alte Installation von 2014 mit dem Mandanten 1; gibt dessen Ordner zurück.</summary>
        private string AlteInstallationMitMandant()
        {
            // The main installation with customer K-1007. The Mandant's database is created by the
            // caller, either locally or on a network path.
            AlteInstallation(_alt, Path.Combine(_alt, "Reports", "InUse"));
            Datenbank(Path.Combine(_alt, "database", "main.mdb"), "K-1007");
            // Section Mandant0 with Nummer=1 maps the Mandant "Filiale" to the folder Mandanten/1.
            File.WriteAllText(Path.Combine(_alt, "mandanten.ini"), "[General]\nCounter=0\n[Mandant0]\nName=Filiale\nNummer=1\n");
            var mandant = Path.Combine(_alt, "Mandanten", "1");
            AlteInstallation(mandant, Path.Combine(mandant, "Reports", "InUse"));
            return mandant;
        }

        /// <summary>
        /// settings.ini, eine Druckvorlage im Format des List-&amp;-Label-Stand-ins und einen Artikelordner.
        /// </summary>
        private static void AlteInstallation(string wurzel, string vorlagenOrdner)
        {
            Directory.CreateDirectory(vorlagenOrdner);
            Directory.CreateDirectory(Path.Combine(wurzel, "Artikel"));
            File.WriteAllText(Path.Combine(wurzel, "Artikel", "info.txt"), "Artikeldaten");
            File.WriteAllText(Path.Combine(wurzel, "settings.ini"), "[Network]\nInUse=0\n");
            // The template is written in ISO-8859-1 because it contains ß and «» characters, and
            // PruefeVorlage reads it back with the same encoding. Its footer label
            // "Zahlungsbedingung: " and the expression "BetreffText + BetreffNummer" are the parts
            // the migration is expected to rewrite.
            File.WriteAllText(Path.Combine(vorlagenOrdner, "Druckvorlage13.lst"),
                "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\n<Project><Objects><ObjectReportContainer><Name>Artikelliste</Name><SubItems><SubItemTable>" +
                "<TableId>Positionen</TableId><Lines><Header /><Data /><Footer><TableLineFooter><Name>Fuß</Name><Fields>" +
                "<TableFieldRtf><Contents>Zahlungsbedingung: «Zahlungsbedingungen»</Contents><Width>80000</Width></TableFieldRtf>" +
                "</Fields></TableLineFooter></Footer></Lines></SubItemTable></SubItems></ObjectReportContainer>" +
                "<ObjectText><Name>Kopf</Name><Paragraphs><Paragraph><Contents>BetreffText + BetreffNummer</Contents></Paragraph></Paragraphs></ObjectText>" +
                "</Objects><Layers /></Project>\n", Encoding.GetEncoding("iso-8859-1"));
        }

        /// <summary>
        /// Eine Datenbank der Version 12: die Tabellen wie heute, dazu die alten Settings,
        /// PayReminderLogs und PaymentsReminder.
        /// </summary>
        private static void Datenbank(string datei, string kundennummer)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(datei));
            // Begins from main_leer.mdb, the current schema, and turns it back into version 12.
            // Setting, PayReminderLog and PayReminderLogPayment are dropped and replaced by
            // Settings, PayReminderLogs and PaymentsReminder, whose reminder data is stored as
            // key=value lines joined with char(10). The inserted rows are two customers (the
            // second gets kundennummer), product A-7, and invoice RE-1 for customer ID 2 with two
            // positions and one payment of 50.
            File.Copy(Path.Combine(Pfad.AppRoot, "database", "main_leer.mdb"), datei);
            Sql(datei, @"DROP TABLE Setting; DROP TABLE PayReminderLog; DROP TABLE PayReminderLogPayment;
CREATE TABLE Settings (ID INTEGER PRIMARY KEY, Section TEXT, [Key] TEXT, Val TEXT);
INSERT INTO Settings (Section, [Key], Val) VALUES ('Database', 'Version', '12'), ('Document', 'Logo', '0'), ('Document', 'OrderSubject', 'ABS-');
CREATE TABLE PayReminderLogs (ID INTEGER PRIMARY KEY, Variablen TEXT, Felder TEXT);
INSERT INTO PayReminderLogs (Variablen, Felder) VALUES ('RechnungID=1' || char(10) || 'Datum=01.03.2014' || char(10) || 'Mahnstufe=1' || char(10) || 'Mahnspesen=5,00' || char(10) || 'Verzugszinsen=1,25', 'Betrag=20,50' || char(10) || 'Datum=05.03.2014');
CREATE TABLE PaymentsReminder (ID INTEGER PRIMARY KEY, Typ TEXT, Bezeichnung TEXT, Vortext TEXT, Bedingungen TEXT, Frist INTEGER, Mahnspesen DECIMAL(24,6), Verzugszinsen DECIMAL(24,6));
INSERT INTO PaymentsReminder (Typ, Bezeichnung, Vortext, Bedingungen, Frist, Mahnspesen, Verzugszinsen) VALUES ('1', 'Erste Mahnung', 'Leider', NULL, 14, 5, 1.25);
INSERT INTO Customer (Nummer) VALUES ('K-1000'), ('" + kundennummer + @"');
INSERT INTO Product (CodeNr, Name, StockTot) VALUES ('A-7', 'Schraube', 12.5);
INSERT INTO DokumentRechnung (Betreff, Datum, Status, ID_Customer, KundeName, SummeNetto, SummeBrutto) VALUES ('RE-1', '2014-02-01 00:00:00', 3, 2, 'Muster GmbH', 100, 120);
INSERT INTO DokumentRechnungPosition (ID_DokumentRechnung, ID_Product, PosIndex, Menge, EinzelpreisNetto, MwStProzent) VALUES (1, 1, 1, 2, 40, 20), (1, 1, 2, 1, 20, 20);
INSERT INTO Payment (ID_DokumentRechnung, Datum, Betrag) VALUES (1, '2014-02-10 00:00:00', 50);");
        }

        /// <summary>
        /// Checks one migrated database. The Kundennummer and Artikelnummer counters must equal the
        /// last numbers present in the old data (the second customer and A-7). Logo '0' must become
        /// "False". The default template must be Druckvorlage13.lst.
        /// </summary>
        private static void PruefeDatenbank(string wurzel, string kundennummer)
        {
            var datei = Paths.DatabaseDatei.GetPathWithAnotherRoot(wurzel);
            Assert.Equal("26", Sql(datei, "SELECT Val FROM Setting WHERE Section = 'Database' AND [Key] = 'Version'"));
            Assert.Equal("2", Sql(datei, "SELECT COUNT(*) FROM Customer"));
            Assert.Equal(kundennummer, Sql(datei, "SELECT Val FROM Setting WHERE Section = 'Nummernkreis' AND [Key] = 'Kundennummer'"));
            Assert.Equal("A-7", Sql(datei, "SELECT Val FROM Setting WHERE Section = 'Nummernkreis' AND [Key] = 'Artikelnummer'"));
            Assert.Equal("RE-1", Sql(datei, "SELECT Betreff FROM DokumentRechnung"));
            Assert.Equal("2", Sql(datei, "SELECT COUNT(*) FROM DokumentRechnungPosition"));
            Assert.Equal("50", Sql(datei, "SELECT Betrag FROM Payment"));
            Assert.Equal("False", Sql(datei, "SELECT Val FROM Setting WHERE Section = 'Document' AND [Key] = 'Logo'"));
            Assert.Equal("ABS-", Sql(datei, "SELECT Val FROM Setting WHERE Section = 'Document' AND [Key] = 'OrderSubject'"));
            Assert.Equal("Druckvorlage13.lst", Sql(datei, "SELECT Val FROM Setting WHERE Section = 'Document' AND [Key] = 'Standardvorlage'"));
            // The PaymentsReminder row with Typ '1' becomes section Mahnstufe1. Its keys sorted
            // alphabetically (Bezeichnung, Frist, Mahnspesen) give "Erste Mahnung|14|5".
            Assert.Equal("Erste Mahnung|14|5", Sql(datei, "SELECT group_concat(Val, '|') FROM (SELECT Val FROM Setting WHERE Section = 'Mahnstufe1' AND [Key] IN ('Bezeichnung', 'Frist', 'Mahnspesen') ORDER BY [Key])"));
            // Parsed from the Variablen text of the old log: RechnungID=1, Mahnstufe=1 and
            // Mahnspesen=5,00 give "1|1|5".
            Assert.Equal("1|1|5", Sql(datei, "SELECT ID_DokumentRechnung || '|' || Mahnstufe || '|' || Mahnspesen FROM PayReminderLog"));
            // "Betrag=20,50" is written with a decimal comma and must arrive as the number 20.5,
            // which Sql prints in invariant culture.
            Assert.Equal("20.5", Sql(datei, "SELECT Betrag FROM PayReminderLogPayment"));
            Assert.Equal("Standardkasse", Sql(datei, "SELECT Name FROM KassenbuchKasse"));
        }

        private static void PruefeVorlage(string datei)
        {
            // The converted template must contain the new objects Mahnung and Mahnbetreff, and the
            // payment-terms field must be replaced by the Cond expression. Neither the old label
            // text nor the old subject expression may remain.
            var text = File.ReadAllText(datei, Encoding.GetEncoding("iso-8859-1"));
            Assert.Contains("<Name>Mahnung</Name>", text);
            Assert.Contains("<Name>Mahnbetreff</Name>", text);
            Assert.Contains("«Cond(Skonto<>\"\",Skonto + \"¶\",\"\")»«Zahlungsbedingungen»", text);
            Assert.DoesNotContain("Zahlungsbedingung: ", text);
            Assert.DoesNotContain("BetreffText + BetreffNummer", text);
        }

        private static string Sql(string datei, string sql)
        {
            // Opens a new connection for each call. ExecuteScalar returns the first column of the
            // first row, and a command may contain several statements, as Datenbank uses.
            // Convert.ToString with the invariant culture prints decimals with a point and turns
            // null or DBNull into an empty string.
            using (var verbindung = new SqliteConnection("Data Source=" + datei))
            {
                verbindung.Open();
                using (var befehl = new SqliteCommand(sql, verbindung))
                    return Convert.ToString(befehl.ExecuteScalar(), System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}

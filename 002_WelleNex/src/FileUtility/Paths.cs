/*
 * Resolves the program's files and folders against a switchable root. Root defaults to the program
 * folder and can be set to another folder. Each Pfad holds a relative path and a network flag.
 * AbsoluterPfad joins the relative path to the network path, or to Root when there is none. The
 * network path is used only if the element has the flag and settings.ini under Root has InUse "1"
 * and a non-empty Path. Ordner and Datei supply the directory and file operations, and Paths holds
 * the shared instances. Root is static and read on every access, so setting it redirects every
 * instance at once.
 */
using System;
using System.IO;
using WelleNex.Einstellungen;

namespace WelleNex.FileUtility
{
    /// <summary>
    /// Ein Ordner oder eine Datei des Programms, relativ zu einer umschaltbaren Wurzel. Die Wurzel
    /// ist der Programmordner oder der Ordner des gewählten Mandanten.
    /// </summary>
    public abstract class Pfad
    {
        /// <summary>
        /// Null means no root has been set, and Root then falls back to AppRoot. Assigning null to
        /// Root restores that fallback.
        /// </summary>
        private static string _root;

        private readonly string _relativerPfad;

        private readonly bool _netzwerkabhaengig;

        protected Pfad(string relativerPfad, bool netzwerkabhaengig)
        {
            _relativerPfad = relativerPfad;
            _netzwerkabhaengig = netzwerkabhaengig;
        }

        /// <summary>
        /// Der Ordner, in dem das Programm liegt.
        /// </summary>
        public static string AppRoot
        {
            // BaseDirectory normally ends with a separator, so it is trimmed for a uniform root.
            // For example, "C:\App\" becomes "C:\App".
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
        }

        /// <summary>
        /// Die Wurzel, gegen die AbsoluterPfad aufgelöst wird; ohne Wert der Programmordner.
        /// </summary>
        public static string Root
        {
            get { return _root ?? AppRoot; }
            set { _root = value; }
        }

        public string Name
        {
            // This is the last segment of the relative path. "database\main.mdb" gives "main.mdb",
            // and the folder "Reports\InUse" gives "InUse".
            get { return Path.GetFileName(_relativerPfad); }
        }

        /// <summary>
        /// Der Pfad unter der Wurzel; im Netzwerkbetrieb (settings.ini der Wurzel: [Network] InUse=1
        /// und Path) liegen netzwerkabhängige Elemente unter dem Netzwerkpfad.
        /// </summary>
        public string AbsoluterPfad
        {
            // The ini is read only for network-dependent elements, and it is re-read on each
            // access. When Netzwerkpfad returns null, the path falls back to Root, so local
            // operation needs no settings.
            get { return GetPathWithAnotherRoot((IsNetworkDependent() ? Netzwerkpfad() : null) ?? Root); }
        }

        private static string Netzwerkpfad()
        {
            // The ini is always taken from the current Root, never from a network path. Each root,
            // and so each mandant, therefore carries its own network switch.
            var settings = new IniReader(Paths.SettingsDatei.GetPathWithAnotherRoot(Root));
            var pfad = settings.GetSetting("Network", "Path");
            // With InUse=1 and Path="\\srv\daten", this returns "\\srv\daten". With InUse=0, a
            // missing key or an empty Path, it returns null.
            return settings.GetSetting("Network", "InUse") == "1" && !String.IsNullOrEmpty(pfad) ? pfad : null;
        }

        public string GetPathWithAnotherRoot(string root)
        {
            return Path.Combine(root, _relativerPfad);
        }

        /// <summary>
        /// Liegt im Netzwerkbetrieb auf dem gemeinsamen Netzwerkpfad statt im lokalen Ordner.
        /// </summary>
        public bool IsNetworkDependent()
        {
            return _netzwerkabhaengig;
        }

        public abstract bool Exists();

        public abstract void Delete();

        public abstract void Create();

        /// <summary>
        /// Kopiert dasselbe Element aus der Wurzel oldRoot in die aktuelle Wurzel, oder in
        /// mandantenPath, wenn angegeben; mit customName unter diesem Namen.
        /// </summary>
        public void CopyFrom(string oldRoot, string mandantenPath, string customName)
        {
            // Both source and target are resolved directly against the given roots, without the
            // network path. With customName "alt.mdb", "database\main.mdb" is copied to "<target
            // root>\database\alt.mdb".
            var ziel = GetPathWithAnotherRoot(mandantenPath ?? Root);
            if (customName != null)
                ziel = Path.Combine(Path.GetDirectoryName(ziel), customName);
            Kopiere(GetPathWithAnotherRoot(oldRoot), ziel);
        }

        protected abstract void Kopiere(string quelle, string ziel);
    }

    public class Ordner : Pfad
    {
        public Ordner(string relativerPfad, bool netzwerkabhaengig = false)
            : base(relativerPfad, netzwerkabhaengig)
        {
        }

        public override bool Exists()
        {
            return Directory.Exists(AbsoluterPfad);
        }

        public override void Delete()
        {
            // The delete is recursive, so the folder goes with all its content. Directory.Delete
            // throws if the folder is missing.
            Directory.Delete(AbsoluterPfad, true);
        }

        public override void Create()
        {
            Directory.CreateDirectory(AbsoluterPfad);
        }

        protected override void Kopiere(string quelle, string ziel)
        {
            DirectoryCopy.Copy(quelle, ziel, true);
        }
    }

    public class Datei : Pfad
    {
        public Datei(string relativerPfad, bool netzwerkabhaengig = false)
            : base(relativerPfad, netzwerkabhaengig)
        {
        }

        public override bool Exists()
        {
            return File.Exists(AbsoluterPfad);
        }

        public override void Delete()
        {
            File.Delete(AbsoluterPfad);
        }

        public override void Create()
        {
            // The parent folder is created first so that File.Create does not fail on a missing
            // directory.
            Directory.CreateDirectory(Path.GetDirectoryName(AbsoluterPfad));
            // File.Create empties an existing file. Dispose releases the handle at once so the
            // file is not kept locked.
            File.Create(AbsoluterPfad).Dispose();
        }

        protected override void Kopiere(string quelle, string ziel)
        {
            // The target folder may not exist yet under the new root, for example in a fresh
            // mandant folder.
            Directory.CreateDirectory(Path.GetDirectoryName(ziel));
            // Overwrite is on, so an existing file at the target is replaced.
            File.Copy(quelle, ziel, true);
        }
    }

    /// <summary>
    /// Verzeichnis aller Ordner und Dateien des Programms.
    /// </summary>
    public static class Paths
    {
        public static readonly Datei SettingsDatei = new Datei("settings.ini");
        public static readonly Datei MandantenSettingsDatei = new Datei("mandanten.ini");
        public static readonly Datei LogDatei = new Datei("WelleNex.log");
        public static readonly Datei ColumnSettingsDatei = new Datei("columns.ini");
        public static readonly Datei EmailAccountDatei = new Datei("account.xml");
        public static readonly Datei StatsDatei = new Datei("stats.ini");
        public static readonly Datei WelleNexUpdateDatei = new Datei("WelleNexUpdate.exe");

        /// <summary>
        /// Elements created with true move to the network path in network mode.
        /// DatabaseOptimizeTempDatei has no flag, so it stays under Root\database even when
        /// main.mdb lies on the network.
        /// </summary>
        public static readonly Ordner DatabaseOrdner = new Ordner("database", true);
        public static readonly Datei DatabaseDatei = new Datei(Path.Combine("database", "main.mdb"), true);
        public static readonly Datei DatabaseOptimizeTempDatei = new Datei(Path.Combine("database", "optimize.tmp"));

        /// <summary>
        /// Only the Netzwerk report folder and the two .lst files in it follow the network path.
        /// InUse, Lokal and MeinLogo.jpg always stay under Root.
        /// </summary>
        public static readonly Ordner ReportsInUseOrdner = new Ordner(Path.Combine("Reports", "InUse"));
        public static readonly Ordner ReportsOrdnerLokal = new Ordner(Path.Combine("Reports", "Lokal"));
        public static readonly Ordner ReportsOrdnerNetzwerk = new Ordner(Path.Combine("Reports", "Netzwerk"), true);
        public static readonly Datei DetailCustomerListDatei = new Datei(Path.Combine("Reports", "Netzwerk", "Detail-Kunde.lst"), true);
        public static readonly Datei MainReportDatei = new Datei(Path.Combine("Reports", "Netzwerk", "Druckvorlage13.lst"), true);

        public static readonly Ordner ArtikelOrdner = new Ordner("Artikel", true);
        public static readonly Ordner ArtikelbilderOrdner = new Ordner("Artikelbilder", true);
        public static readonly Ordner EingangsrechnungenOrdner = new Ordner("Eingangsrechnungen", true);
        public static readonly Ordner MitarbeiterBilderOrdner = new Ordner("Mitarbeiterbilder", true);
        public static readonly Ordner BriefeOrdner = new Ordner("Briefe", true);
        public static readonly Datei BriefdatenDatei = new Datei(Path.Combine("Briefe", "briefdaten.xml"), true);
        public static readonly Ordner NewsletterOrdner = new Ordner("Newsletter", true);
        public static readonly Ordner TeamworkOrdner = new Ordner("Teamwork", true);
        public static readonly Ordner TextbausteineOrdner = new Ordner("Textbausteine", true);
        public static readonly Ordner VorlagenOrdner = new Ordner("Vorlagen", true);

        /// <summary>
        /// Mandanten, backup and temp folders have no network flag and are always resolved under
        /// Root.
        /// </summary>
        public static readonly Ordner MandantenOrdner = new Ordner("Mandanten");
        public static readonly Ordner BackupOrdner = new Ordner("Backup");
        public static readonly Ordner BackupTempOrdner = new Ordner(Path.Combine("Temp", "Backup"));
        public static readonly Ordner KnBackupTempOrdner = new Ordner(Path.Combine("Temp", "KnBackup"));
        public static readonly Ordner RestoreTempOrdner = new Ordner(Path.Combine("Temp", "Restore"));
        public static readonly Ordner PdfTempOrdner = new Ordner(Path.Combine("Temp", "Pdf"));
        public static readonly Ordner MailTempOrdner = new Ordner(Path.Combine("Temp", "Mail"));
        public static readonly Ordner ReportsTempOrdner = new Ordner(Path.Combine("Temp", "Reports"));
        public static readonly Datei ReportsInUseMeinLogo = new Datei(Path.Combine("Reports", "InUse", "MeinLogo.jpg"));
    }
}

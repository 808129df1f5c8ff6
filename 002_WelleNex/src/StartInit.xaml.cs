/*
 * Runs the whole program start inside the constructor and then hands over to the main Start
 * window. When not in Kbo3 mode it first checks free space on the system drive, launches the
 * updater and makes sure the reporting DLLs are present. It then applies the theme and UI language
 * from the settings ini, loads the database, settings and permissions while the splash screen
 * reports progress, may show the Mirage dialog, and asks for a country if none is set. Failed
 * checks end the process directly through Environment.Exit or App.Shutdown.
 */
namespace WelleNex
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Net;
    using System.Reflection;
    using System.Threading;

    using WelleNex.Common;
    using WelleNex.Common.SplashScreen;
    using WelleNex.Credentials;
    using WelleNex.DbModel.DAL;
    using WelleNex.DbModel.DBUpdate;
    using WelleNex.Einstellungen;
    using WelleNex.Extensions;
    using WelleNex.Extensions.ElementState;
    using WelleNex.FileUtility;
    using WelleNex.Mirage;

    using MessageBox = System.Windows.MessageBox;
    using Setting = WelleNex.Einstellungen.Setting;
    using System.Globalization;

    public partial class StartInit : WellenexWindow
    {
        /// <summary>
        /// Language chosen in the ini file (section GUI, key SPRACHE); both language properties
        /// below read it through Val.
        /// </summary>
        private readonly Setting _spracheGewaehlt = new Setting(
            "GUI",
            "SPRACHE",
            Setting.Source.IniFile,
            Setting.ValueType.String);

        /// <summary>
        /// Close near the end does not dispose this window: the base class's Closing handler
        /// cancels the close and only hides it, so the object stays alive while the Start window is
        /// shown.
        /// </summary>
        public StartInit()
        {
            CommonCode.StartStoppUhr.Start();

            if (!CommonCode.IsKbo3)
                PruefeFreieRessourcen();

            // Registered before any window content exists, so clicks on Buttons in every window
            // created later are counted as well.
            EventManager.RegisterClassHandler(typeof(Button), ButtonBase.ClickEvent, new RoutedEventHandler(Button_Click));

            if (!CommonCode.IsKbo3)
            {
                Check4Updates();
                CheckLl20Good();
            }

            // InitSprache runs before LoadStatics so the chosen UI culture is already in place
            // when LoadStatics shows its localized messages.
            InitializeComponent();

            InitTheme();

            InitSprache();

            LoadStatics();

            if (!CommonCode.IsKbo3)
            {
                MirageStart mirageStart = new MirageStart();

                if (mirageStart.ShowMirage)
                {
                    // The splash is closed first so it does not stay over the modal dialog.
                    Splasher.CloseSplash();
                    mirageStart.ShowDialog();
                }
            }

            // Runs after LoadStatics, because the country comes from the settings that LoadStatics
            // refreshes.
            CountrySelection();

            Close();
            Start.Instance.Show();
        }

        /// <summary>
        /// Only a value that bool.TryParse accepts as true, such as "True" or "true", enables the
        /// customer extra info; a missing value, "1" or "false" leaves the flag as it is.
        /// </summary>
        private void LadeComingSoonZusatzpakete()
        {
            Setting kundenZusatzAnzeige = new Setting(
                "DEMOOPTIONEN",
                "KUNDENZUSATZINFO",
                Setting.Source.IniFile,
                Setting.ValueType.String);

            if (CommonCode.IsKbo3)
                return;

            bool kundenZusatzAnzeigeBool;

            if (bool.TryParse(kundenZusatzAnzeige.Val, out kundenZusatzAnzeigeBool))
                if (kundenZusatzAnzeigeBool)
                    CredentialManager.Credential.KundenZusatzinfo.Aktiv = true;
        }

        /// <summary>
        /// The system drive root comes from the system directory, e.g. "C:\Windows\system32" gives
        /// "C:\", which matches DriveInfo.Name of that drive. Free space is converted to MB:
        /// 52,428,800 bytes / 1024 / 1024 = 50, which passes. If no drive matches, the value stays
        /// 0 and the warning is shown.
        /// </summary>
        private static void PruefeFreieRessourcen()
        {
            var systemLaufwerk = Path.GetPathRoot(Environment.SystemDirectory);
            var drives = DriveInfo.GetDrives();
            var freierSpeicherPlatz = 0.0;
            foreach (var di in drives.Where(di => di.Name == systemLaufwerk))
            {
                freierSpeicherPlatz = (di.AvailableFreeSpace / 1024f) / 1024d;
            }

            if (freierSpeicherPlatz >= 50)
            {
                return;
            }

            string serverName;
            // Maps known machine names to a display name for the message; any other machine gets a
            // generic label.
            switch (Environment.MachineName)
            {
                case "srv1.example": serverName = "Server 1"; break;
                case "srv2.example": serverName = "Server 2"; break;
                case "srv3.example": serverName = "Server 3"; break;
                default: serverName = "Server (nicht ermittelbar)"; break;
            }
            string warnMessage = "Auf " + serverName + " ist ein Speicherplatzproblem aufgetreten.\n";

            MessageBox.Show(warnMessage + (CommonCode.IsKbo3 ? "Der technische Support wird sich umgehend darum kümmern" : ("Der freie Speicherplatz beträgt: " + freierSpeicherPlatz + "MB.\n")));

            App.Shutdown();
        }

        /// <summary>
        /// With no country stored, the splash is closed and the country dialog is shown modally
        /// before startup continues.
        /// </summary>
        private void CountrySelection()
        {
            if (!InitCountry())
            {
                Splasher.CloseSplash();
                Settings.MeineFirma.Start.Instance.ShowDialog();
            }
        }

        /// <summary>
        /// Counts clicks per button in the statistics ini under the key
        /// "UID:&lt;Uid&gt;|Name:&lt;Name&gt;", e.g. Uid "" and Name "btnOk" give
        /// "UID:|Name:btnOk". The read-increment-write runs on a BackgroundWorker with the key
        /// passed as its argument, so the click itself is not delayed.
        /// </summary>
        private static void Button_Click(object sender, RoutedEventArgs e)
        {
            var worker = new BackgroundWorker();
            string buttonUidAndName;
            worker.DoWork += (o, args) =>
                {
                    try
                    {
                        var iniReader = new IniReader(Paths.StatsDatei.AbsoluterPfad);
                        buttonUidAndName = args.Argument as string;

                        string anzahlClicks = iniReader.GetSetting("ButtonClickStatistics", buttonUidAndName);

                        // A missing value stays 0 and is written as 1; an unparsable value such as
                        // "abc" is reset to 0 and also becomes 1; "4" becomes 5.
                        int anzahlClicksParsed = 0;
                        if (!string.IsNullOrEmpty(anzahlClicks) && !int.TryParse(anzahlClicks, out anzahlClicksParsed))
                            anzahlClicksParsed = 0;

                        iniReader.AddSetting(
                            "ButtonClickStatistics",
                            buttonUidAndName,
                            (++anzahlClicksParsed).ToString());
                        iniReader.SaveSettings();
                    }
                    catch (Exception)
                    {
                    }
                };

            // Senders that are not Buttons are ignored and no worker is started.
            var button = sender as Button;
            if (button == null) return;
            buttonUidAndName = "UID:" + button.Uid + "|Name:" + button.Name;

            worker.RunWorkerAsync(buttonUidAndName);
        }

        /// <summary>
        /// A theme name such as "Green" replaces the application resources with
        /// "/WelleNex2015;component/_Themes/Green.xaml". Without a Theme/Name entry, Blue.xaml is
        /// merged into the existing resources instead of replacing them.
        /// </summary>
        public void InitTheme()
        {
            var iniReader = new IniReader(Paths.SettingsDatei.AbsoluterPfad);

            string theme = iniReader.GetSetting("Theme", "Name");

            if (theme != null)
                Application.Current.Resources.Source = new Uri("/WelleNex2015;component/_Themes/" + theme + ".xaml", UriKind.RelativeOrAbsolute);
            else
            {
                var dict = new ResourceDictionary { Source = new Uri("/WelleNex2015;component/_Themes/Blue.xaml", UriKind.Relative) };
                Application.Current.Resources.MergedDictionaries.Add(dict);
            }
        }

        /// <summary>
        /// The early return keeps the current culture when the ini value is not one of the three
        /// known languages.
        /// </summary>
        private void InitSprache()
        {
            if (!IniSettingIstGueltigeSprache)
                return;

            switch (SpracheGewaehlt)
            {
                case "Deutsch": Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE", false); break;
                case "English": Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US", false); break;
                case "Türkçe": Thread.CurrentThread.CurrentUICulture = new CultureInfo("tr-TR", false); break;
                default: break;
            }

            // Number formatting is taken from the regional culture, so texts follow the chosen
            // language while numbers keep the regional format.
            Thread.CurrentThread.CurrentUICulture.NumberFormat = Thread.CurrentThread.CurrentCulture.NumberFormat;
        }

        /// <summary>
        /// Falls back to "Deutsch" whenever the ini value is not valid.
        /// </summary>
        private string SpracheGewaehlt
        {
            get
            {
                if (!IniSettingIstGueltigeSprache)
                    return "Deutsch";

                return _spracheGewaehlt.Val;
            }
        }

        /// <summary>
        /// Case-sensitive: only "Deutsch", "English" and "Türkçe" are accepted, so "english" counts
        /// as invalid.
        /// </summary>
        private bool IniSettingIstGueltigeSprache
        {
            get
            {
                string iniSettingLanguage = _spracheGewaehlt.Val;
                return !string.IsNullOrEmpty(iniSettingLanguage) && 
                        (iniSettingLanguage.Equals("Deutsch") ||
                        iniSettingLanguage.Equals("English") ||
                        iniSettingLanguage.Equals("Türkçe"));
            }
        }

        private static bool InitCountry()
        {
            return !string.IsNullOrEmpty(Einstellungen.Settings.Instance.Country);
        }

        /// <summary>
        /// Every branch where the database file is missing ends the process, so the steps from the
        /// splash onward only run with an existing database file. Progress messages report 0, 17,
        /// 34, 51, 68 and 100 percent in that order.
        /// </summary>
        private void LoadStatics()
        {
            // A dialog for choosing the client is shown first whenever it is marked open.
            var mStart = Settings.MandantenStart.Instance;

            if (mStart.Open)
                mStart.ShowDialog();

            var localNetworkExists = false;
            if (!Paths.DatabaseDatei.Exists())
            {
                // Ini nicht vorhanden, erstellen
                if (!Paths.SettingsDatei.Exists())
                {
                    // Creates an empty settings ini so the IniReader below has a file to read.
                    Paths.SettingsDatei.Create();
                }

                var iniReader = new IniReader(Paths.SettingsDatei.AbsoluterPfad);

                // Only the exact value "1" counts as network use.
                localNetworkExists = iniReader.GetSetting("Network", "InUse") == "1";
                if (localNetworkExists)
                {
                    // wurde im lokalen Netzwerk nicht gefunden
                    string messageString = _Resources.Languages.Strings.DIE_DATENBANK_WURDE_NICHT_GEFUNDEN_NETZWERK_USW;
                    messageString += Environment.NewLine + _Resources.Languages.Strings.ERWARTETE_PFAD_DATENBANK
                                     + Paths.DatabaseDatei.AbsoluterPfad;
                    MessageBoxResult result = MessageBox.Show(
                        messageString,
                        _Resources.Languages.Strings.NEUSTART_ERFORDERLICH,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question);

                    // Yes stores InUse=0 so the next start does not expect a network drive, starts
                    // a new instance of this executable and exits the current one; No only exits.
                    if (result == MessageBoxResult.Yes)
                    {
                        // Sagt dem Programm, dass beim nächsten Start kein Netzlaufwerk vorhanden sein muss
                        iniReader.AddSetting("Network", "InUse", "0");
                        iniReader.SaveSettings();
                        Process.Start(Assembly.GetExecutingAssembly().Location);
                        Environment.Exit(0);
                    }
                    else
                    {
                        Environment.Exit(0);
                    }
                }
                else
                {
                    MessageBox.Show(_Resources.Languages.Strings.ACHTUNG_DIE_WELLENEX_DATENBANK_WURDE_NICHT_GEFUNDEN, _Resources.Languages.Strings.DATENBANK_NICHT_GEFUNDEN);
                    Environment.Exit(0);
                }
            }
            else
            {
                var iniReader = new IniReader(Paths.SettingsDatei.AbsoluterPfad);

                localNetworkExists = iniReader.GetSetting("Network", "InUse") == "1";
            }

            Splasher.Splash = new Common.SplashScreen.SplashScreen();
            Splasher.ShowSplash();

            MessageListener.Instance.ReceiveMessage("Prüfe aktuelle Version", 0);

            int dbVersion;
            try
            {
                // The version query is tried a second time if the first attempt throws; only when
                // both fail is the user told and the start aborted.
                dbVersion = DalBase.SQL_get_int("SELECT [Val] FROM Setting WHERE [Section] = 'Database' AND [Key] = 'Version'");
            }
            catch
            {
                try
                {
                    dbVersion = DalBase.SQL_get_int("SELECT [Val] FROM Setting WHERE [Section] = 'Database' AND [Key] = 'Version'");
                }
                catch (Exception)
                {
                    MessageBox.Show(_Resources.Languages.Strings.UNGUELTIGE_DATENBANK_ODER_KEINE_LESEBERECHTIGUNG);
                    App.Shutdown();
                    // The return is also needed because dbVersion has no value on this path.
                    return;
                }
            }

            //Wenn Datenbank älter als 12 (09.02.2015) ist, kann nicht upgedated werden
            if (dbVersion <= 12)
            {
                MessageBox.Show(localNetworkExists
                                    ? _Resources.Languages.Strings.ALTE_ODER_UNBEKANNTE_NETZWERKDATENBANK_MIGRATION
                                    : _Resources.Languages.Strings.UNGUELTIGE_DATENBANK_ODER_KEINE_LESEBERECHTIGUNG);
                App.Shutdown();

                return;
            }

            // Older databases are upgraded from their own version, e.g. version 14 with current 16
            // is updated; a database newer than this program, e.g. 17, ends the process.
            if (dbVersion < SelsaVan.DBUpdate.DbUpdateInfo.CurrentDatabaseVersion)
            {
                bool noError = DatabaseUpdater.StartupDatabaseUpdate(Paths.DatabaseDatei.AbsoluterPfad, dbVersion);

                if (!noError)
                {
                    MessageBox.Show(_Resources.Languages.Strings.FEHLER_BEI_EINEM_DATENBANKUPDATE);
                    Environment.Exit(0);
                }
            }
            else if (dbVersion > SelsaVan.DBUpdate.DbUpdateInfo.CurrentDatabaseVersion)
            {
                MessageBox.Show(Properties.Resources.WELLENEX_AELTER_ALS_DBVERSION);
                Environment.Exit(0);
            }

            MessageListener.Instance.ReceiveMessage("Lade Länderspezifische Einstellungen", 17);
            //Spaltenstruckturen laden
            using (
                Stream stream = File.Open(
                    Paths.ColumnSettingsDatei.AbsoluterPfad,
                    FileMode.OpenOrCreate,
                    FileAccess.Read,
                    FileShare.Read))
            {
                ElementStateOperations.Load(stream);
            }

            try
            {
                // A failure while switching to the Swiss culture is only logged, so startup goes
                // on.
                if (CommonCode.IsKbo3 && Einstellungen.Settings.Instance.Country == "Schweiz")
                {
                    CommonCode.SetCurrentCulture("de-CH");
                }
            }
            catch (Exception err)
            {
                Logger.Error(err.StackTrace, "");
            }

            MessageListener.Instance.ReceiveMessage("Alle Einstellungen werden geladen", 34);
            Einstellungen.Settings.Instance.RefreshAllSettings();

            // An empty ClearType setting is stored as "0".
            if (StartSettings.Instance.UseCleartype == "")
                StartSettings.Instance.UseCleartype = "0";

            MessageListener.Instance.ReceiveMessage("Berechtigungen werden geladen", 51);

            // Credentials are initialised before the extra packages and the personal view, and
            // before LadeComingSoonZusatzpakete sets its flag on that credential.
            CredentialManager.Init();
            CredentialManager.Credential.InitialisiereZusatzpakete();
            CredentialManager.GuiRechte.InitialisierePersoenlicheAnsicht();

            LadeComingSoonZusatzpakete();

            MessageListener.Instance.ReceiveMessage("Rendern der Startoberfläche", 68);
            // The one before Close
            // ReSharper disable once NotAccessedVariable
            var start = Start.Instance;

            MessageListener.Instance.ReceiveMessage(_Resources.Languages.Strings.FERTIG, 100);
        }

        /// <summary>
        /// Launches the updater without waiting for it; if it cannot start, the error is logged and
        /// the user is pointed to the application root.
        /// </summary>
        private void Check4Updates()
        {
            try
            {
                var autoUpdateProcessInfo = new ProcessStartInfo { FileName = Paths.WelleNexUpdateDatei.AbsoluterPfad };
                Process.Start(autoUpdateProcessInfo);
            }
            catch (Exception err)
            {
                Logger.Error(err.StackTrace, "");
                MessageBox.Show(_Resources.Languages.Strings.KONNTE_UPDATER_NICHT_STARTEN_UEBERPRUEFEN_ETC_AUF_X + Pfad.AppRoot);
            }
        }

        private void CheckLl20Good()
        {
            try
            {
                string appRoot = Pfad.AppRoot;

                string pathFile = appRoot + "\\combit.ListLabel20.dll";
                if (File.Exists(pathFile))
                {
                    //Neue Version von LL19 ist nun LL20
                    var versionInfo = FileVersionInfo.GetVersionInfo(pathFile);

                    if (versionInfo.FileVersion != "20.0.0.0")
                        CopyLl20Good(appRoot);
                }
                else
                    CopyLl20Good(appRoot);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
        }

        /// <summary>
        /// With a local LL20Good folder, every file in it is copied into the application root,
        /// overwriting existing files. Otherwise the zip is downloaded if not yet present,
        /// extracted into the root, and CheckLl20Good runs again to retest the version; a zip left
        /// from an earlier attempt is reused without a new download.
        /// </summary>
        private void CopyLl20Good(string rootPath)
        {
            var ll20GoodDir = rootPath + "\\LL20Good";
            if (Directory.Exists(ll20GoodDir))
            {
                foreach (string file in Directory.GetFiles(ll20GoodDir))
                {
                    File.Copy(file, Path.Combine(rootPath, Path.GetFileName(file)), true);
                }
            }
            else
            {
                //Download von LL DLLs
                try
                {
                    if (!File.Exists(rootPath + "\\" + "LL20Good.zip"))
                    {
                        MessageBox.Show("Zusätzliche DLL Dateien müssen heruntergeladen werden,\ndamit WelleNex starten kann.\n\nBitte klicken Sie auf OK und warten Sie einen Moment.\n\nWelleNex startet automatisch ...");
                        // The download runs as the worker of a progress dialog; its sender is the
                        // BackgroundWorker, and download progress is forwarded through
                        // ReportProgress.
                        var download = new WorkerDescription(
                            delegate(object sender, DoWorkEventArgs args)
                                {
                                    WebDownloader.Download("https://update.wellenex.example/aldavel/LL20Good.zip", rootPath + "\\" + "LL20Good.zip", delegate(int progress)
                                    {
                                        ((BackgroundWorker)sender).ReportProgress(progress);
                                    });
                                },
                            "Lade zusätzliche DLL Dateien herunter.");

                        ProgressbarMessageBox pmb = new ProgressbarMessageBox(download);
                        pmb.ShowDialog();
                    }

                    // Runs for both a fresh and an already existing zip.
                    ZipFile.ExtractToDirectory(rootPath + "\\" + "LL20Good.zip", rootPath);

                    CheckLl20Good();
                }
                catch (IOException e)
                {
                    //keine Schreibberechtigung im AppRoot
                    MessageBox.Show("Keine Schreiberechte am Speicherort" + e);
                }
                catch (WebException ex)
                {
                    // A failed download is only reported; startup then continues.
                    MessageBox.Show(ex.ToString());
                }
            }
        }
    }
}

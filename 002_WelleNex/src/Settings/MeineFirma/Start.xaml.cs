/*
 * A setup window that picks which page to show first and then swaps its central area between
 * singleton wizard pages. The static constructor creates the only instance, and the private
 * constructor picks the first page. If CommonCode.IsKbo3 is set, the first page is the welcome
 * page. Otherwise older installations are searched for, and the migration check is shown if any
 * are found. SwitchContent is the single place where pages, window title and the theme step
 * buttons change, and page code reaches it through Instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using WelleNex.Extensions;
using WelleNex._Resources.Languages;
using WelleNex.Settings.MeineFirma.Unterseiten;

namespace WelleNex.Settings.MeineFirma
{
   
    /// <summary>
    /// Interaction logic for Start.xaml
    /// </summary>
    public partial class Start : WellenexWindow
    {
        /// <summary>
        /// Maps each older version found to its main.mdb path; filled only by InitMigration, so it
        /// stays null on the IsKbo3 path.
        /// </summary>
        private Dictionary<KbVersion, string> _existingVersions;
        /// <summary>
        /// Used as a scratch variable during the search; afterwards it holds the last path tried,
        /// whether or not that file exists.
        /// </summary>
        private string _databasePath;
        private bool _canConnectToNetwork;
        
        /// <summary>
        /// Runs once, on first use of the type, so the whole startup decision happens then.
        /// </summary>
        static Start()
        {
            
            Instance = new Start();
            
        }

        private Start()
        {
            InitializeComponent();

            // On this branch there is no migration search, so ExistingVersions returns null.
            if (CommonCode.IsKbo3)
            {
// ReSharper disable once PossibleNullReferenceException
                WindowState = System.Windows.WindowState.Maximized;
                SwitchContent(SwitchContentType.Willkommen);             
                return;
            }

            InitMigration();
        }

        public static Start Instance { get; private set; }

        /// <summary>
        /// Die gefundenen älteren Installationen mit dem Pfad ihrer Datenbank.
        /// </summary>
        public Dictionary<KbVersion, string> ExistingVersions
        {
            // Callers must handle null when the constructor took the IsKbo3 branch.
            get { return _existingVersions; }
        }

        /// <summary>
        /// searches for existing versions of WelleNex to copy the database name
        /// </summary>
        private void InitMigration()
        {
            // Each path below sits under the root of the drive holding Program Files, so
            // "C:\Program Files" gives root "C:\" and the first candidate "C:\WelleNex
            // GmbH\WelleNex 2008\database\main.mdb".
            _existingVersions = new Dictionary<KbVersion, string>();
            var programFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
// ReSharper disable once AssignNullToNotNullAttribute
            var rootFolder = Path.GetPathRoot(programFolder);

            _databasePath = Path.Combine(rootFolder,
                @"WelleNex GmbH\WelleNex 2008\database\main.mdb");
            if (File.Exists(_databasePath))
            {
                // Each version is probed once with its own key, so Add never meets a duplicate; a
                // missing folder simply adds nothing.
                _existingVersions.Add(KbVersion.Kb08, _databasePath);
            }

            _databasePath = Path.Combine(rootFolder,
                @"WelleNex GmbH\WelleNex 2009\database\main.mdb");
            if (File.Exists(_databasePath))
            {
                _existingVersions.Add(KbVersion.Kb09, _databasePath);
            }

            _databasePath = Path.Combine(rootFolder,
                @"WelleNex GmbH\WelleNex 2010\database\main.mdb");
            if (File.Exists(_databasePath))
            {
                _existingVersions.Add(KbVersion.Kb10, _databasePath);
            }

            _databasePath = Path.Combine(rootFolder,
                @"WelleNex GmbH\WelleNex 2011\database\main.mdb");
            if (File.Exists(_databasePath))
            {
                _existingVersions.Add(KbVersion.Kb11, _databasePath);
            }

            _databasePath =Path.Combine(rootFolder,
                @"WelleNex GmbH\WelleNex 2012\database\main.mdb");
            if (File.Exists(_databasePath))
            {
                _existingVersions.Add(KbVersion.Kb12, _databasePath);
            }

            _databasePath =Path.Combine(rootFolder,
                @"WelleNex GmbH\WelleNex 2013\database\main.mdb");
            if (File.Exists(_databasePath))
            {
                _existingVersions.Add(KbVersion.Kb13, _databasePath);
            }

            _databasePath =Path.Combine(rootFolder,
                @"WelleNex GmbH\WelleNex 2014\database\main.mdb");
            if (File.Exists(_databasePath))
            {
                _existingVersions.Add(KbVersion.Kb14, _databasePath);
            }

            // With one or more hits, say only the 2012 database, the migration check is shown
            // instead of the welcome page.
            if (_existingVersions.Count != 0)
            {
                SwitchContent(SwitchContentType.MigrationCheck);       
                return;
            }

            SwitchContent(SwitchContentType.Willkommen);       
        }

       
        /// <summary>
        /// Shows the chosen page's singleton and sets a matching title; a value not handled below
        /// leaves the previous content and title in place.
        /// </summary>
        public void SwitchContent(SwitchContentType view)
        {
            // Collapsed first so the theme step buttons show only while the Themes page is active.
            ThemesSchritte.Visibility = System.Windows.Visibility.Collapsed;
            switch (view)
            {
                case SwitchContentType.MigrationCheck:
                    ContentControlCentral.Content = MigrationCheck.Instance;
                    Title = Strings.HERZLICH_WILLKOMMEN;
                    break;
                case SwitchContentType.Themes:
                    ContentControlCentral.Content = Themes.Instance;
                    // Die Farbseite ist die der Einstellungen; ihre Schritte zeigt das Fenster selbst.
                    ThemesSchritte.Visibility = System.Windows.Visibility.Visible;
                    Title = Strings.FARBAUSWAHL;
                    break;
                case SwitchContentType.Willkommen:
                    ContentControlCentral.Content = Willkommen.Instance;
                    Title = Strings.HERZLICH_WILLKOMMEN;
                    break;
                case SwitchContentType.Land:
                    ContentControlCentral.Content = Land.Instance;
                    Title = Strings.LAENDERAUSWAHL;
                    break;
                case SwitchContentType.Firmendaten :
                    ContentControlCentral.Content = Firmendaten.Instance;
                    Title = Strings.FIRMENDATEN;
                    break;
                case SwitchContentType.Bank:
                    ContentControlCentral.Content = Bank.Instance;
                    Title = Strings.BANKDATEN ;
                    break;
                case SwitchContentType.Templates:
                    ContentControlCentral.Content = Templates.Instance;
                    Title = Strings.WAEHLEN_SIE_EINE_VORLAGE ;
                    // Refresh runs after the page is placed in the window, so it reloads each time
                    // the templates step is shown.
                    Templates.Instance.Refresh();
                    break;
                
                case SwitchContentType.Netzwerk:
                    ContentControlCentral.Content = Netzwerk.Instance;
                    Title = Strings.NETZWERK_VERWENDEN;
                    break;
                
            }
        }

   
        

        /// <summary>
        /// On the theme step, going back leads to the templates page.
        /// </summary>
        private void ButtonThemesZurueck_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SwitchContent(SwitchContentType.Templates);
        }

        /// <summary>
        /// On the theme step, going forward leads to the network page.
        /// </summary>
        private void ButtonThemesWeiter_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SwitchContent(SwitchContentType.Netzwerk);
        }

        /// <summary>
        /// Lists every page SwitchContent can show.
        /// </summary>
        public enum SwitchContentType
        {
            MigrationCheck,
            Willkommen,
            Land,
            Firmendaten,
            Bank,
            Templates,
            Themes,
            Netzwerk
        }


    }
}

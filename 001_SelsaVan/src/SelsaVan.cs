/*
 * Lets the user pick an older installation whose main.mdb was found on the Program Files drive,
 * then migrates its data on a background worker. At construction CheckDatabaseExist probes fixed
 * folders under the drive root and fills _existingVersions. RefreshUi then disables every radio
 * button that has no entry, and InitChecked checks the newest one left, which fires
 * SelectionChanged. SelectionChanged stores the choice in _selectedVersion and shows either the
 * start button (2013 and 2014) or a button that opens an online guide (older versions). Starting
 * runs DatabaseUpdater.MigrationDatabaseUpdate on the worker, whose progress callbacks drive two
 * progress bars. On success the form launches WelleNex2015.exe and ends this thread's message
 * loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using WelleNex;
using WelleNex.DbModel.DBUpdate;
using WelleNex.Einstellungen;
using WelleNex._Resources.Languages;

namespace SelsaVan
{
  public partial class SelsaVan : Form
  {
    /// <summary>
    /// Window title saved by btnMigrate_Click before it shows the running message, so
    /// fileCopyWorker_RunWorkerCompleted can put the title back.
    /// </summary>
    private string _title = "";

    /// <summary>
    /// Passes straight through to base.Text. The title swap during a migration goes through this
    /// property.
    /// </summary>
    public sealed override string Text { get => base.Text; set => base.Text = value; }

    /// <summary>
    /// Maps each version found at startup to its main.mdb path. It is filled once by
    /// CheckDatabaseExist and never refreshed. Its keys decide which radio buttons stay enabled and
    /// which paths GetSelectedVersion can return.
    /// </summary>
    private Dictionary<KbVersion, string> _existingVersions;
    /// <summary>
    /// Static, so every form instance shares it. fileCopyWorker_DoWork replaces it at the start of
    /// each run, so OverallProgress begins at 0 again.
    /// </summary>
    private static MigrationProgress _progress;
    /// <summary>
    /// btnAbbrechen_Click replaces this with a new instance through InitWorker, so any other
    /// reference to the old worker goes stale after a cancel.
    /// </summary>
    private AbortableBackgroundWorker _fileCopyWorker;
    /// <summary>
    /// Set only by CheckAndDoDatabaseUpdate. When true, the cancel button is never shown and
    /// btnAbbrechen_Click returns at once.
    /// </summary>
    private bool _isInternal;

    /// <summary>
    /// True when the 2013 settings.ini has Network/InUse equal to "1". It only changes the ready
    /// message in SelectionChanged.
    /// </summary>
    private bool _networkInUse2013;

    private bool _networkInUse2014;
    /// <summary>
    /// A key of -1 with a null path means nothing is selected. The worker derives both the program
    /// folder and the database path from Value.
    /// </summary>
    private KeyValuePair<KbVersion, string> _selectedVersion;

    /// <summary>
    /// Holds the updater's result for fileCopyWorker_RunWorkerCompleted. The constructor starts it
    /// at false, and each run overwrites it.
    /// </summary>
    private bool? _success;

    public SelsaVan()
    {
      // Order matters here. Controls must exist before RefreshUi and InitChecked touch them.
      // _existingVersions must be filled before InitChecked sets Checked, because that fires
      // SelectionChanged, which looks paths up in the dictionary.
      InitWorker();
      InitializeComponent();
      _success = false;
      CheckDatabaseExist();
      RefreshUi();
      InitChecked();
    }

    private void InitWorker()
    {
      // Progress reports and cancellation are both switched on, because ReportProgress and the
      // cancel button depend on them.
      _fileCopyWorker = new AbortableBackgroundWorker
      {
        WorkerReportsProgress = true,
        WorkerSupportsCancellation = true
      };

      _fileCopyWorker.DoWork += fileCopyWorker_DoWork;
      _fileCopyWorker.ProgressChanged += fileCopyWorker_ProgressChanged;
      _fileCopyWorker.RunWorkerCompleted += fileCopyWorker_RunWorkerCompleted;
    }

    private void CheckDatabaseExist()
    {
      // A new dictionary is created on each call, so a version removed from disk drops out if this
      // runs again.
      _existingVersions = new Dictionary<KbVersion, string>();
      // Only the drive root of Program Files is used. For "C:\Program Files" the root is "C:\", so
      // the 2013 check becomes "C:\WelleNex GmbH\WelleNex 2013\database\main.mdb".
      var programDir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
      // If the Program Files path comes back empty, "/" is used as the root for every probe.
      var pathRoot = programDir == "" ? "/" : Path.GetPathRoot(programDir);
      // Both Kb3 and Kb4 probe a "WelleNex40" folder, each under a different parent folder. A
      // single radio button, radKB4, covers the two of them.
      var checkPath = Path.Combine(pathRoot, "Programme\\WelleNex40\\database\\main.mdb");
      if (File.Exists(checkPath))
        _existingVersions.Add(KbVersion.Kb3, checkPath);

      checkPath = Path.Combine(pathRoot, "WelleNex GmbH\\WelleNex40\\database\\main.mdb");
      if (File.Exists(checkPath))
        _existingVersions.Add(KbVersion.Kb4, checkPath);

      checkPath = Path.Combine(pathRoot, "WelleNex GmbH\\WelleNex 2008\\database\\main.mdb");
      if (File.Exists(checkPath))
        _existingVersions.Add(KbVersion.Kb08, checkPath);

      checkPath = Path.Combine(pathRoot, "WelleNex GmbH\\WelleNex 2009\\database\\main.mdb");
      if (File.Exists(checkPath))
        _existingVersions.Add(KbVersion.Kb09, checkPath);

      checkPath = Path.Combine(pathRoot, "WelleNex GmbH\\WelleNex 2010\\database\\main.mdb");
      if (File.Exists(checkPath))
        _existingVersions.Add(KbVersion.Kb10, checkPath);

      checkPath = Path.Combine(pathRoot, "WelleNex GmbH\\WelleNex 2011\\database\\main.mdb");
      if (File.Exists(checkPath))
        _existingVersions.Add(KbVersion.Kb11, checkPath);

      checkPath = Path.Combine(pathRoot, "WelleNex GmbH\\WelleNex 2012\\database\\main.mdb");
      if (File.Exists(checkPath))
        _existingVersions.Add(KbVersion.Kb12, checkPath);

      // Add comes after the settings.ini read. If IniReader or GetSetting throws, Kb13 is left out
      // even though main.mdb exists, and only the stack trace is logged.
      try
      {
        checkPath = Path.Combine(pathRoot, "WelleNex GmbH\\WelleNex 2013\\database\\main.mdb");
        if (File.Exists(checkPath))
        {
          var settings = new IniReader(Path.Combine(pathRoot, "WelleNex GmbH\\WelleNex 2013\\settings.ini"));
          _networkInUse2013 = settings.GetSetting("Network", "InUse") == "1";
          _existingVersions.Add(KbVersion.Kb13, checkPath);
        }
      }
      catch (Exception exc)
      {
        Logger.Information(exc.StackTrace);
      }

      // Same pattern as 2013. A failed settings read leaves Kb14 out of the dictionary and leaves
      // _networkInUse2014 at false.
      try
      {
        checkPath = Path.Combine(pathRoot, "WelleNex GmbH\\WelleNex 2014\\database\\main.mdb");
        if (File.Exists(checkPath))
        {
          var settings = new IniReader(Path.Combine(pathRoot, "WelleNex GmbH\\WelleNex 2014\\settings.ini"));
          _networkInUse2014 = settings.GetSetting("Network", "InUse") == "1";
          _existingVersions.Add(KbVersion.Kb14, checkPath);
        }
      }
      catch (Exception exc)
      {
        Logger.Information(exc.StackTrace);
      }
    }

    /// <summary>
    /// Checks the newest enabled version, from 2014 down to 4. If none is enabled, nothing gets
    /// checked, SelectionChanged never runs, and the right-hand panel stays hidden.
    /// </summary>
    private void InitChecked()
    {
      if (radKB14.Enabled)
      {
        radKB14.Checked = true;
        return;
      }

      if (radKB13.Enabled)
        radKB13.Checked = true;
      else
      if (radKB12.Enabled)
        radKB12.Checked = true;
      else
      if (radKB11.Enabled)
        radKB11.Checked = true;
      else
          if (radKB10.Enabled)
        radKB10.Checked = true;
      else
          if (radKB09.Enabled)
        radKB09.Checked = true;
      else
          if (radKB08.Enabled)
        radKB08.Checked = true;
      else
          if (radKB4.Enabled)
        radKB4.Checked = true;
    }

    /// <summary>
    /// Only disables buttons and never re-enables them. Because _existingVersions is not refreshed,
    /// calling this again after a cancel gives the same enabled set.
    /// </summary>
    private void RefreshUi()
    {
      grpVersionen.Visible = true;
      lblSchritt2.Visible = false;
      lblHeader.Visible = false;
      // Disabled only when neither Kb3 nor Kb4 was found, since the one button stands for both.
      if (!_existingVersions.ContainsKey(KbVersion.Kb3) && !_existingVersions.ContainsKey(KbVersion.Kb4))
        radKB4.Enabled = false;

      if (!_existingVersions.ContainsKey(KbVersion.Kb08))
        radKB08.Enabled = false;

      if (!_existingVersions.ContainsKey(KbVersion.Kb09))
        radKB09.Enabled = false;

      if (!_existingVersions.ContainsKey(KbVersion.Kb10))
        radKB10.Enabled = false;

      if (!_existingVersions.ContainsKey(KbVersion.Kb11))
        radKB11.Enabled = false;

      if (!_existingVersions.ContainsKey(KbVersion.Kb12))
        radKB12.Enabled = false;

      if (!_existingVersions.ContainsKey(KbVersion.Kb13))
        radKB13.Enabled = false;

      if (!_existingVersions.ContainsKey(KbVersion.Kb14))
        radKB14.Enabled = false;

      lblAuswahl.Text = Strings.VON_WELCHER_VERSION_WOLLEN_SIE_DIE_DATEN_UEBERNEHMEN;
    }

    /// <summary>
    /// Finds the version through the checked button's Name string, so renaming a radio button in
    /// the designer silently turns its selection into "none".
    /// </summary>
    private KeyValuePair<KbVersion, string> GetSelectedVersion()
    {
      var result = new KeyValuePair<KbVersion, string>((KbVersion)(-1), null);

      var selection = new List<RadioButton> { radKB4, radKB08, radKB09, radKB10, radKB11, radKB12, radKB13, radKB14 };

      // A group box lets only one radio button be checked, so Find returns that one, or null when
      // none is checked.
      var rButton = selection.Find(x => x.Checked);
      if (rButton == null)
        return result;

      // The single "WelleNex 4" button covers both Kb3 and Kb4. If both databases exist, Kb4 wins
      // because it is assigned second.
      if (rButton.Name == "radKB4")
      {
        if (_existingVersions.ContainsKey(KbVersion.Kb3))
          result = new KeyValuePair<KbVersion, string>(KbVersion.Kb3, _existingVersions[KbVersion.Kb3]);

        if (_existingVersions.ContainsKey(KbVersion.Kb4))
          result = new KeyValuePair<KbVersion, string>(KbVersion.Kb4, _existingVersions[KbVersion.Kb4]);
      }

      // The indexer would throw KeyNotFoundException for a missing key. This relies on RefreshUi
      // having disabled each button without an entry, and InitChecked checking only enabled ones.
      if (rButton.Name == "radKB08")
        result = new KeyValuePair<KbVersion, string>(KbVersion.Kb08, _existingVersions[KbVersion.Kb08]);

      if (rButton.Name == "radKB09")
        result = new KeyValuePair<KbVersion, string>(KbVersion.Kb09, _existingVersions[KbVersion.Kb09]);

      if (rButton.Name == "radKB10")
        result = new KeyValuePair<KbVersion, string>(KbVersion.Kb10, _existingVersions[KbVersion.Kb10]);

      if (rButton.Name == "radKB11")
        result = new KeyValuePair<KbVersion, string>(KbVersion.Kb11, _existingVersions[KbVersion.Kb11]);

      if (rButton.Name == "radKB12")
        result = new KeyValuePair<KbVersion, string>(KbVersion.Kb12, _existingVersions[KbVersion.Kb12]);

      if (rButton.Name == "radKB13")
        result = new KeyValuePair<KbVersion, string>(KbVersion.Kb13, _existingVersions[KbVersion.Kb13]);

      if (rButton.Name == "radKB14")
        result = new KeyValuePair<KbVersion, string>(KbVersion.Kb14, _existingVersions[KbVersion.Kb14]);

      return result;
    }

    private void SelectionChanged()
    {
      txtSelected.Visible = true;
      lblHeader.Visible = true;
      lblSchritt2.Visible = true;
      btnMigrate.Visible = false;
      btnMigrateOld.Visible = false;
      // The sender is ignored, and every radio handler ends here. The selection is always reread
      // from the buttons.
      _selectedVersion = GetSelectedVersion();
      // Sentinel from GetSelectedVersion: the message is shown and both action buttons stay
      // hidden.
      if ((int)_selectedVersion.Key == -1)
      {
        txtSelected.Text = Strings.ES_WURDE_KEINE_DATENBANK_AUSGEWAEHLT;
        btnMigrate.Visible = false;
        btnMigrateOld.Visible = false;
        return;
      }
      else
      if ((int)_selectedVersion.Key < (int)KbVersion.Kb13)
      {
        txtSelected.Text = "Für die Datenübernahme aus einer älteren Version als WelleNex 2013 haben wir eine spezielle Anleitung für Sie erstellt.";
        btnMigrate.Visible = false;
        btnMigrateOld.Visible = true;
        return;
      }
      else
      if (_selectedVersion.Key == KbVersion.Kb13)
      {
        const string version = "2013";
        if (_networkInUse2013)
          txtSelected.Text = "WelleNex " + version + " im Netzwerk-Modus ist zur Datenübernahme bereit";
        else
          txtSelected.Text = "WelleNex " + version + " ist zur Datenübernahme bereit";
      }
      else
      if (_selectedVersion.Key == KbVersion.Kb14)
      {
        const string version = "2014";
        if (_networkInUse2014)
          txtSelected.Text = "WelleNex " + version + " im Netzwerk-Modus ist zur Datenübernahme bereit";
        else
          txtSelected.Text = "WelleNex " + version + " ist zur Datenübernahme bereit";
      }
      btnMigrate.Visible = true;
      btnMigrateOld.Visible = false;
    }

    /// <summary>
    /// Picks a source installation by folder. It expects a "database\main.mdb" beneath that folder,
    /// the same layout that fileCopyWorker_DoWork climbs back up from.
    /// </summary>
    private void btnOpen_Click(object sender, EventArgs e)
    {
      using var folderBrowser = new FolderBrowserDialog();
      folderBrowser.ShowDialog();
      // The dialog result is ignored. After a cancel SelectedPath is typically empty,
      // Directory.Exists returns false for it, and nothing changes.
      if (!Directory.Exists(folderBrowser.SelectedPath))
        return;

      var databasePath = Path.Combine(folderBrowser.SelectedPath, "database\\main.mdb");
      if (File.Exists(databasePath))
      {
        _selectedVersion = new KeyValuePair<KbVersion, string>(KbVersion.AndererMandant, databasePath);
        txtAndere.Text = databasePath;
        return;
      }

      // A folder without a database resets the selection to the -1 sentinel, so no stale path can
      // reach the worker.
      _selectedVersion = new KeyValuePair<KbVersion, string>((KbVersion)(-1), null);
      txtAndere.Text = Strings.DATENBANK_NICHT_GEFUNDEN;
      btnMigrate.Visible = false;
    }

    private void btnMandantTo_Click(object sender, EventArgs e)
    {
      using var folderBrowser = new FolderBrowserDialog();
      folderBrowser.ShowDialog();
      if (!Directory.Exists(folderBrowser.SelectedPath))
        return;

      var databasePath = Path.Combine(folderBrowser.SelectedPath, "database\\main.mdb");
      if (File.Exists(databasePath))
      {
        txtMandantSelectedTo.Text = databasePath;
        // Migrating needs a source as well; without one the button stays hidden.
        btnMigrate.Visible = _selectedVersion.Value != null;
        return;
      }

      txtMandantSelectedTo.Text = Strings.DATENBANK_NICHT_GEFUNDEN;
      btnMigrate.Visible = false;
    }

    private void btnAbbrechen_Click(object sender, EventArgs e)
    {
      if (_isInternal)
        return;

      // Abort is followed by a fresh worker from InitWorker. Later runs then start on a new
      // instance with the three handlers attached again.
      _fileCopyWorker.Abort();
      InitWorker();
      // Re-reads the radio buttons, which drops any source picked through btnOpen_Click.
      _selectedVersion = GetSelectedVersion();
      RefreshUi();

      progressBarDetails.Visible = false;
      progressBarOverall.Visible = false;
      lblProgressbar.Visible = false;
      lblProgressGlobal.Visible = false;
      btnMigrate.Enabled = true;
      btnAbbrechen.Visible = false;
    }

    /// <summary>
    /// Starts a migration with no click, using whatever _selectedVersion the constructor's
    /// InitChecked chose. _isInternal also keeps the run from being cancelled.
    /// </summary>
    public void CheckAndDoDatabaseUpdate()
    {
      _isInternal = true;
      btnMigrate_Click(null, null);
    }

    private void btnMigrate_Click(object sender, EventArgs e)
    {
      _title = Text;
      Text = Strings.DATENUEBERNAHME_LAEUFT;
      // Disabling the button keeps a second click from starting another run while the worker is
      // busy.
      btnMigrate.Enabled = false;
      if (!_isInternal)
        btnAbbrechen.Visible = true;

      progressBarDetails.Visible = true;
      progressBarOverall.Visible = true;
      lblProgressbar.Visible = true;
      lblProgressGlobal.Visible = true;
      _fileCopyWorker.RunWorkerAsync();
    }

    private void btnMigrateOld_Click(object sender, EventArgs e)
    {
      try
      {
        // Opens the online migration guide. Any failure to start the process falls back to a
        // message box that shows the same address.
        var sInfo = new ProcessStartInfo("http://www.docs.example/handbuch-2015/update-auf-2015/datenuebernahme/aus-vorgaengerversionen.html");
        Process.Start(sInfo);
      }
      catch
      {
        MessageBox.Show(@"Der Internet Browser konnte nicht gestartet werden. Bitte öffnen Sie die Seite: http://www.docs.example/handbuch-2015/update-auf-2015/datenuebernahme/aus-vorgaengerversionen.html");
      }
    }

    private void ReportProgress(int progressInPercent, string message)
    {
      // Runs on the worker thread as the callback passed to MigrationDatabaseUpdate. It updates
      // the shared details and message, while OverallProgress is left for the UI handler to
      // maintain.
      _progress.DetailsProgress = progressInPercent;
      _progress.Message = message;
      // The percentage argument stays 0 because the handler reads the details from the
      // MigrationProgress in UserState. It is a copy, so a later report cannot overwrite it
      // before the UI thread has shown it.
      _fileCopyWorker.ReportProgress(0, new MigrationProgress { DetailsProgress = progressInPercent, Message = message });
    }

    private void fileCopyWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      // A fresh object each run resets OverallProgress to 0, which puts the first reports into the
      // 0–10 phase.
      _progress = new MigrationProgress { DetailsProgress = 0, OverallProgress = 0, Message = "IniAndFolderCopies" };
      // The program folder is two levels above the database file: for "C:\WelleNex GmbH\WelleNex
      // 2013\database\main.mdb" the parent is "...\database" and its parent is "C:\WelleNex
      // GmbH\WelleNex 2013". The path must therefore keep the "database\main.mdb" layout used
      // everywhere in this form.
      _success = DatabaseUpdater.MigrationDatabaseUpdate(Directory.GetParent(_selectedVersion.Value).Parent.FullName, _selectedVersion.Value, ReportProgress, _fileCopyWorker, _selectedVersion.Key);
    }

    private void fileCopyWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      progressBarDetails.Visible = false;
      progressBarOverall.Visible = false;
      lblProgressbar.Visible = false;
      lblProgressGlobal.Visible = false;
      btnMigrate.Enabled = true;
      btnAbbrechen.Visible = false;
      Text = _title;

      // A null result ends the run silently, with no message and no program launch.
      if (!_success.HasValue)
        return;

      if (!_success.Value)
      {
        MessageBox.Show(Strings.FEHLER_BEI_DER_MIGRATION);
        return;
      }
      // On success the new program is looked for next to this executable.
      var startupPath = Path.Combine(Application.StartupPath, "WelleNex2015.exe");

      try
      {
        // A missing executable throws here on purpose, so it lands in the same catch as a failed
        // Process.Start. Both cases only report success and leave the form open.
        if (!File.Exists(startupPath))
          throw new FileNotFoundException("Das Programm wurde nicht gefunden", startupPath);

        Process.Start(startupPath);
        // ExitThread ends the message loop of the UI thread only after the new process has been
        // started.
        Application.ExitThread();
      }
      catch
      {
        MessageBox.Show("Die Datenübernahme war erfolgreich!", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    private void fileCopyWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // Each report carries its own MigrationProgress, so the values read here belong to that
      // report. ProgressBar.Value throws unless DetailsProgress stays within 0–100.
      var progress = (MigrationProgress)e.UserState;
      progressBarDetails.Value = progress.DetailsProgress;

      // UserState is a copy of the reported values. The OverallProgress is kept in _progress,
      // written only here, and chooses the branch for the next report. The first phase maps
      // details 0–100 onto overall 0–10, so 50 gives 5. Once details hit 100, overall becomes 10
      // and every later report maps onto 10–100, so 50 gives 55.
      if (_progress.OverallProgress < 10)
      {
        // Integer truncation: details 99 gives 9.9, which is stored as 9. The bar reaches 10 only
        // when details report exactly 100.
        _progress.OverallProgress = (int)(10.0 * progress.DetailsProgress / 100.0);
        progressBarOverall.Value = _progress.OverallProgress;
      }
      else
      {
        // Details 99 gives 89.1, truncated to 89, plus 10 = 99. Details 100 gives 100, the bar's
        // maximum.
        _progress.OverallProgress = (int)(90.0 * progress.DetailsProgress / 100.0) + 10;
        progressBarOverall.Value = _progress.OverallProgress;
      }

      lblProgressbar.Text = progress.Message;
    }

    /// <summary>
    /// The eight radio handlers differ only in the event they are wired to, and each defers to
    /// SelectionChanged.
    /// </summary>
    private void radKB13_CheckedChanged(object sender, EventArgs e)
    {
      SelectionChanged();
    }

    private void radKB12_CheckedChanged(object sender, EventArgs e)
    {
      SelectionChanged();
    }

    private void radKB11_CheckedChanged(object sender, EventArgs e)
    {
      SelectionChanged();
    }

    private void radKB10_CheckedChanged(object sender, EventArgs e)
    {
      SelectionChanged();
    }

    private void radKB09_CheckedChanged(object sender, EventArgs e)
    {
      SelectionChanged();
    }

    private void radKB08_CheckedChanged(object sender, EventArgs e)
    {
      SelectionChanged();
    }

    private void radKB4_CheckedChanged(object sender, EventArgs e)
    {
      SelectionChanged();
    }

    private void radKB14_CheckedChanged(object sender, EventArgs e)
    {
      SelectionChanged();
    }

    /// <summary>
    /// Used in two roles: as the static _progress that carries OverallProgress between reports, and
    /// as the per-report copy sent in UserState.
    /// </summary>
    private class MigrationProgress
    {
      /// <summary>
      /// Percentage within the current phase, expected in 0–100.
      /// </summary>
      public int DetailsProgress { get; set; }

      /// <summary>
      /// Meaningful only in _progress. The copies sent in UserState leave it at 0.
      /// </summary>
      public int OverallProgress { get; set; }

      public string Message { get; set; }
    }
  }
}

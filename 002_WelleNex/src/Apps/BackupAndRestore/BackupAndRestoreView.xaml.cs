/*
 * Each button handler first reads its inputs on the UI thread: file dialogs, the Briefe check box,
 * the ticked list entries or the database path. It then passes a work delegate and a completion
 * delegate to Arbeite. Arbeite locks PanelInhalt and runs the work on a fresh BackgroundWorker.
 * When the work ends, Arbeite unlocks the panel and either logs and shows the error or runs the
 * completion delegate. Opening a backup fills ListBoxEintraege, and the IsSelected flags of those
 * entries later decide what Restore receives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using WelleNex.Extensions;
using WelleNex.FileUtility;
using WelleNex._Resources.Languages;

namespace WelleNex.Apps.BackupAndRestore
{
    /// <summary>
    /// Datensicherung: sichert die Daten in eine Zip-Datei (auf Wunsch auch die Briefe), stellt
    /// ausgewählte Teile einer Sicherung wieder her, optimiert die Datenbank und erstellt das
    /// Supportpaket. Die Arbeit läuft in einem BackgroundWorker, das Fenster ist solange gesperrt.
    /// </summary>
    public partial class BackupAndRestoreView : WellenexWindow
    {
        public BackupAndRestoreView()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Führt die Arbeit im Hintergrund aus und ruft danach fertig im UI-Thread auf; ein Fehler
        /// der Arbeit wird gemeldet und protokolliert.
        /// </summary>
        private void Arbeite(DoWorkEventHandler arbeit, Action<RunWorkerCompletedEventArgs> fertig)
        {
            // Locking the whole content panel keeps a second job from starting while one runs;
            // only the completion handler unlocks it again, on the error path as well as on
            // success.
            PanelInhalt.IsEnabled = false;

            // A new worker is made for every job, so no handler from an earlier job stays
            // attached.
            var worker = new BackgroundWorker();
            worker.DoWork += arbeit;
            // RunWorkerCompleted is raised on the thread that called RunWorkerAsync, here the UI
            // thread of a click handler, so this lambda may touch controls.
            worker.RunWorkerCompleted += (o, args) =>
            {
                PanelInhalt.IsEnabled = true;

                // An exception thrown by the work delegate arrives here as args.Error. Reading
                // args.Result in that case would throw, so fertig is skipped.
                if (args.Error != null)
                {
                    Logger.Error(args.Error.ToString());
                    MessageBox.Show(args.Error.Message, Strings.FEHLER, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                fertig(args);
            };
            worker.RunWorkerAsync();
        }

        private void ButtonSichern_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog
            {
                FileName = Backup.Backup.BackupFileName,
                DefaultExt = ".zip",
                Filter = "Zip (.zip)|*.zip"
            };
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }

            // The target file and the check box are read before the job, because the work delegate
            // runs on a worker thread and must not touch controls.
            var ziel = dialog.FileName;
            var briefe = CheckBoxBriefe.IsChecked == true;

            // DoBackup meldet seine Fehler selbst; erfolgreich war sie, wenn die Zip-Datei da ist.
            // Eine ältere Datei gleichen Namens (der Dialog hat das Überschreiben erfragt) darf
            // keinen Erfolg vortäuschen.
            File.Delete(ziel);
            Arbeite((o, args) => Backup.Backup.DoBackup(ziel, briefe),
                    args =>
                    {
                        if (File.Exists(ziel))
                        {
                            MessageBox.Show(Strings.SICHERUNG_WAR_ERFOLGREICH, Strings.DATENSICHERUNG);
                        }
                    });
        }

        private void ButtonOeffnen_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                DefaultExt = ".zip",
                Filter = "Zip (.zip)|*.zip"
            };
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }

            var zip = dialog.FileName;

            // The previous backup's path, list and restore button are cleared before loading, so
            // an invalid file does not leave the old entries restorable.
            TextBlockSicherung.Text = "";
            ListBoxEintraege.ItemsSource = null;
            ButtonWiederherstellen.IsEnabled = false;

            Arbeite((o, args) => args.Result = Backup.Backup.RestorePreparation(zip),
                    args =>
                    {
                        // Any result that is not a list of entries, including null, is treated as
                        // an invalid backup.
                        var eintraege = args.Result as List<Backup.Backup.BackupAndRestoreInstructionEntry>;
                        if (eintraege == null)
                        {
                            MessageBox.Show(Strings.KEINE_GUELTIGE_SICHERUNG, Strings.FEHLER, MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                        TextBlockSicherung.Text = zip;
                        ListBoxEintraege.ItemsSource = eintraege;
                        ButtonWiederherstellen.IsEnabled = true;
                    });
        }

        private void ButtonWiederherstellen_Click(object sender, RoutedEventArgs e)
        {
            // The cast expects ItemsSource to hold the entry list set when a backup was opened;
            // only entries ticked by the user are passed to Restore.
            var eintraege = ((IEnumerable<Backup.Backup.BackupAndRestoreInstructionEntry>)ListBoxEintraege.ItemsSource).Where(eintrag => eintrag.IsSelected).ToList();
            if (!eintraege.Any())
            {
                MessageBox.Show(Strings.MUSS_AUSGEWAEHLT_WERDEN, Strings.WIEDERHERSTELLEN);
                return;
            }

            Arbeite((o, args) => Backup.Backup.Restore(eintraege),
                    args => MessageBox.Show(Strings.WIEDERHERSTELLUNG_WAR_ERFOLGREICH, Strings.WIEDERHERSTELLEN));
        }

        private void ButtonOptimieren_Click(object sender, RoutedEventArgs e)
        {
            // The worker receives only the path string, resolved here before the job starts.
            var datenbank = Paths.DatabaseDatei.AbsoluterPfad;

            Arbeite((o, args) => Backup.Backup.Optimize(datenbank),
                    args => MessageBox.Show(Strings.DATENBANK_WURDE_OPTIMIERT, Strings.OPTIMIEREN));
        }

        private void ButtonSupportpaket_Click(object sender, RoutedEventArgs e)
        {
            Arbeite((o, args) => args.Result = Backup.Backup.CreateSupportPackage(),
                    args =>
                    {
                        // The unboxing cast expects CreateSupportPackage to return a bool; true
                        // shows the desktop message, false the error box.
                        if ((bool)args.Result)
                        {
                            MessageBox.Show(Strings.SUPPORTPAKET_WURDE_AUF_DEM_DESKTOP_ERSTELLT, Strings.SUPPORTPAKET);
                        }
                        else
                        {
                            MessageBox.Show(Strings.SUPPORTPAKET_KONNTE_NICHT_ERSTELLT_WERDEN, Strings.FEHLER, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    });
        }

        private void ButtonSchliessen_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion
    }
}

/*
 * Prints the report shown in the preview on up to five printer slots from the settings and returns
 * how many slots printed. For each slot, PrintCopies checks the main printer and the follow-page
 * printer with CheckPrinter. LlStgsysPrint then rebuilds the document without the on-screen
 * preview, opens the generated preview file and prints it. The _ll preview control is shared
 * state: it is detached for each print and put back afterwards, whether the print succeeds or
 * fails.
 */
namespace WelleNex.Common
{
    #region Usings

    using System;
    using System.ComponentModel;
    using System.Drawing.Printing;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using combit.ListLabel20;
    using WelleNex._Resources.Languages;
    using WelleNex.Einstellungen;
    using WelleNex.FileUtility;

    #endregion

    public partial class WizardView : UserControl, INotifyPropertyChanged
    {
        private enum WizardViewJobs
        {
            Refresh,
            Init
        }

        /// <summary>
        /// This is read once, when the class is first used, so later changes to the logo path
        /// setting do not reach this field.
        /// </summary>
        public static string MeinLogoPath = Paths.ReportsInUseMeinLogo.AbsoluterPfad.Length > 0
            ? Paths.ReportsInUseMeinLogo.AbsoluterPfad : "";

        private int PrintCopies()
        {
            var result = 0;
            // Every slot prints a single copy, so the result equals the number of slots that
            // printed successfully, from 0 to 5.
            var pageCopies = 1;
            // The preview's page count is used as the last page index for every slot, so each
            // printer gets the same page range.
            var endPageIndex = ListLabelPreviewControl.PageCount;

            Settings.Instance.GetAvailablePrinters();
            // Drucker1
            if (CheckPrinter(Settings.Instance.Drucker1))
            {
                // If the follow-page printer is empty or not installed, the slot still prints and
                // sends follow pages to its main printer. A name that is set but not installed
                // also shows the not-installed message first.
                if (CheckPrinter(Settings.Instance.Drucker1Folgeseiten))
                {
                    if (LlStgsysPrint(Settings.Instance.Drucker1,
                        Settings.Instance.Drucker1Folgeseiten, Settings.Instance.Drucker1Betreff, endPageIndex,
                        pageCopies))
                    {
                        result++;
                    }
                }
                else
                {
                    // Here the main printer receives both the first page and the follow pages.
                    if (LlStgsysPrint(Settings.Instance.Drucker1, Settings.Instance.Drucker1,
                        Settings.Instance.Drucker1Betreff, endPageIndex, pageCopies))
                    {
                        result++;
                    }
                }
            }

            //Drucker2
            if (CheckPrinter(Settings.Instance.Drucker2))
            {
                if (CheckPrinter(Settings.Instance.Drucker2Folgeseiten))
                {
                    if (LlStgsysPrint(Settings.Instance.Drucker2,
                        Settings.Instance.Drucker2Folgeseiten, Settings.Instance.Drucker2Betreff, endPageIndex,
                        pageCopies))
                    {
                        result++;
                    }
                }
                else
                {
                    if (LlStgsysPrint(Settings.Instance.Drucker2, Settings.Instance.Drucker2,
                        Settings.Instance.Drucker2Betreff, endPageIndex, pageCopies))
                    {
                        result++;
                    }
                }
            }

            //Drucker3
            if (CheckPrinter(Settings.Instance.Drucker3))
            {
                if (CheckPrinter(Settings.Instance.Drucker3Folgeseiten))
                {
                    if (LlStgsysPrint(Settings.Instance.Drucker3,
                        Settings.Instance.Drucker3Folgeseiten, Settings.Instance.Drucker3Betreff, endPageIndex,
                        pageCopies))
                    {
                        result++;
                    }
                }
                else
                {
                    if (LlStgsysPrint(Settings.Instance.Drucker3, Settings.Instance.Drucker3,
                        Settings.Instance.Drucker3Betreff, endPageIndex, pageCopies))
                    {
                        result++;
                    }
                }
            }

            //Drucker4
            if (CheckPrinter(Settings.Instance.Drucker4))
            {
                if (CheckPrinter(Settings.Instance.Drucker4Folgeseiten))
                {
                    if (LlStgsysPrint(Settings.Instance.Drucker4,
                        Settings.Instance.Drucker4Folgeseiten, Settings.Instance.Drucker4Betreff, endPageIndex,
                        pageCopies))
                    {
                        result++;
                    }
                }
                else
                {
                    if (LlStgsysPrint(Settings.Instance.Drucker4, Settings.Instance.Drucker4,
                        Settings.Instance.Drucker4Betreff, endPageIndex, pageCopies))
                    {
                        result++;
                    }
                }
            }

            //Drucker5
            if (CheckPrinter(Settings.Instance.Drucker5))
            {
                if (CheckPrinter(Settings.Instance.Drucker5Folgeseiten))
                {
                    if (LlStgsysPrint(Settings.Instance.Drucker5,
                        Settings.Instance.Drucker5Folgeseiten, Settings.Instance.Drucker5Betreff, endPageIndex,
                        pageCopies))
                    {
                        result++;
                    }
                }
                else
                {
                    if (LlStgsysPrint(Settings.Instance.Drucker5, Settings.Instance.Drucker5,
                        Settings.Instance.Drucker5Betreff, endPageIndex, pageCopies))
                    {
                        result++;
                    }
                }
            }
            // This counts the copies that were printed.
            return result;
        }

        /// <summary>
        /// The name must match an installed printer name exactly, because == is a case-sensitive
        /// comparison. A null or empty name returns false without a message, so a slot left blank
        /// is skipped silently.
        /// </summary>
        private bool CheckPrinter(string printerName)
        {
            if (String.IsNullOrEmpty(printerName)) return false;
            foreach (string strPrinter in PrinterSettings.InstalledPrinters)
            {
                if (strPrinter == printerName)
                {
                    return true;
                }
            }
            MessageBox.Show(Strings.SIE_HABEN_VERSUCHT_MIT_EINEM_NICHT_INSTALLIERTEM_USW);
            return false;
        }


        /// <summary>
        /// Returns true only when the whole rebuild-and-print sequence finishes without an
        /// exception. Any exception shows a message, logs the stack trace and returns false.
        /// </summary>
        private bool LlStgsysPrint(string printerName, string printerNameFolgeseiten, string druckKopieBetreff,
            int endPageIndex, int pageCopies)
        {
            try
            {
                // The subject for this copy is stored in the shared field _printCopySubject before
                // the document is rebuilt on the following lines.
                _printCopySubject = druckKopieBetreff;
                // The current preview control is saved and detached, so the rebuild runs without
                // it; the saved control is restored after printing.
                var backupPreviewControl = _ll.PreviewControl;
                _ll.PreviewControl = null;
                ErstellePreviewDokument(_type, _templateDatei);
                // The preview file name is the project file name with its extension replaced, for
                // example "Rechnung.lst" becomes "Rechnung.LL".
                string sFilename = Path.ChangeExtension(_ll.AutoProjectFile, ".LL");
                using (PreviewFile myPreviewFile = new PreviewFile(sFilename, false))
                {
                    // Pages from index 0 to endPageIndex are printed, using printerName and
                    // printerNameFolgeseiten in that order. The using block disposes the preview
                    // file before the preview control is restored.
                    myPreviewFile.Print(printerName, printerNameFolgeseiten, 0, endPageIndex, pageCopies);
                }
                _ll.PreviewControl = backupPreviewControl;
            }
            catch (Exception exception)
            {
                // The message names the project file, not the derived .LL file.
                MessageBox.Show(string.Format(Strings.AUF_DIE_DATEI_X_KONNTE_NICHT_ZUGEGRIFFEN_WERDEN, _ll.AutoProjectFile));
                Logger.Error(exception.StackTrace);
                // Puts the preview control back; the copy counts as not printed.
                _ll.PreviewControl = ListLabelPreviewControl;
                return false;
            }
            return true;
        }
    }
}

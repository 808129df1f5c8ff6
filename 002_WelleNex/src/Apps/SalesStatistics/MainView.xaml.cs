/*
 * Hosts the sales-statistics window as one shared instance, created by the static constructor,
 * which swaps its central content between the statistics views and renders the matching report in
 * an embedded List & Label preview. The Erstelle methods build a DataSet and a list of report
 * variables. SchedulePrintJob hands them to StartPrintJob, which binds them to the ListLabel
 * engine, picks the print project named after the report and prints into the preview. The report
 * name that path stores in _type is reused by the print, PDF, Excel, e-mail and design buttons, so
 * they all act on the report scheduled last. CanPrint and CanPrintText, raised through
 * PropertyChanged, carry the outcome. A missing forecast table or a failed print, export or design
 * run sets CanPrint to false, and the print, export and e-mail buttons then do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Contexts;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Annotations;
using WelleNex.Common;
using WelleNex.Einstellungen;
using WelleNex.Extensions;
using WelleNex.FileUtility;
using combit.ListLabel20;
using WelleNex._Resources.Languages;
using WelleNex.ExceptionHandler;
using EmailApi;
using System.Collections;
using System.Windows.Threading;
using System.Windows.Forms;

namespace WelleNex.Apps.SalesStatistics
{
    using Settings = WelleNex.Einstellungen.Settings;

    public partial class MainView : WellenexWindow, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts true. It is set false by a missing forecast table or a failed print, export or
        /// design run, and set true again each time a report build or print job starts.
        /// </summary>
        private bool _canPrint = true;
        /// <summary>
        /// Text for the not-printable state. Only ValidateDataTable replaces it with a message
        /// naming the missing table; every other failure path puts this default back.
        /// </summary>
        private string _canPrintText = Strings.DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN;
        /// <summary>
        /// The one report engine of the window, created in the constructor and bound to ThePreview.
        /// Each print job overwrites its DataSource, Variables and AutoProjectFile, and the export
        /// and design buttons use them as they were left. It stays null in design mode.
        /// </summary>
        private readonly ListLabel _ll;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Base name of the last scheduled report, such as "Umsatzstatistik-Prognose". It is empty
        /// until the first SchedulePrintJob call and is passed to ListLabelHandler to find project
        /// files and export names.
        /// </summary>
        private string _type = "";
        /// <summary>
        /// _dsKunden, _dsProdukte and _dsZahlungen hold the last DataSet built by the matching Ds
        /// property; each read of that property replaces it with a new one.
        /// </summary>
        private DataSet _dsKunden;
        private DataSet _dsProdukte;
        /// <summary>
        /// _exportTarget and _exportBase are set by the export and e-mail handlers just before
        /// CreatePDF or Export reads them; every path that exports overwrites the initial
        /// "export.pdf".
        /// </summary>
        private LlExportTarget _exportTarget;
        private string _exportBase = "export.pdf";
        private DataSet _dsZahlungen;
        /// <summary>
        /// One-slot queue: it holds only the most recent job that arrived while _printing was true.
        /// _printing stays true from the start of StartPrintJob until any chained job has finished.
        /// </summary>
        private PrintJob _nextPrintJob;
        private bool _printing;
        /// <summary>
        /// Set once by the static constructor and never replaced.
        /// </summary>
        public static MainView Instance { get; private set; }

        /// <summary>
        /// Runs before the first use of Instance, so all callers share the one window built by the
        /// private constructor.
        /// </summary>
        static MainView()
        {
            Instance = new MainView();
        }

        private MainView()
        {
            // In the XAML designer the whole setup is skipped and _ll stays null, so the designer
            // can render the window without creating the report engine or touching other views.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                // InitializeComponent must come first, because Start and the engine setup use
                // ButtonTurnover and ThePreview, which exist only afterwards.
                InitializeComponent();
                Start();
                // The engine uses the application culture and prints into ThePreview. The
                // automatic file-selection and print-options dialogs are off, so Print and Export
                // go straight to the preview or the given file.
                _ll = new ListLabel(CultureBindingHelper.CurrentCulture) { PreviewControl = ThePreview, AutoShowSelectFile = false, AutoShowPrintOptions = false, LicensingInfo = "kQJKEQ", NewDataBindingMode = false };

                // Outside Kbo3 mode the engine's interface language is fixed to German; in Kbo3
                // mode it is left at its default.
                if (!CommonCode.IsKbo3)
                {
                    _ll.Language = LlLanguage.German;
                }

                // DesignerEinschraenken uses _ll, so both restriction calls must follow its
                // creation.
                VorschauEinschraenken();
                DesignerEinschraenken();

                // Preselects the forecast option on the shared TurnoverView instance.
                TurnoverView.Instance.RadioButtonPrognose.IsChecked = true;
            }
        }

        #region Properties

        /// <summary>
        /// Every set raises PropertyChanged, even when the value is unchanged; the print, export
        /// and e-mail handlers read this before doing anything.
        /// </summary>
        public bool CanPrint
        {
            get { return _canPrint; }
            set
            {
                _canPrint = value;
                OnPropertyChanged("CanPrint");
            }
        }

        /// <summary>
        /// Raises PropertyChanged on each set, like CanPrint.
        /// </summary>
        public string CanPrintText
        {
            get { return _canPrintText; }
            set
            {
                _canPrintText = value;
                OnPropertyChanged("CanPrintText");
            }
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Locks down the designer opened by ButtonDesign_Click. It refuses inserting fields,
        /// inserting or deleting columns and rows, formatting, deleting or copying labels, merging
        /// row heads, and inserting parameters or variables. The tables and variables StartPrintJob
        /// supplies therefore stay the only data a project sees.
        /// </summary>
        private void DesignerEinschraenken()
        {           
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.TableInsertNewField);       // TblFld wird ausgeblendet
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.TableFormatLabel);          // Label wird ausgeblendet
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.TableMergeAllRowHeads);     // Labels zusammenfassen
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.TableDeleteLabel);          // Label wird ausgeblendet
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.TableCopyLabel);            // Label wird ausgeblendet
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.TableInsertCol);            // Spalte einfügen wird verhindert
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.TableDelCol);               // Spalte löschen wird verhindert
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.TableInsertRow);            // Zeile einfügen wird verhindert
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.TableDelRow);               // Zeile löschen wird verhindert
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ExprInsertParameter);       // Parameter einfügen wird verhindert
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ExprInsertVariable);        // Variablen einfügen wird verhindert
           
            // Engine-wide option, set once here, so it stays in force for every later Design,
            // Print and Export call on _ll.
            _ll.Core.LlSetOption(LlOption.AllowDatafieldAllTables, 0);
        }

        /// <summary>
        /// Hides the preview's own exit, file navigation, print, fax, save, search, send and
        /// slideshow buttons. Output then only goes through this window's buttons, which check
        /// CanPrint first, apart from the design button.
        /// </summary>
        private void VorschauEinschraenken()
        {
            ThePreview.ToolbarButtons.Exit = LlButtonState.Invisible;
            ThePreview.ToolbarButtons.NextFile = LlButtonState.Invisible;
            ThePreview.ToolbarButtons.PreviousFile = LlButtonState.Invisible;
            ThePreview.ToolbarButtons.PrintAllPages = LlButtonState.Invisible;
            ThePreview.ToolbarButtons.PrintCurrentPage = LlButtonState.Invisible;
            ThePreview.ToolbarButtons.PrintToFax = LlButtonState.Invisible;
            ThePreview.ToolbarButtons.SaveAs = LlButtonState.Invisible;
            ThePreview.ToolbarButtons.SearchNext = LlButtonState.Invisible;
            ThePreview.ToolbarButtons.SearchOptions = LlButtonState.Invisible;
            ThePreview.ToolbarButtons.SearchStart = LlButtonState.Invisible;
            ThePreview.ToolbarButtons.SearchText = LlButtonState.Invisible;
            ThePreview.ToolbarButtons.SendTo = LlButtonState.Invisible;
            ThePreview.ToolbarButtons.SlideshowMode = LlButtonState.Invisible;

            // The theme checks are independent, exact and case-sensitive; at most one matches, and
            // a theme not listed keeps the control's default background.
            if (Settings.Instance.ThemeSelected == "Blue")
            {
                ThePreview.BackColor = System.Drawing.ColorTranslator.FromHtml("#d0dcff");
            }
            if (Settings.Instance.ThemeSelected == "Pink")
            {
                ThePreview.BackColor = System.Drawing.ColorTranslator.FromHtml("#E667AF");
            }
            if (Settings.Instance.ThemeSelected == "Orange")
            {
                ThePreview.BackColor = System.Drawing.ColorTranslator.FromHtml("#ffcc79");
            }
            if (Settings.Instance.ThemeSelected == "Green")
            {
                ThePreview.BackColor = System.Drawing.ColorTranslator.FromHtml("#62DA97");
            }
            if (Settings.Instance.ThemeSelected == "Black")
            {
                ThePreview.BackColor = System.Drawing.ColorTranslator.FromHtml("#7E7E7E");
            }
        }

        /// <summary>
        /// Marks the turnover view as active at startup by disabling its button, the same rule the
        /// navigation handlers keep.
        /// </summary>
        private void Start()
        {
            ButtonTurnover.IsEnabled = false;
        }

        /// <summary>
        /// Shows the shared instance of the named view. Names must match exactly, and an unknown
        /// name leaves the current content in place.
        /// </summary>
        public void SwitchContent(String view = "TurnoverView")
        {
            switch (view)
            {
                case "TurnoverView":
                    {
                        ContentControlCentral.Content = TurnoverView.Instance;
                        break;
                    }

                case "CustomersView":
                    {
                        ContentControlCentral.Content = CustomersView.Instance;
                        break;
                    }

                case "ProductsView":
                    {
                        ContentControlCentral.Content = ProductsView.Instance;
                        break;
                    }

                case "PaymentsView":
                    {
                        ContentControlCentral.Content = PaymentsView.Instance;
                        break;
                    }

                case "DocumentsView":
                    {
                        ContentControlCentral.Content = DocumentsView.Instance;
                        break;
                    }

                case "UvaView":
                    {
                        ContentControlCentral.Content = UvaView.Instance;
                        break;
                    }
            }
        }

        /// <summary>
        /// Exports the project in AutoProjectFile with the current data to _exportTarget and
        /// _exportBase. Only LL_General_Exception is caught here, shown and returned as false, so
        /// the caller stops; any other exception reaches the caller.
        /// </summary>
        private bool CreatePDF()
        {
            try
            {
                // Export uses the project in AutoProjectFile together with DataSource and
                // Variables as the last StartPrintJob or ButtonDesign_Click left them. The file is
                // therefore built from the report last sent to the preview.
                _ll.Export(new ExportConfiguration(_exportTarget, _exportBase, _ll.AutoProjectFile));
                return true;
            }
            catch (LL_General_Exception exception)
            {
                // Only the stack trace is logged. Returning false makes both PDF handlers stop
                // before moving, mailing or deleting anything.
                Logger.Error(exception.StackTrace);

                System.Windows.MessageBox.Show(
                    Strings.BEIM_SPEICHERN_DER_DATEI_IST_EIN_BERECHTIGUNSFEHLER_AUFGETRETEN_ETC_AUF_X + _exportBase);
                return false;
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Runs each time the window is shown. The click with null arguments, which the handler
        /// never reads, resets the navigation buttons and rebuilds the forecast, so the window
        /// always opens on the turnover view.
        /// </summary>
        private void MainView_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                ButtonTurnover_Click(null, null);
                if (CommonCode.IsKbo3)
                {
                    Topmost = true;
                }
            }
        }

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Each read builds a new DataSet from copies of the manager's customer tables. A DataTable
        /// can belong to only one DataSet. The copies also keep later changes in the manager out of
        /// a report already handed to the engine.
        /// </summary>
        private DataSet DsKunden
        {
            get
            {
                _dsKunden = new DataSet();

                _dsKunden.Tables.Add(UmsatzstatistikManager.Instance.KundenDieBesten.Copy());
                _dsKunden.Tables.Add(UmsatzstatistikManager.Instance.Kunden.Copy());
                _dsKunden.Tables.Add(UmsatzstatistikManager.Instance.ArtikelProKunde.Copy());

                return _dsKunden;
            }
        }

        /// <summary>
        /// Same pattern as DsKunden for the two product tables.
        /// </summary>
        private DataSet DsProdukte
        {
            get
            {
                _dsProdukte = new DataSet();

                _dsProdukte.Tables.Add(UmsatzstatistikManager.Instance.ArtikelDieBesten.Copy());
                _dsProdukte.Tables.Add(UmsatzstatistikManager.Instance.Artikel.Copy());

                return _dsProdukte;
            }
        }

        /// <summary>
        /// Same pattern as DsKunden for the three payment tables.
        /// </summary>
        private DataSet DsZahlungen
        {
            get
            {
                _dsZahlungen = new DataSet();

                _dsZahlungen.Tables.Add(UmsatzstatistikManager.Instance.ZahlungenOffenePosten.Copy());
                _dsZahlungen.Tables.Add(UmsatzstatistikManager.Instance.ZahlungenEingaenge.Copy());
                _dsZahlungen.Tables.Add(UmsatzstatistikManager.Instance.ZahlungenAusgaenge.Copy());

                return _dsZahlungen;
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each navigation handler swaps the content and disables only the button of the view now
        /// shown. The disabled button marks the active view and cannot be clicked again, while the
        /// others are enabled.
        /// </summary>
        private void ButtonCustomers_Click(object sender, RoutedEventArgs routedEventArgs)
        {
            SwitchContent("CustomersView");
            ButtonCustomers.IsEnabled = false;
            ButtonDocuments.IsEnabled = true;
            ButtonPayments.IsEnabled = true;
            ButtonProducts.IsEnabled = true;
            ButtonTurnover.IsEnabled = true;
        }

        private void ButtonDocuments_Click(object sender, RoutedEventArgs routedEventArgs)
        {
            SwitchContent("DocumentsView");
            ButtonCustomers.IsEnabled = true;
            ButtonDocuments.IsEnabled = false;
            ButtonPayments.IsEnabled = true;
            ButtonProducts.IsEnabled = true;
            ButtonTurnover.IsEnabled = true;
        }

        private void ButtonPayments_Click(object sender, RoutedEventArgs routedEventArgs)
        {
            SwitchContent("PaymentsView");
            ButtonCustomers.IsEnabled = true;
            ButtonDocuments.IsEnabled = true;
            ButtonPayments.IsEnabled = false;
            ButtonProducts.IsEnabled = true;
            ButtonTurnover.IsEnabled = true;
        }

        private void ButtonProducts_Click(object sender, RoutedEventArgs routedEventArgs)
        {
            SwitchContent("ProductsView");
            ButtonCustomers.IsEnabled = true;
            ButtonDocuments.IsEnabled = true;
            ButtonPayments.IsEnabled = true;
            ButtonProducts.IsEnabled = false;
            ButtonTurnover.IsEnabled = true;
        }

        /// <summary>
        /// Unlike the other navigation handlers, this one also schedules a report: the forecast
        /// with table kind "prognose".
        /// </summary>
        private void ButtonTurnover_Click(object sender, RoutedEventArgs routedEventArgs)
        {
            SwitchContent("TurnoverView");
            ButtonCustomers.IsEnabled = true;
            ButtonDocuments.IsEnabled = true;
            ButtonPayments.IsEnabled = true;
            ButtonProducts.IsEnabled = true;
            ButtonTurnover.IsEnabled = false;
            ErstellePrognose("prognose");
        }

        private void ButtonPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints only when the last report reached the preview. The argument passed to
            // PrintAllPages is false only in Kbo3 mode.
            if (CanPrint)
            {
                ThePreview.PrintAllPages(!CommonCode.IsKbo3);
            }
        }

        /// <summary>
        /// Exports first into the PDF temp folder under the report's export name, then moves the
        /// result to the path the user chose. An empty dialog result, as on cancel, does nothing.
        /// </summary>
        private void ButtonExportPdf_Click(object sender, RoutedEventArgs e)
        {
            if (CanPrint)
                try
                {
                    _exportTarget = LlExportTarget.Pdf;
                    string uebergabepfad = WellenexFileDialog.SaveFileDialog("PDF (.pdf)|*.pdf", ".pdf", Path.ChangeExtension(ListLabelHandler.GetBetreffExport(_type), ".pdf"), "");
                    if (!String.IsNullOrEmpty(uebergabepfad))
                    {
                        _exportBase = Paths.PdfTempOrdner.AbsoluterPfad + "\\" + Path.ChangeExtension(ListLabelHandler.GetBetreffExport(_type), ".pdf");

                        if (!CreatePDF())
                        {
                            return;
                        }

                        // File.Move does not overwrite, so an existing target is deleted first. If
                        // that delete fails, for example because the file is open, the user is
                        // told it already exists and the PDF stays in the temp folder.
                        if (File.Exists(uebergabepfad))
                        {
                            try
                            {
                                File.Delete(uebergabepfad);
                            }
                            catch
                            {
                                System.Windows.MessageBox.Show(string.Format(Strings.DIE_DATEI_X_EXISTIERT_BEREITS, Path.GetFileName(uebergabepfad)));
                                return;
                            }
                        }

                        File.Move(_exportBase, uebergabepfad);
                    }
                }
                catch (ListLabelException ex)
                {
                    // An engine failure marks the report as not printable, which blocks print,
                    // export and e-mail until the next successful job, and shows the engine's
                    // message. Exceptions of other types, such as IO errors from File.Move, are
                    // not caught here.
                    CanPrintText = Strings.DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN;
                    CanPrint = false;
                    System.Windows.MessageBox.Show(ex.Message);
                }
        }

        /// <summary>
        /// Unlike the PDF export, the file is written straight to the chosen path without a temp
        /// step; afterwards _exportBase holds the dialog result.
        /// </summary>
        private void ButtonExportXls_Click(object sender, RoutedEventArgs e)
        {
            if (CanPrint)
                try
                {
                    _exportTarget = LlExportTarget.Xlsx;
                    _exportBase = WellenexFileDialog.SaveFileDialog("Excel (.xlsx)|*.xlsx", ".xlsx", Path.ChangeExtension(ListLabelHandler.GetBetreffExport(_type), ".xlsx"), "");
                    if (!String.IsNullOrEmpty(_exportBase))
                    {
                        _ll.Export(new ExportConfiguration(_exportTarget, _exportBase, _ll.AutoProjectFile));
                    }
                }
                catch (ListLabelException ex)
                {
                    CanPrintText = Strings.DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN;
                    CanPrint = false;
                    System.Windows.MessageBox.Show(ex.Message);
                }
        }

        private void ButtonDesign_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the designer on the design project for the current report, then loads the
                // print project and prints it into the preview with the last job's DataSource and
                // Variables. It runs regardless of CanPrint, and a successful print sets CanPrint
                // back to true.
                _ll.AutoProjectFile = ListLabelHandler.GetDesignFile(Path.GetFileNameWithoutExtension(_type));
                _ll.Design();
                _ll.AutoProjectFile = ListLabelHandler.GetPrintFile(Path.GetFileNameWithoutExtension(_type));
                _ll.Print();
                CanPrint = true;
            }
            catch (ListLabelException)
            {
                // Same state as a failed print job, but no message is shown.
                CanPrintText = Strings.DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN;
                CanPrint = false;
            }
        }

        /// <summary>
        /// Exports the report as a PDF into the mail temp folder, offers it for sending and deletes
        /// it afterwards. With UseKbEmail the built-in SendMailView dialog is used. Otherwise a
        /// MAPI mail window opens with the attachment, and the built-in dialog is the fallback if
        /// that fails.
        /// </summary>
        private void ButtonEmail_Click(object sender, RoutedEventArgs e)
        {
            if (CanPrint)
                try
                {
                    _exportTarget = LlExportTarget.Pdf;

                    // Created on demand because the export below writes into this folder.
                    if (!Paths.MailTempOrdner.Exists())
                    {
                        Paths.MailTempOrdner.Create();
                    }
                    _exportBase = Paths.MailTempOrdner.AbsoluterPfad + "\\" + Path.ChangeExtension(ListLabelHandler.GetBetreffExport(_type), ".pdf");

                    if (!CreatePDF())
                    {
                        return;
                    }

                    if (Email.EmailSettings.UseKbEmail)
                    {
                        // GetData must run before ShowDialog so the dialog opens with the
                        // attachment path and subject. ShowDialog blocks until the dialog closes,
                        // so the file still exists while it is used.
                        SendMailView.Instance.GetData(_exportBase, ListLabelHandler.GetBetreffExport(_type));
                        SendMailView.Instance.ShowDialog();
                    }
                    else
                    {
                        MAPI sendMapi = new MAPI();
                        sendMapi.AddAttachment(_exportBase);
                        // Sendmail using the MAPI service. The user will choose the recipient from the address book!
                        try
                        {
                            // The subject is the export name with its extension removed; the body
                            // is empty.
                            sendMapi.SendMailPopup(Path.ChangeExtension(ListLabelHandler.GetBetreffExport(_type), null), "");
                        }
                        catch
                        {
                            // Any MAPI failure shows an error and then opens the built-in dialog
                            // with the same attachment.
                            System.Windows.MessageBox.Show(Strings.FEHLER_EMAILPROGRAMM_STARTEN);
                            SendMailView.Instance.GetData(_exportBase, ListLabelHandler.GetBetreffExport(_type));
                            SendMailView.Instance.ShowDialog();
                        }
                    }

                    // Runs once the mail step returns; if CreatePDF failed, the method already
                    // returned and there is nothing to delete. Any exception in this handler, a
                    // failed delete included, is shown in full through ToString.
                    File.Delete(_exportBase);
                }
                catch (Exception exception)
                {
                    System.Windows.MessageBox.Show(exception.ToString());
                }
        }

        /// <summary>
        /// Builds the forecast report from three turnover overview tables and eight look-back
        /// tables fetched by category. From these it computes a five-month comparison, a
        /// twelve-month history and a month and year projection. Look-back tables are read newest
        /// month first, matching the header row: row 0 is the current month and row n is n months
        /// back. Column 0 holds the amount, and columns 1 and 2 hold the year and month.
        /// </summary>
        public void ErstellePrognose(string tabellenArt)
        {
            DataSet dataSourcePrognose = new DataSet();
            bool allesVorhanden = true;
            // Reset first so an earlier failure does not linger; ValidateDataTable can set it
            // false again below.
            CanPrint = true;

            dataSourcePrognose.Tables.Add(UmsatzstatistikManager.Instance.UmsatzTagesuebersicht.Copy());
            dataSourcePrognose.Tables.Add(UmsatzstatistikManager.Instance.UmsatzJahresuebersicht.Copy());
            dataSourcePrognose.Tables.Add(UmsatzstatistikManager.Instance.UmsatzMonatsuebersicht.Copy());
            
            DataTable prognoseUmsatzTable = UmsatzstatistikManager.Instance.GetRueckblickMonate("Umsatz");
            // Each later check uses "? allesVorhanden : false", so every table is still fetched
            // and checked while one failure keeps the flag false. Each failed check overwrites
            // CanPrintText, so the message names the last missing table: with "Umsatz" and "Offen"
            // both null, it names "Offen".
            allesVorhanden = ValidateDataTable(prognoseUmsatzTable, "Umsatz");
            DataTable prognoseEingangsrechnungenTable = UmsatzstatistikManager.Instance.GetRueckblickMonate("Eingangsrechnungen");
            allesVorhanden = ValidateDataTable(prognoseEingangsrechnungenTable, "Eingangsrechnungen") ? allesVorhanden : false;
            DataTable prognoseEingangsrechnungenEinnahmenTable = UmsatzstatistikManager.Instance.GetRueckblickMonate("EingangsrechnungenEinnahmen");
            allesVorhanden = ValidateDataTable(prognoseEingangsrechnungenEinnahmenTable, "EingangsrechnungenEinnahmen") ? allesVorhanden : false;
            DataTable prognoseEingangsrechnungenEinnahmenZahlungenTable = UmsatzstatistikManager.Instance.GetRueckblickMonate("EingangsrechnungenEinnahmenZahlungen");
            allesVorhanden = ValidateDataTable(prognoseEingangsrechnungenEinnahmenZahlungenTable, "EingangsrechnungenEinnahmenZahlungen") ? allesVorhanden : false;
            DataTable prognoseAusgangsrechnungenEingaengeTable = UmsatzstatistikManager.Instance.GetRueckblickMonate("Eingang");
            allesVorhanden = ValidateDataTable(prognoseAusgangsrechnungenEingaengeTable, "Eingang") ? allesVorhanden : false;
            DataTable prognoseOffenTable = UmsatzstatistikManager.Instance.GetRueckblickMonate("Offen");
            allesVorhanden = ValidateDataTable(prognoseOffenTable, "Offen") ? allesVorhanden : false;
            DataTable prognoseAusgaengeTable = UmsatzstatistikManager.Instance.GetRueckblickMonate("Ausgaenge");
            allesVorhanden = ValidateDataTable(prognoseAusgaengeTable, "Ausgaenge") ? allesVorhanden : false;
            DataTable prognoseGutschriftenTable = UmsatzstatistikManager.Instance.GetRueckblickMonate("Gutschriften");
            allesVorhanden = ValidateDataTable(prognoseGutschriftenTable, "Gutschriften") ? allesVorhanden : false;
            
            // With any table missing nothing is scheduled; the preview keeps the previous report
            // and CanPrint stays false.
            if (!allesVorhanden)
            {
                return;
            }

            // Spalte1 holds the row label, and Spalte2 to Spalte6 hold the current month and the
            // four months before it, in that order.
            DataTable prognoseTable = new DataTable("PrognoseVergleichMonate");
            prognoseTable.Columns.Add("Spalte1", typeof(string));
            prognoseTable.Columns.Add("Spalte2", typeof(string));
            prognoseTable.Columns.Add("Spalte3", typeof(string));
            prognoseTable.Columns.Add("Spalte4", typeof(string));
            prognoseTable.Columns.Add("Spalte5", typeof(string));
            prognoseTable.Columns.Add("Spalte6", typeof(string));

            DataRow monatsnamenRow = prognoseTable.NewRow();
            monatsnamenRow["Spalte1"] = "";
            // Month names use the thread's current culture. AddMonths crosses year boundaries, so
            // in February Spalte5, three months back, shows November.
            monatsnamenRow["Spalte2"] = DateTime.Now.ToString("MMMM");
            monatsnamenRow["Spalte3"] = DateTime.Now.AddMonths(-1).ToString("MMMM");
            monatsnamenRow["Spalte4"] = DateTime.Now.AddMonths(-2).ToString("MMMM");
            monatsnamenRow["Spalte5"] = DateTime.Now.AddMonths(-3).ToString("MMMM");
            monatsnamenRow["Spalte6"] = DateTime.Now.AddMonths(-4).ToString("MMMM");
            prognoseTable.Rows.Add(monatsnamenRow);

            DataRow ausgangsrechnungenRow = prognoseTable.NewRow();
            ausgangsrechnungenRow["Spalte1"] = "Ausgangsrechnungen";
            // Convert.ToDecimal accepts any numeric type in column 0 but throws on DBNull. N2
            // gives two decimals with group separators in the current culture, so 12345.6 becomes
            // "12,345.60" under en-US.
            ausgangsrechnungenRow["Spalte2"] = (Convert.ToDecimal(prognoseUmsatzTable.Rows[0][0])).ToString("N2");
            ausgangsrechnungenRow["Spalte3"] = (Convert.ToDecimal(prognoseUmsatzTable.Rows[1][0])).ToString("N2");
            ausgangsrechnungenRow["Spalte4"] = (Convert.ToDecimal(prognoseUmsatzTable.Rows[2][0])).ToString("N2");
            ausgangsrechnungenRow["Spalte5"] = (Convert.ToDecimal(prognoseUmsatzTable.Rows[3][0])).ToString("N2");
            ausgangsrechnungenRow["Spalte6"] = (Convert.ToDecimal(prognoseUmsatzTable.Rows[4][0])).ToString("N2");
            prognoseTable.Rows.Add(ausgangsrechnungenRow);

            DataRow eingangsrechnungenRow = prognoseTable.NewRow();
            eingangsrechnungenRow["Spalte1"] = "Eingangsrechnungen";
            // Eingangsrechnungen minus EingangsrechnungenEinnahmen of the same month, e.g. 1,000 −
            // 200 = "800.00".
            eingangsrechnungenRow["Spalte2"] = ((Convert.ToDecimal(prognoseEingangsrechnungenTable.Rows[0][0]) - Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenTable.Rows[0][0]))).ToString("N2");
            eingangsrechnungenRow["Spalte3"] = ((Convert.ToDecimal(prognoseEingangsrechnungenTable.Rows[1][0]) - Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenTable.Rows[1][0]))).ToString("N2");
            eingangsrechnungenRow["Spalte4"] = ((Convert.ToDecimal(prognoseEingangsrechnungenTable.Rows[2][0]) - Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenTable.Rows[2][0]))).ToString("N2");
            eingangsrechnungenRow["Spalte5"] = ((Convert.ToDecimal(prognoseEingangsrechnungenTable.Rows[3][0]) - Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenTable.Rows[3][0]))).ToString("N2");
            eingangsrechnungenRow["Spalte6"] = ((Convert.ToDecimal(prognoseEingangsrechnungenTable.Rows[4][0]) - Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenTable.Rows[4][0]))).ToString("N2");
            prognoseTable.Rows.Add(eingangsrechnungenRow);

            DataRow ergebnisRechnungenRow = prognoseTable.NewRow();
            ergebnisRechnungenRow["Spalte1"] = "Ergebnis";
            // Turnover minus incoming invoices plus EingangsrechnungenEinnahmen, which equals
            // turnover minus the previous row: 5,000 − 1,000 + 200 = 4,200 = 5,000 − 800.
            ergebnisRechnungenRow["Spalte2"] = ((Convert.ToDecimal(prognoseUmsatzTable.Rows[0][0]) - Convert.ToDecimal(prognoseEingangsrechnungenTable.Rows[0][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenTable.Rows[0][0]))).ToString("N2");
            ergebnisRechnungenRow["Spalte3"] = ((Convert.ToDecimal(prognoseUmsatzTable.Rows[1][0]) - Convert.ToDecimal(prognoseEingangsrechnungenTable.Rows[1][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenTable.Rows[1][0]))).ToString("N2");
            ergebnisRechnungenRow["Spalte4"] = ((Convert.ToDecimal(prognoseUmsatzTable.Rows[2][0]) - Convert.ToDecimal(prognoseEingangsrechnungenTable.Rows[2][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenTable.Rows[2][0]))).ToString("N2");
            ergebnisRechnungenRow["Spalte5"] = ((Convert.ToDecimal(prognoseUmsatzTable.Rows[3][0]) - Convert.ToDecimal(prognoseEingangsrechnungenTable.Rows[3][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenTable.Rows[3][0]))).ToString("N2");
            ergebnisRechnungenRow["Spalte6"] = ((Convert.ToDecimal(prognoseUmsatzTable.Rows[4][0]) - Convert.ToDecimal(prognoseEingangsrechnungenTable.Rows[4][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenTable.Rows[4][0]))).ToString("N2");
            prognoseTable.Rows.Add(ergebnisRechnungenRow);

            DataRow einnahmenRow = prognoseTable.NewRow();
            einnahmenRow["Spalte1"] = "Einnahmen";
            // Eingang plus EingangsrechnungenEinnahmenZahlungen, e.g. 3,000 + 100 = 3,100.
            einnahmenRow["Spalte2"] = (Convert.ToDecimal(prognoseAusgangsrechnungenEingaengeTable.Rows[0][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenZahlungenTable.Rows[0][0])).ToString("N2");
            einnahmenRow["Spalte3"] = (Convert.ToDecimal(prognoseAusgangsrechnungenEingaengeTable.Rows[1][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenZahlungenTable.Rows[1][0])).ToString("N2");
            einnahmenRow["Spalte4"] = (Convert.ToDecimal(prognoseAusgangsrechnungenEingaengeTable.Rows[2][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenZahlungenTable.Rows[2][0])).ToString("N2");
            einnahmenRow["Spalte5"] = (Convert.ToDecimal(prognoseAusgangsrechnungenEingaengeTable.Rows[3][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenZahlungenTable.Rows[3][0])).ToString("N2");
            einnahmenRow["Spalte6"] = (Convert.ToDecimal(prognoseAusgangsrechnungenEingaengeTable.Rows[4][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenZahlungenTable.Rows[4][0])).ToString("N2");
            prognoseTable.Rows.Add(einnahmenRow);

            DataRow ausgabenRow = prognoseTable.NewRow();
            ausgabenRow["Spalte1"] = "Ausgaben";
            // Ausgaenge are shown negated, so a stored 1,200 appears as "-1,200.00".
            ausgabenRow["Spalte2"] = ((Convert.ToDecimal(prognoseAusgaengeTable.Rows[0][0]) * -1)).ToString("N2");
            ausgabenRow["Spalte3"] = ((Convert.ToDecimal(prognoseAusgaengeTable.Rows[1][0]) * -1)).ToString("N2");
            ausgabenRow["Spalte4"] = ((Convert.ToDecimal(prognoseAusgaengeTable.Rows[2][0]) * -1)).ToString("N2");
            ausgabenRow["Spalte5"] = ((Convert.ToDecimal(prognoseAusgaengeTable.Rows[3][0]) * -1)).ToString("N2");
            ausgabenRow["Spalte6"] = ((Convert.ToDecimal(prognoseAusgaengeTable.Rows[4][0]) * -1)).ToString("N2");
            prognoseTable.Rows.Add(ausgabenRow);

            DataRow ergebnisZahlungenRow = prognoseTable.NewRow();
            ergebnisZahlungenRow["Spalte1"] = "Ergebnis";
            // Uses the raw Ausgaenge: 3,000 + 100 − 1,200 = 1,900, equal to the Einnahmen row plus
            // the Ausgaben row.
            ergebnisZahlungenRow["Spalte2"] = (Convert.ToDecimal(prognoseAusgangsrechnungenEingaengeTable.Rows[0][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenZahlungenTable.Rows[0][0]) - Convert.ToDecimal(prognoseAusgaengeTable.Rows[0][0])).ToString("N2");
            ergebnisZahlungenRow["Spalte3"] = (Convert.ToDecimal(prognoseAusgangsrechnungenEingaengeTable.Rows[1][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenZahlungenTable.Rows[1][0]) - Convert.ToDecimal(prognoseAusgaengeTable.Rows[1][0])).ToString("N2");
            ergebnisZahlungenRow["Spalte4"] = (Convert.ToDecimal(prognoseAusgangsrechnungenEingaengeTable.Rows[2][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenZahlungenTable.Rows[2][0]) - Convert.ToDecimal(prognoseAusgaengeTable.Rows[2][0])).ToString("N2");
            ergebnisZahlungenRow["Spalte5"] = (Convert.ToDecimal(prognoseAusgangsrechnungenEingaengeTable.Rows[3][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenZahlungenTable.Rows[3][0]) - Convert.ToDecimal(prognoseAusgaengeTable.Rows[3][0])).ToString("N2");
            ergebnisZahlungenRow["Spalte6"] = (Convert.ToDecimal(prognoseAusgangsrechnungenEingaengeTable.Rows[4][0]) + Convert.ToDecimal(prognoseEingangsrechnungenEinnahmenZahlungenTable.Rows[4][0]) - Convert.ToDecimal(prognoseAusgaengeTable.Rows[4][0])).ToString("N2");
            prognoseTable.Rows.Add(ergebnisZahlungenRow);

            dataSourcePrognose.Tables.Add(prognoseTable);

            DataTable prognoseUebersichtTable = new DataTable("PrognoseUmsatzentwicklung");
            prognoseUebersichtTable.Columns.Add("Monate", typeof(string));
            prognoseUebersichtTable.Columns.Add("Umsätze", typeof(decimal));
            prognoseUebersichtTable.Columns.Add("Eingänge", typeof(decimal));
            prognoseUebersichtTable.Columns.Add("Ausgänge", typeof(decimal));
            prognoseUebersichtTable.Columns.Add("Gutschriften", typeof(decimal));
            prognoseUebersichtTable.Columns.Add("Offen", typeof(decimal));

            // The index runs from 12 down to 1, so each look-back table needs at least 13 rows.
            // Row 0, the current month, is left out, and rows are added oldest first. A non-null
            // table with fewer rows passes ValidateDataTable and throws IndexOutOfRangeException
            // here or in the rows above.
            for (int j = 12; j > 0; j--)
            {
                DataRow r = prognoseUebersichtTable.NewRow();
                // The label comes from the row's own year and month columns, so month 3 gives the
                // short name of March in the current culture.
                r["Monate"] = new DateTime(Convert.ToInt32(prognoseUmsatzTable.Rows[j][1]), Convert.ToInt32(prognoseUmsatzTable.Rows[j][2]), 1).ToString("MMM");
                // These casts unbox directly, so column 0 must hold decimal values; another
                // numeric type or DBNull throws InvalidCastException, unlike Convert.ToDecimal
                // above.
                r["Umsätze"] = ((decimal)prognoseUmsatzTable.Rows[j][0]).ToString("N2");
                r["Eingänge"] = ((decimal)prognoseAusgangsrechnungenEingaengeTable.Rows[j][0]).ToString("N2");
                r["Ausgänge"] = ((decimal)prognoseAusgaengeTable.Rows[j][0]).ToString("N2");
                r["Gutschriften"] = ((decimal)prognoseGutschriftenTable.Rows[j][0]).ToString("N2");
                r["Offen"] = ((decimal)prognoseOffenTable.Rows[j][0]).ToString("N2");
                prognoseUebersichtTable.Rows.Add(r);
            }

            dataSourcePrognose.Tables.Add(prognoseUebersichtTable);

            // Scales the month-to-date amount linearly to 30 days: on day 10 with 2,000 booked,
            // 2,000 / 10 × 30 = 6,000. Day is at least 1, so this never divides by zero.
            decimal tmpCurrentMonth = Convert.ToDecimal(prognoseUmsatzTable.Rows[0][0]) / DateTime.Now.Day * 30;
            decimal tmpCurrentMonthEin = Convert.ToDecimal(prognoseAusgangsrechnungenEingaengeTable.Rows[0][0]) / Convert.ToDecimal(DateTime.Now.Day) * 30;
            decimal tmpCurrentMonthAus = Convert.ToDecimal(prognoseAusgaengeTable.Rows[0][0]) / Convert.ToDecimal(DateTime.Now.Day) * 30;
            decimal tmpCurrentMonthGut = Convert.ToDecimal(prognoseGutschriftenTable.Rows[0][0]) / Convert.ToDecimal(DateTime.Now.Day) * 30;
            // Scales the year total to 365 days in float: on day 73 with 14,600 booked, 14,600 /
            // 73 × 365 = 73,000. Year totals come from the manager's ProgHoJahr methods, not from
            // the look-back tables.
            float tmpCurrentYear = (float)UmsatzstatistikManager.ProgHoJahrGetTotalUmsatz(DateTime.Now.Year) / DateTime.Now.DayOfYear * 365;
            float tmpCurrentYearEin = (float)UmsatzstatistikManager.ProgHoJahrGetTotalEingaenge(DateTime.Now.Year) / DateTime.Now.DayOfYear * 365;
            float tmpCurrentYearAus = (float)UmsatzstatistikManager.ProgHoJahrGetTotalAusgaenge(DateTime.Now.Year) / DateTime.Now.DayOfYear * 365;
            float tmpCurrentYearGut = (float)UmsatzstatistikManager.ProgHoJahrGetTotalGutschriften(DateTime.Now.Year) / DateTime.Now.DayOfYear * 365;

            // Columns are the label, month projection, change against last month, year projection
            // and change against last year; the header row names the month and the year.
            DataTable prognoseAusblickTable = new DataTable("PrognoseVorausschau");
            prognoseAusblickTable.Columns.Add("Spalte1", typeof(string));
            prognoseAusblickTable.Columns.Add("Spalte2", typeof(string));
            prognoseAusblickTable.Columns.Add("Spalte3", typeof(string));
            prognoseAusblickTable.Columns.Add("Spalte4", typeof(string));
            prognoseAusblickTable.Columns.Add("Spalte5", typeof(string));

            DataRow ausblickKopfRow = prognoseAusblickTable.NewRow();
            ausblickKopfRow["Spalte1"] = "";
            ausblickKopfRow["Spalte2"] = ("Monat " + DateTime.Now.ToString("MMMM"));
            ausblickKopfRow["Spalte3"] = "";
            ausblickKopfRow["Spalte4"] = ("Jahr " + DateTime.Now.Year);
            ausblickKopfRow["Spalte5"] = "";
            prognoseAusblickTable.Rows.Add(ausblickKopfRow);

            DataRow umsaetzeRow = prognoseAusblickTable.NewRow();
            umsaetzeRow["Spalte1"] = "Umsätze";
            umsaetzeRow["Spalte2"] = tmpCurrentMonth.ToString("N2");
            // Change = (projection / last month − 1) × 100, rounded by N0, so 6,000 against 5,000
            // gives "20%". The > 0 guard leaves the cell empty for a zero or negative last month,
            // since decimal division by zero throws.
            if ((decimal)prognoseUmsatzTable.Rows[1][0] > 0)
            {
                umsaetzeRow["Spalte3"] = ((tmpCurrentMonth / Convert.ToDecimal(prognoseUmsatzTable.Rows[1][0]) - 1) * 100).ToString("N0") + "%";
            }
            else
            {
                umsaetzeRow["Spalte3"] = "";
            }
            umsaetzeRow["Spalte4"] = tmpCurrentYear.ToString("N2");
            // Compares the float projection with last year's total: 73,000 against 80,000 gives
            // (0.9125 − 1) × 100 = −8.75, shown as "-9%". The cell stays empty when last year has
            // no positive total.
            if (UmsatzstatistikManager.ProgHoJahrGetTotalUmsatz(DateTime.Now.AddYears(-1).Year) > 0)
            {
                umsaetzeRow["Spalte5"] = ((tmpCurrentYear / UmsatzstatistikManager.ProgHoJahrGetTotalUmsatz(DateTime.Now.AddYears(-1).Year) - 1) * 100).ToString("N0") + "%";
            }
            else
            {
                umsaetzeRow["Spalte5"] = "";
            }
            prognoseAusblickTable.Rows.Add(umsaetzeRow);

            // The Eingänge, Ausgänge and Gutschriften rows repeat the Umsätze pattern with their
            // own tables and ProgHoJahr totals. Ausgänge are not negated here, unlike in the
            // comparison grid.
            DataRow eingaengeRow = prognoseAusblickTable.NewRow();
            eingaengeRow["Spalte1"] = "Eingänge";
            eingaengeRow["Spalte2"] = tmpCurrentMonthEin.ToString("N2");
            if ((decimal)prognoseAusgangsrechnungenEingaengeTable.Rows[1][0] > 0)
            {
                eingaengeRow["Spalte3"] = ((tmpCurrentMonthEin / Convert.ToDecimal(prognoseAusgangsrechnungenEingaengeTable.Rows[1][0]) - 1) * 100).ToString("N0") + "%";
            }
            else
            {
                eingaengeRow["Spalte3"] = "";
            }
            eingaengeRow["Spalte4"] = tmpCurrentYearEin.ToString("N2");
            if (UmsatzstatistikManager.ProgHoJahrGetTotalEingaenge(DateTime.Now.AddYears(-1).Year) > 0)
            {
                eingaengeRow["Spalte5"] = ((tmpCurrentYearEin / UmsatzstatistikManager.ProgHoJahrGetTotalEingaenge(DateTime.Now.AddYears(-1).Year) - 1) * 100).ToString("N0") + "%";
            }
            else
            {
                eingaengeRow["Spalte5"] = "";
            }
            prognoseAusblickTable.Rows.Add(eingaengeRow);

            DataRow ausgaengeRow = prognoseAusblickTable.NewRow();
            ausgaengeRow["Spalte1"] = "Ausgänge";
            ausgaengeRow["Spalte2"] = tmpCurrentMonthAus.ToString("N2");
            if ((decimal)prognoseAusgaengeTable.Rows[1][0] > 0)
            {
                ausgaengeRow["Spalte3"] = ((tmpCurrentMonthAus / Convert.ToDecimal(prognoseAusgaengeTable.Rows[1][0]) - 1) * 100).ToString("N0") + "%";
            }
            else
            {
                ausgaengeRow["Spalte3"] = "";
            }
            ausgaengeRow["Spalte4"] = tmpCurrentYearAus.ToString("N2");
            if (UmsatzstatistikManager.ProgHoJahrGetTotalAusgaenge(DateTime.Now.AddYears(-1).Year) > 0)
            {
                ausgaengeRow["Spalte5"] = ((tmpCurrentYearAus / UmsatzstatistikManager.ProgHoJahrGetTotalAusgaenge(DateTime.Now.AddYears(-1).Year) - 1) * 100).ToString("N0") + "%";
            }
            else
            {
                ausgaengeRow["Spalte5"] = "";
            }
            prognoseAusblickTable.Rows.Add(ausgaengeRow);

            DataRow gutschriftenRow = prognoseAusblickTable.NewRow();
            gutschriftenRow["Spalte1"] = "Gutschriften";
            gutschriftenRow["Spalte2"] = tmpCurrentMonthGut.ToString("N2");
            if ((decimal)prognoseGutschriftenTable.Rows[1][0] > 0)
            {
                gutschriftenRow["Spalte3"] = ((tmpCurrentMonthGut / Convert.ToDecimal(prognoseGutschriftenTable.Rows[1][0]) - 1) * 100).ToString("N0") + "%";
            }
            else
            {
                gutschriftenRow["Spalte3"] = "";
            }
            gutschriftenRow["Spalte4"] = tmpCurrentYearGut.ToString("N2");
            if (UmsatzstatistikManager.ProgHoJahrGetTotalGutschriften(DateTime.Now.AddYears(-1).Year) > 0)
            {
                gutschriftenRow["Spalte5"] = ((tmpCurrentYearGut / UmsatzstatistikManager.ProgHoJahrGetTotalGutschriften(DateTime.Now.AddYears(-1).Year) - 1) * 100).ToString("N0") + "%";
            }
            else
            {
                gutschriftenRow["Spalte5"] = "";
            }
            prognoseAusblickTable.Rows.Add(gutschriftenRow);

            dataSourcePrognose.Tables.Add(prognoseAusblickTable);

            // Currency and both VAT rates as text in the application culture, plus the table kind
            // the caller passed.
            List<Tuple<string, string, LlFieldType>> prognoseVariablen = new List<Tuple<string, string, LlFieldType>>
            {
                Tuple.Create("Waehrung", Settings.Instance.Waehrung, LlFieldType.Text),
                Tuple.Create("Ust1", Settings.Instance.MwStSatz1.ToString(CultureBindingHelper.CurrentCulture), LlFieldType.Text),
                Tuple.Create("Ust2", Settings.Instance.MwStSatz2.ToString(CultureBindingHelper.CurrentCulture), LlFieldType.Text),
                Tuple.Create("TabellenArt", tabellenArt, LlFieldType.Text),
            };

            // GetFileNameWithoutExtension turns "Umsatzstatistik-Prognose.lst" into
            // "Umsatzstatistik-Prognose", which becomes _type and selects the project files.
            SchedulePrintJob(dataSourcePrognose, Path.GetFileNameWithoutExtension("Umsatzstatistik-Prognose.lst"), prognoseVariablen);
        }

        /// <summary>
        /// Copies nine document tables into a new DataSet and links Eingangsrechnungen.ID to
        /// Ausgaenge.ID_Eingangsrechnung and Ausgangsrechnungen.ID to
        /// AusgangsrechnungenEingaenge.REID. It then schedules "Umsatzstatistik-Dokumente" with the
        /// same four variables as the forecast.
        /// </summary>
        public void ErstelleDokumente(string tabellenArt)
        {
            DataSet dataSourceDokumente = new DataSet();
            CanPrint = true;

            dataSourceDokumente.Tables.Add(UmsatzstatistikManager.Instance.DokumenteAngebote.Copy());
            dataSourceDokumente.Tables.Add(UmsatzstatistikManager.Instance.DokumenteAuftraege.Copy());
            dataSourceDokumente.Tables.Add(UmsatzstatistikManager.Instance.DokumenteLieferscheine.Copy());
            dataSourceDokumente.Tables.Add(UmsatzstatistikManager.Instance.DokumenteAusgangsrechnungen.Copy());
            dataSourceDokumente.Tables.Add(UmsatzstatistikManager.Instance.DokumenteAusgangsrechnungenEingaenge.Copy());
            dataSourceDokumente.Tables.Add(UmsatzstatistikManager.Instance.DokumenteEingangsrechnungen.Copy());
            dataSourceDokumente.Tables.Add(UmsatzstatistikManager.Instance.DokumenteAusgaenge.Copy());
            dataSourceDokumente.Tables.Add(UmsatzstatistikManager.Instance.DokumenteGutschriften.Copy());
            dataSourceDokumente.Tables.Add(UmsatzstatistikManager.Instance.DokumenteBestellungen.Copy());

            try
            {
                // Tables are found by TableName, which Copy keeps. With createConstraints false no
                // unique or foreign-key constraints are added, so duplicate IDs or child rows
                // without a parent do not throw. A failing relation, such as a missing table or
                // column, goes to the exception handler, and the report is still scheduled without
                // it.
                dataSourceDokumente.Relations.Add("Relation1", dataSourceDokumente.Tables["Eingangsrechnungen"].Columns["ID"], dataSourceDokumente.Tables["Ausgaenge"].Columns["ID_Eingangsrechnung"], false);
            }
            catch (Exception ex)
            {
                Handler.HandleException("MainView - ErstelleDokumenteRelation1", ex, true);
            }

            try
            {
                dataSourceDokumente.Relations.Add("Relation2", dataSourceDokumente.Tables["Ausgangsrechnungen"].Columns["ID"], dataSourceDokumente.Tables["AusgangsrechnungenEingaenge"].Columns["REID"], false);
            }
            catch (Exception ex)
            {
                Handler.HandleException("MainView - ErstelleDokumenteRelation2", ex, true);
            }            

            List<Tuple<string, string, LlFieldType>> variablen = new List<Tuple<string, string, LlFieldType>>
            {
                Tuple.Create("Waehrung", Settings.Instance.Waehrung, LlFieldType.Text),
                Tuple.Create("Ust1", Settings.Instance.MwStSatz1.ToString(CultureBindingHelper.CurrentCulture), LlFieldType.Text),
                Tuple.Create("Ust2", Settings.Instance.MwStSatz2.ToString(CultureBindingHelper.CurrentCulture), LlFieldType.Text),
                Tuple.Create("TabellenArt", tabellenArt, LlFieldType.Text),
            };

            SchedulePrintJob(dataSourceDokumente, Path.GetFileNameWithoutExtension("Umsatzstatistik-Dokumente.lst"), variablen);
        }

        /// <summary>
        /// DsZahlungen builds a new DataSet on this read; only currency and table kind are passed.
        /// </summary>
        public void ErstelleZahlungen(string tabellenArt)
        {
            List<Tuple<string, string, LlFieldType>> variablen = new List<Tuple<string, string, LlFieldType>>
            {
                Tuple.Create("Waehrung", Settings.Instance.Waehrung, LlFieldType.Text),
                Tuple.Create("TabellenArt", tabellenArt, LlFieldType.Text),
            };

            SchedulePrintJob(DsZahlungen, Path.GetFileNameWithoutExtension("Umsatzstatistik-Zahlungen.lst"), variablen);
        }

        /// <summary>
        /// Passes the caller's info text and table kind; there is no currency variable for this
        /// report.
        /// </summary>
        public void ErstelleKunden(string tabellenArt, string info)
        {
            List<Tuple<string, string, LlFieldType>> variablen = new List<Tuple<string, string, LlFieldType>>
            {
                Tuple.Create("Info", info, LlFieldType.Text),
                Tuple.Create("TabellenArt", tabellenArt, LlFieldType.Text),
            };

            SchedulePrintJob(DsKunden, Path.GetFileNameWithoutExtension("Umsatzstatistik-Kunden.lst"), variablen);
        }

        /// <summary>
        /// UmsatzNetto and UmsatzBrutto are declared with value "0" as calculated fields next to
        /// the text variables.
        /// </summary>
        public void ErstelleArtikel(string tabellenArt, string info)
        {
            List<Tuple<string, string, LlFieldType>> variablen = new List<Tuple<string, string, LlFieldType>>
            {
                Tuple.Create("Info", info, LlFieldType.Text),
                Tuple.Create("TabellenArt", tabellenArt, LlFieldType.Text),
                Tuple.Create("UmsatzNetto", "0", LlFieldType.Calculated),
                Tuple.Create("UmsatzBrutto", "0", LlFieldType.Calculated),
                Tuple.Create("Waehrung", Settings.Instance.Waehrung, LlFieldType.Text),
            };
            SchedulePrintJob(DsProdukte, Path.GetFileNameWithoutExtension("Umsatzstatistik-Artikel.lst"), variablen);
        }

        /// <summary>
        /// _type is set at once, even when the job has to wait. If no print is running, the job
        /// starts now. Otherwise it replaces any job already waiting, so of several jobs arriving
        /// during one print only the last is printed.
        /// </summary>
        private void SchedulePrintJob(object dataSource, string type, IEnumerable<Tuple<string, string, LlFieldType>> variables)
        {
            _type = type;
            var printJob = new PrintJob { DataSource = dataSource, Variables = variables };
            _nextPrintJob = printJob;
            if (!_printing)
            {
                StartPrintJob(printJob);
            }
        }

        private void StartPrintJob(PrintJob job)
        {
            // Clearing the slot first lets a job scheduled during this print be detected
            // afterwards.
            _nextPrintJob = null;
            _printing = true;
            CanPrint = true;

            try
            {
                // The whole-page zoom is read before printing and written back afterwards with
                // SetZoom, passing through the settings as text.
                Settings.Instance.ZoomSalesStatistics = ThePreview.GetZoom(LlZoomMode.WholePage).ToString(CultureBindingHelper.CurrentCulture);

                _ll.DataSource = job.DataSource;

                foreach (var variable in job.Variables)
                {
                    // Each tuple gives the variable's name, value and field type.
                    _ll.Variables.Add(variable.Item1, variable.Item2, variable.Item3);
                }

                // The print project is chosen from the report base name; Print renders into
                // ThePreview, set as PreviewControl in the constructor.
                _ll.AutoProjectFile = ListLabelHandler.GetPrintFile(Path.GetFileNameWithoutExtension(_type));
                _ll.Print();

                ThePreview.SetZoom(LlZoomMode.WholePage, Convert.ToDouble(Settings.Instance.ZoomSalesStatistics));
            }
            catch
            {
                // Any exception, from the zoom calls as well as from the engine, marks the report
                // as not printable with the default text.
                CanPrintText = Strings.DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN;
                CanPrint = false;
            }

            // A job scheduled while this one ran starts now, even if this one failed. The
            // recursive call runs before _printing is cleared, so the flag stays true until the
            // whole chain is done.
            if (_nextPrintJob != null)
            {
                StartPrintJob(_nextPrintJob);
            }
            _printing = false;
        }

        /// <summary>
        /// Only null counts as missing, and an empty table returns true. On null it sets CanPrint
        /// false and a German message naming the table; tablename defaults to empty.
        /// </summary>
        private bool ValidateDataTable(DataTable tableToCheck, string tablename = "")
        {
            if (tableToCheck == null)
            {
                CanPrint = false;
                CanPrintText = "Die Tabelle " + tablename + " konnte nicht erstellt werden. Möglicherweise fehlen bei den Datensätzen ein Datum";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Carries a job's data source and variables from SchedulePrintJob to StartPrintJob; the
        /// report name travels separately in _type.
        /// </summary>
        private class PrintJob
        {
            public object DataSource;
            public IEnumerable<Tuple<string, string, LlFieldType>> Variables;
        }
    }
}

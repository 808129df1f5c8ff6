using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using combit.ListLabel20;
using EmailApi;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex.FileUtility;
using WelleNex.ListViews.Documents;
using WelleNex.Mahnungen;
using WelleNex.Wizard;
using WelleNex._Resources.Languages;

namespace WelleNex.Common
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// Die Vorschau des Dokuments im Assistenten und ihre Ausgaben (Drucken, Kopien, PDF, Excel,
    /// E-Mail, Designer) sowie der Druck einer Mahnung zur gewählten Rechnung. Die Vorschau baut
    /// List &amp; Label aus der Druckvorlage des Dokuments (Reports\InUse); gedruckt wird eine
    /// Kopie der Vorlage im Temp-Ordner, der Designer bearbeitet die Vorlage selbst.
    /// </summary>
    public partial class WizardView : UserControl, INotifyPropertyChanged
    {
        #region Felder

        // Die Arten der Vorschau, nach denen ErstellePreviewDokument Variablen und Felder anmeldet
        private const string TypDokument = "Dokument";
        private const string TypMahnung = "Mahnung";
        private const string TypSettings = "Settings";

        private readonly ListLabel _ll;

        private Dokument _newDocument;
        private DokumentDruckdaten _druckdaten;
        private Mahnung _mahnung;
        private Mahnschritt _mahnungZuRechnung;
        private ObservableCollection<Payment> _payments;
        private DataSet _dataset = new DataSet();

        // Der Zeiger auf den Datensatz, den DefineMahnungFields liefert
        private int _rowIndex;
        private bool _firstTime = true;

        private string _printCopySubject = "";
        private bool _istBgwArbeitet;
        private bool _isCopyMode;
        private bool _refreshAusstehend;

        private string _type = TypDokument;
        private string _templateDatei = "";

        private LlExportTarget _exportTarget;
        private string _exportBase;
        private string _betreffExport;

        private bool _canPrint;
        private string _canPrintText = "";
        private bool _printBzwExportModusAktiv;

        #endregion

        public WizardView()
        {
            InitializeComponent();

            _ll = new ListLabel(CultureBindingHelper.CurrentCulture) { PreviewControl = ListLabelPreviewControl, AutoShowSelectFile = false, AutoShowPrintOptions = false, LicensingInfo = "kQJKEQ", NewDataBindingMode = false };
            _ll.Language = LlLanguage.German;

            // VorschauEinschraenken braucht das Vorschau-Steuerelement aus InitializeComponent
            VorschauEinschraenken();
            DesignerEinschraenken();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Eigenschaften

        /// <summary>
        /// Die Vorschau steht: erst dann wird gedruckt oder exportiert.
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
        /// Warum keine Vorschau da ist.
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

        /// <summary>
        /// Eine Ausgabe läuft: die Knöpfe ruhen und die Vorschau wird solange nicht neu gebaut.
        /// </summary>
        public bool PrintBzwExportModusAktiv
        {
            get { return _printBzwExportModusAktiv; }
            set
            {
                _printBzwExportModusAktiv = value;
                OnPropertyChanged("PrintBzwExportModusAktiv");
            }
        }

        #endregion

        #region Vorschau

        /// <summary>
        /// Zeigt das Dokument in der Vorschau. Gebaut wird, wenn vorschauAufbauen gesetzt ist: ein
        /// BackgroundWorker wartet, bis die Hintergrund-Speicherungen fertig sind und lädt die
        /// Positionen; danach baut RunWorkerCompleted die Vorschau auf dem Thread der Ansicht.
        /// Solange eine Ausgabe läuft, baut CheckAndSave die Vorschau.
        /// Kommt während des Baus ein neuer Auftrag, wird danach noch einmal gebaut.
        /// </summary>
        public void Refresh(Dokument dokument, bool vorschauAufbauen)
        {
            if (dokument == null)
                return;

            _newDocument = dokument;
            _mahnung = null;
            _type = TypDokument;
            _templateDatei = dokument.TemplateDatei ?? "";

            if (!vorschauAufbauen || PrintBzwExportModusAktiv)
                return;

            if (_istBgwArbeitet)
            {
                _refreshAusstehend = true;
                return;
            }

            _istBgwArbeitet = true;
            var bgw = new BackgroundWorker();
            bgw.DoWork += (sender, args) =>
            {
                while (BackgroundWorkerHandler.IsAnyWorkerActive)
                {
                    Thread.Sleep(250);
                }
                // Lädt die Positionen beim ersten Zugriff aus der Datenbank
                args.Result = ((Dokument)args.Argument).Positionen.Count;
            };
            bgw.RunWorkerCompleted += (sender, args) =>
            {
                _istBgwArbeitet = false;
                if (args.Error != null)
                {
                    Logger.Error(args.Error.ToString());
                    CanPrintText = Strings.DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN;
                    CanPrint = false;
                }
                else if (_type == TypDokument)
                {
                    ErstellePreviewDokument(_type, _templateDatei);
                }

                if (_refreshAusstehend)
                {
                    _refreshAusstehend = false;
                    Refresh(_newDocument, true);
                }
            };
            bgw.RunWorkerAsync(dokument);
        }

        /// <summary>
        /// Baut die Vorschau neu: meldet die eine Variablen- und Feldgruppe der Art an (Dokument,
        /// Mahnung oder die Beispieldaten der Einstellungen), kopiert die Vorlage in eine
        /// Temp-Datei und druckt sie in die Vorschau. Ohne Vorlagenname wird eine leere Vorlage
        /// gedruckt (der Excel-Export gibt so nur die Daten aus).
        /// </summary>
        private void ErstellePreviewDokument(string type, string templateDatei)
        {
            try
            {
                MeldeDatenAn(type);

                _ll.AutoProjectFile = string.IsNullOrEmpty(templateDatei)
                    ? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lst")
                    : new DruckVorlagenToTempHandler(VorlagenPfad(templateDatei)).TemporaryPath;
                _ll.Print();

                CanPrint = true;
            }
            catch (ListLabelException exception)
            {
                Logger.Error(exception.ToString());
                CanPrintText = Strings.DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN;
                CanPrint = false;
            }
        }

        /// <summary>
        /// Meldet die Variablen und Felder der Art an; die der vorigen Vorschau fallen weg, der
        /// Datensatzzeiger beginnt von vorn.
        /// </summary>
        private void MeldeDatenAn(string type)
        {
            if (_druckdaten != null)
                _ll.DefineFields -= _druckdaten.DefineDokumentFields;
            _ll.Variables.Clear();
            _ll.Fields.Clear();
            _ll.DataSource = null;
            _dataset = new DataSet();
            _rowIndex = 0;
            _firstTime = true;

            switch (type)
            {
                case TypMahnung:
                    ErstelleMahnungVariables();
                    ErstelleMahnungDataTables();
                    break;
                case TypSettings:
                    ErstelleSettingsVariables();
                    ErstelleSettingsDataTables();
                    break;
                default:
                    _druckdaten = new DokumentDruckdaten(_ll, _newDocument, MeinLogoPath);
                    _druckdaten.ErstelleDokumentVariables(_newDocument, _printCopySubject);
                    _ll.DefineFields += _druckdaten.DefineDokumentFields;
                    break;
            }
        }

        /// <summary>
        /// Die Vorlage im verwendeten Reports-Ordner.
        /// </summary>
        private static string VorlagenPfad(string templateDatei)
        {
            return Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, templateDatei);
        }

        /// <summary>
        /// Druckt die Vorschau auf den Standarddrucker.
        /// </summary>
        private void PrintPreviewControl(bool showPrintDialog)
        {
            ListLabelPreviewControl.PrintAllPages(showPrintDialog);
        }

        /// <summary>
        /// Blendet die Knöpfe der Vorschau aus, die die Ansicht selbst hat.
        /// </summary>
        private void VorschauEinschraenken()
        {
            ListLabelPreviewControl.ToolbarButtons.Exit = LlButtonState.Invisible;
            ListLabelPreviewControl.ToolbarButtons.NextFile = LlButtonState.Invisible;
            ListLabelPreviewControl.ToolbarButtons.PreviousFile = LlButtonState.Invisible;
            ListLabelPreviewControl.ToolbarButtons.PrintAllPages = LlButtonState.Invisible;
            ListLabelPreviewControl.ToolbarButtons.PrintCurrentPage = LlButtonState.Invisible;
            ListLabelPreviewControl.ToolbarButtons.PrintToFax = LlButtonState.Invisible;
            ListLabelPreviewControl.ToolbarButtons.SaveAs = LlButtonState.Invisible;
            ListLabelPreviewControl.ToolbarButtons.SendTo = LlButtonState.Invisible;
            ListLabelPreviewControl.ToolbarButtons.SlideshowMode = LlButtonState.Invisible;
        }

        /// <summary>
        /// Im Designer bleiben die Tabellen der Vorlagen, wie sie sind.
        /// </summary>
        private void DesignerEinschraenken()
        {
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.TableInsertCol);
            _ll.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.TableDelCol);
            _ll.Core.LlSetOption(LlOption.AllowDatafieldAllTables, 0);
        }

        #endregion

        #region Ausgaben

        /// <summary>
        /// Vor jeder Ausgabe wird das Dokument über den Assistenten gespeichert; sein View-Model ist
        /// der DataContext, den die Seite des Assistenten weitergibt. Danach wird die Vorschau aus
        /// dem gespeicherten Dokument gebaut, denn die Ausgabe nimmt ihre Daten.
        /// </summary>
        private bool CheckAndSave(bool nurPruefen)
        {
            var vm = DataContext as BodyWizardViewModel;
            if (vm == null || _newDocument == null || !vm.Save(nurPruefen))
                return false;
            ErstellePreviewDokument(_type, _templateDatei);
            return CanPrint;
        }

        /// <summary>
        /// Schreibt die Vorschau als PDF nach _exportBase, mit pdfA als PDF/A.
        /// </summary>
        private bool CreatePdf(bool pdfA)
        {
            try
            {
                var config = new ExportConfiguration(_exportTarget, _exportBase, _ll.AutoProjectFile);
                if (pdfA)
                    config.ExportOptions.Add(LlExportOption.PdfPDFAMode, "1");
                _ll.Export(config);
                return true;
            }
            catch (ListLabelException exception)
            {
                Logger.Error(exception.ToString());
                MessageBox.Show(Strings.BEIM_SPEICHERN_DER_DATEI_IST_EIN_BERECHTIGUNSFEHLER_AUFGETRETEN_ETC_AUF_X + _exportBase);
                return false;
            }
        }

        /// <summary>
        /// Öffnet die Vorlage im Designer, mit den Daten der aktuellen Vorschau; danach wird die
        /// Vorschau mit der geänderten Vorlage neu gebaut.
        /// </summary>
        private void StartDesigner()
        {
            try
            {
                MeldeDatenAn(_type);
                _ll.AutoProjectFile = VorlagenPfad(_templateDatei);
                _ll.Design();
            }
            catch (ListLabelException exception)
            {
                Logger.Error(exception.ToString());
                MessageBox.Show(exception.Message);
            }
            ErstellePreviewDokument(_type, _templateDatei);
        }

        /// <summary>
        /// Öffnet eine Vorlage des Reports-Ordners mit den Beispieldaten der Einstellungen im
        /// Designer (Seite Druckvorlagen der Einstellungen).
        /// </summary>
        public void VorlageBearbeiten(string templateDatei)
        {
            _type = TypSettings;
            _templateDatei = templateDatei;
            _mahnung = null;
            StartDesigner();
        }

        /// <summary>
        /// Der Betreff als Dateiname: Zeichen, die in Dateinamen nicht stehen dürfen, werden zu "_".
        /// </summary>
        private string GetBetreffExport()
        {
            return Path.GetInvalidFileNameChars().Aggregate(GetBetreffMail(), (betreff, zeichen) => betreff.Replace(zeichen, '_'));
        }

        /// <summary>
        /// Der Betreff der Mail: der Betreff der Mahnung oder des Dokuments.
        /// </summary>
        private string GetBetreffMail()
        {
            if (_mahnung != null)
                return _mahnung.Betreff ?? "";
            return _newDocument != null && _newDocument.Betreff != null ? _newDocument.Betreff.Value ?? "" : "";
        }

        /// <summary>
        /// Die E-Mail-Adresse des Kunden.
        /// </summary>
        private string GetEmail()
        {
            if (_mahnung != null)
                return _mahnung.KundeEmail ?? "";
            return _newDocument != null ? _newDocument.KundeEmail ?? "" : "";
        }

        private void SetMailRecipient(MAPI mapi)
        {
            if (!string.IsNullOrEmpty(GetEmail()))
                mapi.AddRecipientTo(GetEmail());
        }

        /// <summary>
        /// Der zuletzt gewählte Ordner für Dateien der Dokumentart.
        /// </summary>
        private string GetDefaultPath()
        {
            return _newDocument != null ? _newDocument.GetDefaultPath() : "";
        }

        private void SetDefaultPath(string path)
        {
            if (_newDocument != null)
                _newDocument.SetDefaultPath(path);
        }

        #endregion

        #region Mahnung

        /// <summary>
        /// Druckt zur gewählten Rechnung der Rechnungsliste die Mahnung ihrer nächsten Mahnstufe,
        /// wenn sie überfällig und offen ist, trägt die Mahnung ins Mahnprotokoll (PayReminderLog)
        /// ein und setzt an der Rechnung Mahnstufe und nächstes Mahndatum. Danach zeigt die Vorschau
        /// wieder das Dokument.
        /// </summary>
        private void MahnungDrucken()
        {
            var rechnung = InvoicesListView.Instance.SelectedRechnung;
            if (rechnung == null)
            {
                MessageBox.Show(Strings.MAHNUNG_BITTE_RECHNUNG_WAEHLEN);
                return;
            }
            if (!Mahnung.IstUeberfaellig(rechnung, DateTime.Today))
            {
                MessageBox.Show(Strings.MAHNUNG_RECHNUNG_NICHT_UEBERFAELLIG);
                return;
            }

            var schritt = Settings.Instance.GetMahnSchrittByLevel(rechnung.MahnStatus + 1);
            _mahnung = Mahnung.ZurRechnung(rechnung, schritt, DateTime.Today);
            _type = TypMahnung;
            _templateDatei = rechnung.TemplateDatei ?? "";

            ErstellePreviewDokument(_type, _templateDatei);
            if (CanPrint)
            {
                PrintPreviewControl(true);

                DbModel.DAL.PayReminderLog.UpdateInsertDelete(_mahnung);
                rechnung.MahnStatus = _mahnung.Mahnstufe;
                rechnung.NextMahnDatum = _mahnung.FaelligkeitsDatum;
                // Der Assistent bearbeitet eine Kopie der Rechnung: sonst schriebe ihr nächstes
                // Speichern die alte Mahnstufe zurück
                if (_newDocument is DokumentRechnung && _newDocument.ID == rechnung.ID)
                {
                    _newDocument.MahnStatus = _mahnung.Mahnstufe;
                    _newDocument.NextMahnDatum = _mahnung.FaelligkeitsDatum;
                }
                InvoicesListView.Instance.Helper.DoInsertUpdateDelete(rechnung, ElementAction.Update);
            }

            _mahnung = null;
            if (_newDocument != null)
                Refresh(_newDocument, true);
        }

        #endregion

        #region Events

        private void ButtonPDFSpeichern_Click(object sender, RoutedEventArgs e)
        {
            ExportAusfuehren(WizardAusgabe.Pdf);
        }

        private void ButtonMahnung_Click(object sender, RoutedEventArgs e)
        {
            MahnungDrucken();
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}

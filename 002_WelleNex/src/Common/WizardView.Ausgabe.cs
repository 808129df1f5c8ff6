/*
 * Supplies a dunning letter's data to a List & Label report and runs the wizard's output actions:
 * print, print copies, PDF, Excel and email. The two Define handlers fill `_ll` variables from
 * `_mahnung` and feed payment rows one per call, using the shared `_rowIndex` and `_firstTime`
 * cursor. Each output button passes a `WizardAusgabe` value to `ExportAusfuehren`. There, a
 * BackgroundWorker disables the pressed button, then polls until no other background work is
 * running. Its completion handler then checks `CanPrint` and `CheckAndSave`, runs the chosen
 * output and re-enables the button. The design button waits on `_istBgwArbeitet` in the same way
 * before it starts the designer and sets `CanPrint`.
 */
using combit.ListLabel20;
using EmailApi;
using WelleNex.Common;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;
using WelleNex.FileUtility;
using WelleNex.Settings;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Common
{
    /// <summary>
    /// Selects the output that `ExportAusfuehren` performs. Each value maps to one button in
    /// `DoWork` and one branch of the completion switch.
    /// </summary>
    public enum WizardAusgabe
    {
        Drucken,
        DruckKopien,
        Pdf,
        Excel,
        Email
    }


    /// <summary>
    /// Interaktionslogik für WizardView.xaml
    /// </summary>
    public partial class WizardView : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        #region Listlabel-Events

        /// <summary>
        /// Defines the external variables containing the current row data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DefineMahnungVariables(object sender, DefineElementsEventArgs e)
        {
            // Only `DokumentTyp.Mahnung` is true. A template can test these flags to lay out the
            // page for the document type being printed.
            _ll.Variables.Add("DokumentTyp.Angebot", false);
            _ll.Variables.Add("DokumentTyp.Auftrag", false);
            _ll.Variables.Add("DokumentTyp.Bestellung", false);
            _ll.Variables.Add("DokumentTyp.Gutschrift", false);
            _ll.Variables.Add("DokumentTyp.Lieferschein", false);
            _ll.Variables.Add("DokumentTyp.Mahnung", true);
            _ll.Variables.Add("DokumentTyp.Rechnung", false);
            _ll.Variables.Add("DokumentTyp.Sammelrechnung", false);
            _ll.Variables.Add("DokumentTyp.Schlussrechnung", false);
            // The chapter, MwSt, Anzahlung and similar variables get empty or fixed placeholder
            // values. The names exist for the template, but a reminder supplies no real data for
            // them.
            _ll.Variables.Add("Kapitel.Name", "", LlFieldType.Memo);
            _ll.Variables.Add("Kapitel.Nummer", "", LlFieldType.Memo);
            _ll.Variables.Add("Kapitel.Summe", "");
            _ll.Variables.Add("Kunde.Adresse", _mahnung.KundeAdresse, LlFieldType.Memo);
            _ll.Variables.Add("Kunde.Anrede", _mahnung.KundeAnrede, LlFieldType.Memo);
            _ll.Variables.Add("Kunde.Email", _mahnung.KundeEmail);
            _ll.Variables.Add("Kunde.Fax", _mahnung.KundeTelefax);
            _ll.Variables.Add("Kunde.Firma", _mahnung.KundeName);
            // `Customer` may be null. The three values read from it then fall back to an empty
            // string, while the other `Kunde` values come straight from `_mahnung` properties.
            _ll.Variables.Add("Kunde.Gruppe", _mahnung.Customer != null ? _mahnung.Customer.Gruppe : "");
            _ll.Variables.Add("Kunde.Homepage", _mahnung.Customer != null ? _mahnung.Customer.Homepage : "");
            _ll.Variables.Add("Kunde.Kommentar", _mahnung.Kommentar);
            _ll.Variables.Add("Kunde.Kontaktperson", _mahnung.Kontaktperson);
            _ll.Variables.Add("Kunde.Land", _mahnung.KundeLand);
            _ll.Variables.Add("Kunde.Lieferadresse", _mahnung.Lieferadresse);
            _ll.Variables.Add("Kunde.Mobil", _mahnung.Customer != null ? _mahnung.Customer.TelefonMobil : "");
            _ll.Variables.Add("Kunde.Nummer", _mahnung.KundeNummer);
            _ll.Variables.Add("Kunde.Ort", _mahnung.KundeOrt);
            _ll.Variables.Add("Kunde.Plz", _mahnung.KundePLZ);
            _ll.Variables.Add("Kunde.Steuernummer", _mahnung.KundeSteuerNr);
            _ll.Variables.Add("Kunde.Telefon", _mahnung.KundeTelefonFirma);
            _ll.Variables.Add("Kunde.TelefonPrivat", _mahnung.KundeTelefonPrivat);
            _ll.Variables.Add("Kunde.Titel", _mahnung.KundeTitel);
            _ll.Variables.Add("Kunde.UID", _mahnung.UID);
            _ll.Variables.Add("Kunde.Zusatzfeld1", _mahnung.KundeField1);
            _ll.Variables.Add("Kunde.Zusatzfeld2", _mahnung.KundeField2);
            _ll.Variables.Add("Kunde.Zusatzfeld3", _mahnung.KundeField3);
            _ll.Variables.Add("Kunde.Zusatzfeld4", _mahnung.KundeField4);
            _ll.Variables.Add("Kunde.Zusatzfeld5", _mahnung.KundeField5);
            _ll.Variables.Add("Kunde.Zusatzfeld6", _mahnung.KundeField6);
            _ll.Variables.Add("Kunde.Zusatzfeld7", _mahnung.KundeField7);
            _ll.Variables.Add("Kunde.Zusatzfeld8", _mahnung.KundeField8);
            _ll.Variables.Add("Kunde.Zusatzfeld9", _mahnung.KundeField9);
            _ll.Variables.Add("Kunde.Zusatzfeld10", _mahnung.KundeField10);
            _ll.Variables.Add("Mahnung.Betreff", _mahnung.Bezeichnung);
            // The "N" format uses the current thread culture's group separator and decimal digits.
            // For example, 1234.5 becomes "1,234.50" or "1.234,50" depending on the culture.
            _ll.Variables.Add("Mahnung.Mahnspesen", _mahnung.Mahnspesen.ToString("N"));
            _ll.Variables.Add("Mahnung.Verzugszinsen", _mahnung.Verzugszinsen.ToString("N"));
            _ll.Variables.Add("Mahnung.OffenerBetrag", _mahnung.Offen.ToString("N"));
            // The open claim adds the open amount, the reminder fee and the default interest
            // before formatting. For example, Offen 100.00 + Mahnspesen 5.00 + Verzugszinsen 1.50
            // gives 106.50.
            _ll.Variables.Add("Mahnung.OffeneForderung", (_mahnung.Offen + _mahnung.Mahnspesen + _mahnung.Verzugszinsen).ToString("N"));
            _ll.Variables.Add("Mahnung.Rechnungsbetrag", _mahnung.SummeBrutto.ToString("N"));
            // The date comes from the linked invoice and is empty when the invoice has none.
            // `DokumentRechnung` is read here and by many later variables, so it must be set
            // before this handler runs.
            _ll.Variables.Add("Mahnung.Rechnungsdatum", _mahnung.DokumentRechnung.Datum.HasValue ?
                                                                              _mahnung.DokumentRechnung.Datum.Value.ToString("dd.MM.yyyy") : "");
            _ll.Variables.Add("MwSt.Kopfzeile", "", LlFieldType.Memo);
            _ll.Variables.Add("MwSt.NettoSumme1", "");
            _ll.Variables.Add("MwSt.NettoSumme2", "");
            _ll.Variables.Add("MwSt.NettoSumme3", "");
            _ll.Variables.Add("MwSt.Summe", "");
            _ll.Variables.Add("MwSt.Text", "MwSt.Text", LlFieldType.Memo);
            _ll.Variables.Add("MwSt.Wert1", "0");
            _ll.Variables.Add("MwSt.Wert2", "0");
            _ll.Variables.Add("MwSt.Wert3", "0");
            _ll.Variables.Add("MwSt.Text1", "");
            _ll.Variables.Add("MwSt.Text2", "");
            _ll.Variables.Add("MwSt.Text3", "");
            _ll.Variables.Add("AbschlagText", "", LlFieldType.Memo);
            // Values taken from `DokumentRechnung` are formatted with
            // `CultureBindingHelper.CurrentCulture` and no format string. The reminder's own
            // amounts above use "N" with the thread culture instead.
            _ll.Variables.Add("AbschlagWert", _mahnung.DokumentRechnung.ZuschlagNetto.ToString(CultureBindingHelper.CurrentCulture));
            _ll.Variables.Add("AnzahlungText", "");
            _ll.Variables.Add("AnzahlungWert", "", LlFieldType.Memo);
            _ll.Variables.Add("AnzahlungSummeEingaenge", 0);
            _ll.Variables.Add("AnzahlungOffen", "");
            _ll.Variables.Add("Bearbeiter", _mahnung.Bearbeiter ?? "", LlFieldType.Memo);
            _ll.Variables.Add("Betreff", _mahnung.Betreff, LlFieldType.Memo);
            // The subject is split at single spaces, so `Betreff` must not be null. "Mahnung 1234"
            // gives BetreffText "Mahnung " and BetreffNummer "1234". "Mahnung zu Rechnung 55"
            // keeps only the first and last words, giving "Mahnung " and "55". A subject of one
            // word leaves both empty.
            var betreffWoerter = _mahnung.Betreff.Split(' ');
            if (betreffWoerter.Length > 1)
            {
                _ll.Variables.Add("BetreffText", betreffWoerter.First() + " ", LlFieldType.Memo);
                _ll.Variables.Add("BetreffNummer", betreffWoerter.Last(), LlFieldType.Memo);
            }
            else
            {
                _ll.Variables.Add("BetreffNummer", "", LlFieldType.Memo);
                _ll.Variables.Add("BetreffText", "", LlFieldType.Memo);
            }
            _ll.Variables.Add("BruttoSumme", _mahnung.DokumentRechnung.SummeBrutto.ToString(CultureBindingHelper.CurrentCulture));
            _ll.Variables.Add("BruttoText", Einstellungen.Settings.Instance.Bruttotext, LlFieldType.Memo);
            // `Datum` is only declared when the reminder has a date, so otherwise the template
            // sees no such variable. This differs from `FaelligkeitsDatum` below, which falls back
            // to today's date.
            if (_mahnung.Datum != null)
                _ll.Variables.Add("Datum", _mahnung.Datum.Value.ToString("dd.MM.yyyy"));
            _ll.Variables.Add("DokumentNummer", "", LlFieldType.Memo);
            _ll.Variables.Add("DokumentTyp", "", LlFieldType.Memo);
            _ll.Variables.Add("DruckKopie", "", LlFieldType.Memo);
            _ll.Variables.Add("ExtraText", _mahnung.DokumentRechnung.ExtraText, LlFieldType.Container);
            _ll.Variables.Add("ExtraTextTitel", Einstellungen.Settings.Instance.Extrafeld, LlFieldType.Memo);
            // Without a due date, today's date in dd.MM.yyyy form is passed instead of an empty
            // value.
            _ll.Variables.Add("FaelligkeitsDatum", _mahnung.FaelligkeitsDatum.HasValue ?
                                                                        _mahnung.FaelligkeitsDatum.Value.ToString("dd.MM.yyyy") : DateTime.Today.ToString("dd.MM.yyyy"));
            _ll.Variables.Add("ZeigeFaelligkeit", _mahnung.ZeigeFaelligkeit);
            // The small-business setting is passed as a boolean field type, so the template can
            // use it directly in conditions.
            _ll.Variables.Add("IstKleinstunternehmer", Einstellungen.Settings.Instance.Kleinstunternehmer,LlFieldType.BoolRB);
            _ll.Variables.Add("KundennummerLieferant", "", LlFieldType.Memo);
            _ll.Variables.Add("Leistungszeitraum", _mahnung.DokumentRechnung.Leistungszeitraum, LlFieldType.Memo);
            _ll.Variables.Add("NettoSumme", _mahnung.DokumentRechnung.SummeNetto.ToString(CultureBindingHelper.CurrentCulture));
            _ll.Variables.Add("NettoText", Einstellungen.Settings.Instance.Nettotext, LlFieldType.Memo);
            _ll.Variables.Add("RabattKopfzeile", "Rabatt", LlFieldType.Memo);
            _ll.Variables.Add("RabattText", _mahnung.DokumentRechnung.RabattName, LlFieldType.Memo);
            _ll.Variables.Add("RabattWert", _mahnung.DokumentRechnung.RabattNetto.ToString(CultureBindingHelper.CurrentCulture));
            _ll.Variables.Add("Referenz", _mahnung.DokumentRechnung.ReferenzText);
            _ll.Variables.Add("Schlusstext", "", LlFieldType.Container);
            _ll.Variables.Add("Skonto", "", LlFieldType.Memo);
            _ll.Variables.Add("UseSkonto", true);
            _ll.Variables.Add("VersandkostenText", _mahnung.DokumentRechnung.VersandkostenName);
            _ll.Variables.Add("VersandkostenWert", _mahnung.DokumentRechnung.VersandkostenNetto.ToString(CultureBindingHelper.CurrentCulture));
            _ll.Variables.Add("Vortext", _mahnung.Vortext, LlFieldType.Container);
            _ll.Variables.Add("Waehrung", _mahnung.CurCode);
            _ll.Variables.Add("Zahlungsbedingungen", _mahnung.ZahlungsBedingungen, LlFieldType.Container);
            _ll.Variables.Add("ZeigeLogo", _mahnung.ZeigeLogo);
            _ll.Variables.Add("ZeigeSumme", true);
            _ll.Variables.Add("ZusatzVorlage", _mahnung.Template ?? "", LlFieldType.Memo);
            // This is the account name of the user running the process, not the reminder's
            // `Bearbeiter`.
            _ll.Variables.Add("Username", Environment.UserName);
        }

        /// <summary>
        /// Defines the external fields containing the current recordset rows.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DefineMahnungFields(object sender, DefineElementsEventArgs e)
        {
            // Payments are chosen by the reminder's ID. With ID 0 they are read from `Payment` by
            // the invoice ID; otherwise they are read from the payments logged for this reminder.
            // The numeric ID is formatted straight into the filter string.
            var dt = _mahnung.ID == 0
                         ? WelleNex.DbModel.DAL.Payment.GetDataTable(string.Format("ID_DokumentRechnung = {0}", _mahnung.ID_DokumentRechnung))
                         : PayReminderLogPayment.GetDataTable(string.Format("ID_PayReminderLog = {0}", _mahnung.ID));

            dt.TableName = "BisherigeZahlungen";

            if (dt.Rows.Count > 0)
            {
                // Reports the last record when the row cursor already equals the row count, before
                // the current row is read; the assignment at the end then sets the final value once
                // the cursor has been advanced.
                e.IsLastRecord = dt.Rows.Count == _rowIndex;

                // `DataTable.Compute` sums `Betrag` over all rows regardless of the cursor, so
                // every record carries the same total. The cast assumes the column holds decimals.
                // Payments of 50 and 25.5 give "75.50", with the culture's decimal separator.
                _ll.Variables.Add("Mahnung.SummeEingaenge", ((decimal)dt.Compute("Sum(Betrag)", "")).ToString("0.00"));
                // Uses _rowIndex as the cursor for this call. Each call adds one payment row, and
                // this only works while _rowIndex stays below the row count.
                _ll.Fields.Add("Mahnung.EingangsDatum", ((DateTime)dt.Rows[_rowIndex]["Datum"]).ToString("d", CultureBindingHelper.CurrentCulture));
                // The amount is formatted with the current culture's "N" format. The total above
                // uses "0.00" instead, so the two can differ in group separators.
                _ll.Fields.Add("Mahnung.EingangsBetrag", ((decimal)dt.Rows[_rowIndex]["Betrag"]).ToString("N", CultureBindingHelper.CurrentCulture));
                _ll.Fields.Add("Mahnung.Kommentar", "");
                // The first call leaves the cursor where it is and every later call moves it
                // forward by one. So with three payments the cursor goes 0, 0, 1, 2 across the
                // calls, and the assignment below reports the last record once _rowIndex reaches
                // the count.
                if (_firstTime)
                    _firstTime = false;
                else
                    _rowIndex += 1;

                e.IsLastRecord = dt.Rows.Count <= _rowIndex;
            }
            else
            {
                // With no payments, one empty record is supplied and the data source is marked
                // finished at once. This key is spelled "Eingangsbetrag" and differs in case from
                // "EingangsBetrag" above.
                _ll.Fields.Add("Mahnung.Eingangsbetrag", "");
                _ll.Fields.Add("Mahnung.EingangsDatum", "");
                _ll.Fields.Add("Mahnung.Kommentar", "");
                // The zero total is a fixed string with a comma as the decimal separator, whatever
                // the current culture is.
                _ll.Variables.Add("Mahnung.SummeEingaenge", "0,00");
                e.IsLastRecord = true;
            }

            // The article fields carry fixed sample values rather than reminder data. They are
            // added on every call, in both branches, so the template always finds them.
            _ll.Fields.Add("Artikelbeschreibung", "Artikelbeschreibung", LlFieldType.Container);
            _ll.Fields.Add("Artikelname", "ArtikelName");
            _ll.Fields.Add("Artikelnummer", "ArtikelNummer");
            _ll.Fields.Add("ArtikelnummerLieferant", "ArtikelNummerLieferant");
            _ll.Fields.Add("Barcode", "Barcode");
            _ll.Fields.Add("Einheit", "Einheit");
            _ll.Fields.Add("Kapitelname", "Kapitelname");
            _ll.Fields.Add("Kommentar", "Kommentar");
            _ll.Fields.Add("Menge", "10");
            _ll.Fields.Add("MwSt", "0");
            _ll.Fields.Add("Positionsnummer", "1");
            _ll.Fields.Add("Rabatt", "0");
            _ll.Fields.Add("Unterkapitel", "Unterkapitel");
            _ll.Fields.Add("Zusatzfeld1", "Zusatzfeld1");
            _ll.Fields.Add("Zusatzfeld2", "Zusatzfeld2");
            _ll.Fields.Add("Zusatzfeld3", "Zusatzfeld3");
            _ll.Fields.Add("Zusatzfeld4", "Zusatzfeld4");
            _ll.Fields.Add("Zusatzfeld5", "Zusatzfeld5");
            _ll.Fields.Add("Artikelbild", "");
            _ll.Fields.Add("Einzelpreis", "10");
            // `Summe` is passed as the integer 1000, while the other sample amounts are strings.
            _ll.Fields.Add("Summe", 1000);
            _ll.Fields.Add("IsAlternativposition", false);
        }

        #endregion

        #region Listlabel-Vorlage Ausgabe

        /// <summary>
        /// Both worker handlers close over `ausgabe` and `knopf`. `knopf` is set in `DoWork` and
        /// read again in `RunWorkerCompleted`, so both handlers act on the same button.
        /// </summary>
        private void ExportAusfuehren(WizardAusgabe ausgabe)
        {
            // Button der gerade gedrückt wurde, diesen Button von der Funktion her schon mal deaktivieren
            Button knopf = null;

            // The mode flag is raised on the UI thread before the worker starts. The completion
            // handler lowers it after the output, whether the output ran, was skipped or failed
            // inside the try block.
            PrintBzwExportModusAktiv = true;

            // A new worker is created for every click; none is reused between outputs.
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += (sender, args) =>
            {
                switch (ausgabe)
                {
                    case WizardAusgabe.Drucken:
                        // The button is chosen inside DoWork and disabled on the thread the
                        // controls belong to.
                        knopf = ButtonDrucken;
                        break;
                    case WizardAusgabe.DruckKopien:
                        knopf = ButtonDruckKopien;
                        break;
                    case WizardAusgabe.Pdf:
                        knopf = ButtonPDFSpeichern;
                        break;
                    case WizardAusgabe.Email:
                        knopf = ButtonEmailSenden;
                        break;
                    case WizardAusgabe.Excel:
                        knopf = ButtonExcelSpeichern;
                        break;
                }

                // WPF controls belong to the UI thread, so the button is disabled through
                // `Dispatcher.Invoke`. The worker waits there until the UI thread has applied the
                // change.
                if (knopf != null)
                    Dispatcher.Invoke(() => knopf.IsEnabled = false);

                // Polls every 250 ms until `BackgroundWorkerHandler` reports no active worker and
                // this view's `_istBgwArbeitet` flag is clear. There is no timeout: while either
                // stays set, the output never starts and the button stays disabled.
                while (BackgroundWorkerHandler.IsAnyWorkerActive || _istBgwArbeitet)
                {
                    Thread.Sleep(250);
                }
            };
            // The completion handler runs on the thread that started the worker, here the UI
            // thread of the click handler. It can therefore show dialogs and change controls
            // directly.
            bgw.RunWorkerCompleted += (sender, args) =>
            {
                // `&&` short-circuits, so `CheckAndSave(false)` is only called when `CanPrint` is
                // true. If either is false, no output runs, but the flag and button are still
                // reset below.
                if (CanPrint && CheckAndSave(false))
                {
                    try
                    {
                        switch (ausgabe)
                        {
                            case WizardAusgabe.Drucken:

                                // Plain printing is passed on to `PrintPreviewControl` with
                                // `true`.
                                PrintPreviewControl(true);
                                break;

                            case WizardAusgabe.DruckKopien:

                                // `_isCopyMode` stays true only while `PrintCopies` runs and is
                                // cleared again below, together with `_printCopySubject`.
                                _isCopyMode = true;
                                var result = PrintCopies();

                                // A result of 0 means no copies were printed. The copy settings
                                // dialog is then shown once, with the central content shifted 140
                                // left and restored afterwards, and printing is tried a second
                                // time. The message reports the count from that second attempt.
                                if (result == 0)
                                {
                                    EinstellungenNurEine.Instance.DruckKopien();
                                    EinstellungenNurEine.Instance.ContentControlCentral.Margin = new Thickness(-140, 0, 0, 0);
                                    EinstellungenNurEine.Instance.ShowDialog();
                                    EinstellungenNurEine.Instance.ContentControlCentral.Margin = new Thickness(0, 0, 0, 0);
                                    result = PrintCopies();
                                }

                                _isCopyMode = false;
                                _printCopySubject = "";
                                // After copy printing, the preview is restricted and rebuilt from
                                // the current `_type` and template file. The view then shows the
                                // normal document again.
                                VorschauEinschraenken();
                                ErstellePreviewDokument(_type, _templateDatei);
                                MessageBox.Show(string.Format(_Resources.Languages.Strings.ES_WURDEN_X_KOPIEN_ERFOLGREICH_GEDRUCKT,
                                                              result));
                                break;

                            case WizardAusgabe.Email:

                                //Senden
                                if (_newDocument != null)
                                {
                                    // Das Dokument ist schon gespeichert (CheckAndSave): der Eintrag
                                    // wird gleich geschrieben, wie die Einträge beim Speichern
                                    var emailLog = DbModel.TableDescription.ActionLog.CreateLog(_newDocument, null, DbModel.TableDescription.ActionLog.ActionLogTask.Email);
                                    _newDocument.ActionLog.Add(emailLog);
                                    DbModel.StaticTables.Actionlog.Collection.Add(emailLog);
                                    DbModel.DAL.ActionLog.UpdateInsertDelete(emailLog);
                                }

                                // Email always attaches a PDF, so the export target is forced here
                                // whatever it was before.
                                _exportTarget = LlExportTarget.Pdf;

                                if (!Paths.MailTempOrdner.Exists())
                                {
                                    Paths.MailTempOrdner.Create();
                                }

                                // The attachment path is the mail temp folder, a backslash and the
                                // export subject plus ".pdf". A subject of "Mahnung 17" gives
                                // "…\Mahnung 17.pdf", so a file of the same name in that folder is
                                // written over.
                                _exportBase = Paths.MailTempOrdner.AbsoluterPfad + "\\" + GetBetreffExport() + ".pdf";

                                // If the PDF fails, nothing is sent; the flag/button reset at
                                // the end of the handler still runs.
                                if (!CreatePdf(false))
                                    break;

                                // This setting chooses the built-in send dialog. Otherwise, the
                                // system mail client is used through MAPI.
                                if (Email.EmailSettings.UseKbEmail)
                                {
                                    SendMailView.Instance.GetData(GetEmail(), GetBetreffMail(), _exportBase, Path.GetFileName(_exportBase));
                                    // The CC box is cleared before this dialog opens. The MAPI
                                    // fallback below opens the same dialog without clearing it.
                                    SendMailView.Instance.TextBoxMailCC.Text = string.Empty;
                                    SendMailView.Instance.ShowDialog();
                                }
                                else
                                {
                                    MAPI mapi = new MAPI();
                                    SetMailRecipient(mapi);
                                    mapi.AddAttachment(_exportBase);
                                    try
                                    {
                                        // If the mail client cannot be started, an error is shown
                                        // and the built-in send dialog opens with the same
                                        // recipient, subject and attachment.
                                        mapi.SendMailPopup(GetBetreffExport(), "");
                                    }
                                    catch
                                    {
                                        MessageBox.Show(_Resources.Languages.Strings.FEHLER_EMAILPROGRAMM_STARTEN);
                                        SendMailView.Instance.GetData(GetEmail(), GetBetreffMail(), _exportBase, Path.GetFileName(_exportBase));
                                        SendMailView.Instance.ShowDialog();
                                    }
                                }
                                // The temporary PDF is removed once the sending step returns, so
                                // only the sent mail keeps a copy.
                                if (File.Exists(_exportBase))
                                    File.Delete(_exportBase);

                                break;
                            case WizardAusgabe.Pdf:

                                _betreffExport = GetBetreffExport();
                                _exportTarget = LlExportTarget.Pdf;
                                // The save dialog suggests the export subject as the file name and
                                // starts in the folder remembered by `GetDefaultPath`. A cancelled
                                // dialog leaves `_exportBase` null or empty.
                                _exportBase = WellenexFileDialog.SaveFileDialog("PDF (.pdf)|*.pdf", ".pdf", _betreffExport + ".pdf", GetDefaultPath());

                                if (!string.IsNullOrEmpty(_exportBase))
                                    SetDefaultPath(new FileInfo(_exportBase).DirectoryName);

                                if (_exportBase != null)
                                    CreatePdf(Einstellungen.Settings.Instance.SaveAsPDFA);

                                break;
                            case WizardAusgabe.Excel:

                                // The preview document is rebuilt with an empty template name
                                // before the Excel export, so the export uses that fresh document.
                                ErstellePreviewDokument(_type, "");
                                _betreffExport = GetBetreffExport();
                                _exportTarget = LlExportTarget.Excel2007;
                                _exportBase = WellenexFileDialog.SaveFileDialog("Excel (.xlsx)|*.xlsx", ".xlsx", _betreffExport + ".xlsx", GetDefaultPath());

                                if (!string.IsNullOrEmpty(_exportBase))
                                {
                                    SetDefaultPath(new FileInfo(_exportBase).DirectoryName);
                                    // The export uses the List & Label auto project file with the
                                    // Excel 2007 target and the chosen path. Nothing is exported
                                    // when the dialog was cancelled.
                                    ExportConfiguration excelExportConfig = new ExportConfiguration(_exportTarget, _exportBase, _ll.AutoProjectFile);
                                    _ll.Export(excelExportConfig);
                                }

                                break;
                        }
                    }
                    catch
                    {
                        // Any exception in the chosen output ends in one generic export error
                        // message. The mode flag and the button are still reset afterwards.
                        MessageBox.Show(_Resources.Languages.Strings.FEHLER_BEIM_EXPORT);
                    }
                }
                PrintBzwExportModusAktiv = false;
                if (knopf != null)
                    knopf.IsEnabled = true;
            };
            bgw.RunWorkerAsync();
        }

        #endregion

        #region Events

        private void ButtonDrucken_Click(object sender, RoutedEventArgs e)
        {
            // Each output button only passes its `WizardAusgabe` value on. Disabling, waiting and
            // saving all happen in `ExportAusfuehren`.
            ExportAusfuehren(WizardAusgabe.Drucken);
        }

        private void ButtonDruckKopien_Click(object sender, RoutedEventArgs e)
        {
            ExportAusfuehren(WizardAusgabe.DruckKopien);
        }

        private void ButtonExcelSpeichern_Click(object sender, RoutedEventArgs e)
        {
            ExportAusfuehren(WizardAusgabe.Excel);
        }

        private void ButtonEmailSenden_Click(object sender, RoutedEventArgs e)
        {
            ExportAusfuehren(WizardAusgabe.Email);
        }

        //Nachdem Stylerfix muss der Designer durch den Routed Event Commando ausgeführt werden da die Erstellung des Dokuments asynchron ist
        private void ButtonDesign_Click(object sender, RoutedEventArgs e)
        {
            // The worker only waits until `_istBgwArbeitet` is cleared. Unlike `ExportAusfuehren`,
            // it does not check `BackgroundWorkerHandler.IsAnyWorkerActive` and does not disable
            // the button.
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += (wegschicker, args) =>
            {
                while (_istBgwArbeitet)
                {
                    Thread.Sleep(250);
                }
            };
            bgw.RunWorkerCompleted += (wegschicker, args) =>
            {
                // The designer is started from the completion handler, so it opens on the UI
                // thread only after the current document build has finished.
                StartDesigner();
                // `CanPrint` becomes true once `StartDesigner` returns. The output branches in
                // `ExportAusfuehren` run only when this flag is set.
                CanPrint = true;
            };
            bgw.RunWorkerAsync();
        }

        #endregion
    }
}

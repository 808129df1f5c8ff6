/*
 * Resolves report and label template files for printing and mailing, keyed either by a type string
 * or by a DruckJobStatistik value. GetBetreffExport builds an e-mail subject. GetPrintFile makes
 * sure the template exists and returns a temporary working path, and GetDesignFile returns the
 * template's path in the network reports folder. GetPrintFile first calls MissingFileHandler,
 * which fills a missing network template from the local reports folder or else from a downloaded
 * zip archive, then passes the network path to DruckVorlagenToTempHandler. The overloads share the
 * static fields _returningPath and _reportPath, so an unknown type returns or reuses whatever an
 * earlier call left there, and is reported only by a message box.
 */
using WelleNex.FileUtility;
using System;
using System.IO;
using System.Net;
using MessageBox = System.Windows.Forms.MessageBox;
using System.IO.Compression;

namespace WelleNex.Common
{
    /// <summary>
    /// Holds no instance state; its only state is the two static path fields below, which keep
    /// their values between calls for the life of the process.
    /// </summary>
    public static class ListLabelHandler
    {
        /// <summary>
        /// Last path produced by GetPrintFile(string) or either GetDesignFile overload; it starts
        /// as null and is overwritten only by a matching case, so an unknown type returns the
        /// previous result.
        /// </summary>
        static string _returningPath;
        /// <summary>
        /// Template file name chosen by GetPrintFile(DruckJobStatistik); like _returningPath it
        /// keeps its value between calls, which matters when the enum value falls into the default
        /// branch.
        /// </summary>
        static string _reportPath;

        /// <summary>
        /// Template names used by the enum overloads. They carry a 16 suffix and so differ from the
        /// names used by the string overloads, e.g. Umsatzstatistik-Artikel16.lst versus
        /// Umsatzstatistik-Artikel.lst, although both sets are looked up in the same network
        /// reports folder.
        /// </summary>
        private const string _umsatzstatistikArtikelVorlage = "Umsatzstatistik-Artikel16.lst";
        private const string _umsatzstatistikKundenVorlage = "Umsatzstatistik-Kunden16.lst";
        private const string _umsatzstatistikZahlungenVorlage = "Umsatzstatistik-Zahlungen16.lst";

        /// <summary>
        /// Gibt den passenden Betreff für eine EMail beim PrintToMail zurück
        /// </summary>
        /// <param name="type">Stringbeschreibung des zu druckenden Typs</param>
        public static string GetBetreffExport(string type)
        {
            // Stays empty for an unknown type, so the caller gets an empty subject once the
            // message box is closed.
            string betreff = "";
            switch (type)
            {
                case "KundenListe":
                    // Path.GetFileName on a bare name returns it unchanged, so the subject is the
                    // template file name itself with its extension, e.g. Liste-Kunden.lst.
                    betreff = Path.GetFileName("Liste-Kunden.lst");
                    break;
                case "KundenDetailBlatt":
                    // Fixed name here, while GetPrintFile and GetDesignFile take the detail
                    // customer template name from Paths.DetailCustomerListDatei, so the subject
                    // need not match the file actually printed.
                    betreff = Path.GetFileName("Detail-Kunde.lst");
                    break;
                case "LieferantenListe":
                    betreff = Path.GetFileName("Liste-Lieferanten.lst");
                    break;
                case "LieferantenDetail":
                    betreff = Path.GetFileName("Detail-Lieferant.lst");
                    break;
                case "SpediteureListe":
                    betreff = Path.GetFileName("Liste-Spediteure.lst");
                    break;
                case "ArtikelListe":
                    betreff = Path.GetFileName("Liste-Artikel.lst");
                    break;
                case "ArtikelListeLagerbewegungen":
                    betreff = Path.GetFileName("Liste-Artikel-Lagerbewegungen.lst");
                    break;
                case "ArtikelDetailBlatt":
                    betreff = Path.GetFileName("Detail-Artikel.lst");
                    break;
                case "ArtikelDetailEtikett":
                    // Label templates use the .lbl extension, and GetFileName keeps it in the
                    // subject.
                    betreff = Path.GetFileName("Detail-Artikel-Etikett.lbl");
                    break;
                case "ArtikelDetailLagerbewegungen":
                    // Same subject as ArtikelListeLagerbewegungen, because both types print with
                    // the same template.
                    betreff = Path.GetFileName("Liste-Artikel-Lagerbewegungen.lst");
                    break;
                case "ArtikelListeNachbestellungen":
                    betreff = Path.GetFileName("Liste-Artikel-Nachbestellen.lst");
                    break;
                case "Kassenbuch":
                    betreff = Path.GetFileName("KassenbuchMonat.lst");
                    break;
                case "KassenbuchBeleg":
                    betreff = Path.GetFileName("KassenbuchBeleg.lbl");
                    break;
                case "Eingangsrechnungen":
                    // This type uses a template with the .lsr extension, which the subject keeps.
                    betreff = Path.GetFileName("Ausgaben.lsr");
                    break;
                case "Provisionen-Liste":
                    betreff = Path.GetFileName("Provisionen-Liste.lst");
                    break;
                case "Umsatzstatistik-Artikel":
                    // Statistics subjects drop the extension and prefix today's date. In a custom
                    // format the hyphens are literal, so the result has the shape
                    // yyyy-MM-dd_Umsatzstatistik-Artikel whatever the culture's date separator is.
                    betreff = string.Format("{0:yyyy-MM-dd}", DateTime.Today) + "_" + Path.GetFileNameWithoutExtension("Umsatzstatistik-Artikel.lst");
                    break;
                case "Umsatzstatistik-Dokumente":
                    betreff = string.Format("{0:yyyy-MM-dd}", DateTime.Today) + "_" + Path.GetFileNameWithoutExtension("Umsatzstatistik-Dokumente.lst");
                    break;
                case "Umsatzstatistik-Kunden":
                    betreff = string.Format("{0:yyyy-MM-dd}", DateTime.Today) + "_" + Path.GetFileNameWithoutExtension("Umsatzstatistik-Kunden.lst");
                    break;
                case "Umsatzstatistik-Prognose":
                    betreff = string.Format("{0:yyyy-MM-dd}", DateTime.Today) + "_" + Path.GetFileNameWithoutExtension("Umsatzstatistik-Prognose.lst");
                    break;
                case "Umsatzstatistik-Zahlungen":
                    betreff = string.Format("{0:yyyy-MM-dd}", DateTime.Today) + "_" + Path.GetFileNameWithoutExtension("Umsatzstatistik-Zahlungen.lst");
                    break;
                default:
                    // Only informs the user; nothing is thrown and the method still returns.
                    MessageBox.Show("Kein PrintJob vorhanden");
                    break;
            }
            // Always a string, never null, since the variable starts empty and every case assigns
            // a string.
            return betreff;
        }

        /// <summary>
        /// Überprüft ob Listen-Druckansichten vorhanden sind
        /// </summary>
        public static bool MissingFileHandler(string ReportFileName)
        {
            // Name of the archive to download, e.g. Liste-Kunden.lst becomes Liste-Kunden.zip.
            // After extraction the code copies ReportFileName itself, so the archive must contain
            // the template under that plain name.
            string ReportFileNameZip = Path.ChangeExtension(ReportFileName, ".zip");
            // The network reports folder is where every caller looks. When the template is already
            // there, nothing else happens and the method returns true.
            if (!File.Exists(Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, ReportFileName)))
            {
                // Second source: a copy in the local reports folder is copied up to the network
                // folder.
                if (File.Exists(Path.Combine(Paths.ReportsOrdnerLokal.AbsoluterPfad, ReportFileName)))
                {
                    // This copy lies outside the try block, so an exception from it reaches the
                    // caller instead of being turned into a false result.
                    File.Copy(Path.Combine(Paths.ReportsOrdnerLokal.AbsoluterPfad, ReportFileName), Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, ReportFileName));
                }
                else
                {
                    // Last source: download the zipped template. Each failure below shows a
                    // message or goes to the central handler and returns false. The callers in
                    // this class ignore that result and carry on with the network path.
                    try
                    {
                        using (WebClient client = new WebClient())
                        {
                            // The archive is saved into the temp reports folder first and only
                            // extracted afterwards, so the download itself never writes into a
                            // reports folder.
                            client.DownloadFile(Path.Combine("https://vorlagen.example/upload/handbuch/weitere-downloads", ReportFileNameZip), Path.Combine(Paths.ReportsTempOrdner.AbsoluterPfad, ReportFileNameZip));
                            // Extraction writes into the local reports folder. The
                            // ExtractToDirectory overload without an overwrite flag throws an
                            // IOException when a file from the archive already exists there, which
                            // ends in the write-rights message below.
                            ZipFile.ExtractToDirectory(Path.Combine(Paths.ReportsTempOrdner.AbsoluterPfad, ReportFileNameZip), Paths.ReportsOrdnerLokal.AbsoluterPfad);
                            // The archive is deleted only after a successful extraction; if
                            // extraction throws, it stays in the temp folder.
                            File.Delete(Path.Combine(Paths.ReportsTempOrdner.AbsoluterPfad, ReportFileNameZip));
                            // The setting is compared with the string 1. For any other value the
                            // template lands only in the local folder. The next call then finds
                            // the network copy missing and the local one present, and copies it up
                            // through the branch above.
                            if (Einstellungen.Settings.Instance.NetworkInUse == "1")
                            {
                                File.Copy(Path.Combine(Paths.ReportsOrdnerLokal.AbsoluterPfad, ReportFileName), Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, ReportFileName));
                            }
                        }
                    }
                    catch (IOException e)
                    {
                        // Also catches FileNotFoundException, e.g. when the archive lacked the
                        // expected file name, since it derives from IOException. The exception
                        // text is appended directly after the message.
                        MessageBox.Show("Keine Schreiberechte am Speicherort" + e);
                        return false;
                    }
                    catch (WebException e)
                    {
                        // Download failures such as an unreachable server or an archive not found
                        // on the server arrive here.
                        MessageBox.Show("Fehldende Druckvorlage konnte nicht heruntergeladen werden" + e);
                        return false;
                    }
                    catch (Exception e)
                    {
                        // Anything else, e.g. an UnauthorizedAccessException, which is not an
                        // IOException, goes to the central exception handler.
                        ExceptionHandler.Handler.HandleException(e);
                        return false;
                    }

                }
            }
            // Reached when the template was already in the network folder, was copied there, or
            // was downloaded. In the download case with the network setting off, true is returned
            // although the network folder still lacks the file.
            return true;
        }

        //Methode gibt den Dateipfad zu dem Listen oder Etikettenauftrag zurück
        public static string GetPrintFile(string type)
        {
            // Each case runs the same three steps for its template. It ensures the template exists
            // via MissingFileHandler, wraps its network path in a DruckVorlagenToTempHandler, and
            // stores that handler's TemporaryPath in _returningPath.
            switch (type)
            {
                case "KundenListe":
                    // The boolean result is not checked; if the template could not be obtained,
                    // the handler is still built for the network path.
                    MissingFileHandler("Liste-Kunden.lst");
                    var kundenhandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Kunden.lst"));
                    _returningPath = kundenhandler.TemporaryPath;
                    break;
                case "KundenDetailBlatt":
                    // The file name comes from Paths.DetailCustomerListDatei rather than a
                    // literal, so changing it there moves this job to another template.
                    MissingFileHandler(Paths.DetailCustomerListDatei.Name);
                    var kundenhandler2 = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, Paths.DetailCustomerListDatei.Name));
                    _returningPath = kundenhandler2.TemporaryPath;
                    break;
                case "LieferantenListe":
                    MissingFileHandler("Liste-Lieferanten.lst");
                    var lieferantenhandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Lieferanten.lst"));
                    _returningPath = lieferantenhandler.TemporaryPath;
                    break;
                case "LieferantenDetail":
                    MissingFileHandler("Detail-Lieferant.lst");
                    var lieferantendetail = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Detail-Lieferant.lst"));
                    _returningPath = lieferantendetail.TemporaryPath;
                    break;
                case "SpediteureListe":
                    MissingFileHandler("Liste-Spediteure.lst");
                    var spediteureHandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Spediteure.lst"));
                    _returningPath = spediteureHandler.TemporaryPath;
                    break;
                case "ArtikelListe":
                    MissingFileHandler("Liste-Artikel.lst");
                    var artikelHandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Artikel.lst"));
                    _returningPath = artikelHandler.TemporaryPath;
                    break;
                case "ArtikelListeLagerbewegungen":
                    MissingFileHandler("Liste-Artikel-Lagerbewegungen.lst");
                    var alLagerbewegungen = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Artikel-Lagerbewegungen.lst"));
                    _returningPath = alLagerbewegungen.TemporaryPath;
                    break;
                case "ArtikelDetailBlatt":
                    MissingFileHandler("Detail-Artikel.lst");
                    var artikelHandlerDetail = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Detail-Artikel.lst"));
                    _returningPath = artikelHandlerDetail.TemporaryPath;
                    break;
                case "ArtikelDetailLagerbewegungen":
                    // Uses the same template as ArtikelListeLagerbewegungen.
                    MissingFileHandler("Liste-Artikel-Lagerbewegungen.lst");
                    var artikelHandlerDetailLagerbewegungen = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Artikel-Lagerbewegungen.lst"));
                    _returningPath = artikelHandlerDetailLagerbewegungen.TemporaryPath;
                    break;
                case "ArtikelDetailEtikett":
                    MissingFileHandler("Detail-Artikel-Etikett.lbl");
                    var artikelHandlerDetailEtikett = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Detail-Artikel-Etikett.lbl"));
                    _returningPath = artikelHandlerDetailEtikett.TemporaryPath;
                    break;
                case "ArtikelListeNachbestellungen":
                    MissingFileHandler("Liste-Artikel-Nachbestellen.lst");
                    var artikelNachbestellungen = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Artikel-Nachbestellen.lst"));
                    _returningPath = artikelNachbestellungen.TemporaryPath;
                    break;
                case "Kassenbuch":
                    MissingFileHandler("KassenbuchMonat.lst");
                    var kassenbuchHandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "KassenbuchMonat.lst"));
                    _returningPath = kassenbuchHandler.TemporaryPath;
                    break;
                case "KassenbuchBeleg":
                    MissingFileHandler("KassenbuchBeleg.lbl");
                    var kassenbuchBelegHandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "KassenbuchBeleg.lbl"));
                    _returningPath = kassenbuchBelegHandler.TemporaryPath;
                    break;
                case "Eingangsrechnungen":
                    MissingFileHandler("Ausgaben.lsr");
                    var EingangsrechnungenHandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Ausgaben.lsr"));
                    _returningPath = EingangsrechnungenHandler.TemporaryPath;
                    break;
                case "Provisionen-Liste":
                    MissingFileHandler("Provisionen-Liste.lst");
                    var provisionsHandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Provisionen-Liste.lst"));
                    _returningPath = provisionsHandler.TemporaryPath;
                    break;
                case "Umsatzstatistik-Artikel":
                    MissingFileHandler("Umsatzstatistik-Artikel.lst");
                    var RpM_ArtikelHandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Umsatzstatistik-Artikel.lst"));
                    _returningPath = RpM_ArtikelHandler.TemporaryPath;
                    break;
                case "Umsatzstatistik-Dokumente":
                    MissingFileHandler("Umsatzstatistik-Dokumente.lst");
                    var RpM_DokumenteHandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Umsatzstatistik-Dokumente.lst"));
                    _returningPath = RpM_DokumenteHandler.TemporaryPath;
                    break;
                case "Umsatzstatistik-Kunden":
                    MissingFileHandler("Umsatzstatistik-Kunden.lst");
                    var RpM_KundenHandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Umsatzstatistik-Kunden.lst"));
                    _returningPath = RpM_KundenHandler.TemporaryPath;
                    break;
                case "Umsatzstatistik-Prognose":
                    MissingFileHandler("Umsatzstatistik-Prognose.lst");
                    var RpM_PrognoseHandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Umsatzstatistik-Prognose.lst"));
                    _returningPath = RpM_PrognoseHandler.TemporaryPath;
                    break;
                case "Umsatzstatistik-Zahlungen":
                    MissingFileHandler("Umsatzstatistik-Zahlungen.lst");
                    var RpM_ZahlungenHandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Umsatzstatistik-Zahlungen.lst"));
                    _returningPath = RpM_ZahlungenHandler.TemporaryPath;
                    break;
                default:
                    // Nothing is assigned here. The method returns the path from the last call of
                    // this method or a GetDesignFile overload that set one, or null if none did.
                    MessageBox.Show("Kein PrintJob vorhanden");
                    break;
            }
            // The result is read back from the shared static field rather than a local variable.
            return _returningPath;
        }

        //Methode gibt den Dateipfad zu dem Listen oder Etikettenauftrag zurück
        public static string GetDesignFile(string type)
        {

            // Returns the network template path directly, without MissingFileHandler and without a
            // temporary copy, so the file may not exist yet. The mapping of types to file names
            // matches GetPrintFile(string).
            switch (type)
            {
                case "KundenListe":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Kunden.lst");
                    break;
                case "KundenDetailBlatt":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, Paths.DetailCustomerListDatei.Name);
                    break;
                case "LieferantenListe":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Lieferanten.lst");
                    break;
                case "LieferantenDetail":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Detail-Lieferant.lst");
                    break;
                case "SpediteureListe":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Spediteure.lst");
                    break;
                case "ArtikelListe":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Artikel.lst");
                    break;
                case "ArtikelListeLagerbewegungen":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Artikel-Lagerbewegungen.lst");
                    break;
                case "ArtikelDetailBlatt":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Detail-Artikel.lst");
                    break;
                case "ArtikelDetailLagerbewegungen":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Artikel-Lagerbewegungen.lst");
                    break;
                case "ArtikelDetailEtikett":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Detail-Artikel-Etikett.lbl");
                    break;
                case "ArtikelListeNachbestellungen":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Liste-Artikel-Nachbestellen.lst");
                    break;
                case "Kassenbuch":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "KassenbuchMonat.lst");
                    break;
                case "KassenbuchBeleg":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "KassenbuchBeleg.lbl");
                    break;
                case "Eingangsrechnungen":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Ausgaben.lsr");
                    break;
                case "Provisionen-Liste":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Provisionen-Liste.lst");
                    break;
                case "Umsatzstatistik-Artikel":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Umsatzstatistik-Artikel.lst");
                    break;
                case "Umsatzstatistik-Dokumente":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Umsatzstatistik-Dokumente.lst");
                    break;
                case "Umsatzstatistik-Kunden":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Umsatzstatistik-Kunden.lst");
                    break;
                case "Umsatzstatistik-Prognose":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Umsatzstatistik-Prognose.lst");
                    break;
                case "Umsatzstatistik-Zahlungen":
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, "Umsatzstatistik-Zahlungen.lst");
                    break;
                default:
                    // As in GetPrintFile, an unknown type returns the previous value of
                    // _returningPath.
                    MessageBox.Show("Kein PrintJob vorhanden");
                    break;
            }
            return _returningPath;
        }

        //Methode gibt den Dateipfad zu dem Listen oder Etikettenauftrag zurück
        public static string GetPrintFile(DruckJobStatistik type)
        {
            // Only the template name is chosen per case: eleven job kinds fold onto three
            // templates. The existence check and temp handling then run once after the switch.
            switch (type)
            {
                //Umsatzstatistik-Artikel
                case DruckJobStatistik.BesteArtikel:
                    _reportPath = _umsatzstatistikArtikelVorlage;
                    break;
                case DruckJobStatistik.EinzelnerArtikel:
                    _reportPath = _umsatzstatistikArtikelVorlage;
                    break;
                case DruckJobStatistik.ArtikelgruppeSummiert:
                    _reportPath = _umsatzstatistikArtikelVorlage;
                    break;
                case DruckJobStatistik.ArtikelProGruppe:
                    _reportPath = _umsatzstatistikArtikelVorlage;
                    break;
                //Umsatzstatistik-Kunden
                case DruckJobStatistik.BesteKunde:
                    _reportPath = _umsatzstatistikKundenVorlage;
                    break;
                case DruckJobStatistik.EinzelnerKunde:
                    _reportPath = _umsatzstatistikKundenVorlage;
                    break;
                case DruckJobStatistik.KundenGruppe:
                    _reportPath = _umsatzstatistikKundenVorlage;
                    break;
                case DruckJobStatistik.ArtikelProKunde:
                    _reportPath = _umsatzstatistikKundenVorlage;
                    break;
                //Umsatzstatistik-Zahlungen
                case DruckJobStatistik.ZahlungenOffenPosten:
                    _reportPath = _umsatzstatistikZahlungenVorlage;
                    break;
                case DruckJobStatistik.ZahlungenEingaenge:
                    _reportPath = _umsatzstatistikZahlungenVorlage;
                    break;
                case DruckJobStatistik.ZahlungenAusgaenge:
                    _reportPath = _umsatzstatistikZahlungenVorlage;
                    break;
                default:
                    // Unlike the string overload, execution continues after the message.
                    // _reportPath keeps the name from the previous call, or is still null on the
                    // first call. In that case Path.Combine inside MissingFileHandler throws an
                    // ArgumentNullException outside its try block.
                    MessageBox.Show("Kein PrintJob vorhanden");
                    break;
            }
            // Same ensure-then-wrap order as the string overload, and again the result of
            // MissingFileHandler is not checked.
            MissingFileHandler(_reportPath);
            var DpvHandler = new DruckVorlagenToTempHandler(System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, _reportPath));
            // Returned directly, so this overload leaves _returningPath unchanged.
            return DpvHandler.TemporaryPath;
        }

        //Methode gibt den Dateipfad zu dem Listen oder Etikettenauftrag zurück
        public static string GetDesignFile(DruckJobStatistik type)
        {
            // Builds the same network paths as GetPrintFile(DruckJobStatistik), but stores them in
            // _returningPath and does not ensure the file exists.
            switch (type)
            {
                //Umsatzstatistik-Artikel
                case DruckJobStatistik.BesteArtikel:
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, _umsatzstatistikArtikelVorlage);
                    break;
                case DruckJobStatistik.EinzelnerArtikel:
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, _umsatzstatistikArtikelVorlage);
                    break;
                case DruckJobStatistik.ArtikelgruppeSummiert:
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, _umsatzstatistikArtikelVorlage);
                    break;
                case DruckJobStatistik.ArtikelProGruppe:
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, _umsatzstatistikArtikelVorlage);
                    break;
                //Umsatzstatistik-Kunden
                case DruckJobStatistik.BesteKunde:
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, _umsatzstatistikKundenVorlage);
                    break;
                case DruckJobStatistik.EinzelnerKunde:
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, _umsatzstatistikKundenVorlage);
                    break;
                case DruckJobStatistik.KundenGruppe:
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, _umsatzstatistikKundenVorlage);
                    break;
                case DruckJobStatistik.ArtikelProKunde:
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, _umsatzstatistikKundenVorlage);
                    break;
                //Umsatzstatistik-Zahlungen
                case DruckJobStatistik.ZahlungenOffenPosten:
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, _umsatzstatistikZahlungenVorlage);
                    break;
                case DruckJobStatistik.ZahlungenEingaenge:
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, _umsatzstatistikZahlungenVorlage);
                    break;
                case DruckJobStatistik.ZahlungenAusgaenge:
                    _returningPath = System.IO.Path.Combine(Paths.ReportsOrdnerNetzwerk.AbsoluterPfad, _umsatzstatistikZahlungenVorlage);
                    break;
                default:
                    // An unknown value returns the last path stored by any overload that writes
                    // _returningPath, or null if none has.
                    MessageBox.Show("Kein PrintJob vorhanden");
                    break;
            }
            return _returningPath;

        }

    }
}

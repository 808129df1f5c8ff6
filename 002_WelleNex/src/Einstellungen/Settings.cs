/*
 * Gathers the program settings in one shared instance: each private field is a Setting bound to a
 * section and key, and each public property reads or writes that field's Val. Most fields use the
 * Setting table of the current database, while _networkInUse, _themeSelected and
 * _zoomSalesStatistics use settings.ini of the current root. Values load on first read and stay
 * cached, so the Refresh methods must run before reading numbers that other workstations change.
 * Dunning steps are read and written through throwaway Setting objects, and stored numbers are
 * invariant text parsed by Zahl.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using WelleNex.Mahnungen;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Die Einstellungen des Programms; sie stehen in der Tabelle Setting der Datenbank.
    /// </summary>
    public sealed class Settings
    {
        /// <summary>
        /// Created once when the type is initialized. The field initializers below run first, in
        /// textual order, but a Setting constructor only stores section, key and source, so nothing
        /// is read from the database or the file until a property is used.
        /// </summary>
        private static readonly Settings _instance = new Settings();

        /// <summary>
        /// Each Db field maps to one row of the Setting table, found by exact section and key; a
        /// missing row reads as null, and writing the property creates it.
        /// </summary>
        private readonly Setting _standardvorlage = Db("Document", "Standardvorlage");
        /// <summary>
        /// The Firma section holds the company data. FirmenLand reads this same Land value, so
        /// there is no second key for the country.
        /// </summary>
        private readonly Setting _country = Db("Firma", "Land");
        private readonly Setting _firma = Db("Firma", "Name");
        private readonly Setting _firmenVorname = Db("Firma", "Vorname");
        private readonly Setting _firmenNachname = Db("Firma", "Nachname");
        private readonly Setting _firmenAdresse = Db("Firma", "Adresse");
        private readonly Setting _firmenPlz = Db("Firma", "Plz");
        private readonly Setting _firmenOrt = Db("Firma", "Ort");
        private readonly Setting _firmenTelefon = Db("Firma", "Telefon");
        private readonly Setting _firmenFax = Db("Firma", "Fax");
        private readonly Setting _firmenEmail = Db("Firma", "Email");
        private readonly Setting _firmenHomepage = Db("Firma", "Homepage");
        private readonly Setting _firmenUidNummer = Db("Firma", "UidNummer");
        private readonly Setting _firmenBank = Db("Firma", "Bank");
        private readonly Setting _firmenKontoInhaber = Db("Firma", "KontoInhaber");
        private readonly Setting _firmenKontoNummer = Db("Firma", "KontoNummer");
        private readonly Setting _firmenBlz = Db("Firma", "Blz");
        private readonly Setting _firmenIban = Db("Firma", "Iban");
        private readonly Setting _firmenBic = Db("Firma", "Bic");
        /// <summary>
        /// The number circles are stored as text, not as numbers, so prefixes and leading zeros
        /// survive. RefreshNummern reloads all five together with the six document counters.
        /// </summary>
        private readonly Setting _artikelnummerNn = Db("Nummernkreis", "Artikelnummer");
        private readonly Setting _eingangsrechnungsnummerNn = Db("Nummernkreis", "Eingangsrechnungsnummer");
        private readonly Setting _kundennummerNn = Db("Nummernkreis", "Kundennummer");
        private readonly Setting _lieferantennummerNn = Db("Nummernkreis", "Lieferantennummer");
        private readonly Setting _spediteursnummerNn = Db("Nummernkreis", "Spediteursnummer");
        /// <summary>
        /// The eight subject settings under Document. Sammelrechnung and Schlussrechnung have a
        /// subject but no counter field in this class.
        /// </summary>
        private readonly Setting _betreffRechnung = Db("Document", "InvoiceSubject");
        private readonly Setting _betreffGutschrift = Db("Document", "CreditNoteSubject");
        private readonly Setting _betreffLieferschein = Db("Document", "DeliveryNoteSubject");
        private readonly Setting _betreffBestellung = Db("Document", "PurchaseOrderSubject");
        private readonly Setting _betreffAuftrag = Db("Document", "OrderSubject");
        private readonly Setting _betreffAngebot = Db("Document", "OfferSubject");
        private readonly Setting _betreffSammelrechnung = Db("Document", "CollectiveInvoiceSubject");
        private readonly Setting _betreffSchlussrechnung = Db("Document", "FinalInvoiceSubject");
        /// <summary>
        /// The six document counters. RefreshNummern reloads all of them, while
        /// RefreshRechnungNummer reloads only _nummerRechnung.
        /// </summary>
        private readonly Setting _nummerRechnung = Db("Document", "StartInvoiceNr");
        private readonly Setting _nummerGutschrift = Db("Document", "StartCreditNoteNr");
        private readonly Setting _nummerLieferschein = Db("Document", "StartDeliveryNoteNr");
        private readonly Setting _nummerBestellung = Db("Document", "StartPurchaseOrderNr");
        private readonly Setting _nummerAuftrag = Db("Document", "StartOrderNr");
        private readonly Setting _nummerAngebot = Db("Document", "StartOfferNr");
        /// <summary>
        /// One PDF folder per document kind under section Pdf, six in all, matching the six
        /// counters.
        /// </summary>
        private readonly Setting _pdfRechnung = Db("Pdf", "Rechnung");
        private readonly Setting _pdfGutschrift = Db("Pdf", "Gutschrift");
        private readonly Setting _pdfLieferschein = Db("Pdf", "Lieferschein");
        private readonly Setting _pdfBestellung = Db("Pdf", "Bestellung");
        private readonly Setting _pdfAuftrag = Db("Pdf", "Auftrag");
        private readonly Setting _pdfAngebot = Db("Pdf", "Angebot");
        private readonly Setting _logo = Db("Document", "Logo");
        /// <summary>
        /// The stored key is GrossPrices even though the property is Einzelpreise; the key has to
        /// stay as it is to keep finding existing rows.
        /// </summary>
        private readonly Setting _einzelpreise = Db("Document", "GrossPrices");
        private readonly Setting _waehrung = Db("Document", "Currency");
        private readonly Setting _faelligkeit = Db("Document", "ShowDueDate");
        private readonly Setting _faelligkeitZeit = Db("Document", "DueDays");
        private readonly Setting _nettotext = Db("Document", "NetText");
        private readonly Setting _mwstSummeText = Db("Document", "VatText");
        private readonly Setting _bruttotext = Db("Document", "GrossText");
        private readonly Setting _mwstProzentText = Db("Document", "VatPercentText");
        private readonly Setting _extrafeld = Db("Document", "ExtraFieldTitle");
        private readonly Setting _druckvorlageTableHeadColour = Db("Document", "TableHeadColour");
        /// <summary>
        /// Stored as the text of a bool: SaveAsPDFA writes "True" or "False" and treats only the
        /// exact "True" as on.
        /// </summary>
        private readonly Setting _saveAsPdfA = Db("Document", "SaveAsPdfA");
        /// <summary>
        /// Settings for formatted text, in section Rtf.
        /// </summary>
        private readonly Setting _fontSizeSetting = Db("Rtf", "FontSize");
        private readonly Setting _dontShowRtfFontsWithFontFamily = Db("Rtf", "DontShowFontsWithFontFamily");
        /// <summary>
        /// The two VAT rates as invariant text such as "19" or "7.5"; MwStSatz1 and MwStSatz2 parse
        /// them with Zahl.
        /// </summary>
        private readonly Setting _mwStSatz1 = Db("Document", "Vat1");
        private readonly Setting _mwStSatz2 = Db("Document", "Vat2");
        private readonly Setting _kleinstunternehmer = Db("Firma", "Kleinstunternehmer");
        /// <summary>
        /// Read from settings.ini of the current root instead of the database, so each installation
        /// or Mandant folder has its own value. Netzwerk.SpeichereNetzwerk writes this key through
        /// its own IniReader.
        /// </summary>
        private readonly Setting _networkInUse = new Setting("Network", "InUse", Setting.Source.IniFile, Setting.ValueType.String);
        /// <summary>
        /// Forty Zusatzfelder keys, ten each for customers, distributors, forwarders and products;
        /// each holds only the name of a field, not its content.
        /// </summary>
        private readonly Setting _zusatzfeldKunde1 = Db("Zusatzfelder", "Kunde1");
        private readonly Setting _zusatzfeldKunde2 = Db("Zusatzfelder", "Kunde2");
        private readonly Setting _zusatzfeldKunde3 = Db("Zusatzfelder", "Kunde3");
        private readonly Setting _zusatzfeldKunde4 = Db("Zusatzfelder", "Kunde4");
        private readonly Setting _zusatzfeldKunde5 = Db("Zusatzfelder", "Kunde5");
        private readonly Setting _zusatzfeldKunde6 = Db("Zusatzfelder", "Kunde6");
        private readonly Setting _zusatzfeldKunde7 = Db("Zusatzfelder", "Kunde7");
        private readonly Setting _zusatzfeldKunde8 = Db("Zusatzfelder", "Kunde8");
        private readonly Setting _zusatzfeldKunde9 = Db("Zusatzfelder", "Kunde9");
        private readonly Setting _zusatzfeldKunde10 = Db("Zusatzfelder", "Kunde10");
        private readonly Setting _zusatzfeldLieferant1 = Db("Zusatzfelder", "Lieferant1");
        private readonly Setting _zusatzfeldLieferant2 = Db("Zusatzfelder", "Lieferant2");
        private readonly Setting _zusatzfeldLieferant3 = Db("Zusatzfelder", "Lieferant3");
        private readonly Setting _zusatzfeldLieferant4 = Db("Zusatzfelder", "Lieferant4");
        private readonly Setting _zusatzfeldLieferant5 = Db("Zusatzfelder", "Lieferant5");
        private readonly Setting _zusatzfeldLieferant6 = Db("Zusatzfelder", "Lieferant6");
        private readonly Setting _zusatzfeldLieferant7 = Db("Zusatzfelder", "Lieferant7");
        private readonly Setting _zusatzfeldLieferant8 = Db("Zusatzfelder", "Lieferant8");
        private readonly Setting _zusatzfeldLieferant9 = Db("Zusatzfelder", "Lieferant9");
        private readonly Setting _zusatzfeldLieferant10 = Db("Zusatzfelder", "Lieferant10");
        private readonly Setting _zusatzfeldSpediteur1 = Db("Zusatzfelder", "Spediteur1");
        private readonly Setting _zusatzfeldSpediteur2 = Db("Zusatzfelder", "Spediteur2");
        private readonly Setting _zusatzfeldSpediteur3 = Db("Zusatzfelder", "Spediteur3");
        private readonly Setting _zusatzfeldSpediteur4 = Db("Zusatzfelder", "Spediteur4");
        private readonly Setting _zusatzfeldSpediteur5 = Db("Zusatzfelder", "Spediteur5");
        private readonly Setting _zusatzfeldSpediteur6 = Db("Zusatzfelder", "Spediteur6");
        private readonly Setting _zusatzfeldSpediteur7 = Db("Zusatzfelder", "Spediteur7");
        private readonly Setting _zusatzfeldSpediteur8 = Db("Zusatzfelder", "Spediteur8");
        private readonly Setting _zusatzfeldSpediteur9 = Db("Zusatzfelder", "Spediteur9");
        private readonly Setting _zusatzfeldSpediteur10 = Db("Zusatzfelder", "Spediteur10");
        private readonly Setting _zusatzfeldProdukt1 = Db("Zusatzfelder", "Produkt1");
        private readonly Setting _zusatzfeldProdukt2 = Db("Zusatzfelder", "Produkt2");
        private readonly Setting _zusatzfeldProdukt3 = Db("Zusatzfelder", "Produkt3");
        private readonly Setting _zusatzfeldProdukt4 = Db("Zusatzfelder", "Produkt4");
        private readonly Setting _zusatzfeldProdukt5 = Db("Zusatzfelder", "Produkt5");
        private readonly Setting _zusatzfeldProdukt6 = Db("Zusatzfelder", "Produkt6");
        private readonly Setting _zusatzfeldProdukt7 = Db("Zusatzfelder", "Produkt7");
        private readonly Setting _zusatzfeldProdukt8 = Db("Zusatzfelder", "Produkt8");
        private readonly Setting _zusatzfeldProdukt9 = Db("Zusatzfelder", "Produkt9");
        private readonly Setting _zusatzfeldProdukt10 = Db("Zusatzfelder", "Produkt10");
        /// <summary>
        /// Five print-copy slots in section DruckKopien, each with three keys: a printer, a printer
        /// for following pages and a subject.
        /// </summary>
        private readonly Setting _drucker1 = Db("DruckKopien", "Drucker1");
        private readonly Setting _drucker2 = Db("DruckKopien", "Drucker2");
        private readonly Setting _drucker3 = Db("DruckKopien", "Drucker3");
        private readonly Setting _drucker4 = Db("DruckKopien", "Drucker4");
        private readonly Setting _drucker5 = Db("DruckKopien", "Drucker5");
        private readonly Setting _drucker1Folgeseiten = Db("DruckKopien", "Drucker1Folgeseiten");
        private readonly Setting _drucker2Folgeseiten = Db("DruckKopien", "Drucker2Folgeseiten");
        private readonly Setting _drucker3Folgeseiten = Db("DruckKopien", "Drucker3Folgeseiten");
        private readonly Setting _drucker4Folgeseiten = Db("DruckKopien", "Drucker4Folgeseiten");
        private readonly Setting _drucker5Folgeseiten = Db("DruckKopien", "Drucker5Folgeseiten");
        private readonly Setting _drucker1Betreff = Db("DruckKopien", "Drucker1Betreff");
        private readonly Setting _drucker2Betreff = Db("DruckKopien", "Drucker2Betreff");
        private readonly Setting _drucker3Betreff = Db("DruckKopien", "Drucker3Betreff");
        private readonly Setting _drucker4Betreff = Db("DruckKopien", "Drucker4Betreff");
        private readonly Setting _drucker5Betreff = Db("DruckKopien", "Drucker5Betreff");
        /// <summary>
        /// Theme and zoom also come from settings.ini, so they can differ per workstation even when
        /// the database lies on the shared network path.
        /// </summary>
        private readonly Setting _themeSelected = new Setting("Theme", "Name", Setting.Source.IniFile, Setting.ValueType.String);
        private readonly Setting _zoomSalesStatistics = new Setting("Zoom", "SalesStatistics", Setting.Source.IniFile, Setting.ValueType.String);

        /// <summary>
        /// Private, so Instance is the only object and every caller shares one cache of values.
        /// </summary>
        private Settings()
        {
        }

        public static Settings Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Die Druckvorlage, die neue Dokumente verwenden.
        /// </summary>
        public string Standardvorlage
        {
            // Like every pass-through property in this class, the getter returns the cached Val.
            // It loads the value first if it was never read or if the database path has changed
            // since then, for example after another Mandant is chosen. The setter writes at once.
            get { return _standardvorlage.Val; }
            set { _standardvorlage.Val = value; }
        }

        /// <summary>
        /// Das Land der Firma; leer, solange das Programm nicht eingerichtet ist.
        /// </summary>
        public string Country
        {
            // Null, not an empty string, while the row does not exist yet.
            get { return _country.Val; }
            set { _country.Val = value; }
        }

        public string Firma
        {
            // Company name and contact data are one row each in section Firma; any of them is null
            // while unset.
            get { return _firma.Val; }
            set { _firma.Val = value; }
        }

        public string FirmenVorname
        {
            get { return _firmenVorname.Val; }
            set { _firmenVorname.Val = value; }
        }

        public string FirmenNachname
        {
            get { return _firmenNachname.Val; }
            set { _firmenNachname.Val = value; }
        }

        public string FirmenAdresse
        {
            get { return _firmenAdresse.Val; }
            set { _firmenAdresse.Val = value; }
        }

        public string FirmenPlz
        {
            get { return _firmenPlz.Val; }
            set { _firmenPlz.Val = value; }
        }

        public string FirmenOrt
        {
            get { return _firmenOrt.Val; }
            set { _firmenOrt.Val = value; }
        }

        public string FirmenTelefon
        {
            get { return _firmenTelefon.Val; }
            set { _firmenTelefon.Val = value; }
        }

        public string FirmenFax
        {
            get { return _firmenFax.Val; }
            set { _firmenFax.Val = value; }
        }

        public string FirmenEmail
        {
            get { return _firmenEmail.Val; }
            set { _firmenEmail.Val = value; }
        }

        public string FirmenHomepage
        {
            get { return _firmenHomepage.Val; }
            set { _firmenHomepage.Val = value; }
        }

        public string FirmenUidNummer
        {
            get { return _firmenUidNummer.Val; }
            set { _firmenUidNummer.Val = value; }
        }

        public string FirmenBank
        {
            // Bank data is free text; nothing here checks the format of Iban, Bic or Blz.
            get { return _firmenBank.Val; }
            set { _firmenBank.Val = value; }
        }

        public string FirmenKontoInhaber
        {
            get { return _firmenKontoInhaber.Val; }
            set { _firmenKontoInhaber.Val = value; }
        }

        public string FirmenKontoNummer
        {
            get { return _firmenKontoNummer.Val; }
            set { _firmenKontoNummer.Val = value; }
        }

        public string FirmenBlz
        {
            get { return _firmenBlz.Val; }
            set { _firmenBlz.Val = value; }
        }

        public string FirmenIban
        {
            get { return _firmenIban.Val; }
            set { _firmenIban.Val = value; }
        }

        public string FirmenBic
        {
            get { return _firmenBic.Val; }
            set { _firmenBic.Val = value; }
        }

        /// <summary>
        /// Das Land der Firma für den Druck; es ist das beim Einrichten gewählte Land.
        /// </summary>
        public string FirmenLand
        {
            // Read-only alias of Country; change the country through Country.
            get { return Country; }
        }

        /// <summary>
        /// Die zuletzt vergebene Artikelnummer.
        /// </summary>
        public string ArtikelnummerNn
        {
            // Holds the last issued article number as text. When several workstations issue
            // numbers, read it after RefreshNummern, or the cached value may already be in use
            // elsewhere.
            get { return _artikelnummerNn.Val; }
            set { _artikelnummerNn.Val = value; }
        }

        public string EingangsrechnungsnummerNn
        {
            get { return _eingangsrechnungsnummerNn.Val; }
            set { _eingangsrechnungsnummerNn.Val = value; }
        }

        public string KundennummerNn
        {
            get { return _kundennummerNn.Val; }
            set { _kundennummerNn.Val = value; }
        }

        public string LieferantennummerNn
        {
            get { return _lieferantennummerNn.Val; }
            set { _lieferantennummerNn.Val = value; }
        }

        public string SpediteursnummerNn
        {
            get { return _spediteursnummerNn.Val; }
            set { _spediteursnummerNn.Val = value; }
        }

        /// <summary>
        /// Der Betreff vor der Rechnungsnummer, etwa "RE-".
        /// </summary>
        public string BetreffRechnung
        {
            get { return _betreffRechnung.Val; }
            set { _betreffRechnung.Val = value; }
        }

        public string BetreffGutschrift
        {
            get { return _betreffGutschrift.Val; }
            set { _betreffGutschrift.Val = value; }
        }

        public string BetreffLieferschein
        {
            get { return _betreffLieferschein.Val; }
            set { _betreffLieferschein.Val = value; }
        }

        public string BetreffBestellung
        {
            get { return _betreffBestellung.Val; }
            set { _betreffBestellung.Val = value; }
        }

        public string BetreffAngebot
        {
            get { return _betreffAngebot.Val; }
            set { _betreffAngebot.Val = value; }
        }

        public string BetreffAuftrag
        {
            get { return _betreffAuftrag.Val; }
            set { _betreffAuftrag.Val = value; }
        }

        public string BetreffSammelrechnung
        {
            // Sammelrechnung and Schlussrechnung have only a subject here; their numbers are not
            // among the counters of this class.
            get { return _betreffSammelrechnung.Val; }
            set { _betreffSammelrechnung.Val = value; }
        }

        public string BetreffSchlussrechnung
        {
            get { return _betreffSchlussrechnung.Val; }
            set { _betreffSchlussrechnung.Val = value; }
        }

        /// <summary>
        /// Die nächste Rechnungsnummer (ohne Betreff).
        /// </summary>
        public string NummerRechnung
        {
            // Returns the cached value. When numbers are issued from several workstations, call
            // RefreshRechnungNummer or RefreshNummern right before reading, so the value matches
            // the table.
            get { return _nummerRechnung.Val; }
            // Writing stores the new next number at once, creating the row if it does not exist
            // yet.
            set { _nummerRechnung.Val = value; }
        }

        public string NummerGutschrift
        {
            get { return _nummerGutschrift.Val; }
            set { _nummerGutschrift.Val = value; }
        }

        public string NummerLieferschein
        {
            get { return _nummerLieferschein.Val; }
            set { _nummerLieferschein.Val = value; }
        }

        public string NummerBestellung
        {
            get { return _nummerBestellung.Val; }
            set { _nummerBestellung.Val = value; }
        }

        public string NummerAngebot
        {
            get { return _nummerAngebot.Val; }
            set { _nummerAngebot.Val = value; }
        }

        public string NummerAuftrag
        {
            get { return _nummerAuftrag.Val; }
            set { _nummerAuftrag.Val = value; }
        }

        /// <summary>
        /// Der Ordner, in den Rechnungen als PDF gespeichert werden.
        /// </summary>
        public string PdfRechnung
        {
            // Folder paths are kept as entered; they are neither checked nor created here.
            get { return _pdfRechnung.Val; }
            set { _pdfRechnung.Val = value; }
        }

        public string PdfGutschrift
        {
            get { return _pdfGutschrift.Val; }
            set { _pdfGutschrift.Val = value; }
        }

        public string PdfLieferschein
        {
            get { return _pdfLieferschein.Val; }
            set { _pdfLieferschein.Val = value; }
        }

        public string PdfBestellung
        {
            get { return _pdfBestellung.Val; }
            set { _pdfBestellung.Val = value; }
        }

        public string PdfAngebot
        {
            get { return _pdfAngebot.Val; }
            set { _pdfAngebot.Val = value; }
        }

        public string PdfAuftrag
        {
            get { return _pdfAuftrag.Val; }
            set { _pdfAuftrag.Val = value; }
        }

        /// <summary>
        /// "True", wenn Dokumente das Logo zeigen.
        /// </summary>
        public string Logo
        {
            // Text flags such as Logo and Faelligkeit stay strings, so callers compare against
            // "True" themselves.
            get { return _logo.Val; }
            set { _logo.Val = value; }
        }

        /// <summary>
        /// "1", wenn Einzelpreise brutto eingegeben werden.
        /// </summary>
        public string Einzelpreise
        {
            // Flags in this class use two conventions: "1" here and in NetworkInUse, "True" for
            // Logo, Faelligkeit, Kleinstunternehmer and the bool properties.
            get { return _einzelpreise.Val; }
            set { _einzelpreise.Val = value; }
        }

        public string Waehrung
        {
            get { return _waehrung.Val; }
            set { _waehrung.Val = value; }
        }

        /// <summary>
        /// "True", wenn Rechnungen ein Fälligkeitsdatum zeigen.
        /// </summary>
        public string Faelligkeit
        {
            get { return _faelligkeit.Val; }
            set { _faelligkeit.Val = value; }
        }

        /// <summary>
        /// Tage vom Rechnungsdatum bis zur Fälligkeit.
        /// </summary>
        public string FaelligkeitZeit
        {
            // A day count stored as text; callers parse it, and null means it was never set.
            get { return _faelligkeitZeit.Val; }
            set { _faelligkeitZeit.Val = value; }
        }

        public string Nettotext
        {
            // Nettotext, MwstSummeText and Bruttotext are free texts under Document; each is null
            // until set.
            get { return _nettotext.Val; }
            set { _nettotext.Val = value; }
        }

        public string MwstSummeText
        {
            get { return _mwstSummeText.Val; }
            set { _mwstSummeText.Val = value; }
        }

        public string Bruttotext
        {
            get { return _bruttotext.Val; }
            set { _bruttotext.Val = value; }
        }

        /// <summary>
        /// Der Text hinter dem Steuersatz, etwa "% MwSt."; mit mehreren Sätzen die Kopfzeile der
        /// Aufteilung.
        /// </summary>
        public string MwstProzentText
        {
            get { return _mwstProzentText.Val; }
            set { _mwstProzentText.Val = value; }
        }

        /// <summary>
        /// Die Überschrift des Zusatztextes eines Dokuments.
        /// </summary>
        public string Extrafeld
        {
            get { return _extrafeld.Val; }
            set { _extrafeld.Val = value; }
        }

        /// <summary>
        /// Die Farbe der Kopfzeile der Positionstabelle (Farbname oder #RRGGBB); leer: schwarz.
        /// </summary>
        public string DruckvorlageTableHeadColour
        {
            get { return _druckvorlageTableHeadColour.Val; }
            set { _druckvorlageTableHeadColour.Val = value; }
        }

        /// <summary>
        /// PDFs der Dokumente als PDF/A speichern ("True").
        /// </summary>
        public bool SaveAsPDFA
        {
            // Only the exact text "True" counts as on; null, "true" and "1" all give false. The
            // setter writes bool.ToString, which is "True" or "False".
            get { return _saveAsPdfA.Val == "True"; }
            set { _saveAsPdfA.Val = value.ToString(); }
        }

        /// <summary>
        /// "1", wenn die Installation im Netzwerk arbeitet (settings.ini).
        /// </summary>
        public string NetworkInUse
        {
            // Read-only. Netzwerk.SpeichereNetzwerk writes this key through its own IniReader, so
            // the cached value changes only after RefreshAllSettings, a Refresh of the field, or a
            // switch to another root.
            get { return _networkInUse.Val; }
        }

        /// <summary>
        /// Das Farbschema (Blue, BluePlain, Pink, ...); steht in der settings.ini unter [Theme] Name,
        /// die der Start liest.
        /// </summary>
        public string ThemeSelected
        {
            // A null from a missing key becomes an empty string; the setter writes settings.ini at
            // once.
            get { return _themeSelected.Val ?? ""; }
            set { _themeSelected.Val = value; }
        }

        /// <summary>
        /// Die Namen der zehn Zusatzfelder der Kunden.
        /// </summary>
        public string ZusatzfeldKunde1
        {
            // All forty Zusatzfeld properties are plain pass-throughs; null means the field has no
            // name yet.
            get { return _zusatzfeldKunde1.Val; }
            set { _zusatzfeldKunde1.Val = value; }
        }

        public string ZusatzfeldKunde2
        {
            get { return _zusatzfeldKunde2.Val; }
            set { _zusatzfeldKunde2.Val = value; }
        }

        public string ZusatzfeldKunde3
        {
            get { return _zusatzfeldKunde3.Val; }
            set { _zusatzfeldKunde3.Val = value; }
        }

        public string ZusatzfeldKunde4
        {
            get { return _zusatzfeldKunde4.Val; }
            set { _zusatzfeldKunde4.Val = value; }
        }

        public string ZusatzfeldKunde5
        {
            get { return _zusatzfeldKunde5.Val; }
            set { _zusatzfeldKunde5.Val = value; }
        }

        public string ZusatzfeldKunde6
        {
            get { return _zusatzfeldKunde6.Val; }
            set { _zusatzfeldKunde6.Val = value; }
        }

        public string ZusatzfeldKunde7
        {
            get { return _zusatzfeldKunde7.Val; }
            set { _zusatzfeldKunde7.Val = value; }
        }

        public string ZusatzfeldKunde8
        {
            get { return _zusatzfeldKunde8.Val; }
            set { _zusatzfeldKunde8.Val = value; }
        }

        public string ZusatzfeldKunde9
        {
            get { return _zusatzfeldKunde9.Val; }
            set { _zusatzfeldKunde9.Val = value; }
        }

        public string ZusatzfeldKunde10
        {
            get { return _zusatzfeldKunde10.Val; }
            set { _zusatzfeldKunde10.Val = value; }
        }

        /// <summary>
        /// Die Namen der zehn Zusatzfelder der Lieferanten.
        /// </summary>
        public string ZusatzfeldLieferant1
        {
            // The same pattern for distributors, with keys Lieferant1 to Lieferant10.
            get { return _zusatzfeldLieferant1.Val; }
            set { _zusatzfeldLieferant1.Val = value; }
        }

        public string ZusatzfeldLieferant2
        {
            get { return _zusatzfeldLieferant2.Val; }
            set { _zusatzfeldLieferant2.Val = value; }
        }

        public string ZusatzfeldLieferant3
        {
            get { return _zusatzfeldLieferant3.Val; }
            set { _zusatzfeldLieferant3.Val = value; }
        }

        public string ZusatzfeldLieferant4
        {
            get { return _zusatzfeldLieferant4.Val; }
            set { _zusatzfeldLieferant4.Val = value; }
        }

        public string ZusatzfeldLieferant5
        {
            get { return _zusatzfeldLieferant5.Val; }
            set { _zusatzfeldLieferant5.Val = value; }
        }

        public string ZusatzfeldLieferant6
        {
            get { return _zusatzfeldLieferant6.Val; }
            set { _zusatzfeldLieferant6.Val = value; }
        }

        public string ZusatzfeldLieferant7
        {
            get { return _zusatzfeldLieferant7.Val; }
            set { _zusatzfeldLieferant7.Val = value; }
        }

        public string ZusatzfeldLieferant8
        {
            get { return _zusatzfeldLieferant8.Val; }
            set { _zusatzfeldLieferant8.Val = value; }
        }

        public string ZusatzfeldLieferant9
        {
            get { return _zusatzfeldLieferant9.Val; }
            set { _zusatzfeldLieferant9.Val = value; }
        }

        public string ZusatzfeldLieferant10
        {
            get { return _zusatzfeldLieferant10.Val; }
            set { _zusatzfeldLieferant10.Val = value; }
        }

        /// <summary>
        /// Die Namen der zehn Zusatzfelder der Spediteure.
        /// </summary>
        public string ZusatzfeldSpediteur1
        {
            // The same pattern for forwarders, with keys Spediteur1 to Spediteur10.
            get { return _zusatzfeldSpediteur1.Val; }
            set { _zusatzfeldSpediteur1.Val = value; }
        }

        public string ZusatzfeldSpediteur2
        {
            get { return _zusatzfeldSpediteur2.Val; }
            set { _zusatzfeldSpediteur2.Val = value; }
        }

        public string ZusatzfeldSpediteur3
        {
            get { return _zusatzfeldSpediteur3.Val; }
            set { _zusatzfeldSpediteur3.Val = value; }
        }

        public string ZusatzfeldSpediteur4
        {
            get { return _zusatzfeldSpediteur4.Val; }
            set { _zusatzfeldSpediteur4.Val = value; }
        }

        public string ZusatzfeldSpediteur5
        {
            get { return _zusatzfeldSpediteur5.Val; }
            set { _zusatzfeldSpediteur5.Val = value; }
        }

        public string ZusatzfeldSpediteur6
        {
            get { return _zusatzfeldSpediteur6.Val; }
            set { _zusatzfeldSpediteur6.Val = value; }
        }

        public string ZusatzfeldSpediteur7
        {
            get { return _zusatzfeldSpediteur7.Val; }
            set { _zusatzfeldSpediteur7.Val = value; }
        }

        public string ZusatzfeldSpediteur8
        {
            get { return _zusatzfeldSpediteur8.Val; }
            set { _zusatzfeldSpediteur8.Val = value; }
        }

        public string ZusatzfeldSpediteur9
        {
            get { return _zusatzfeldSpediteur9.Val; }
            set { _zusatzfeldSpediteur9.Val = value; }
        }

        public string ZusatzfeldSpediteur10
        {
            get { return _zusatzfeldSpediteur10.Val; }
            set { _zusatzfeldSpediteur10.Val = value; }
        }

        /// <summary>
        /// Die Namen der zehn Zusatzfelder der Produkte.
        /// </summary>
        public string ZusatzfeldProdukt1
        {
            // The same pattern for products, with keys Produkt1 to Produkt10.
            get { return _zusatzfeldProdukt1.Val; }
            set { _zusatzfeldProdukt1.Val = value; }
        }

        public string ZusatzfeldProdukt2
        {
            get { return _zusatzfeldProdukt2.Val; }
            set { _zusatzfeldProdukt2.Val = value; }
        }

        public string ZusatzfeldProdukt3
        {
            get { return _zusatzfeldProdukt3.Val; }
            set { _zusatzfeldProdukt3.Val = value; }
        }

        public string ZusatzfeldProdukt4
        {
            get { return _zusatzfeldProdukt4.Val; }
            set { _zusatzfeldProdukt4.Val = value; }
        }

        public string ZusatzfeldProdukt5
        {
            get { return _zusatzfeldProdukt5.Val; }
            set { _zusatzfeldProdukt5.Val = value; }
        }

        public string ZusatzfeldProdukt6
        {
            get { return _zusatzfeldProdukt6.Val; }
            set { _zusatzfeldProdukt6.Val = value; }
        }

        public string ZusatzfeldProdukt7
        {
            get { return _zusatzfeldProdukt7.Val; }
            set { _zusatzfeldProdukt7.Val = value; }
        }

        public string ZusatzfeldProdukt8
        {
            get { return _zusatzfeldProdukt8.Val; }
            set { _zusatzfeldProdukt8.Val = value; }
        }

        public string ZusatzfeldProdukt9
        {
            get { return _zusatzfeldProdukt9.Val; }
            set { _zusatzfeldProdukt9.Val = value; }
        }

        public string ZusatzfeldProdukt10
        {
            get { return _zusatzfeldProdukt10.Val; }
            set { _zusatzfeldProdukt10.Val = value; }
        }

        /// <summary>
        /// Die fünf Drucker, auf denen Kopien eines Dokuments gedruckt werden; leer heißt keiner.
        /// </summary>
        public string Drucker1
        {
            // Printer names are stored as plain text; nothing here checks them against
            // GetAvailablePrinters.
            get { return _drucker1.Val; }
            set { _drucker1.Val = value; }
        }

        public string Drucker2
        {
            get { return _drucker2.Val; }
            set { _drucker2.Val = value; }
        }

        public string Drucker3
        {
            get { return _drucker3.Val; }
            set { _drucker3.Val = value; }
        }

        public string Drucker4
        {
            get { return _drucker4.Val; }
            set { _drucker4.Val = value; }
        }

        public string Drucker5
        {
            get { return _drucker5.Val; }
            set { _drucker5.Val = value; }
        }

        /// <summary>
        /// Die Drucker für die Folgeseiten der Kopien; leer heißt: der Drucker der ersten Seite.
        /// </summary>
        public string Drucker1Folgeseiten
        {
            // Each slot pairs with its own first-page printer; for example, an empty
            // Drucker2Folgeseiten means Drucker2 prints the following pages too.
            get { return _drucker1Folgeseiten.Val; }
            set { _drucker1Folgeseiten.Val = value; }
        }

        public string Drucker2Folgeseiten
        {
            get { return _drucker2Folgeseiten.Val; }
            set { _drucker2Folgeseiten.Val = value; }
        }

        public string Drucker3Folgeseiten
        {
            get { return _drucker3Folgeseiten.Val; }
            set { _drucker3Folgeseiten.Val = value; }
        }

        public string Drucker4Folgeseiten
        {
            get { return _drucker4Folgeseiten.Val; }
            set { _drucker4Folgeseiten.Val = value; }
        }

        public string Drucker5Folgeseiten
        {
            get { return _drucker5Folgeseiten.Val; }
            set { _drucker5Folgeseiten.Val = value; }
        }

        /// <summary>
        /// Der Vermerk, den die Kopie auf dem jeweiligen Drucker trägt (Druckvariable DruckKopie).
        /// </summary>
        public string Drucker1Betreff
        {
            // The note printed on the copy from the slot of the same number; null until set.
            get { return _drucker1Betreff.Val; }
            set { _drucker1Betreff.Val = value; }
        }

        public string Drucker2Betreff
        {
            get { return _drucker2Betreff.Val; }
            set { _drucker2Betreff.Val = value; }
        }

        public string Drucker3Betreff
        {
            get { return _drucker3Betreff.Val; }
            set { _drucker3Betreff.Val = value; }
        }

        public string Drucker4Betreff
        {
            get { return _drucker4Betreff.Val; }
            set { _drucker4Betreff.Val = value; }
        }

        public string Drucker5Betreff
        {
            get { return _drucker5Betreff.Val; }
            set { _drucker5Betreff.Val = value; }
        }

        /// <summary>
        /// Die Namen der installierten Drucker.
        /// </summary>
        public List<string> GetAvailablePrinters()
        {
            // Asks System.Drawing.Printing for the installed printers on each call; the list is
            // not cached and can be empty.
            return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }

        /// <summary>
        /// Liest die nächste Rechnungsnummer neu, die im Netzwerk auch andere Arbeitsplätze vergeben.
        /// </summary>
        public void RefreshRechnungNummer()
        {
            // Reloads only the invoice counter; every other cached value stays as it was.
            _nummerRechnung.Refresh();
        }

        /// <summary>
        /// Liest die Nummernkreise neu, denn im Netzwerk vergeben auch andere Arbeitsplätze Nummern.
        /// </summary>
        public void RefreshNummern()
        {
            // Reloads the five number circles and the six document counters, eleven settings in
            // all; subjects and all other settings keep their cached values.
            foreach (var setting in new[] { _artikelnummerNn, _eingangsrechnungsnummerNn, _kundennummerNn, _lieferantennummerNn, _spediteursnummerNn,
                                             _nummerRechnung, _nummerGutschrift, _nummerLieferschein, _nummerBestellung, _nummerAuftrag, _nummerAngebot })
                setting.Refresh();
        }

        /// <summary>
        /// Liest alle Einstellungen neu.
        /// </summary>
        public void RefreshAllSettings()
        {
            // Uses reflection to find every private instance field of type Setting, so a new field
            // is included without editing a list. Static _instance is skipped by the flags, and
            // Mahnstufe values are not fields but are read fresh on each call anyway.
            foreach (var feld in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Setting)))
                ((Setting)feld.GetValue(this)).Refresh();
        }

        /// <summary>
        /// Speichert den Mahnschritt als Mahnstufe level.
        /// </summary>
        public void SetMahnSchrittByLevel(int level, Mahnschritt schritt)
        {
            // Each dunning step has its own section; for example, level 2 gives Mahnstufe2 with
            // six keys.
            var abschnitt = "Mahnstufe" + level;
            // Each Db call makes a new Setting whose setter writes its row at once, so saving one
            // step takes six separate writes, and a failure midway leaves the earlier keys saved.
            Db(abschnitt, "Bezeichnung").Val = schritt.Bezeichnung;
            Db(abschnitt, "Vortext").Val = schritt.Vortext;
            Db(abschnitt, "Bedingungen").Val = schritt.Bedingungen;
            // Numbers are written as invariant text, for example Mahnspesen 5.5 as "5.5", so Zahl
            // reads them back the same under any culture.
            Db(abschnitt, "Frist").Val = schritt.Frist.ToString(CultureInfo.InvariantCulture);
            Db(abschnitt, "Mahnspesen").Val = schritt.Mahnspesen.ToString(CultureInfo.InvariantCulture);
            Db(abschnitt, "Verzugszinsen").Val = schritt.Verzugszinsen.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Liest den Mahnschritt der Mahnstufe level; was nie gespeichert wurde, ist leer oder 0.
        /// </summary>
        public Mahnschritt GetMahnSchrittByLevel(int level)
        {
            var abschnitt = "Mahnstufe" + level;
            // Each Val read loads its row through a new Setting, so one call reads the Setting
            // table six times. Missing texts become empty strings and missing numbers 0 through
            // Zahl. Frist is truncated to an int, so "14.7" gives 14.
            return new Mahnschritt
            {
                Level = level,
                Bezeichnung = Db(abschnitt, "Bezeichnung").Val ?? "",
                Vortext = Db(abschnitt, "Vortext").Val ?? "",
                Bedingungen = Db(abschnitt, "Bedingungen").Val ?? "",
                Frist = (int)Zahl(Db(abschnitt, "Frist").Val),
                Mahnspesen = Zahl(Db(abschnitt, "Mahnspesen").Val),
                Verzugszinsen = Zahl(Db(abschnitt, "Verzugszinsen").Val)
            };
        }

        /// <summary>
        /// Schriftgröße in Punkt, mit der formatierte Texte beginnen.
        /// </summary>
        public string FontSizeSetting
        {
            // Font size in points, stored as text; not checked against GetAvailableFontSizes.
            get { return _fontSizeSetting.Val; }
            set { _fontSizeSetting.Val = value; }
        }

        /// <summary>
        /// Die Schriftgrößen in Punkt, die die Formatleiste anbietet.
        /// </summary>
        public List<string> GetAvailableFontSizes()
        {
            // A fixed list built anew on each call, so callers may change their copy freely.
            return new List<string> { "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72" };
        }

        /// <summary>
        /// Ob Schriftlisten die Schriftnamen ohne ihre eigene Schrift zeigen ("True").
        /// </summary>
        public bool DontShowRtfFontsWithFontFamily
        {
            // Follows the same "True" convention as SaveAsPDFA.
            get { return _dontShowRtfFontsWithFontFamily.Val == "True"; }
            set { _dontShowRtfFontsWithFontFamily.Val = value.ToString(); }
        }

        /// <summary>
        /// "True" für Kleinstunternehmer: Dokumente ohne Mehrwertsteuer.
        /// </summary>
        public string Kleinstunternehmer
        {
            // Kept as text; callers compare it against "True".
            get { return _kleinstunternehmer.Val; }
            set { _kleinstunternehmer.Val = value; }
        }

        /// <summary>
        /// Der Zoom der Vorschau der Umsatzstatistik, als Text in der aktuellen Kultur; steht in
        /// der settings.ini des Arbeitsplatzes.
        /// </summary>
        public string ZoomSalesStatistics
        {
            // Unlike the database numbers, this is culture-formatted text, so it is not read
            // through Zahl.
            get { return _zoomSalesStatistics.Val; }
            set { _zoomSalesStatistics.Val = value; }
        }

        public decimal MwStSatz1
        {
            // Parses the stored rate with Zahl: an unset rate reads as 0, and text that is not an
            // invariant number makes decimal.Parse throw.
            get { return Zahl(_mwStSatz1.Val); }
            // Written invariantly, for example 7.5m as "7.5", which is what Zahl expects.
            set { _mwStSatz1.Val = value.ToString(CultureInfo.InvariantCulture); }
        }

        public decimal MwStSatz2
        {
            // The same as MwStSatz1, for the key Vat2.
            get { return Zahl(_mwStSatz2.Val); }
            set { _mwStSatz2.Val = value.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Die Mehrwertsteuersätze zur Auswahl: der volle, der ermäßigte und 0.
        /// </summary>
        public List<decimal> MwStSaetze
        {
            // Built on each read from the two stored rates plus 0; an unset rate also reads as 0,
            // so 0 can appear twice.
            get { return new List<decimal> { MwStSatz1, MwStSatz2, 0m }; }
        }

        // Gespeicherte Zahlen stehen invariant in der Datenbank; leer ist 0
        private static decimal Zahl(string wert)
        {
            // Null and empty give 0. Otherwise the text must use a point for decimals, because the
            // invariant culture reads a comma as a group separator and turns "19,5" into 195.
            return string.IsNullOrEmpty(wert) ? 0m : decimal.Parse(wert, CultureInfo.InvariantCulture);
        }

        private static Setting Db(string section, string key)
        {
            // Creates a new, unloaded database Setting. Fields keep theirs for the life of
            // Instance, while the dunning methods create one per read or write, so those values
            // are never cached.
            return new Setting(section, key, Setting.Source.Database, Setting.ValueType.String);
        }
    }
}

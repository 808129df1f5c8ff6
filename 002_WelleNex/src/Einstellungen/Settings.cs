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
        private static readonly Settings _instance = new Settings();

        private readonly Setting _standardvorlage = Db("Document", "Standardvorlage");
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
        private readonly Setting _artikelnummerNn = Db("Nummernkreis", "Artikelnummer");
        private readonly Setting _eingangsrechnungsnummerNn = Db("Nummernkreis", "Eingangsrechnungsnummer");
        private readonly Setting _kundennummerNn = Db("Nummernkreis", "Kundennummer");
        private readonly Setting _lieferantennummerNn = Db("Nummernkreis", "Lieferantennummer");
        private readonly Setting _spediteursnummerNn = Db("Nummernkreis", "Spediteursnummer");
        private readonly Setting _betreffRechnung = Db("Document", "InvoiceSubject");
        private readonly Setting _betreffGutschrift = Db("Document", "CreditNoteSubject");
        private readonly Setting _betreffLieferschein = Db("Document", "DeliveryNoteSubject");
        private readonly Setting _betreffBestellung = Db("Document", "PurchaseOrderSubject");
        private readonly Setting _betreffAuftrag = Db("Document", "OrderSubject");
        private readonly Setting _betreffAngebot = Db("Document", "OfferSubject");
        private readonly Setting _betreffSammelrechnung = Db("Document", "CollectiveInvoiceSubject");
        private readonly Setting _betreffSchlussrechnung = Db("Document", "FinalInvoiceSubject");
        private readonly Setting _nummerRechnung = Db("Document", "StartInvoiceNr");
        private readonly Setting _nummerGutschrift = Db("Document", "StartCreditNoteNr");
        private readonly Setting _nummerLieferschein = Db("Document", "StartDeliveryNoteNr");
        private readonly Setting _nummerBestellung = Db("Document", "StartPurchaseOrderNr");
        private readonly Setting _nummerAuftrag = Db("Document", "StartOrderNr");
        private readonly Setting _nummerAngebot = Db("Document", "StartOfferNr");
        private readonly Setting _pdfRechnung = Db("Pdf", "Rechnung");
        private readonly Setting _pdfGutschrift = Db("Pdf", "Gutschrift");
        private readonly Setting _pdfLieferschein = Db("Pdf", "Lieferschein");
        private readonly Setting _pdfBestellung = Db("Pdf", "Bestellung");
        private readonly Setting _pdfAuftrag = Db("Pdf", "Auftrag");
        private readonly Setting _pdfAngebot = Db("Pdf", "Angebot");
        private readonly Setting _logo = Db("Document", "Logo");
        private readonly Setting _einzelpreise = Db("Document", "GrossPrices");
        private readonly Setting _waehrung = Db("Document", "Currency");
        private readonly Setting _faelligkeit = Db("Document", "ShowDueDate");
        private readonly Setting _faelligkeitZeit = Db("Document", "DueDays");
        private readonly Setting _nettotext = Db("Document", "NetText");
        private readonly Setting _mwstSummeText = Db("Document", "VatText");
        private readonly Setting _bruttotext = Db("Document", "GrossText");
        private readonly Setting _networkInUse = new Setting("Network", "InUse", Setting.Source.IniFile, Setting.ValueType.String);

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
            get { return _standardvorlage.Val; }
            set { _standardvorlage.Val = value; }
        }

        /// <summary>
        /// Das Land der Firma; leer, solange das Programm nicht eingerichtet ist.
        /// </summary>
        public string Country
        {
            get { return _country.Val; }
            set { _country.Val = value; }
        }

        public string Firma
        {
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
            get { return Country; }
        }

        /// <summary>
        /// Die zuletzt vergebene Artikelnummer.
        /// </summary>
        public string ArtikelnummerNn
        {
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
            get { return _nummerRechnung.Val; }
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
            get { return _logo.Val; }
            set { _logo.Val = value; }
        }

        /// <summary>
        /// "1", wenn Einzelpreise brutto eingegeben werden.
        /// </summary>
        public string Einzelpreise
        {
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
            get { return _faelligkeitZeit.Val; }
            set { _faelligkeitZeit.Val = value; }
        }

        public string Nettotext
        {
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
        /// "1", wenn die Installation im Netzwerk arbeitet (settings.ini).
        /// </summary>
        public string NetworkInUse
        {
            get { return _networkInUse.Val; }
        }

        /// <summary>
        /// Liest die nächste Rechnungsnummer neu, die im Netzwerk auch andere Arbeitsplätze vergeben.
        /// </summary>
        public void RefreshRechnungNummer()
        {
            _nummerRechnung.Refresh();
        }

        /// <summary>
        /// Liest die Nummernkreise neu, denn im Netzwerk vergeben auch andere Arbeitsplätze Nummern.
        /// </summary>
        public void RefreshNummern()
        {
            foreach (var setting in new[] { _artikelnummerNn, _eingangsrechnungsnummerNn, _kundennummerNn, _lieferantennummerNn, _spediteursnummerNn,
                                             _nummerRechnung, _nummerGutschrift, _nummerLieferschein, _nummerBestellung, _nummerAuftrag, _nummerAngebot })
                setting.Refresh();
        }

        /// <summary>
        /// Liest alle Einstellungen neu.
        /// </summary>
        public void RefreshAllSettings()
        {
            foreach (var feld in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Setting)))
                ((Setting)feld.GetValue(this)).Refresh();
        }

        /// <summary>
        /// Speichert den Mahnschritt als Mahnstufe level.
        /// </summary>
        public void SetMahnSchrittByLevel(int level, Mahnschritt schritt)
        {
            var abschnitt = "Mahnstufe" + level;
            Db(abschnitt, "Bezeichnung").Val = schritt.Bezeichnung;
            Db(abschnitt, "Vortext").Val = schritt.Vortext;
            Db(abschnitt, "Bedingungen").Val = schritt.Bedingungen;
            Db(abschnitt, "Frist").Val = schritt.Frist.ToString(CultureInfo.InvariantCulture);
            Db(abschnitt, "Mahnspesen").Val = schritt.Mahnspesen.ToString(CultureInfo.InvariantCulture);
            Db(abschnitt, "Verzugszinsen").Val = schritt.Verzugszinsen.ToString(CultureInfo.InvariantCulture);
        }

        private static Setting Db(string section, string key)
        {
            return new Setting(section, key, Setting.Source.Database, Setting.ValueType.String);
        }
    }
}

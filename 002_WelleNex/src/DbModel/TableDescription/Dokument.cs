/*
 * Base class for offers, orders, invoices and the other documents: it holds header data, a copy of
 * customer fields, totals, shipping, surcharge and discount values and display flags, each written
 * through Setze with its property name. Related data is loaded lazily on first read. Positions
 * come by reflection from the table named after the subclass plus "Position", status entries come
 * from the cached DatensatzInformationen table, and the four texts come from one DokumentText row.
 * Subclasses supply the type text, numbering, PDF paths, new positions, cloning and refreshing.
 * The texts are written only by SaveDokumentText, which needs the document's ID, so it belongs
 * after the document itself has been saved.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using WelleNex.DbModel.DAL;
using WelleNex.Dokumente;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Basis der Dokumente (Angebot, Auftrag, Rechnung, Gutschrift, Lieferschein, Bestellung). Die
    /// Tabelle eines Dokuments heißt wie seine Klasse, die seiner Positionen &lt;Klasse&gt;Position
    /// mit dem Fremdschlüssel ID_&lt;Klasse&gt;. Vortext, Extratext, Zahlungsbedingungen und Schlusstext
    /// stehen getrennt in der Tabelle DokumentText.
    /// </summary>
    [Serializable]
    public abstract class Dokument : Tabelleneintrag, ICloneable
    {
        /// <summary>
        /// Set by each subclass constructor, for example to Strings.ANGEBOT, and exposed read-only
        /// through Typ.
        /// </summary>
        protected string typ;
        /// <summary>
        /// These three are protected rather than private, but the shown subclass still writes them
        /// through their properties.
        /// </summary>
        protected bool _zeigeLogo;
        protected DateTime? _faelligkeitsDatum;
        protected DateTime? _nextMahnDatum;
        /// <summary>
        /// Backing cache for the abstract ActionLog property; subclasses fill it on first read and
        /// keep it until it is replaced.
        /// </summary>
        protected ObservableCollection<ActionLog> ActionLogs;

        /// <summary>
        /// Null means "not loaded yet"; the Positionen getter fills it from the database.
        /// </summary>
        private ObservableCollection<DokumentPosition> _positionen;
        /// <summary>
        /// Null means "not loaded yet"; once filled it is not rebuilt when the cached status table
        /// changes, only when it is set again.
        /// </summary>
        private ObservableCollection<DatensatzInformation> _dokumentStatus;
        /// <summary>
        /// Stays null until Text is first read; DeleteDokumentText replaces it with an empty
        /// instance.
        /// </summary>
        private DokumentText _text;
        private NumberString _betreff;
        private DateTime? _datum;
        /// <summary>
        /// Both Customer and Distributor look this value up, each in its own cached table, so its
        /// meaning depends on the document type.
        /// </summary>
        private int _idCustomer;
        private int _mahnStatus;
        /// <summary>
        /// The customer fields from here to _kontaktPerson are stored on the document itself,
        /// separate from the Customer record that the Customer property looks up, so they keep
        /// whatever was written into the document.
        /// </summary>
        private string _kundeNummer;
        private string _kundeAnrede;
        private string _kundeTitel;
        private string _kundeName;
        private string _kundeAdresse;
        private string _kundePLZ;
        private string _kundeOrt;
        private string _kundeLand;
        private string _kundeEmail;
        private string _kundeTelefon;
        private string _kontaktPerson;
        private string _uid;
        private string _lieferAdresse;
        private string _referenzText;
        private string _leistungszeitraum;
        private string _bearbeiter;
        private string _curCode;
        private string _templateDatei;
        private string _template;
        private string _skontoText;
        private bool _isBrutto;
        private bool _zeigeSumme;
        private bool _zeigeFaelligkeit;
        private bool _notUseMwst;
        private bool _wiederholungStatus;
        /// <summary>
        /// CalculateSummen overwrites these first three sums; OffeneBetrag is not computed in this
        /// class.
        /// </summary>
        private decimal _summeNetto;
        private decimal _summeBrutto;
        private decimal _summeNettoOhneVersand;
        private decimal _offeneBetrag;
        /// <summary>
        /// Shipping, surcharge and discount each have a name, a net amount and a VAT rate;
        /// surcharge and discount also carry a percentage.
        /// </summary>
        private string _versandkostenName;
        private decimal _versandkostenNetto;
        private decimal _versandkostenMwStProzent;
        private string _zuschlagName;
        private decimal _zuschlagNetto;
        private decimal _zuschlagProzent;
        private decimal _zuschlagMwStProzent;
        private string _rabattName;
        private decimal _rabattNetto;
        private decimal _rabattProzent;
        private decimal _rabattMwStProzent;
        private DateTime? _wiederholung;

        /// <summary>
        /// Die Art des Dokuments als Text (Strings.RECHNUNG …).
        /// </summary>
        public string Typ
        {
            // There is no setter, so the value can change only through the protected field.
            get { return typ; }
        }

        /// <summary>
        /// Virtual and plain, without Setze, so a subclass may give it its own storage or
        /// notification.
        /// </summary>
        public virtual int Status { get; set; }

        [DisplayName("Betreff")]
        public NumberString Betreff
        {
            get { return _betreff; }
            set { Setze(ref _betreff, value, "Betreff"); }
        }

        [DisplayName("Datum")]
        public DateTime? Datum
        {
            get { return _datum; }
            set { Setze(ref _datum, value, "Datum"); }
        }

        [DisplayName("ID_Customer")]
        public int ID_Customer
        {
            get { return _idCustomer; }
            set { Setze(ref _idCustomer, value, "ID_Customer"); }
        }

        [DisplayName("MahnStatus")]
        public int MahnStatus
        {
            get { return _mahnStatus; }
            set { Setze(ref _mahnStatus, value, "MahnStatus"); }
        }

        [DisplayName("KundeNummer")]
        public string KundeNummer
        {
            get { return _kundeNummer; }
            set { Setze(ref _kundeNummer, value, "KundeNummer"); }
        }

        [DisplayName("KundeAnrede")]
        public string KundeAnrede
        {
            get { return _kundeAnrede; }
            set { Setze(ref _kundeAnrede, value, "KundeAnrede"); }
        }

        [DisplayName("KundeTitel")]
        public string KundeTitel
        {
            get { return _kundeTitel; }
            set { Setze(ref _kundeTitel, value, "KundeTitel"); }
        }

        [DisplayName("KundeName")]
        public string KundeName
        {
            get { return _kundeName; }
            set { Setze(ref _kundeName, value, "KundeName"); }
        }

        [DisplayName("KundeAdresse")]
        public string KundeAdresse
        {
            get { return _kundeAdresse; }
            set { Setze(ref _kundeAdresse, value, "KundeAdresse"); }
        }

        [DisplayName("KundePLZ")]
        public string KundePLZ
        {
            get { return _kundePLZ; }
            set { Setze(ref _kundePLZ, value, "KundePLZ"); }
        }

        [DisplayName("KundeOrt")]
        public string KundeOrt
        {
            get { return _kundeOrt; }
            set { Setze(ref _kundeOrt, value, "KundeOrt"); }
        }

        [DisplayName("KundeLand")]
        public string KundeLand
        {
            get { return _kundeLand; }
            set { Setze(ref _kundeLand, value, "KundeLand"); }
        }

        [DisplayName("KundeEmail")]
        public string KundeEmail
        {
            get { return _kundeEmail; }
            set { Setze(ref _kundeEmail, value, "KundeEmail"); }
        }

        [DisplayName("KundeTelefon")]
        public string KundeTelefon
        {
            get { return _kundeTelefon; }
            set { Setze(ref _kundeTelefon, value, "KundeTelefon"); }
        }

        [DisplayName("KontaktPerson")]
        public string KontaktPerson
        {
            get { return _kontaktPerson; }
            set { Setze(ref _kontaktPerson, value, "KontaktPerson"); }
        }

        [DisplayName("UID")]
        public string UID
        {
            get { return _uid; }
            set { Setze(ref _uid, value, "UID"); }
        }

        [DisplayName("LieferAdresse")]
        public string LieferAdresse
        {
            get { return _lieferAdresse; }
            set { Setze(ref _lieferAdresse, value, "LieferAdresse"); }
        }

        [DisplayName("ReferenzText")]
        public string ReferenzText
        {
            get { return _referenzText; }
            set { Setze(ref _referenzText, value, "ReferenzText"); }
        }

        [DisplayName("Leistungszeitraum")]
        public string Leistungszeitraum
        {
            get { return _leistungszeitraum; }
            set { Setze(ref _leistungszeitraum, value, "Leistungszeitraum"); }
        }

        [DisplayName("Bearbeiter")]
        public string Bearbeiter
        {
            get { return _bearbeiter; }
            set { Setze(ref _bearbeiter, value, "Bearbeiter"); }
        }

        [DisplayName("CurCode")]
        public string CurCode
        {
            get { return _curCode; }
            set { Setze(ref _curCode, value, "CurCode"); }
        }

        [DisplayName("TemplateDatei")]
        public string TemplateDatei
        {
            get { return _templateDatei; }
            set { Setze(ref _templateDatei, value, "TemplateDatei"); }
        }

        [DisplayName("Template")]
        public string Template
        {
            get { return _template; }
            set { Setze(ref _template, value, "Template"); }
        }

        [DisplayName("SkontoText")]
        public string SkontoText
        {
            get { return _skontoText; }
            set { Setze(ref _skontoText, value, "SkontoText"); }
        }

        [DisplayName("IsBrutto")]
        public bool IsBrutto
        {
            get { return _isBrutto; }
            set { Setze(ref _isBrutto, value, "IsBrutto"); }
        }

        [DisplayName("ZeigeSumme")]
        public bool ZeigeSumme
        {
            get { return _zeigeSumme; }
            set { Setze(ref _zeigeSumme, value, "ZeigeSumme"); }
        }

        [DisplayName("ZeigeFaelligkeit")]
        public bool ZeigeFaelligkeit
        {
            get { return _zeigeFaelligkeit; }
            set { Setze(ref _zeigeFaelligkeit, value, "ZeigeFaelligkeit"); }
        }

        [DisplayName("NotUseMwst")]
        public bool NotUseMwst
        {
            get { return _notUseMwst; }
            set { Setze(ref _notUseMwst, value, "NotUseMwst"); }
        }

        [DisplayName("WiederholungStatus")]
        public bool WiederholungStatus
        {
            get { return _wiederholungStatus; }
            set { Setze(ref _wiederholungStatus, value, "WiederholungStatus"); }
        }

        [DisplayName("SummeNetto")]
        public decimal SummeNetto
        {
            get { return _summeNetto; }
            set { Setze(ref _summeNetto, value, "SummeNetto"); }
        }

        [DisplayName("SummeBrutto")]
        public decimal SummeBrutto
        {
            get { return _summeBrutto; }
            set { Setze(ref _summeBrutto, value, "SummeBrutto"); }
        }

        [DisplayName("SummeNettoOhneVersand")]
        public decimal SummeNettoOhneVersand
        {
            get { return _summeNettoOhneVersand; }
            set { Setze(ref _summeNettoOhneVersand, value, "SummeNettoOhneVersand"); }
        }

        [DisplayName("OffeneBetrag")]
        public decimal OffeneBetrag
        {
            get { return _offeneBetrag; }
            set { Setze(ref _offeneBetrag, value, "OffeneBetrag"); }
        }

        [DisplayName("VersandkostenName")]
        public string VersandkostenName
        {
            get { return _versandkostenName; }
            set { Setze(ref _versandkostenName, value, "VersandkostenName"); }
        }

        [DisplayName("VersandkostenNetto")]
        public decimal VersandkostenNetto
        {
            get { return _versandkostenNetto; }
            set { Setze(ref _versandkostenNetto, value, "VersandkostenNetto"); }
        }

        [DisplayName("VersandkostenMwStProzent")]
        public decimal VersandkostenMwStProzent
        {
            get { return _versandkostenMwStProzent; }
            set { Setze(ref _versandkostenMwStProzent, value, "VersandkostenMwStProzent"); }
        }

        [DisplayName("ZuschlagName")]
        public string ZuschlagName
        {
            get { return _zuschlagName; }
            set { Setze(ref _zuschlagName, value, "ZuschlagName"); }
        }

        [DisplayName("ZuschlagNetto")]
        public decimal ZuschlagNetto
        {
            get { return _zuschlagNetto; }
            set { Setze(ref _zuschlagNetto, value, "ZuschlagNetto"); }
        }

        [DisplayName("ZuschlagProzent")]
        public decimal ZuschlagProzent
        {
            get { return _zuschlagProzent; }
            set { Setze(ref _zuschlagProzent, value, "ZuschlagProzent"); }
        }

        [DisplayName("ZuschlagMwStProzent")]
        public decimal ZuschlagMwStProzent
        {
            get { return _zuschlagMwStProzent; }
            set { Setze(ref _zuschlagMwStProzent, value, "ZuschlagMwStProzent"); }
        }

        [DisplayName("RabattName")]
        public string RabattName
        {
            get { return _rabattName; }
            set { Setze(ref _rabattName, value, "RabattName"); }
        }

        [DisplayName("RabattNetto")]
        public decimal RabattNetto
        {
            get { return _rabattNetto; }
            set { Setze(ref _rabattNetto, value, "RabattNetto"); }
        }

        [DisplayName("RabattProzent")]
        public decimal RabattProzent
        {
            get { return _rabattProzent; }
            set { Setze(ref _rabattProzent, value, "RabattProzent"); }
        }

        [DisplayName("RabattMwStProzent")]
        public decimal RabattMwStProzent
        {
            get { return _rabattMwStProzent; }
            set { Setze(ref _rabattMwStProzent, value, "RabattMwStProzent"); }
        }

        [DisplayName("Wiederholung")]
        public DateTime? Wiederholung
        {
            get { return _wiederholung; }
            set { Setze(ref _wiederholung, value, "Wiederholung"); }
        }

        [DisplayName("ZeigeLogo")]
        public bool ZeigeLogo
        {
            get { return _zeigeLogo; }
            set { Setze(ref _zeigeLogo, value, "ZeigeLogo"); }
        }

        [DisplayName("FaelligkeitsDatum")]
        public DateTime? FaelligkeitsDatum
        {
            get { return _faelligkeitsDatum; }
            set { Setze(ref _faelligkeitsDatum, value, "FaelligkeitsDatum"); }
        }

        [DisplayName("NextMahnDatum")]
        public DateTime? NextMahnDatum
        {
            get { return _nextMahnDatum; }
            set { Setze(ref _nextMahnDatum, value, "NextMahnDatum"); }
        }

        /// <summary>
        /// The four text properties forward to the lazily loaded DokumentText row, so the first
        /// read of any of them can run a database query when ID is above 0. Setting one changes
        /// only the in-memory row; it reaches the database only through SaveDokumentText.
        /// </summary>
        public string Vortext
        {
            get { return Text.Vortext; }
            set { Text.Vortext = value; OnPropertyChanged("Vortext"); }
        }

        public string ExtraText
        {
            get { return Text.ExtraText; }
            set { Text.ExtraText = value; OnPropertyChanged("ExtraText"); }
        }

        public string ZahlungsBedingungen
        {
            get { return Text.ZahlungsBedingungen; }
            set { Text.ZahlungsBedingungen = value; OnPropertyChanged("ZahlungsBedingungen"); }
        }

        public string Schlusstext
        {
            get { return Text.Schlusstext; }
            set { Text.Schlusstext = value; OnPropertyChanged("Schlusstext"); }
        }

        /// <summary>
        /// Die Positionen, beim ersten Zugriff aus der Positionstabelle geladen; null lädt neu.
        /// </summary>
        [DisplayName("Positionen")]
        public ObservableCollection<DokumentPosition> Positionen
        {
            // For an unsaved document (ID 0 or below), LadePositionen returns an empty collection,
            // and that collection is kept. Positions saved later are therefore not read back until
            // Positionen is set to null.
            get { return _positionen ?? (_positionen = LadePositionen()); }
            // Assigning a collection replaces the cache without touching the database;
            // RearrangePositionNumbers and CalculateSummen then work on the new collection.
            set { _positionen = value; OnPropertyChanged("Positionen"); }
        }

        /// <summary>
        /// Die Statuseinträge dieses Dokuments aus StaticTables.DatensatzInformationen.
        /// </summary>
        public ObservableCollection<DatensatzInformation> DokumentStatus
        {
            get
            {
                if (_dokumentStatus == null)
                {
                    // The key property is found by naming convention: a DokumentAngebot reads
                    // ID_DokumentAngebot. Every subclass needs a matching property on
                    // DatensatzInformation, because GetProperty returns null otherwise and
                    // GetValue would then fail inside the filter.
                    var fremdschluessel = typeof(DatensatzInformation).GetProperty("ID_" + GetType().Name);
                    // The filter is a snapshot copy of the cached collection. Adding to this
                    // ObservableCollection does not add to StaticTables, and the reverse is also
                    // true.
                    _dokumentStatus = new ObservableCollection<DatensatzInformation>(
                        StaticTables.DatensatzInformationen.Collection.Where(status => (int)fremdschluessel.GetValue(status) == ID));
                }
                return _dokumentStatus;
            }
            set { _dokumentStatus = value; OnPropertyChanged("DokumentStatus"); }
        }

        /// <summary>
        /// Each subclass filters the shared log table by its own source key, which the base class
        /// cannot name.
        /// </summary>
        public abstract ObservableCollection<ActionLog> ActionLog { get; set; }

        /// <summary>
        /// Der Kunde des Dokuments (ID_Customer).
        /// </summary>
        public Customer Customer
        {
            // This is searched again on every read and not cached, so it follows changes to
            // ID_Customer. It returns null when no customer in the cached table has that ID.
            get { return StaticTables.Customers.Collection.FirstOrDefault(kunde => kunde.ID == ID_Customer); }
        }

        /// <summary>
        /// Der Lieferant einer Bestellung; er steht wie der Kunde in ID_Customer.
        /// </summary>
        public Distributor Distributor
        {
            // This uses the same ID_Customer value as Customer but searches the distributor table,
            // so for a given document usually only one of the two lookups returns a record.
            get { return StaticTables.Distributors.Collection.FirstOrDefault(lieferant => lieferant.ID == ID_Customer); }
        }

        /// <summary>
        /// Ob die Positionen und Zahlungen noch im Hintergrund gespeichert werden.
        /// </summary>
        public bool IsSaving
        {
            // This reports whether any background worker in the application is active, not only
            // one working on this document.
            get { return Common.BackgroundWorkerHandler.IsAnyWorkerActive; }
        }

        /// <summary>
        /// Each subclass reads and writes its own path setting, for example
        /// Settings.Instance.PdfAngebot.
        /// </summary>
        public abstract string GetDefaultPath();

        public abstract void SetDefaultPath(string path);

        /// <summary>
        /// The subclass returns its own position type, so the new position fits the table that
        /// LadePositionen reads.
        /// </summary>
        public abstract DokumentPosition NewPosition();

        public abstract object Clone();

        /// <summary>
        /// Die nächste Nummer aus dem Nummernkreis der Dokumentart.
        /// </summary>
        public abstract NumberString CreateBetreff();

        /// <summary>
        /// Returns true when the row for this ID was found and copied into this instance, and false
        /// otherwise.
        /// </summary>
        public abstract bool Refresh();

        /// <summary>
        /// Reloads the whole cached table of this document type rather than this single instance.
        /// </summary>
        public abstract bool RefreshAll();

        /// <summary>
        /// Berechnet Netto-, Brutto- und Nettosumme ohne Versand aus den Positionen.
        /// </summary>
        public virtual void CalculateSummen()
        {
            // DokumentRechner.Berechnung works on this document and returns the net, gross and
            // shipping totals in one result.
            var summen = DokumentRechner.Berechnung(this);
            SummeNetto = summen.SummeNetto;
            SummeBrutto = summen.SummeBrutto;
            // The shipping amount is taken out of the net sum; for example, a net sum of 110 with
            // 10 of shipping costs gives 100.
            SummeNettoOhneVersand = summen.SummeNetto - summen.SummeVersandkosten;
        }

        /// <summary>
        /// Nummeriert die Positionen in ihrer Reihenfolge neu: PosIndex ab 0, PosNummer ab 1.
        /// </summary>
        public void RearrangePositionNumbers()
        {
            // Each access to Positionen goes through the lazy getter, so the first pass may load
            // the positions from the database. With three positions, PosIndex becomes 0, 1, 2 and
            // PosNummer becomes "1", "2", "3", following the current order in the collection.
            for (var i = 0; i < Positionen.Count; i++)
            {
                Positionen[i].PosIndex = i;
                Positionen[i].PosNummer = (i + 1).ToString();
            }
        }

        /// <summary>
        /// Speichert die Texte des gespeicherten Dokuments (es braucht dafür seine ID).
        /// </summary>
        public void SaveDokumentText()
        {
            // These two keys are the ones GespeicherterText searches by, so ID must already be
            // assigned here; with ID 0 the row would not be found again under the document.
            Text.Dokument = GetType().Name;
            Text.ID_Dokument = ID;
            // Eine Kopie (etwa die des Assistenten) legt ihre Texte ohne ID an; sie schreibt in die Zeile des Dokuments.
            if (Text.ID == 0)
                Text.ID = (GespeicherterText() ?? Text).ID;
            // A single call both updates and inserts, and DeleteDokumentText uses the same call to
            // remove.
            DalBase.UpdateInsertDelete("DokumentText", Text);
        }

        /// <summary>
        /// Löscht die Texte des Dokuments.
        /// </summary>
        public void DeleteDokumentText()
        {
            // A row that was never stored has nothing to delete, and in that case the in-memory
            // texts are kept.
            if (Text.ID == 0)
                return;
            // The row is flagged and passed through the same call as saving, so the _DELETE flag
            // decides the operation.
            Text._DELETE = true;
            DalBase.UpdateInsertDelete("DokumentText", Text);
            // A fresh empty instance with ID 0 keeps the deleted texts from showing up on later
            // reads and makes the next save write a new row.
            _text = new DokumentText();
        }

        private DokumentText Text
        {
            get
            {
                // An unsaved document (ID 0) never queries, and a missing row gives an empty
                // instance. The result is cached, so a document that gets its ID later keeps this
                // empty instance; SaveDokumentText handles that case with its own lookup.
                return _text ?? (_text = (ID > 0 ? GespeicherterText() : null) ?? new DokumentText());
            }
        }

        /// <summary>
        /// Die gespeicherte Textzeile des Dokuments, oder null.
        /// </summary>
        private DokumentText GespeicherterText()
        {
            // The document is matched by its class name and ID through ? parameters; if several
            // rows match, the first one is used.
            return DalBase.SQL_select<DokumentText>("SELECT * FROM DokumentText WHERE Dokument = ? AND ID_Dokument = ?", GetType().Name, ID).FirstOrDefault();
        }

        private ObservableCollection<DokumentPosition> LadePositionen()
        {
            var positionen = new ObservableCollection<DokumentPosition>();
            // An unsaved document cannot have stored positions, so no query is run.
            if (ID <= 0)
                return positionen;

            // The position type is found by name, for example
            // WelleNex.DbModel.TableDescription.DokumentAngebotPosition. Type.GetType with a name
            // that has no assembly searches only the calling assembly and the core library, and it
            // returns null when the type is missing, which makes MakeGenericMethod fail.
            var positionsTyp = Type.GetType(typeof(Dokument).Namespace + "." + GetType().Name + "Position");
            // SQL_select is called generically through reflection, because the row type is known
            // only at run time. GetMethod expects exactly one public method by that name. Table
            // and key column names come from type names in brackets, and ordering by PosIndex
            // gives the same order that RearrangePositionNumbers wrote.
            var zeilen = (System.Collections.IEnumerable)typeof(DalBase).GetMethod("SQL_select").MakeGenericMethod(positionsTyp)
                .Invoke(null, new object[] { "SELECT * FROM [" + positionsTyp.Name + "] WHERE [ID_" + GetType().Name + "] = ? ORDER BY PosIndex", new object[] { ID } });
            // Each row is cast to the base position type so that all document kinds share one
            // collection type.
            foreach (DokumentPosition position in zeilen)
                positionen.Add(position);
            return positionen;
        }
    }
}

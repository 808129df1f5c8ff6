/*
 * Models an invoice document. It fills new invoices with defaults from the Settings singleton and
 * the default standard texts. It loads payments, product movements, action log, recurrence and
 * transfer rows from the StaticTables caches by matching their invoice ID, and derives the open
 * amount from the gross total, payments, discounts and reminder costs. Two static factories build
 * a collective invoice from delivery notes and a final invoice from partial invoices; both start
 * from the parameterless constructor and apply the defaults themselves. Subjects are a prefix plus
 * the running number from Settings, and CheckForDoubleNumber tests the subject under all three
 * prefixes against the freshly reloaded invoice table.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using WelleNex.Apps.Cashbook;
using WelleNex.DbModel.DAL;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using WelleNex._Resources.Languages;

namespace WelleNex.DbModel.TableDescription
{
    using Settings = WelleNex.Einstellungen.Settings;

    /// <summary>
    /// Invoice variant of Dokument; the lazily filled collections and caches below are per
    /// instance, and the Status value 1 is what IstRechnungBezahlt treats as paid.
    /// </summary>
    [Serializable]
    public sealed class DokumentRechnung : Dokument
    {
        /// <summary>
        /// Chains to the settings-free constructor, so only typ is set; the factories and the copy
        /// constructor rely on this and fill the defaults themselves.
        /// </summary>
        public DokumentRechnung()
            : this(false)
        {
            
        }

        #region attributes

        /// <summary>
        /// Cache for Payments, filled on first read and replaced only through the setter.
        /// </summary>
        private ObservableCollection<Payment> _payments;
        private ObservableCollection<ProductMovement> _productmovements;
        /// <summary>
        /// Selection flags start false; the public properties decide which values they accept.
        /// </summary>
        private bool? _fuerSchlussrechnungenAusgewaehlt = false;
        private bool? _zumMahnenAusgewaehlt = false;
        private int _status;
        /// <summary>
        /// Cache for RechnungWiederholung; stays null while no matching recurrence row exists.
        /// </summary>
        private DokumentRechnungWiederholung _wiederholung;
        /// <summary>
        /// Set only through the object initializers in CreateSammelrechnung and
        /// CreateSchlussrechnung; IstBetreffImSystem uses these two flags to pick the prefix it
        /// compares against.
        /// </summary>
        private bool _istSammelrechnung;
        private bool _istSchlussrechnung;
        /// <summary>
        /// Only stored here; the setter raises a change notification when a different list is
        /// assigned.
        /// </summary>
        private ObservableCollection<KassenbuchEintragHilfsklasse> _listeKassenbuchEintraegeNochZuSpeichern;

        #endregion

        #region Constructor

        /// <summary>
        /// With ladeSettings false only typ is set and every other member keeps its base default;
        /// with true the invoice receives a fresh number, today's date, due date, display options,
        /// currency, standard texts and the unpaid status.
        /// </summary>
        public DokumentRechnung(bool ladeSettings)
        {
            typ = Strings.RECHNUNG;
            if (ladeSettings)
            {
                // CreateBetreff may first reload the running number (see there), so the subject
                // reflects the current counter at construction time.
                Betreff = CreateBetreff();
                Datum = DateTime.Today;
                bool zeigefaelligkeit;
                int faelligkeitszeit;
                bool zeigelogo;
                // Settings values are strings; when the text is not a valid bool (bool.TryParse
                // accepts "True" or "False" in any case), ZeigeFaelligkeit keeps its base value.
                var isZeigeFaelligkeit = bool.TryParse(Settings.Instance.Faelligkeit, out zeigefaelligkeit);
                if (isZeigeFaelligkeit)
                {
                    ZeigeFaelligkeit = zeigefaelligkeit;
                }
                var isFaelligkeitsZeitVorhanden = int.TryParse(Settings.Instance.FaelligkeitZeit, out faelligkeitszeit);
                {
                    if (isFaelligkeitsZeitVorhanden)
                    {

                        // Datum was set just above, so .Value cannot fail here. With
                        // FaelligkeitZeit "14" the due date is Datum plus 14 days and the next
                        // reminder date one day later, Datum plus 15; a non-numeric setting leaves
                        // both unset.
                        _faelligkeitsDatum = Datum.Value.AddDays(faelligkeitszeit);
                        _nextMahnDatum = _faelligkeitsDatum.Value.AddDays(1);
                    }
                }
                var isZeigelogo = bool.TryParse(Settings.Instance.Logo, out zeigelogo);
                if (isZeigelogo)
                {
                    _zeigeLogo = zeigelogo;
                }
                // Only the exact setting "1" selects gross unit prices; any other text, including
                // null, means net.
                IsBrutto = Settings.Instance.Einzelpreise == "1";
                ZeigeSumme = true;
                CurCode = Settings.Instance.Waehrung;
                // Each of the four standard text kinds is optional; a null lookup leaves the
                // corresponding text at its base value.
                var standardTextZ = StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.PayCondition);
                if (standardTextZ != null)
                {
                    ZahlungsBedingungen = standardTextZ.Value;
                }
                var standardTextE = StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.ExtraText);
                if (standardTextE != null)
                {
                    ExtraText = standardTextE.Value;
                }
                var standardTextV = StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.ShortText);
                if (standardTextV != null)
                {
                    Vortext = standardTextV.Value;
                }
                var standardTextS = StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.EndText);
                if (standardTextS != null)
                {
                    Schlusstext = standardTextS.Value;
                }

                // 3 is the value IstRechnungBezahlt's setter writes for unpaid, so a new invoice
                // starts as open.
                Status = 3;
                TemplateDatei = Settings.Instance.Standardvorlage;

            }
        }

        /// <summary>
        /// Runs the settings-free constructor first, then copies the base document's values onto
        /// this invoice, so settings defaults are not applied on top of the copied data.
        /// </summary>
        public DokumentRechnung(Dokument oBase)
            : this()
        {
            CopyBaseToChild.DoCopy(oBase, this);
        }

        #endregion

        #region Properties
        [System.ComponentModel.DisplayName("ProductMovements")]
        public ObservableCollection<ProductMovement> ProductMovements
        {
            get
            {
                // Filters the global movement cache by this invoice's ID once and keeps the
                // result; rows added to the cache later are not seen until the setter replaces the
                // collection.
                return _productmovements ?? (_productmovements = new ObservableCollection<ProductMovement>(StaticTables.ProductMovements.Collection.Where(
                                                                                               bewegung =>
                                                                                               bewegung.ID_DokumentRechnung == ID)));


            }
            set
            {
                _productmovements = value;
                OnPropertyChanged("ProductMovements");
            }
        }
        [System.ComponentModel.DisplayName("ActionLog")]
        public override ObservableCollection<ActionLog> ActionLog
        {
            get
            {
                // Same lazy pattern on the base ActionLogs storage, matching log rows by their
                // source invoice ID.
                return ActionLogs ?? (ActionLogs = new ObservableCollection<ActionLog>(StaticTables.Actionlog.Collection.Where(
                                                                                               log =>
                                                                                               log.Source_ID_DokumentRechnung == ID)));


            }
            set
            {
                ActionLogs = value;
                OnPropertyChanged("ActionLog");
            }
        }

        [System.ComponentModel.DisplayName("IstFibuUebertragen")]
        public bool IstFibuUebertragen
        {
            get
            {
                // Only the first transfer row for this invoice counts; no row at all reads as not
                // transferred.
                FibuUebertragung fibuUebertragung = StaticTables.FibuUebertragung.Collection.FirstOrDefault(x => x.ID_DokumentRechnung == ID);
                return fibuUebertragung != null && fibuUebertragung.IstUebertragen;
            }
        }

        public DateTime? NextWiederholungDatum
        {
            get
            {
                // A missing recurrence date yields the fixed date 1111-11-11 instead of null, and
                // so does any unit other than "Monate" or "Jahre". With "Monate" and Abstand 3 the
                // result is Wiederholung plus three months; AddMonths keeps the day or clamps it
                // to the month's last day.
                if (Wiederholung == null)
                {
                    return new DateTime(1111, 11, 11);
                }
                return RechnungWiederholung.Zeit == "Monate" ? Wiederholung.Value.AddMonths(RechnungWiederholung.Abstand) : RechnungWiederholung.Zeit == "Jahre" ? Wiederholung.Value.AddYears(RechnungWiederholung.Abstand) : new DateTime(1111, 11, 11);
            }
        }

        public DokumentRechnungWiederholung RechnungWiederholung
        {
            get
            {
                // The ?? operator re-runs the lookup on every read while no row matches, because a
                // null result is not cached.
                return _wiederholung ?? (_wiederholung =
                                          StaticTables.DokumentRechnungWiederholung.Collection.
                                              FirstOrDefault(
                                                  wiederholung =>
                                                  wiederholung.ID_DokumentRechnung == ID));
            }
        }

        [System.ComponentModel.DisplayName("Payments")]
        public ObservableCollection<Payment> Payments
        {
            get
            {
                // An invoice without a positive ID gets an empty list instead of a lookup; that
                // list is then cached like any loaded one.
                return _payments ?? (_payments = ID > 0 ? new ObservableCollection<Payment>(StaticTables.Payments.Collection.Where(
                                                                                               payment =>
                                                                                               payment.ID_DokumentRechnung == ID)) : new ObservableCollection<Payment>());


            }
            set
            {
                _payments = value;
                OnPropertyChanged("Payments");
            }
        }
        public ObservableCollection<KassenbuchEintragHilfsklasse> ListeKassenbuchEintraegeNochZuSpeichern
        {
            get
            {
                return _listeKassenbuchEintraegeNochZuSpeichern;
            }

            set
            {
                // Skips the notification when the same list, or an equal one, is assigned again.
                if (Equals(value, _listeKassenbuchEintraegeNochZuSpeichern))
                {
                    return;
                }

                _listeKassenbuchEintraegeNochZuSpeichern = value;
                OnPropertyChanged("ListeKassenbuchEintraegeNochZuSpeichern");
            }
        }

        public bool? ZumMahnenAusgewaehlt
        {
            get
            {
                // Never returns null; a stored null reads as false.
                return _zumMahnenAusgewaehlt ?? false;
            }

            set
            {
                // Selecting true is silently ignored once MahnStatus is 4 or higher, and no
                // notification is raised then; clearing the selection is always accepted.
                if (value != null && value.Value && IstNichtErneutMahnbar) return;
                _zumMahnenAusgewaehlt = value;
                OnPropertyChanged("ZumMahnenAusgewaehlt");
            }
        }

        public bool? FuerSchlussrechnungenAusgewaehlt
        {
            get
            {
                return _fuerSchlussrechnungenAusgewaehlt;
            }

            set
            {
                // Recalculates the whole document on every change. True or null is accepted only
                // with exactly one VAT rate and Status 1; otherwise false is stored, and the
                // notification still fires, so a bound checkbox snaps back.
                if (value != _fuerSchlussrechnungenAusgewaehlt)
                {
                    // Rechnung muss bezahlt sein.
                    _fuerSchlussrechnungenAusgewaehlt = DokumentRechner.Berechnung(this).MwStList.Count == 1 && Status == 1
                                                            ? value
                                                            : false;
                    OnPropertyChanged("FuerSchlussrechnungenAusgewaehlt");
                }
            }
        }

        [System.ComponentModel.DisplayName("Status")]
        public override int Status
        {
            get
            {
                return _status;
            }

            set
            {
                // IstRechnungBezahlt is derived from Status, so both names are notified together.
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                    OnPropertyChanged("IstRechnungBezahlt");
                }
            }
        }
        /// <summary>
        /// Reads true only for Status 1 and never returns null. The setter maps true to 1 and false
        /// or null to 3, so setting false on any other status value also turns it into 3.
        /// </summary>
        public bool? IstRechnungBezahlt
        {
            get
            {
                return Status == 1;
            }
            set
            {
                if (value != null && (bool)value)
                {
                    Status = 1;
                }
                else
                {
                    Status = 3;
                }
            }
        }

        public bool IstAnInkassoBueroGesendetWorden
        {
            get
            {
                // Strictly above 4, whereas IstNichtErneutMahnbar starts at 4: a MahnStatus of
                // exactly 4 blocks further reminders without counting as sent to the collection
                // agency.
                return MahnStatus > 4;
            }
        }

        public bool IstNichtErneutMahnbar
        {
            get
            {
                return MahnStatus >= 4;
            }
        }
        #endregion

        public override object Clone()
        {
            // Shallow copy via MemberwiseClone: the cached collections and related rows are shared
            // references between original and clone.
            return MemberwiseClone();
        }



        public override string GetDefaultPath()
        {
            // The PDF folder is a single settings value shared by all invoices; SetDefaultPath
            // overwrites it.
            return Settings.Instance.PdfRechnung;
        }

        public override void SetDefaultPath(string path)
        {
            Settings.Instance.PdfRechnung = path;
        }

        public override NumberString CreateBetreff()
        {
            // When NetworkInUse is "1", the running number is reloaded before use. The subject is
            // prefix plus number, e.g. prefix "RE-" and number "1001" give "RE-1001".
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshRechnungNummer();
            return new NumberString(Settings.Instance.BetreffRechnung + Settings.Instance.NummerRechnung);
        }

        public override DokumentPosition NewPosition()
        {
            // Passing true builds the position with its settings defaults.
            return new DokumentRechnungPosition(true);
        }

        /// <summary>
        /// Returns the interest of the single latest reminder, not a sum: the latest is the one
        /// with the greatest Datum, and on equal dates the one with the higher ID. Reminders with
        /// interest 2 and 5 on an earlier and a later date give 5; no reminders give 0.
        /// </summary>
        private decimal GetVerzugszinsen()
        {
            List<Mahnung> list =
                 StaticTables.PaymentsReminderLogs.Collection.Where(x => x.ID_DokumentRechnung == ID).ToList();
            var verzugszinsen = 0m;
            Mahnung lastMahnung = null;
            foreach (Mahnung mahnung in list)
            {
                if (lastMahnung == null)
                {
                    lastMahnung = mahnung;
                }
                else if (lastMahnung.Datum < mahnung.Datum)
                {
                    lastMahnung = mahnung;
                }
                else if (lastMahnung.Datum == mahnung.Datum && lastMahnung.ID < mahnung.ID)
                {
                    lastMahnung = mahnung;
                }
            }
            if (lastMahnung != null)
            {
                verzugszinsen = lastMahnung.Verzugszinsen;
            }

            return verzugszinsen;
        }
        /// <summary>
        /// Unlike interest, fees add up over all reminders of this invoice; with none the sum is 0.
        /// </summary>
        private decimal GetMahnspesen()
        {
            return StaticTables.PaymentsReminderLogs.Collection.Where(x => x.ID_DokumentRechnung == ID)
                            .Sum(x => x.Mahnspesen);
        }


        public override void CalculateSummen()
        {

            // The base calculation must run first because SummeBrutto feeds the open amount below.
            base.CalculateSummen();



            // Open amount = gross − payments − discounts + latest interest + all fees, clamped at
            // 0. Example: 100 gross, 30 paid, 2 discount, 5 interest, 3 fees gives 76. A paid
            // invoice is always 0.
            if (IstRechnungBezahlt != null && !(bool)IstRechnungBezahlt)
            {
                OffeneBetrag = SummeBrutto - Payments.Sum(x => x.Betrag) - Payments.Sum(x => x.Skonto) + GetVerzugszinsen() + GetMahnspesen();
                if (OffeneBetrag < 0)
                    OffeneBetrag = 0;
            }
            else
            {
                OffeneBetrag = 0;
            }
        }

        /// <summary>
        /// Same formula as CalculateSummen without the interest, computed on each read; it has no
        /// clamp, so overpayment shows as a negative value.
        /// </summary>
        public decimal OffeneBetragWithoutVerzugszinsen
        {
            get
            {
                return IstRechnungBezahlt != null && !(bool)IstRechnungBezahlt
                    ? SummeBrutto - Payments.Sum(x => x.Betrag) - Payments.Sum(x => x.Skonto) + GetMahnspesen()
                    : 0;
            }
        }
        /// <summary>
        /// Also leaves out the reminder fees, giving gross minus payments and discounts for an
        /// unpaid invoice.
        /// </summary>
        public decimal OffeneBetragWithoutMahnkosten
        {
            get
            {
                return IstRechnungBezahlt != null && !(bool)IstRechnungBezahlt
                    ? SummeBrutto - Payments.Sum(x => x.Betrag) - Payments.Sum(x => x.Skonto)
                    : 0;
            }
        }

        /// <summary>
        /// Collective invoices share the NummerRechnung counter with normal invoices; only the
        /// prefix differs.
        /// </summary>
        public static NumberString CreateSammelrechnungsBetreff()
        {
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshRechnungNummer();
            return new NumberString(Settings.Instance.BetreffSammelrechnung + Settings.Instance.NummerRechnung);
        }
        /// <summary>
        /// Instance form of CreateSammelrechnungsBetreff with the same result.
        /// </summary>
        public NumberString GetNewSammelrechnungsBetreff()
        {
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshRechnungNummer();
            return new NumberString(Settings.Instance.BetreffSammelrechnung + Settings.Instance.NummerRechnung);
        }
        /// <summary>
        /// Instance form of CreateSchlussrechnungsBetreff with the same result.
        /// </summary>
        public NumberString GetNewSchlussrechnungsBetreff()
        {
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshRechnungNummer();
            return new NumberString(Settings.Instance.BetreffSchlussrechnung + Settings.Instance.NummerRechnung);
        }


        /// <summary>
        /// Final invoices also draw from NummerRechnung, prefixed with BetreffSchlussrechnung.
        /// </summary>
        public static NumberString CreateSchlussrechnungsBetreff()
        {
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshRechnungNummer();
            return new NumberString(Settings.Instance.BetreffSchlussrechnung + Settings.Instance.NummerRechnung);
        }

        /// <summary>
        /// Swaps the prefix in both directions: a subject holding the final prefix gets the normal
        /// one, any other gets the final one. Replace changes every occurrence. Null gives an empty
        /// string, and any exception, such as from a null or empty prefix setting, returns the
        /// input unchanged.
        /// </summary>
        private static string BetreffToSchlussrechnungBetreffInverter(string betreff)
        {
            try
            {
                if (betreff == null) { return string.Empty; }
                if (betreff.Contains(Settings.Instance.BetreffSchlussrechnung))
                    return betreff.Replace(Settings.Instance.BetreffSchlussrechnung, Settings.Instance.BetreffRechnung);
                return betreff.Replace(Settings.Instance.BetreffRechnung, Settings.Instance.BetreffSchlussrechnung);
            }
            catch { return betreff; }
        }
        /// <summary>
        /// Same two-way swap between the normal and the collective prefix, with the same null and
        /// exception handling.
        /// </summary>
        private static string BetreffToSammelrechnungBetreffInverter(string betreff)
        {
            try
            {
                if (betreff == null) { return string.Empty; }
                if (betreff.Contains(Settings.Instance.BetreffSammelrechnung))
                    return betreff.Replace(Settings.Instance.BetreffSammelrechnung, Settings.Instance.BetreffRechnung);
                return betreff.Replace(Settings.Instance.BetreffRechnung, Settings.Instance.BetreffSammelrechnung);
            }
            catch { return betreff; }
        }
        /// <summary>
        /// Same two-way swap between the final and the collective prefix, with the same null and
        /// exception handling.
        /// </summary>
        private static string SchlussrechnungBetreffToSammelrechnungBetreffInverter(string betreff)
        {
            try
            {
                if (betreff == null) { return string.Empty; }
                if (betreff.Contains(Settings.Instance.BetreffSammelrechnung))
                    return betreff.Replace(Settings.Instance.BetreffSammelrechnung, Settings.Instance.BetreffSchlussrechnung);
                return betreff.Replace(Settings.Instance.BetreffSchlussrechnung, Settings.Instance.BetreffSammelrechnung);
            }
            catch { return betreff; }
        }

        /// <summary>
        /// Sammel- und Schlussrechnungen entstehen nur aus Dokumenten desselben Kunden.
        /// </summary>
        public static bool VonEinemKunden(IEnumerable<Dokument> dokumente)
        {
            // Counts distinct customer IDs; an empty sequence also yields true, and null IDs count
            // as one value.
            return dokumente.Select(dokument => dokument.ID_Customer).Distinct().Count() <= 1;
        }

        // Sammelrechnung
        public static DokumentRechnung CreateSammelrechnung(IEnumerable<DokumentLieferschein> liste)
        {
            // Uses the parameterless constructor, so every default is applied here; the private
            // flag is set in the initializer and marks the subject as a collective-invoice number.
            var newRechnung = new DokumentRechnung
            {
                ReferenzText = "",
                Status = 3,
                Datum = DateTime.Today,
                Betreff = CreateSammelrechnungsBetreff(),
                CurCode = Settings.Instance.Waehrung,
                IsBrutto = Settings.Instance.Einzelpreise == "1",
                _istSammelrechnung = true
            };

            bool zeigefaelligkeit;
            int faelligkeitszeit;
            bool zeigelogo;
            var isZeigeFaelligkeit = bool.TryParse(Settings.Instance.Faelligkeit, out zeigefaelligkeit);
            if (isZeigeFaelligkeit)
            {
                newRechnung.ZeigeFaelligkeit = zeigefaelligkeit;
            }
            var isFaelligkeitsZeitVorhanden = int.TryParse(Settings.Instance.FaelligkeitZeit, out faelligkeitszeit);
            {
                if (isFaelligkeitsZeitVorhanden)
                {
                    // Unlike the settings constructor, this sets the due date through the property
                    // and leaves the next reminder date untouched.
                    newRechnung.FaelligkeitsDatum = newRechnung.Datum.Value.AddDays(faelligkeitszeit);
                }
            }
            var isZeigelogo = bool.TryParse(Settings.Instance.Logo, out zeigelogo);
            if (isZeigelogo)
            {
                newRechnung.ZeigeLogo = zeigelogo;
            }

            newRechnung.ZeigeSumme = true;

            var standardTextZ = StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.PayCondition);
            if (standardTextZ != null)
            {
                newRechnung.ZahlungsBedingungen = standardTextZ.Value;
            }
            var standardTextE = StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.ExtraText);
            if (standardTextE != null)
            {
                newRechnung.ExtraText = standardTextE.Value;
            }
            var standardTextV = StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.ShortText);
            if (standardTextV != null)
            {
                newRechnung.Vortext = standardTextV.Value;
            }
            var standardTextS = StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.EndText);
            if (standardTextS != null)
            {
                newRechnung.Schlusstext = standardTextS.Value;
            }

            // Materializes the sequence once, because it is enumerated by the loop and again by
            // Any and FirstOrDefault.
            IEnumerable<DokumentLieferschein> dokumentLieferscheins = liste as IList<DokumentLieferschein> ?? liste.ToList();
            foreach (DokumentLieferschein lieferschein in dokumentLieferscheins)
            {
                // Joins the delivery notes' references with "; " and omits the separator while the
                // text is still empty: "A" and "B" give "A; B".
                newRechnung.ReferenzText += string.IsNullOrEmpty(newRechnung.ReferenzText) ? lieferschein.ReferenzText : "; " + lieferschein.ReferenzText;
                foreach (DokumentPosition position in lieferschein.Positionen)
                {
                    // Each copied position is grouped under the note's subject and short date. IDs
                    // are zeroed so saving creates new rows instead of touching the note's.
                    // PosIndex is read before Add, so the first position gets −1 and the second 0.
                    DokumentRechnungPosition pos = new DokumentRechnungPosition(position)
                    {
                        HauptGruppe = string.Format(Strings.X_vom_Y, lieferschein.Betreff, string.Format("{0:d}", lieferschein.Datum)),
                        PosIndex = newRechnung.Positionen.Count - 1,
                        ID_DokumentRechnung = 0,
                        ID = 0
                    };
                    newRechnung.Positionen.Add(pos);
                }
            }

            if (dokumentLieferscheins.Any())
            {
                // Customer data comes only from the first note; this method does not check for
                // mixed customers, which is what VonEinemKunden tests.
                DokumentLieferschein dokumentLieferschein = dokumentLieferscheins.FirstOrDefault();
                if (dokumentLieferschein != null)
                {
                    newRechnung.ID_Customer = dokumentLieferschein.ID_Customer;
                    newRechnung.KundeNummer = dokumentLieferschein.KundeNummer;
                    newRechnung.KundeAnrede = dokumentLieferschein.KundeAnrede;
                    newRechnung.KundeTitel = dokumentLieferschein.KundeTitel;
                    newRechnung.KundeName = dokumentLieferschein.KundeName;
                    newRechnung.KundeAdresse = dokumentLieferschein.KundeAdresse;
                    newRechnung.KundePLZ = dokumentLieferschein.KundePLZ;
                    newRechnung.KundeOrt = dokumentLieferschein.KundeOrt;
                    newRechnung.KundeLand = dokumentLieferschein.KundeLand;
                    newRechnung.KundeEmail = dokumentLieferschein.KundeEmail;
                    newRechnung.KundeTelefon = dokumentLieferschein.KundeTelefon;
                    newRechnung.KontaktPerson = dokumentLieferschein.KontaktPerson;
                    newRechnung.UID = dokumentLieferschein.UID;
                }
            }
            // Totals and the open amount are computed before the invoice is returned.
            newRechnung.CalculateSummen();
            return newRechnung;
        }

        /// <summary>
        /// True when the subject still equals the next number the system would issue for this
        /// invoice's kind; with neither flag set, the normal prefix is used. Each comparison calls
        /// a Create method, which may reload the counter.
        /// </summary>
        public bool IstBetreffImSystem()
        {
            if (_istSchlussrechnung && CreateSchlussrechnungsBetreff().Value != Betreff.Value)
            {
                return false;
            }
            if (_istSammelrechnung && CreateSammelrechnungsBetreff().Value != Betreff.Value)
            {
                return false;
            }
            if (!_istSammelrechnung && !_istSchlussrechnung && Betreff.Value != CreateBetreff().Value)
            {
                return false;
            }
            return true;
        }
        // Schlussrechnung
        public static DokumentRechnung CreateSchlussrechnung(IEnumerable<DokumentRechnung> liste, string gesamtkosten, string beschreibung, decimal betrag, decimal mwst, bool gesamtkostenVerrechnen, bool teilrechnungenAbziehen)
        {
            // IsBrutto is forced to true here, whatever the Einzelpreise setting says.
            var newRechnung = new DokumentRechnung
            {
                Status = 3,
                Datum = DateTime.Today,
                Betreff = CreateSchlussrechnungsBetreff(),
                CurCode = Settings.Instance.Waehrung,
                IsBrutto = true,
                _istSchlussrechnung = true
            };
            bool zeigefaelligkeit;
            int faelligkeitszeit;
            bool zeigelogo;
            var isZeigeFaelligkeit = bool.TryParse(Settings.Instance.Faelligkeit, out zeigefaelligkeit);
            if (isZeigeFaelligkeit)
            {
                newRechnung.ZeigeFaelligkeit = zeigefaelligkeit;
            }
            var isFaelligkeitsZeitVorhanden = int.TryParse(Settings.Instance.FaelligkeitZeit, out faelligkeitszeit);
            {
                if (isFaelligkeitsZeitVorhanden)
                {
                    newRechnung.FaelligkeitsDatum = newRechnung.Datum.Value.AddDays(faelligkeitszeit);
                }
            }
            var isZeigelogo = bool.TryParse(Settings.Instance.Logo, out zeigelogo);
            if (isZeigelogo)
            {
                newRechnung.ZeigeLogo = zeigelogo;
            }

            newRechnung.ZeigeSumme = true;



            var standardTextZ = StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.PayCondition);
            if (standardTextZ != null)
            {
                newRechnung.ZahlungsBedingungen = standardTextZ.Value;
            }
            var standardTextE = StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.ExtraText);
            if (standardTextE != null)
            {
                newRechnung.ExtraText = standardTextE.Value;
            }
            var standardTextV = StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.ShortText);
            if (standardTextV != null)
            {
                newRechnung.Vortext = standardTextV.Value;
            }
            var standardTextS = StandardText.GetDefaultStandardText(typeof(DokumentRechnung), StandardText.StandardTextType.EndText);
            if (standardTextS != null)
            {
                newRechnung.Schlusstext = standardTextS.Value;
            }

            // Optional lump-sum position split from the gross amount: betrag 119 with mwst 19
            // gives net 119/1.19 = 100.00 (rounded away from zero for display), VAT 119·0.19/1.19
            // = 19.00 and gross 119. EinzelpreisNetto keeps the unrounded net value. The {0:n}
            // format follows the current culture.
            if (gesamtkostenVerrechnen)
            {
                newRechnung.Positionen.Add(
                    new DokumentRechnungPosition(true)
                    {
                        HauptGruppe = gesamtkosten,
                        Artikelname = gesamtkosten,
                        Beschreibung = string.Format("{4}: {0} {3}\r\n{5}: {1} {3}\r\n{6}: {2} {3}",
                            string.Format("{0:n}", Math.Round(betrag / (1 + (mwst / 100)), 2, MidpointRounding.AwayFromZero)),
                            string.Format("{0:n}", (betrag * ((mwst / 100) / (1 + (mwst / 100))))),
                            string.Format("{0:n}", betrag), Settings.Instance.Waehrung, Settings.Instance.Nettotext, Settings.Instance.MwstSummeText,
                            Settings.Instance.Bruttotext) + "\r\n\r\n" + beschreibung,
                        Menge = 1,
                        MwStProzent = mwst,
                        EinzelpreisNetto = betrag / (1 + (mwst / 100)),
                        PosIndex = newRechnung.Positionen.Count - 1,
                    });
            }

            IEnumerable<DokumentRechnung> dokumentRechnungs = liste as IList<DokumentRechnung> ?? liste.ToList();
            foreach (var dokumentRechnung in dokumentRechnungs)
            {
                // One position per partial invoice at its net total, negated when
                // teilrechnungenAbziehen is set (net 500 becomes −500, reducing the final total).
                // Only the first VAT rate of the partial is used, which fits the single-rate rule
                // of FuerSchlussrechnungenAusgewaehlt.
                var pos = new DokumentRechnungPosition(true)
                {
                    Artikelname = dokumentRechnung.Betreff.ToString(),
                    HauptGruppe = Strings.TEILRECHNUNGEN,
                    EinzelpreisNetto = teilrechnungenAbziehen ? dokumentRechnung.SummeNetto * -1 : dokumentRechnung.SummeNetto,
                    Menge = 1,
                    MwStProzent = DokumentRechner.Berechnung(dokumentRechnung).MwStList.FirstOrDefault(),
                    PosIndex = newRechnung.Positionen.Count - 1,
                    Beschreibung = string.Format("{4}: {0} {3}\r\n{5}: {1} {3}\r\n{6}: {2} {3}", string.Format("{0:n}", dokumentRechnung.SummeNetto),
                                                                          string.Format("{0:n}", DokumentRechner.Berechnung(dokumentRechnung).SummeMwst),
                                                                          string.Format("{0:n}", dokumentRechnung.SummeBrutto), dokumentRechnung.CurCode,
                                                                          Settings.Instance.Nettotext, Settings.Instance.MwstSummeText, Settings.Instance.Bruttotext)
                };
                // After a blank line, each payment adds one line with its date, remarks, amount
                // and currency.
                if (dokumentRechnung.Payments.Count > 0)
                {
                    pos.Beschreibung += "\r\n";
                    foreach (Payment zahlung in dokumentRechnung.Payments)
                    {
                        pos.Beschreibung += string.Format("\r\n{4} {0}: {1} {2} {3}", string.Format("{0:d}", zahlung.Datum), zahlung.Bemerkungen, string.Format("{0:n}", zahlung.Betrag), dokumentRechnung.CurCode, Strings.ZAHLUNG_AM);
                    }
                }
                newRechnung.Positionen.Add(pos);
            }
            if (dokumentRechnungs.Any())
            {
                // Customer data is taken from the first partial invoice only.
                DokumentRechnung ersteRechnung = dokumentRechnungs.FirstOrDefault();
                if (ersteRechnung != null)
                {
                    newRechnung.ID_Customer = ersteRechnung.ID_Customer;
                    newRechnung.KundeNummer = ersteRechnung.KundeNummer;
                    newRechnung.KundeAnrede = ersteRechnung.KundeAnrede;
                    newRechnung.KundeTitel = ersteRechnung.KundeTitel;
                    newRechnung.KundeName = ersteRechnung.KundeName;
                    newRechnung.KundeAdresse = ersteRechnung.KundeAdresse;
                    newRechnung.KundePLZ = ersteRechnung.KundePLZ;
                    newRechnung.KundeOrt = ersteRechnung.KundeOrt;
                    newRechnung.KundeLand = ersteRechnung.KundeLand;
                    newRechnung.KundeEmail = ersteRechnung.KundeEmail;
                    newRechnung.KundeTelefon = ersteRechnung.KundeTelefon;
                    newRechnung.KontaktPerson = ersteRechnung.KontaktPerson;
                    newRechnung.UID = ersteRechnung.UID;
                }
            }
            return newRechnung;
        }

        /// <summary>
        /// Builds the subject under every other prefix: with prefixes RE-, SA- and SR-, "RE-5"
        /// yields "SA-5", "SR-5" and "RE-5", so a number counts as taken whichever kind used it.
        /// The table is reloaded first, and a saved invoice also matches its own row.
        /// </summary>
        public bool CheckForDoubleNumber()
        {
            var betreffInverter01 = BetreffToSammelrechnungBetreffInverter(Betreff.Value);
            var betreffInverter02 = BetreffToSchlussrechnungBetreffInverter(Betreff.Value);
            var betreffInverter03 = SchlussrechnungBetreffToSammelrechnungBetreffInverter(Betreff.Value);
            StaticTables.Rechnungen.Refresh();
            return StaticTables.Rechnungen.Collection.Any(rechnung => rechnung.Betreff.Value == Betreff.Value || rechnung.Betreff.Value == betreffInverter01
                                                                      || rechnung.Betreff.Value == betreffInverter02 || rechnung.Betreff.Value == betreffInverter03);
        }

        public override bool Refresh()
        {
            // Loads a fresh row by ID and copies every readable, writable property of a
            // database-supported type onto this instance through its setter, so change
            // notifications fire. Returns false when no row exists, leaving this instance
            // unchanged.
            DokumentRechnung rechnung = DbModel.DAL.DokumentRechnung.GetOne(ID);
            if (rechnung != null)
            {
                var properties = rechnung.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var propertyInfo in properties)
                {
                    propertyInfo.SetValue(this, propertyInfo.GetValue(rechnung));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            // Reloads the whole invoice table instead of just this row.
            return StaticTables.Rechnungen.Refresh();
        }
    }
}

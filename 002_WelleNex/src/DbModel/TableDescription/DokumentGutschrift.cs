/*
 * Models a credit note document on top of the shared Dokument base. One constructor can fill a new
 * credit note with defaults from the global Settings and from the default standard texts for
 * credit notes. Product movements and action log entries are taken lazily from the in-memory
 * StaticTables and cached per instance, while the accounting transfer state is looked up again on
 * every read. CreateBetreff builds the subject from a prefix and counter in Settings,
 * CheckForDoubleNumber tests it against a freshly reloaded credit note table, and Refresh re-reads
 * this credit note through the DAL.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.DAL;
using WelleNex.Einstellungen;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    using Settings = WelleNex.Einstellungen.Settings;

    [Serializable]
    public sealed class DokumentGutschrift : Dokument
    {
        private ObservableCollection<ProductMovement> _productmovements = null;

        /// <summary>
        /// Loads no settings, so only the type label is set; the copy constructor builds on this.
        /// </summary>
        public DokumentGutschrift()
            : this(false)
        {
        }

        public DokumentGutschrift(bool ladeSettings)
        {
            typ = Strings.GUTSCHRIFT;
            // With ladeSettings true, the subject, today's date and display flags come from
            // Settings. A Logo value that bool.TryParse cannot read leaves ZeigeLogo at its
            // default.
            if (ladeSettings)
            {
                this.Betreff = this.CreateBetreff();
                this.Datum = DateTime.Today;

                bool zeigeLogo;
                if (bool.TryParse(Settings.Instance.Logo, out zeigeLogo))
                    ZeigeLogo = zeigeLogo;

                // Only the exact string "1" selects gross prices.
                IsBrutto = Settings.Instance.Einzelpreise == "1";
                ZeigeSumme = true;
                CurCode = Settings.Instance.Waehrung;

                // Each standard text is applied only when a default exists for credit notes;
                // otherwise the base value stays.
                var standardText = StandardText.GetDefaultStandardText(typeof(DokumentGutschrift), StandardText.StandardTextType.PayCondition);
                if (standardText != null)
                    ZahlungsBedingungen = standardText.Value;
                standardText = StandardText.GetDefaultStandardText(typeof(DokumentGutschrift), StandardText.StandardTextType.ExtraText);
                if (standardText != null)
                    ExtraText = standardText.Value;
                standardText = StandardText.GetDefaultStandardText(typeof(DokumentGutschrift), StandardText.StandardTextType.ShortText);
                if (standardText != null)
                    Vortext = standardText.Value;
                standardText = StandardText.GetDefaultStandardText(typeof(DokumentGutschrift), StandardText.StandardTextType.EndText);
                if (standardText != null)
                    Schlusstext = standardText.Value;

                this.TemplateDatei = Settings.Instance.Standardvorlage;
            }
        }

        /// <summary>
        /// this() sets only the type label, then DoCopy transfers the base document's values onto
        /// the new credit note.
        /// </summary>
        public DokumentGutschrift(Dokument oBASE)
            : this()
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

        #region Collection JOINS

        [DisplayName("ProductMovements")]
        public ObservableCollection<ProductMovement> ProductMovements
        {
            // Filled once on first read with a copy of the matching global rows; later changes in
            // StaticTables are not seen until the setter replaces the collection.
            get { return this._productmovements ?? (this._productmovements = new ObservableCollection<ProductMovement>(StaticTables.ProductMovements.Collection.Where(bewegung => bewegung.ID_DokumentGutschrift == ID))); }
            set { this._productmovements = value; OnPropertyChanged("ProductMovements"); }
        }

        [DisplayName("ActionLog")]
        public override ObservableCollection<ActionLog> ActionLog
        {
            get
            {
                // This lazy path assigns ActionLogs directly, so no change handler is attached;
                // only the setter attaches one.
                if (this.ActionLogs == null)
                    this.ActionLogs = new ObservableCollection<ActionLog>(StaticTables.Actionlog.Collection.Where(log => log.Source_ID_DokumentGutschrift == ID));
                return this.ActionLogs;
            }
            set
            {
                this.ActionLogs = value;
                // The weak subscription keeps the collection from holding this credit note alive,
                // and each change to the collection is reported as a change of ActionLog.
                if(ActionLogs !=null)
                CollectionChangedEventManager.AddHandler(this.ActionLogs,
                    (sender, args) => OnPropertyChanged("ActionLog"));

                OnPropertyChanged("ActionLog");
            }
        }

        #endregion

        /// <summary>
        /// Computed on every read and never cached or notified: true only when a FibuUebertragung
        /// row for this ID exists and its IstUebertragen is true; no row gives false.
        /// </summary>
        [DisplayName("IstFibuUebertragen")]
        public bool IstFibuUebertragen
        {
            get
            {
                FibuUebertragung fibuUebertragung = StaticTables.FibuUebertragung.Collection.FirstOrDefault(x => x.ID_DokumentGutschrift == this.ID);
                return fibuUebertragung != null && fibuUebertragung.IstUebertragen;
            }
        }

        public override string GetDefaultPath()
        {
            return Settings.Instance.PdfGutschrift;
        }

        public override void SetDefaultPath(string path)
        {
            Settings.Instance.PdfGutschrift = path;
        }

        public override DokumentPosition NewPosition()
        {
            return new DokumentGutschriftPosition(true);
        }

        /// <summary>
        /// A shallow copy, so the clone shares the cached collections with this credit note.
        /// </summary>
        public override object Clone()
        {
            return MemberwiseClone();
        }

        public override NumberString CreateBetreff()
        {
            // In network mode, which is the string "1", RefreshNummern runs before the counter is
            // read. For example, prefix "G-" and counter 42 give "G-42".
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshNummern();
            return new NumberString(Settings.Instance.BetreffGutschrift + Settings.Instance.NummerGutschrift);
        }

        public bool CheckForDoubleNumber()
        {
            // Reloads the credit note table first so that recently saved credit notes count, then
            // compares Betreff values only.
            StaticTables.Gutschriften.Refresh();
            return StaticTables.Gutschriften.Collection.Any((gutschrift) => gutschrift.Betreff.Value == Betreff.Value); 
        }

        public override bool Refresh()
        {
            var newGutschrift = DAL.DokumentGutschrift.GetOne(ID);
            if (newGutschrift != null)
            {
                // Copies only readable, writable properties of database-supported types; other
                // properties keep their values.
                var properties = (from x in newGutschrift.GetType().GetProperties() where x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType) select x);
                foreach (var property in properties)
                {
                    property.SetValue(this, property.GetValue(newGutschrift));
                }
                return true;
            }
            // No stored row was found, so nothing was changed.
            return false;
        }

        public override bool RefreshAll()
        {
            // Reloads the whole credit note table and returns that call's result.
            return StaticTables.Gutschriften.Refresh();
        }
    }
}

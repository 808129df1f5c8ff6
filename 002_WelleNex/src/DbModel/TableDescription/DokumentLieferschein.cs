/*
 * Models a delivery note document on top of the shared Dokument base. One constructor can fill a
 * new delivery note with defaults from the global Settings and from the default standard texts for
 * delivery notes, and it marks the note as not selected for a collective invoice. Product
 * movements and action log entries are taken lazily from the in-memory StaticTables; the action
 * log collection is hooked through a handler that the setter swaps on each replacement.
 * CreateBetreff builds the subject from a prefix and counter in Settings, CheckForDoubleNumber
 * checks it against a freshly reloaded table, and Refresh re-reads this note through the DAL.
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
    public sealed class DokumentLieferschein : Dokument
    {
        /// <summary>
        /// Null until set; the settings-loading constructor sets it to false.
        /// </summary>
        private bool? _fuerSammelrechnungAusgewaehlt = null;
        private ObservableCollection<ProductMovement> _productmovements = null;

        /// <summary>
        /// Loads no settings, so only the type label is set; the copy constructor builds on this.
        /// </summary>
        public DokumentLieferschein() : this(false)
        {}

        public DokumentLieferschein(bool ladeSettings)
        {
            typ = Strings.LIEFERSCHEIN;
            // With ladeSettings true, the subject, the selection flag, today's date and display
            // flags are filled. A Logo value that bool.TryParse cannot read leaves ZeigeLogo at
            // its default.
            if (ladeSettings)
            {
                this.Betreff = CreateBetreff();
                FuerSammelrechnungAusgewaehlt = false;
                CreateBetreff();
                this.Datum = DateTime.Today;

                bool zeigeLogo;
                if (bool.TryParse(Settings.Instance.Logo, out zeigeLogo))
                    ZeigeLogo = zeigeLogo;

                // Only the exact string "1" selects gross prices.
                IsBrutto = Settings.Instance.Einzelpreise == "1";
                ZeigeSumme = true;
                CurCode = Settings.Instance.Waehrung;

                // Each standard text is applied only when a default exists for delivery notes;
                // otherwise the base value stays.
                var standardText = StandardText.GetDefaultStandardText(typeof(DokumentLieferschein), StandardText.StandardTextType.PayCondition);
                if (standardText != null)
                    ZahlungsBedingungen = standardText.Value;
                standardText = StandardText.GetDefaultStandardText(typeof(DokumentLieferschein), StandardText.StandardTextType.ExtraText);
                if (standardText != null)
                    ExtraText = standardText.Value;
                standardText = StandardText.GetDefaultStandardText(typeof(DokumentLieferschein), StandardText.StandardTextType.ShortText);
                if (standardText != null)
                    Vortext = standardText.Value;
                standardText = StandardText.GetDefaultStandardText(typeof(DokumentLieferschein), StandardText.StandardTextType.EndText);
                if (standardText != null)
                    Schlusstext = standardText.Value;

                this.TemplateDatei = Settings.Instance.Standardvorlage;
            }

        }

        /// <summary>
        /// this() sets only the type label, then DoCopy transfers the base document's values.
        /// </summary>
        public DokumentLieferschein(Dokument oBase) : this()
        {
            CopyBaseToChild.DoCopy(oBase,this);
        }

        #region Collection JOINS

        [DisplayName("ProductMovements")]
        public ObservableCollection<ProductMovement> ProductMovements
        {
            // Filled once on first read with a copy of the matching global rows; later changes in
            // StaticTables are not seen until the setter replaces the collection.
            get { return this._productmovements ?? (this._productmovements = new ObservableCollection<ProductMovement>(StaticTables.ProductMovements.Collection.Where(bewegung => bewegung.ID_DokumentLieferschein == ID))); }
            set { this._productmovements = value; OnPropertyChanged("ProductMovements"); }
        }

        [DisplayName("ActionLog")]
        public override ObservableCollection<ActionLog> ActionLog
        {
            get
            {
                // This lazy path goes through the ActionLog setter, so the change handler is
                // attached on first read as well.
                if (this.ActionLogs == null)
                    this.ActionLog = new ObservableCollection<ActionLog>(StaticTables.Actionlog.Collection.Where(log => log.Source_ID_DokumentLieferschein == ID));
                return this.ActionLogs;
            }
            set
            {
                // The handler is removed from the old collection before the swap, so only the
                // current collection reports changes; the setter itself raises no notification for
                // ActionLog.
                if (ActionLogs != null) CollectionChangedEventManager.RemoveHandler(ActionLogs, OnActionLogsOnCollectionChanged);
                this.ActionLogs = value;
                if (ActionLogs != null) CollectionChangedEventManager.AddHandler(ActionLogs, OnActionLogsOnCollectionChanged);
            }
        }

        #endregion

        public bool? FuerSammelrechnungAusgewaehlt
        {
            get { return _fuerSammelrechnungAusgewaehlt; }
            // Notifies on every set, even when the value is unchanged.
            set
            {
                _fuerSammelrechnungAusgewaehlt = value;
                OnPropertyChanged("FuerSammelrechnungAusgewaehlt");
            }
        }

        private void OnActionLogsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            // Raises PropertyChanged under the name "OnActionLogsOnCollectionChanged", not
            // "ActionLog", so a listener watching "ActionLog" is not told about collection
            // changes.
            OnPropertyChanged("OnActionLogsOnCollectionChanged");
        }

        public override string GetDefaultPath()
        {
            return Settings.Instance.PdfLieferschein;
        }

        public override void SetDefaultPath(string path)
        {
            Settings.Instance.PdfLieferschein = path;
        }

        /// <summary>
        /// A shallow copy, so the clone shares the cached collections and the subscribed action log
        /// collection.
        /// </summary>
        public override object Clone()
        {
            return MemberwiseClone();
        }

        public override NumberString CreateBetreff()
        {
            // In network mode, which is the string "1", RefreshNummern runs before the counter is
            // read. For example, prefix "L-" and counter 7 give "L-7".
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshNummern();

            return new NumberString(Settings.Instance.BetreffLieferschein + Settings.Instance.NummerLieferschein);
        }

        public override DokumentPosition NewPosition()
        {
            return new DokumentLieferscheinPosition(true);
        }

        public bool CheckForDoubleNumber()
        {
            // Reloads the delivery note table first, then compares Betreff values only.
            StaticTables.Lieferscheine.Refresh();
            return StaticTables.Lieferscheine.Collection.Any((lieferschein) => lieferschein.Betreff.Value == Betreff.Value);
        }

        public override bool Refresh()
        {
            var newLieferschein = DAL.DokumentLieferschein.GetOne(ID);
            if (newLieferschein != null)
            {
                // Copies only readable, writable properties of database-supported types; returns
                // false without changes when no row exists.
                var properties = (from x in newLieferschein.GetType().GetProperties() where x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType) select x);
                foreach (var property in properties)
                {
                    property.SetValue(this, property.GetValue(newLieferschein));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            // Reloads the whole delivery note table and returns that call's result.
            return StaticTables.Lieferscheine.Refresh();
        }
    }
}

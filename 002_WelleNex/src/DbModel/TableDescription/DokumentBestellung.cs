/*
 * Models an order document on top of the shared Dokument base. One constructor can fill a new
 * order with defaults from the global Settings and from the default standard texts for orders.
 * Related product movements and action log entries are pulled lazily from the in-memory
 * StaticTables and cached per instance. CreateBetreff builds the subject from a prefix and a
 * counter held in Settings, and CheckForDoubleNumber compares that subject against a freshly
 * reloaded order table. Refresh re-reads one order through the DAL and copies its values onto this
 * instance.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.DAL;
using WelleNex.Einstellungen;

namespace WelleNex.DbModel.TableDescription
{
    using Settings = WelleNex.Einstellungen.Settings;

    [Serializable]
    public sealed class DokumentBestellung : Dokument
    {
        private ObservableCollection<ProductMovement> _productmovements = null;

        /// <summary>
        /// Loads no settings, so only the type label is set; the copy constructor relies on this so
        /// copied values are not mixed with defaults.
        /// </summary>
        public DokumentBestellung()
            : this(false)
        {
        }

        public DokumentBestellung(bool ladeSettings)
        {
            this.typ = Strings.BESTELLUNG;
            // With ladeSettings true, the new order gets its subject number, today's date and
            // display flags from Settings. bool.TryParse accepts "True" or "false" in any case,
            // and any other Logo value leaves ZeigeLogo at its default.
            if (ladeSettings)
            {
                this.Betreff = this.CreateBetreff();
                this.Datum = DateTime.Today;

                bool zeigeLogo;
                if (bool.TryParse(Settings.Instance.Logo, out zeigeLogo))
                    this.ZeigeLogo = zeigeLogo;

                // Only the exact string "1" selects gross prices; any other value, including null,
                // gives net prices.
                this.IsBrutto = Settings.Instance.Einzelpreise == "1";
                this.ZeigeSumme = true;
                this.CurCode = Settings.Instance.Waehrung;

                // Each of the four standard texts is applied only when a default exists for this
                // document type, so a missing default keeps the base value.
                var standardText = StandardText.GetDefaultStandardText(typeof(DokumentBestellung), StandardText.StandardTextType.PayCondition);
                if (standardText != null)
                    ZahlungsBedingungen = standardText.Value;
                standardText = StandardText.GetDefaultStandardText(typeof(DokumentBestellung), StandardText.StandardTextType.ExtraText);
                if (standardText != null)
                    ExtraText = standardText.Value;
                standardText = StandardText.GetDefaultStandardText(typeof(DokumentBestellung), StandardText.StandardTextType.ShortText);
                if (standardText != null)
                    Vortext = standardText.Value;
                standardText = StandardText.GetDefaultStandardText(typeof(DokumentBestellung), StandardText.StandardTextType.EndText);
                if (standardText != null)
                    Schlusstext = standardText.Value;

                this.TemplateDatei = Settings.Instance.Standardvorlage;
           }
        }

        /// <summary>
        /// this() runs first with no settings loaded, then DoCopy transfers the values of the given
        /// base document onto the new order.
        /// </summary>
        public DokumentBestellung(Dokument oBASE) : this()
        {
            CopyBaseToChild.DoCopy(oBASE,this);
        }

        #region Collection JOINS

        [DisplayName("ProductMovements")]
        public ObservableCollection<ProductMovement> ProductMovements
        {
            // Built once, on first read, as a copy of the matching global rows; later changes in
            // StaticTables do not reach this collection until the setter replaces it.
            get { return this._productmovements ?? (this._productmovements = new ObservableCollection<ProductMovement>(StaticTables.ProductMovements.Collection.Where(bewegung => bewegung.ID_DokumentBestellung == ID))); }
            set { this._productmovements = value; OnPropertyChanged("ProductMovements"); }
        }

        [DisplayName("ActionLog")]
        public override ObservableCollection<ActionLog> ActionLog
        {
            get
            {
                // This lazy path writes ActionLogs directly, so no change handler is attached
                // here; only the setter attaches one.
                if (this.ActionLogs == null)
                    this.ActionLogs = new ObservableCollection<ActionLog>(StaticTables.Actionlog.Collection.Where(log => log.Source_ID_DokumentBestellung == ID));
                return this.ActionLogs;
            }
            set
            {
                this.ActionLogs = value;
                // CollectionChangedEventManager subscribes weakly, so the collection does not keep
                // this order alive; each change to the collection is reported as a change of
                // ActionLog.
                if(ActionLogs != null)
                CollectionChangedEventManager.AddHandler(this.ActionLogs,
                    (sender, args) => OnPropertyChanged("ActionLog"));

                OnPropertyChanged("ActionLog");
            }
        }

        #endregion

        public override string GetDefaultPath()
        {
            return Settings.Instance.PdfBestellung;
        }

        public override void SetDefaultPath(string path)
        {
            Settings.Instance.PdfBestellung = path;
        }

        public override DokumentPosition NewPosition()
        {
            return new DokumentBestellungPosition(true);
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares the cached collections and other
        /// reference values with this order.
        /// </summary>
        public override object Clone()
        {
            return MemberwiseClone();
        }

        public override NumberString CreateBetreff()
        {
            // In network mode, which is the string "1", RefreshNummern runs before the counter is
            // read.
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshNummern();

            // The subject is prefix plus counter; for example, prefix "B-" and counter 1005 give
            // "B-1005".
            return new NumberString(Settings.Instance.BetreffBestellung + Settings.Instance.NummerBestellung);
        }

        public bool CheckForDoubleNumber()
        {
            // The order table is reloaded first so that orders saved since the last load are
            // included; the match compares Betreff values only.
            StaticTables.Bestellungen.Refresh();
            return StaticTables.Bestellungen.Collection.Any((bestellung) => bestellung.Betreff.Value == Betreff.Value);
        }

        public override bool Refresh()
        {
            var newBestellung = DAL.DokumentBestellung.GetOne(ID);
            if (newBestellung != null)
            {
                // Only properties that are readable, writable and of a type
                // DalBase.IsDataBaseSupportedType accepts are copied; all others keep their
                // current values.
                var properties = (from x in newBestellung.GetType().GetProperties() where x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType) select x);
                foreach (var property in properties)
                {
                    property.SetValue(this, property.GetValue(newBestellung));
                }
                return true;
            }
            // No stored row was found for this ID, so the instance stays unchanged.
            return false;
        }

        public override bool RefreshAll()
        {
            // Reloads the whole order table rather than only this instance, and returns that
            // call's result.
            return StaticTables.Bestellungen.Refresh();
        }
    }
}

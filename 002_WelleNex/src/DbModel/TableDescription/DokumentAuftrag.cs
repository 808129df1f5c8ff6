/*
 * Models an order confirmation. Every constructor sets the document type. Only the true flag fills
 * defaults from Settings: subject number, date, logo, price mode, currency, the four standard
 * texts and the template. Copying from another Dokument goes through the parameterless constructor
 * before CopyBaseToChild runs. ActionLog is filtered lazily from the cached log table by this
 * order's ID. Refresh reloads one row through the DAL and copies it onto this instance by
 * reflection.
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

    /// <summary>
    /// Auftragsbestätigung; Vorgaben aus den Einstellungen bekommt sie nur, wenn der Konstruktor
    /// true erhält, so dass Laden und Kopieren keine Nummer ziehen.
    /// </summary>
    [Serializable]
    public sealed class DokumentAuftrag : Dokument
    {
        public DokumentAuftrag()
            : this(false)
        {
        }

        public DokumentAuftrag(bool ladeSettings)
        {
            // Both other constructors chain here, so every instance gets this type whether or not
            // defaults are loaded.
            this.typ = Strings.AUFTRAG;
            if (ladeSettings)
            {
                this.Betreff = this.CreateBetreff();
                this.Datum = DateTime.Today;

                bool zeigeLogo;
                // If the Logo setting does not parse as "true" or "false" (case-insensitive),
                // ZeigeLogo keeps its default.
                if (bool.TryParse(Settings.Instance.Logo, out zeigeLogo))
                    this.ZeigeLogo = zeigeLogo;

                // Prices are gross only when the setting is exactly "1"; any other text, or null,
                // gives net prices.
                this.IsBrutto = Settings.Instance.Einzelpreise == "1";
                this.ZeigeSumme = true;
                this.CurCode = Settings.Instance.Waehrung;

                // Each default text is looked up separately, and a missing default leaves its
                // property unchanged.
                var standardText = StandardText.GetDefaultStandardText(typeof(DokumentAuftrag), StandardText.StandardTextType.PayCondition);
                if (standardText != null)
                    ZahlungsBedingungen = standardText.Value;
                standardText = StandardText.GetDefaultStandardText(typeof(DokumentAuftrag), StandardText.StandardTextType.ExtraText);
                if (standardText != null)
                    ExtraText = standardText.Value;
                standardText = StandardText.GetDefaultStandardText(typeof(DokumentAuftrag), StandardText.StandardTextType.ShortText);
                if (standardText != null)
                    Vortext = standardText.Value;
                standardText = StandardText.GetDefaultStandardText(typeof(DokumentAuftrag), StandardText.StandardTextType.EndText);
                if (standardText != null)
                    Schlusstext = standardText.Value;

                this.TemplateDatei = Settings.Instance.Standardvorlage;
           }
        }

        /// <summary>
        /// Chains to this(), which passes false, so no settings defaults are applied and the copy
        /// does not create a new subject.
        /// </summary>
        public DokumentAuftrag(Dokument oBASE) : this()
        {
            CopyBaseToChild.DoCopy(oBASE,this);
        }

        #region Collection JOINS

        [DisplayName("ActionLog")]
        public override ObservableCollection<ActionLog> ActionLog
        {
            get
            {
                // The log is filtered once on first read and then kept, so a later change of ID
                // does not refilter it.
                if (this.ActionLogs == null)
                    this.ActionLogs = new ObservableCollection<ActionLog>(StaticTables.Actionlog.Collection.Where(log => log.Source_ID_DokumentAuftrag == ID));
                return this.ActionLogs;
            }
            set
            {
                this.ActionLogs = value;
                // A collection-changed handler is added only for a non-null collection, but the
                // property notification is raised in both cases.
                if(ActionLogs != null)
                CollectionChangedEventManager.AddHandler(this.ActionLogs,
                    (sender, args) => OnPropertyChanged("ActionLog"));

                OnPropertyChanged("ActionLog");
            }
        }

        #endregion

        public override string GetDefaultPath()
        {
            // The PDF folder is read from and written to the same PdfAuftrag setting.
            return Settings.Instance.PdfAuftrag;
        }

        public override void SetDefaultPath(string path)
        {
            Settings.Instance.PdfAuftrag = path;
        }

        public override DokumentPosition NewPosition()
        {
            // init true makes new positions start with Menge 1.
            return new DokumentAuftragPosition(true);
        }

        public override object Clone()
        {
            // The clone is shallow: Betreff, the position collection and the cached logs are
            // shared with the original.
            return MemberwiseClone();
        }

        public override NumberString CreateBetreff()
        {
            // When the network flag is "1", the number counters are reloaded before the subject is
            // built.
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshNummern();

            // The subject is the prefix followed by the current number, e.g. "AB" and 105 give
            // "AB105".
            return new NumberString(Settings.Instance.BetreffAuftrag + Settings.Instance.NummerAuftrag);
        }

        public bool CheckForDoubleNumber()
        {
            // The cached orders are reloaded first. A saved order matches its own row, so this
            // also returns true when the order is already stored.
            StaticTables.Auftraege.Refresh();
            return StaticTables.Auftraege.Collection.Any((auftrag) => auftrag.Betreff.Value == Betreff.Value);
        }

        public override bool Refresh()
        {
            var newAuftrag = DAL.DokumentAuftrag.GetOne(ID);
            if (newAuftrag != null)
            {
                // Only readable and writable properties whose type DalBase accepts are copied. If
                // no row is found, the method returns false and nothing changes.
                var properties = (from x in newAuftrag.GetType().GetProperties() where x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType) select x);
                foreach (var property in properties)
                {
                    property.SetValue(this, property.GetValue(newAuftrag));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            // Reloads the whole cached order table and returns that call's result.
            return StaticTables.Auftraege.Refresh();
        }
    }
}

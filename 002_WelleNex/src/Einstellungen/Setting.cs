/*
 * Caches one setting value per section and key, loaded from settings.ini or from the Setting table
 * of the database. Val compares the path it last loaded from with the current one and reloads when
 * they differ, so switching to another Mandant refreshes values without explicit calls. The setter
 * writes through and updates the cache.
 */
using System.Linq;
using WelleNex.FileUtility;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Eine Einstellung unter Abschnitt und Schlüssel, gespeichert in der settings.ini oder in der
    /// Tabelle Setting der Datenbank. Der Wert wird beim ersten Lesen geladen und bleibt, bis
    /// Refresh ihn neu lädt oder eine andere Datei (ein anderer Mandant) gilt.
    /// </summary>
    public class Setting
    {
        public enum Source
        {
            IniFile,
            Database
        }

        public enum ValueType
        {
            String
        }

        private readonly string _section;

        private readonly string _key;

        private readonly Source _source;

        private string _val;

        /// <summary>
        /// Absolute path the cached value came from; null until the first load.
        /// </summary>
        private string _geladenAus;

        public Setting(string section, string key, Source source, ValueType valueType)
        {
            _section = section;
            _key = key;
            _source = source;
        }

        public string Val
        {
            get
            {
                // Reloads on the first read and whenever Paths points at another settings.ini or
                // database file.
                if (_geladenAus != Quelle)
                    Refresh();
                return _val;
            }
            set
            {
                if (_source == Source.IniFile)
                {
                    // A fresh IniReader reads the whole file and then rewrites it, so changes made
                    // by other processes since the last read are kept.
                    new IniReader(Paths.SettingsDatei.AbsoluterPfad).AddSetting(_section, _key, value);
                }
                else
                {
                    // Finds the row by exact, case-sensitive section and key; without one, a new
                    // row with ID 0 is built and handed to UpdateInsertDelete.
                    var zeile = Zeile() ?? new DbModel.TableDescription.Setting { Section = _section, Key = _key };
                    zeile.Val = value;
                    DbModel.DAL.Setting.UpdateInsertDelete(zeile, false);
                }
                _val = value;
                _geladenAus = Quelle;
            }
        }

        public void Refresh()
        {
            _geladenAus = Quelle;
            if (_source == Source.IniFile)
            {
                _val = new IniReader(Paths.SettingsDatei.AbsoluterPfad).GetSetting(_section, _key);
            }
            else
            {
                var zeile = Zeile();
                _val = zeile == null ? null : zeile.Val;
            }
        }

        private string Quelle
        {
            get { return (_source == Source.IniFile ? Paths.SettingsDatei : Paths.DatabaseDatei).AbsoluterPfad; }
        }

        private DbModel.TableDescription.Setting Zeile()
        {
            return DbModel.DAL.Setting.Get().FirstOrDefault(s => s.Section == _section && s.Key == _key);
        }
    }
}

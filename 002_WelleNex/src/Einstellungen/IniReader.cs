using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Liest und schreibt eine INI-Datei ([Abschnitt], Schluessel=Wert). Abschnitte und Schlüssel
    /// gelten ohne Rücksicht auf Groß- und Kleinschreibung. Eine fehlende Datei ist leer.
    /// </summary>
    public class IniReader
    {
        private readonly string _pfad;

        private readonly Dictionary<string, Dictionary<string, string>> _abschnitte =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public IniReader(string pfad)
        {
            _pfad = pfad;
            if (!File.Exists(pfad))
                return;

            Dictionary<string, string> abschnitt = null;
            foreach (var zeile in File.ReadAllLines(pfad, Encoding.Default).Select(z => z.Trim()))
            {
                if (zeile.Length == 0 || zeile.StartsWith(";") || zeile.StartsWith("#"))
                    continue;

                if (zeile.StartsWith("[") && zeile.EndsWith("]"))
                {
                    abschnitt = Abschnitt(zeile.Substring(1, zeile.Length - 2).Trim());
                    continue;
                }

                var trenner = zeile.IndexOf('=');
                if (abschnitt != null && trenner > 0)
                    abschnitt[zeile.Substring(0, trenner).Trim()] = zeile.Substring(trenner + 1).Trim();
            }
        }

        /// <summary>
        /// Der Wert des Schlüssels, oder null, wenn es ihn nicht gibt.
        /// </summary>
        public string GetSetting(string section, string key)
        {
            Dictionary<string, string> abschnitt;
            string wert;
            if (_abschnitte.TryGetValue(section, out abschnitt) && abschnitt.TryGetValue(key, out wert))
                return wert;
            return null;
        }

        /// <summary>
        /// Setzt den Wert (legt Abschnitt und Schlüssel an, wenn nötig) und schreibt die Datei.
        /// </summary>
        public void AddSetting(string section, string key, string value)
        {
            Abschnitt(section)[key] = value;
            SaveSettings();
        }

        /// <summary>
        /// Schreibt alle Abschnitte in die Datei (legt ihren Ordner an, wenn nötig).
        /// </summary>
        public void SaveSettings()
        {
            var text = new StringBuilder();
            foreach (var abschnitt in _abschnitte)
            {
                text.AppendLine("[" + abschnitt.Key + "]");
                foreach (var eintrag in abschnitt.Value)
                    text.AppendLine(eintrag.Key + "=" + eintrag.Value);
                text.AppendLine();
            }

            var ordner = Path.GetDirectoryName(_pfad);
            if (!String.IsNullOrEmpty(ordner))
                Directory.CreateDirectory(ordner);
            File.WriteAllText(_pfad, text.ToString(), Encoding.Default);
        }

        private Dictionary<string, string> Abschnitt(string name)
        {
            Dictionary<string, string> abschnitt;
            if (!_abschnitte.TryGetValue(name, out abschnitt))
            {
                abschnitt = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                _abschnitte[name] = abschnitt;
            }
            return abschnitt;
        }
    }
}

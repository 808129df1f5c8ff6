/*
 * Parses an INI-style text stream into a case-insensitive map from section name to a
 * case-insensitive key/value map, kept in one static dictionary that Zustaende hands out directly,
 * so every caller sees the same instance. Load clears that dictionary first, so each call replaces
 * everything loaded before, and lines that come before the first section header are dropped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WelleNex.Extensions.ElementState
{
    /// <summary>
    /// Die gespeicherten Spaltenanordnungen der Listen (columns.ini): je Liste ein Abschnitt
    /// [Liste] mit Spalte=Wert.
    /// </summary>
    public static class ElementStateOperations
    {
        private static readonly Dictionary<string, Dictionary<string, string>> _zustaende =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Die geladenen Anordnungen je Liste.
        /// </summary>
        public static IDictionary<string, Dictionary<string, string>> Zustaende
        {
            get { return _zustaende; }
        }

        /// <summary>
        /// Liest die gespeicherten Anordnungen aus dem Stream und ersetzt die bisher geladenen.
        /// </summary>
        public static void Load(Stream stream)
        {
            _zustaende.Clear();

            Dictionary<string, string> abschnitt = null;
            var reader = new StreamReader(stream, Encoding.Default);
            string zeile;
            while ((zeile = reader.ReadLine()) != null)
            {
                zeile = zeile.Trim();
                // Blank lines and lines starting with ';' or '#' are comments.
                if (zeile.Length == 0 || zeile.StartsWith(";") || zeile.StartsWith("#"))
                    continue;

                if (zeile.StartsWith("[") && zeile.EndsWith("]"))
                {
                    // "[ Kunden ]" gives the name "Kunden"; a header seen twice reuses the
                    // existing dictionary, so the keys merge and later values win.
                    var name = zeile.Substring(1, zeile.Length - 2).Trim();
                    if (!_zustaende.TryGetValue(name, out abschnitt))
                    {
                        abschnitt = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        _zustaende[name] = abschnitt;
                    }
                    continue;
                }

                // The line is split at the first '=', so "a=b=c" gives key "a" and value "b=c".
                var trenner = zeile.IndexOf('=');
                // trenner > 0 rejects "=x" (empty key) and lines without '='; abschnitt is still
                // null before the first header.
                if (abschnitt != null && trenner > 0)
                    abschnitt[zeile.Substring(0, trenner).Trim()] = zeile.Substring(trenner + 1).Trim();
            }
        }
    }
}

/*
 * Writes a DataTable as a semicolon-separated text file and reads such a file back into a
 * DataTable whose columns are all strings. Schreibe emits a header line of column names, then one
 * line per row, passing every field through Feld. Lese splits the whole file text with the small
 * state machine in Zerlege, uses the first record as column names and fills one row from each
 * further record. Quoted fields may hold the separator, line breaks and doubled quotes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace WelleNex.FileUtility
{
    /// <summary>
    /// Eine Tabelle als CSV-Datei, wie sie eine Tabellenkalkulation öffnet: UTF-8 mit BOM,
    /// Semikolon als Trenner, Überschriften in der ersten Zeile, Zahlen und Daten in der Kultur
    /// des Programms; Felder mit Trenner, Anführungszeichen oder Zeilenumbruch in Anführungszeichen.
    /// </summary>
    public static class CsvDatei
    {
        public const char Trenner = ';';

        public static void Schreibe(DataTable tabelle, string pfad, CultureInfo kultur)
        {
            // append is false, so an existing file is overwritten; UTF8Encoding(true) writes the
            // BOM.
            using (var writer = new StreamWriter(pfad, false, new UTF8Encoding(true)))
            {
                var felder = new List<string>();
                foreach (DataColumn spalte in tabelle.Columns)
                    felder.Add(Feld(spalte.ColumnName));
                // Lines always end in CRLF, whatever the platform.
                writer.Write(string.Join(Trenner.ToString(), felder) + "\r\n");

                foreach (DataRow zeile in tabelle.Rows)
                {
                    felder.Clear();
                    foreach (DataColumn spalte in tabelle.Columns)
                    {
                        var wert = zeile[spalte];
                        // DBNull becomes an empty field; other values are formatted with kultur,
                        // e.g. the decimal 1234.5 under a German culture gives "1234,5".
                        felder.Add(Feld(wert == DBNull.Value ? "" : Convert.ToString(wert, kultur)));
                    }
                    writer.Write(string.Join(Trenner.ToString(), felder) + "\r\n");
                }
            }
        }

        /// <summary>
        /// Liest die Datei in eine Tabelle mit Textspalten, benannt nach der ersten Zeile.
        /// </summary>
        public static DataTable Lese(string pfad)
        {
            var tabelle = new DataTable(Path.GetFileNameWithoutExtension(pfad));
            // Reading as UTF-8 strips the BOM that Schreibe writes.
            var zeilen = Zerlege(File.ReadAllText(pfad, Encoding.UTF8));
            if (zeilen.Count == 0)
                return tabelle;

            foreach (var ueberschrift in zeilen[0])
                tabelle.Columns.Add(ueberschrift, typeof(string));
            for (var i = 1; i < zeilen.Count; i++)
            {
                var zeile = tabelle.NewRow();
                // Fields beyond the header count are dropped; a short record leaves its remaining
                // columns DBNull.
                for (var j = 0; j < zeilen[i].Count && j < tabelle.Columns.Count; j++)
                    zeile[j] = zeilen[i][j];
                tabelle.Rows.Add(zeile);
            }
            return tabelle;
        }

        private static string Feld(string text)
        {
            // Only fields containing ';', '"', CR or LF are quoted: a;b becomes "a;b", and say
            // "hi" becomes "say ""hi""".
            if (text.IndexOfAny(new[] { Trenner, '"', '\r', '\n' }) < 0)
                return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Zerlegt den Text in Zeilen und Felder; leere Zeilen fallen weg.
        /// </summary>
        private static List<List<string>> Zerlege(string text)
        {
            var zeilen = new List<List<string>>();
            var zeile = new List<string>();
            var feld = new StringBuilder();
            var inAnfuehrung = false;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (inAnfuehrung)
                {
                    // Inside quotes, "" is one literal quote, and a single quote ends the quoted
                    // part.
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        feld.Append('"');
                        i++;
                    }
                    else if (c == '"')
                        inAnfuehrung = false;
                    else
                        feld.Append(c);
                }
                else if (c == '"')
                    inAnfuehrung = true;
                else if (c == Trenner)
                {
                    zeile.Add(feld.ToString());
                    feld.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    // CRLF counts as one line break; a lone CR or LF also ends the record.
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    zeile.Add(feld.ToString());
                    feld.Clear();
                    // A record that is only one empty field is a blank line and is dropped; ";"
                    // gives two empty fields and is kept.
                    if (zeile.Count > 1 || zeile[0].Length > 0)
                        zeilen.Add(zeile);
                    zeile = new List<string>();
                }
                else
                    feld.Append(c);
            }
            // Adds the last record when the text has no trailing line break; after a trailing
            // break this record is empty, and the same check drops it.
            zeile.Add(feld.ToString());
            if (zeile.Count > 1 || zeile[0].Length > 0)
                zeilen.Add(zeile);
            return zeilen;
        }
    }
}

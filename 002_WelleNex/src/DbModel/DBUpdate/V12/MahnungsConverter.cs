using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace SelsaVan.DBUpdate.V12
{
    /// <summary>
    /// Liest das Mahnprotokoll bis Version 12 (Tabelle PayReminderLogs). Dort stehen die gedruckten
    /// Variablen und Felder einer Mahnung als Zeilen "Name=Wert": Variablen mit RechnungID, Datum,
    /// Mahnstufe, Mahnspesen und Verzugszinsen, Felder mit Betrag und Datum einer zur Mahnung
    /// gebuchten Zahlung. Zahlen und Daten sind deutsch geschrieben.
    /// </summary>
    public static class MahnungsConverter
    {
        private static readonly CultureInfo Deutsch = CultureInfo.GetCultureInfo("de-DE");

        /// <summary>
        /// Die Mahnung der Zeile; null ohne Rechnung, oder wenn sie unter den schon vorhandenen
        /// Mahnungen steht (gleiche Rechnung, gleiches Datum).
        /// </summary>
        public static Mahnung ConvertRowToMahnung(OleDbDataReader reader, IEnumerable<Mahnung> vorhandene)
        {
            var werte = Werte(reader["Variablen"]);
            int rechnung;
            if (!int.TryParse(Wert(werte, "RechnungID"), out rechnung))
                return null;

            var mahnung = new Mahnung
            {
                ID_DokumentRechnung = rechnung,
                Datum = Datum(Wert(werte, "Datum")),
                Mahnstufe = (int)Betrag(Wert(werte, "Mahnstufe")),
                Mahnspesen = Betrag(Wert(werte, "Mahnspesen")),
                Verzugszinsen = Betrag(Wert(werte, "Verzugszinsen"))
            };
            return vorhandene.Any(m => m.ID_DokumentRechnung == mahnung.ID_DokumentRechnung && m.Datum == mahnung.Datum) ? null : mahnung;
        }

        /// <summary>
        /// Die zur Mahnung gebuchte Zahlung; null, wenn die Felder keinen Betrag haben.
        /// </summary>
        public static MahnungsZahlung ConvertRowToMahnungsZahlung(OleDbDataReader reader)
        {
            var felder = Werte(reader["Felder"]);
            int rechnung;
            if (Wert(felder, "Betrag") == null || !int.TryParse(Wert(Werte(reader["Variablen"]), "RechnungID"), out rechnung))
                return null;

            return new MahnungsZahlung
            {
                ID_DokumentRechnung = rechnung,
                Datum = Datum(Wert(felder, "Datum")),
                Betrag = Betrag(Wert(felder, "Betrag"))
            };
        }

        private static Dictionary<string, string> Werte(object text)
        {
            var werte = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var zeile in Convert.ToString(text).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var trenner = zeile.IndexOf('=');
                if (trenner > 0)
                    werte[zeile.Substring(0, trenner).Trim()] = zeile.Substring(trenner + 1).Trim();
            }
            return werte;
        }

        private static string Wert(Dictionary<string, string> werte, string name)
        {
            string wert;
            return werte.TryGetValue(name, out wert) ? wert : null;
        }

        private static DateTime? Datum(string text)
        {
            DateTime datum;
            return DateTime.TryParse(text, Deutsch, DateTimeStyles.None, out datum) ? datum : (DateTime?)null;
        }

        private static decimal Betrag(string text)
        {
            decimal betrag;
            return decimal.TryParse(text, NumberStyles.Number, Deutsch, out betrag) ? betrag : 0m;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using TD = WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.SalesStatistics
{
    /// <summary>
    /// Die Auswahllisten der Statistik-Ansichten: der erste Eintrag "(alle)" filtert nicht, jeder
    /// weitere trägt im Tag den Kunden, Artikel, Lieferanten, Spediteur oder die Gruppe.
    /// </summary>
    internal static class StatistikAuswahl
    {
        private const string Alle = "(alle)";

        /// <summary>
        /// Füllt die Auswahl neu; der zuvor gewählte Eintrag bleibt gewählt, solange es ihn gibt.
        /// </summary>
        public static void Fuellen<T>(ComboBox auswahl, IEnumerable<T> eintraege, Func<T, string> anzeige)
        {
            var bisher = auswahl.SelectedItem is ComboBoxItem ? (string)((ComboBoxItem)auswahl.SelectedItem).Content : Alle;

            auswahl.Items.Clear();
            auswahl.Items.Add(new ComboBoxItem { Content = Alle });
            foreach (var eintrag in eintraege)
            {
                auswahl.Items.Add(new ComboBoxItem { Content = anzeige(eintrag), Tag = eintrag });
            }
            auswahl.SelectedItem = auswahl.Items.Cast<ComboBoxItem>().FirstOrDefault(i => (string)i.Content == bisher) ?? auswahl.Items[0];
        }

        /// <summary>
        /// Der gewählte Eintrag; null für "(alle)".
        /// </summary>
        public static T Gewaehlt<T>(ComboBox auswahl) where T : class
        {
            var eintrag = auswahl.SelectedItem as ComboBoxItem;
            return eintrag == null ? null : eintrag.Tag as T;
        }

        public static void KundenFuellen(ComboBox auswahl)
        {
            StaticTables.Customers.Refresh();
            Fuellen(auswahl, StaticTables.Customers.Collection.OrderBy(k => k.Nummer.ToString()), k => k.Nummer + " " + (k.IsPrivat ? k.Vorname + " " + k.Nachname : k.Firma));
        }

        public static void KundengruppenFuellen(ComboBox auswahl)
        {
            Fuellen(auswahl, DalBase.SQL_select_DataTable("SELECT DISTINCT Gruppe FROM Customer WHERE Gruppe <> ? ORDER BY Gruppe", "").Rows.Cast<DataRow>()
                .Where(r => r["Gruppe"] != DBNull.Value).Select(r => (string)r["Gruppe"]), g => g);
        }

        public static void ArtikelFuellen(ComboBox auswahl)
        {
            StaticTables.Products.Refresh();
            Fuellen(auswahl, StaticTables.Products.Collection.OrderBy(p => p.Name), p => p.CodeNr + " " + p.Name);
        }

        public static void ArtikelgruppenFuellen(ComboBox auswahl)
        {
            StaticTables.Products.Refresh();
            Fuellen(auswahl, StaticTables.Products.Collection.Select(p => p.Category).Where(g => !String.IsNullOrEmpty(g)).Distinct().OrderBy(g => g), g => g);
        }

        public static void LieferantenFuellen(ComboBox auswahl)
        {
            StaticTables.Distributors.Refresh();
            Fuellen(auswahl, StaticTables.Distributors.Collection.OrderBy(l => l.Name), l => l.Nummer + " " + l.Name);
        }

        public static void SpediteureFuellen(ComboBox auswahl)
        {
            StaticTables.Carriers.Refresh();
            Fuellen(auswahl, StaticTables.Carriers.Collection.OrderBy(s => s.Nummer.ToString()), s => s.Nummer.ToString());
        }

        /// <summary>
        /// Die Info-Zeile des Berichts: der Zeitraum (nur mit Von und Bis, wie der Manager filtert)
        /// und die gewählten Filter, durch Kommas getrennt.
        /// </summary>
        public static string Info(DateTime? von, DateTime? bis, params string[] filter)
        {
            var teile = new List<string>();
            if (von != null && bis != null)
            {
                teile.Add(von.Value.ToString("d", CultureBindingHelper.CurrentCulture) + " - " + bis.Value.ToString("d", CultureBindingHelper.CurrentCulture));
            }
            teile.AddRange(filter.Where(f => !String.IsNullOrEmpty(f)));
            return String.Join(", ", teile);
        }

        /// <summary>
        /// Der angezeigte Text der Auswahl als Filtertext ("Kunde 10001 Muster"); leer für "(alle)".
        /// </summary>
        public static string Text(string bezeichnung, ComboBox auswahl)
        {
            var eintrag = auswahl.SelectedItem as ComboBoxItem;
            return eintrag == null || eintrag.Tag == null ? "" : bezeichnung + " " + eintrag.Content;
        }
    }
}

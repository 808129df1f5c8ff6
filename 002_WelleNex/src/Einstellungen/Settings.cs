using System.Globalization;
using WelleNex.Mahnungen;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Die Einstellungen des Programms; sie stehen in der Tabelle Setting der Datenbank.
    /// </summary>
    public sealed class Settings
    {
        private static readonly Settings _instance = new Settings();

        private readonly Setting _standardvorlage = Db("Document", "Standardvorlage");
        private readonly Setting _artikelnummerNn = Db("Nummernkreis", "Artikelnummer");
        private readonly Setting _eingangsrechnungsnummerNn = Db("Nummernkreis", "Eingangsrechnungsnummer");
        private readonly Setting _kundennummerNn = Db("Nummernkreis", "Kundennummer");
        private readonly Setting _lieferantennummerNn = Db("Nummernkreis", "Lieferantennummer");
        private readonly Setting _spediteursnummerNn = Db("Nummernkreis", "Spediteursnummer");

        private Settings()
        {
        }

        public static Settings Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Die Druckvorlage, die neue Dokumente verwenden.
        /// </summary>
        public string Standardvorlage
        {
            get { return _standardvorlage.Val; }
            set { _standardvorlage.Val = value; }
        }

        /// <summary>
        /// Die zuletzt vergebene Artikelnummer.
        /// </summary>
        public string ArtikelnummerNn
        {
            get { return _artikelnummerNn.Val; }
            set { _artikelnummerNn.Val = value; }
        }

        public string EingangsrechnungsnummerNn
        {
            get { return _eingangsrechnungsnummerNn.Val; }
            set { _eingangsrechnungsnummerNn.Val = value; }
        }

        public string KundennummerNn
        {
            get { return _kundennummerNn.Val; }
            set { _kundennummerNn.Val = value; }
        }

        public string LieferantennummerNn
        {
            get { return _lieferantennummerNn.Val; }
            set { _lieferantennummerNn.Val = value; }
        }

        public string SpediteursnummerNn
        {
            get { return _spediteursnummerNn.Val; }
            set { _spediteursnummerNn.Val = value; }
        }

        /// <summary>
        /// Liest die Nummernkreise neu, denn im Netzwerk vergeben auch andere Arbeitsplätze Nummern.
        /// </summary>
        public void RefreshNummern()
        {
            foreach (var setting in new[] { _artikelnummerNn, _eingangsrechnungsnummerNn, _kundennummerNn, _lieferantennummerNn, _spediteursnummerNn })
                setting.Refresh();
        }

        /// <summary>
        /// Liest alle Einstellungen neu.
        /// </summary>
        public void RefreshAllSettings()
        {
            RefreshNummern();
            _standardvorlage.Refresh();
        }

        /// <summary>
        /// Speichert den Mahnschritt als Mahnstufe level.
        /// </summary>
        public void SetMahnSchrittByLevel(int level, Mahnschritt schritt)
        {
            var abschnitt = "Mahnstufe" + level;
            Db(abschnitt, "Bezeichnung").Val = schritt.Bezeichnung;
            Db(abschnitt, "Vortext").Val = schritt.Vortext;
            Db(abschnitt, "Bedingungen").Val = schritt.Bedingungen;
            Db(abschnitt, "Frist").Val = schritt.Frist.ToString(CultureInfo.InvariantCulture);
            Db(abschnitt, "Mahnspesen").Val = schritt.Mahnspesen.ToString(CultureInfo.InvariantCulture);
            Db(abschnitt, "Verzugszinsen").Val = schritt.Verzugszinsen.ToString(CultureInfo.InvariantCulture);
        }

        private static Setting Db(string section, string key)
        {
            return new Setting(section, key, Setting.Source.Database, Setting.ValueType.String);
        }
    }
}

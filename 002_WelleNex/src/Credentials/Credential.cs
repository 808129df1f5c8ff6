using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Lizenzserver;
using WelleNex._Resources.Languages;
using WelleNex.Einstellungen;

namespace WelleNex.Credentials
{
    /// <summary>
    /// Was das Programm darf: Lizenz oder Testversion, Ausgabe (Smart, Plus, Premium) und
    /// Zusatzpakete. Ohne Lizenz ist es eine Testversion, die 30 Tage ab dem ersten Start auf dieser
    /// Datenbank läuft und solange Premium mit allen Zusatzpaketen ist. Eine Lizenz kommt nur über
    /// eine Aktivierung, die der Lizenzserver annimmt; sie steht dann in der Tabelle Setting.
    /// </summary>
    public abstract class Credential
    {
        public const int Testtage = 30;

        private const string DatumsFormat = "yyyy-MM-dd";

        private readonly Setting _demoStart = Db("Demostart");
        private readonly Setting _installation = Db("Installation");
        private readonly Setting _seriennummer = Db("Seriennummer");
        private readonly Setting _ausgabe = Db("Ausgabe");
        private readonly Setting _zusatzpakete = Db("Zusatzpakete");

        protected Credential()
        {
            KundenZusatzinfo = new Zusatzpaket("KundenZusatzinfo");
            Lager = new Zusatzpaket("Lager");
            Skonto = new Zusatzpaket("Skonto");
            Fibu = new Zusatzpaket("Fibu");
            Provisionen = new Zusatzpaket("Provisionen");
            ERechnung = new Zusatzpaket("ERechnung");

            // Der erste Start auf dieser Datenbank beginnt die Testzeit und gibt der Installation
            // ihre Kennung für den Lizenzserver.
            if (string.IsNullOrEmpty(_demoStart.Val))
                _demoStart.Val = DateTime.Today.ToString(DatumsFormat, CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(_installation.Val))
                _installation.Val = Guid.NewGuid().ToString("N").ToUpperInvariant();
        }

        #region Lizenz

        /// <summary>
        /// Keine Lizenz: das Programm ist eine Testversion.
        /// </summary>
        public bool IsDemo
        {
            get { return string.IsNullOrEmpty(Seriennummer); }
        }

        /// <summary>
        /// Die Testzeit läuft noch.
        /// </summary>
        public bool Demo
        {
            get { return IsDemo && Demouebrig > 0; }
        }

        /// <summary>
        /// Die übrigen Tage der Testzeit, nie unter 0 und nie über 30.
        /// </summary>
        public int Demouebrig
        {
            get
            {
                DateTime start;
                // Ein Beginn in der Zukunft verlängert die Testzeit nicht: er gilt als abgelaufen.
                if (!DateTime.TryParseExact(_demoStart.Val, DatumsFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out start) || start > DateTime.Today)
                    return 0;
                return Math.Max(0, Testtage - (DateTime.Today - start).Days);
            }
        }

        /// <summary>
        /// Eine Lizenz, die der Lizenzserver bestätigt.
        /// </summary>
        public bool Lizenziert
        {
            get { return !IsDemo && LizenzPruefung.Instance.AktuellerStatus == Lizenzierungsstati.Gueltig; }
        }

        public string Seriennummer
        {
            get { return _seriennummer.Val; }
        }

        /// <summary>
        /// Die Kennung dieser Installation, die der Lizenzserver (auch am Telefon) zu jeder
        /// Aktivierung braucht.
        /// </summary>
        public string Installation
        {
            get { return _installation.Val; }
        }

        /// <summary>
        /// Die Antwort der letzten abgelehnten Aktivierung.
        /// </summary>
        public string Error { get; private set; }

        #endregion

        #region Ausgabe und Zusatzpakete

        public bool Smart
        {
            get { return Lizenziert && _ausgabe.Val == "Smart"; }
        }

        public bool Plus
        {
            get { return Lizenziert && _ausgabe.Val == "Plus"; }
        }

        public bool Premium
        {
            get { return Demo || (Lizenziert && _ausgabe.Val == "Premium"); }
        }

        /// <summary>
        /// Die gehostete Ausgabe; festgestellt, wenn die Lizenz geladen wird (CredentialManager.Init).
        /// </summary>
        public bool Kbo3 { get; private set; }

        internal void LadeAusgabe()
        {
            Kbo3 = Lizenziert && _ausgabe.Val == "Kbo3";
        }

        public Zusatzpaket KundenZusatzinfo { get; private set; }

        public Zusatzpaket Lager { get; private set; }

        public Zusatzpaket Skonto { get; private set; }

        public Zusatzpaket Fibu { get; private set; }

        public Zusatzpaket Provisionen { get; private set; }

        public Zusatzpaket ERechnung { get; private set; }

        public IEnumerable<Zusatzpaket> Zusatzpakete
        {
            get { return new[] { KundenZusatzinfo, Lager, Skonto, Fibu, Provisionen, ERechnung }; }
        }

        /// <summary>
        /// Die laufende Testversion hat alle Zusatzpakete, eine Lizenz die, die sie nennt.
        /// </summary>
        public void InitialisiereZusatzpakete()
        {
            var lizenzPakete = Lizenziert ? (_zusatzpakete.Val ?? "").Split(';') : new string[0];
            foreach (var paket in Zusatzpakete)
                paket.Aktiv = Demo || lizenzPakete.Contains(paket.Name);
        }

        #endregion

        #region Aktivierung

        /// <summary>
        /// Aktiviert die Lizenz mit der Seriennummer beim Lizenzserver. Lehnt er ab, steht seine
        /// Antwort in Error und alles bleibt, wie es war.
        /// </summary>
        public bool AktiviereLizenz(string seriennummer)
        {
            if (string.IsNullOrWhiteSpace(seriennummer))
            {
                Error = Strings.SIE_HABEN_KEINE_SERIENNUMMER;
                return false;
            }
            return Uebernimm(new LizenzserverClient().AktiviereLizenz(Installation, seriennummer.Trim()));
        }

        /// <summary>
        /// Schaltet ein Zusatzpaket mit seiner Seriennummer beim Lizenzserver frei.
        /// </summary>
        public bool AktiviereZusatzpaket(Zusatzpaket paket, string seriennummer)
        {
            if (string.IsNullOrWhiteSpace(seriennummer))
            {
                Error = Strings.SIE_HABEN_KEINE_SERIENNUMMER;
                return false;
            }
            return Uebernimm(new LizenzserverClient().AktiviereZusatzpaket(Installation, seriennummer.Trim(), paket.Name));
        }

        /// <summary>
        /// Eine angenommene Aktivierung bringt die Lizenz mit Ausgabe und Zusatzpaketen; sie wird
        /// gespeichert und gilt sofort.
        /// </summary>
        protected bool Uebernimm(LizenzserverAntwort antwort)
        {
            if (!antwort.Angenommen)
            {
                Error = antwort.Text;
                return false;
            }
            _seriennummer.Val = antwort.Seriennummer;
            _ausgabe.Val = antwort.Ausgabe;
            _zusatzpakete.Val = string.Join(";", antwort.Zusatzpakete ?? new List<string>());
            Error = null;
            InitialisiereZusatzpakete();
            return true;
        }

        #endregion

        private static Setting Db(string key)
        {
            return new Setting("Lizenz", key, Setting.Source.Database, Setting.ValueType.String);
        }
    }
}

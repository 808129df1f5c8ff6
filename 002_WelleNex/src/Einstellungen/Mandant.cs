using System;
using System.IO;
using WelleNex.FileUtility;
using WelleNex._Resources.Languages;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Ein Mandant (eigene Firma mit eigenem Ordner und eigener Datenbank), eingetragen in der
    /// Mandanten-INI im Abschnitt Mandant&lt;Index&gt;.
    /// </summary>
    public class Mandant
    {
        public string Name { get; set; }

        /// <summary>
        /// Name seines Ordners unter dem Mandantenordner.
        /// </summary>
        public string Nummer { get; set; }

        /// <summary>
        /// Strings.JA, wenn die settings.ini des Mandanten den Netzwerkbetrieb einschaltet, sonst
        /// Strings.NEIN.
        /// </summary>
        public string Netzwerk { get; set; }

        /// <summary>
        /// Liest den Mandanten mit dem Index aus der INI; null, wenn der Platz leer ist.
        /// </summary>
        /// <param name="iniDatei">Die Mandanten-INI</param>
        /// <param name="index">Platz des Mandanten</param>
        /// <param name="mandantenRoot">Der Ordner mit den Mandantenordnern; ohne Angabe der aktuelle</param>
        public static Mandant ReadMandant(string iniDatei, int index, string mandantenRoot = null)
        {
            var ini = new IniReader(iniDatei);
            var abschnitt = "Mandant" + index;
            var name = ini.GetSetting(abschnitt, "Name");
            if (name == null)
                return null;

            var nummer = ini.GetSetting(abschnitt, "Nummer") ?? index.ToString();
            var settings = new IniReader(Paths.SettingsDatei.GetPathWithAnotherRoot(Path.Combine(mandantenRoot ?? Paths.MandantenOrdner.AbsoluterPfad, nummer)));
            return new Mandant
            {
                Name = name,
                Nummer = nummer,
                Netzwerk = settings.GetSetting("Network", "InUse") == "1" ? Strings.JA : Strings.NEIN
            };
        }

        /// <summary>
        /// Der interne Name des Mandanten, unter dem seine Netzwerkdaten gesichert werden.
        /// </summary>
        public static string ConvertMandantenNummerToInternerName(string nummer)
        {
            return "Mandant" + nummer;
        }
    }
}

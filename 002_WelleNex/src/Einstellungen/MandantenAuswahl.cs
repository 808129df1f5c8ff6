using System.Collections.Generic;
using System.IO;
using WelleNex.FileUtility;
using WelleNex._Resources.Languages;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Die Wahl des Mandanten beim Start: die Hauptinstallation im Programmordner oder einer der
    /// Mandanten der Mandanten-INI, jeder mit seinem Ordner unter dem Mandantenordner.
    /// </summary>
    public static class MandantenAuswahl
    {
        /// <summary>
        /// Die Hauptinstallation (ohne Nummer) und die Mandanten der Mandanten-INI der
        /// Installation im Ordner programmordner.
        /// </summary>
        public static List<Mandant> LeseMandanten(string programmordner)
        {
            var liste = new List<Mandant> { new Mandant { Name = Strings.HAUPTMANDANT } };
            liste.AddRange(StaticMandantenListe.GetAllMandanten(
                Paths.SettingsDatei.GetPathWithAnotherRoot(programmordner),
                Paths.MandantenSettingsDatei.GetPathWithAnotherRoot(programmordner)));
            return liste;
        }

        /// <summary>
        /// Der Ordner des Mandanten: der Programmordner für die Hauptinstallation, sonst sein
        /// Ordner unter dem Mandantenordner.
        /// </summary>
        public static string Wurzel(string programmordner, Mandant mandant)
        {
            return mandant.Nummer == null
                       ? programmordner
                       : Path.Combine(Paths.MandantenOrdner.GetPathWithAnotherRoot(programmordner), mandant.Nummer);
        }

        /// <summary>
        /// Arbeitet fortan mit den Daten des Mandanten.
        /// </summary>
        public static void Waehle(string programmordner, Mandant mandant)
        {
            Pfad.Root = Wurzel(programmordner, mandant);
        }
    }
}

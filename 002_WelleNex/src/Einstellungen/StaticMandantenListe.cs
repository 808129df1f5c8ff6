using System.Collections.Generic;
using System.IO;
using WelleNex.FileUtility;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Die eingerichteten Mandanten.
    /// </summary>
    public static class StaticMandantenListe
    {
        /// <summary>
        /// Die Mandanten dieser Installation.
        /// </summary>
        public static IEnumerable<Mandant> Mandanten
        {
            get { return GetAllMandanten(Paths.SettingsDatei.AbsoluterPfad, Paths.MandantenSettingsDatei.AbsoluterPfad); }
        }

        /// <summary>
        /// Alle Mandanten der Mandanten-INI (Plätze 0 bis [General] Counter) einer Installation,
        /// deren settings.ini settingsDatei ist.
        /// </summary>
        public static IEnumerable<Mandant> GetAllMandanten(string settingsDatei, string mandantenDatei)
        {
            var mandantenRoot = Paths.MandantenOrdner.GetPathWithAnotherRoot(Path.GetDirectoryName(settingsDatei));
            int anzahl;
            int.TryParse(new IniReader(mandantenDatei).GetSetting("General", "Counter"), out anzahl);
            var liste = new List<Mandant>();
            for (var i = 0; i <= anzahl; i++)
            {
                var mandant = Mandant.ReadMandant(mandantenDatei, i, mandantenRoot);
                if (mandant != null)
                    liste.Add(mandant);
            }
            return liste;
        }
    }
}

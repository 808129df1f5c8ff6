using System.Linq;
using System.Windows;
using WelleNex._Resources.Languages;
using WelleNex.Dokumente;

namespace WelleNex.DbModel.DAL
{
    using Settings = WelleNex.Einstellungen.Settings;

    #region DOKUMENT ANGEBOT

    /// <summary>
    /// Data access layer für Angebote
    /// </summary>
    public static class DokumentAngebot
    {
        /// <summary>
        /// Speichert, fügt ein oder löscht das Angebot wie die DAL die anderen Dokumentarten: beim
        /// Einfügen mit der nächsten Nummer des Nummernkreises, dann Kopf, Positionen (entfernte
        /// werden gelöscht) und Texte.
        /// </summary>
        /// <returns>Die ID des Angebots</returns>
        public static int UpdateInsertDelete(TableDescription.DokumentAngebot angebot)
        {
            var isDelete = angebot._DELETE;

            if (angebot.ID == 0)
            {
                // Eine abweichende Nummer passt nicht zum Nummernkreis: nur ein Hinweis.
                if (angebot.Betreff.Value != angebot.CreateBetreff().Value)
                    MessageBox.Show(Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);
                Settings.Instance.NummerAngebot = new Hochzaehlen(Settings.Instance.NummerAngebot).Increment();
            }

            if (isDelete)
                angebot.DeleteDokumentText();

            var gespeichertePositionen = DalBase.SQL_select<TableDescription.DokumentAngebotPosition>("SELECT * FROM DokumentAngebotPosition WHERE ID_DokumentAngebot = ?", angebot.ID);
            var id = DalBase.UpdateInsertDelete("DokumentAngebot", angebot);

            foreach (TableDescription.DokumentAngebotPosition position in angebot.Positionen)
            {
                position._DELETE = isDelete;
                position.SetDokumentAngebot(id);
                DalBase.UpdateInsertDelete("DokumentAngebotPosition", position);
            }
            foreach (var altePosition in gespeichertePositionen.Where(alt => angebot.Positionen.All(neu => neu.ID != alt.ID)))
            {
                altePosition._DELETE = true;
                DalBase.UpdateInsertDelete("DokumentAngebotPosition", altePosition);
            }

            if (!isDelete)
                angebot.SaveDokumentText();

            return id;
        }
    }
    #endregion
}

using System.Linq;
using System.Windows;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex._Resources.Languages;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Die Liste der Angebote.
    /// </summary>
    public class OffersListView : DokumentListView<DokumentAngebot>
    {
        private static OffersListView _instance;

        private OffersListView()
            : base(StaticTables.Angebote, Speichern, () => new DokumentAngebot(true), dokument => new DokumentAngebot(dokument))
        {
        }

        public static OffersListView Instance
        {
            get { return _instance ?? (_instance = new OffersListView()); }
        }

        public DokumentAngebot SelectedAngebot
        {
            get { return Ausgewaehlt; }
            set { Ausgewaehlt = value; }
        }

        /// <summary>
        /// Speichert das Angebot wie die DAL die anderen Dokumentarten: beim Einfügen mit der
        /// nächsten Nummer des Nummernkreises, dann Kopf, Positionen (entfernte werden gelöscht)
        /// und Texte.
        /// </summary>
        /// <returns>Die ID des Angebots</returns>
        private static int Speichern(DokumentAngebot angebot)
        {
            var isInsert = angebot.ID == 0;
            var isDelete = angebot._DELETE;

            if (isInsert)
            {
                // Eine abweichende Nummer passt nicht zum Nummernkreis: nur ein Hinweis.
                if (angebot.Betreff.Value != angebot.CreateBetreff().Value)
                    MessageBox.Show(Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);

                var hochzaehler = new Hochzaehlen(Einstellungen.Settings.Instance.NummerAngebot);
                hochzaehler.Increment();
                Einstellungen.Settings.Instance.NummerAngebot = hochzaehler.SourceString;
            }

            if (isDelete)
                angebot.DeleteDokumentText();

            var gespeichertePositionen = DalBase.SQL_select<DokumentAngebotPosition>("SELECT * FROM DokumentAngebotPosition WHERE ID_DokumentAngebot = ?", angebot.ID);
            var id = DalBase.UpdateInsertDelete("DokumentAngebot", angebot);

            foreach (DokumentAngebotPosition position in angebot.Positionen)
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
}

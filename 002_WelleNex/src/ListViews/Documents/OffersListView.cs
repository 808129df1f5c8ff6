/*
 * Shows the offers. The single instance is created on first access and wires the base list to
 * StaticTables.Angebote and the Angebot DAL. It uses a factory for a new offer with settings
 * defaults and a copy constructor for the wizard.
 */
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Die Liste der Angebote.
    /// </summary>
    public class OffersListView : DokumentListView<DokumentAngebot>
    {
        private static OffersListView _instance;

        private OffersListView()
            : base(StaticTables.Angebote, DbModel.DAL.DokumentAngebot.UpdateInsertDelete, () => new DokumentAngebot(true), dokument => new DokumentAngebot(dokument))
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
    }
}

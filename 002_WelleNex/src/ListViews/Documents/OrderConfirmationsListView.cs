/*
 * Shows the order confirmations. The single instance is created on first access and binds the base
 * list to StaticTables.Auftraege and the Auftrag DAL. It supplies a factory for a new confirmation
 * with settings defaults and a copy constructor for the document the wizard edits.
 */
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Die Liste der Auftragsbestätigungen.
    /// </summary>
    public class OrderConfirmationsListView : DokumentListView<DokumentAuftrag>
    {
        private static OrderConfirmationsListView _instance;

        private OrderConfirmationsListView()
            : base(StaticTables.Auftraege, DbModel.DAL.DokumentAuftrag.UpdateInsertDelete, () => new DokumentAuftrag(true), dokument => new DokumentAuftrag(dokument))
        {
        }

        public static OrderConfirmationsListView Instance
        {
            get { return _instance ?? (_instance = new OrderConfirmationsListView()); }
        }

        public DokumentAuftrag SelectedAuftrag
        {
            get { return Ausgewaehlt; }
            set { Ausgewaehlt = value; }
        }
    }
}
